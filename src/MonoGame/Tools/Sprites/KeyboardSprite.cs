using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace MonoGame.Tools.Sprites
{
    /// <summary>
    /// An animated sprite driven by the keyboard; its Update also gets the sound it plays.
    /// </summary>
    public abstract class KeyboardSprite : AnimatedSprite
    {
        protected KeyboardSprite(Texture2D texture, Int32 rows, Int32 columns, Vector2 position, Vector2 speed, Int32 totalFrames, Int32 millisecondsPerFrame) :
            base(texture, rows, columns, position, speed, totalFrames, millisecondsPerFrame)
        {
        }

        public abstract void Update(GameTime gameTime, Rectangle clientBounds, SoundEffect effect);
    }
}
