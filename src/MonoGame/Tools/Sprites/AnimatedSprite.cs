/*
 * Steps a frame index through a sheet of equal cells as game time passes, then lets the base
 * sprite update, and sizes the hit box to one cell at the sprite's position.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace MonoGame.Tools.Sprites
{
    /// <summary>
    /// A sprite whose texture is a rows x columns sheet, one frame a cell.
    /// </summary>
    public class AnimatedSprite : Sprite
    {
        protected Int32 _columns;
        protected Int32 _frameWidth;
        protected Int32 _frameHeight;
        protected Int32 _currentFrame;
        protected Int32 _timeSinceLastFrame;
        protected Int32 _millisecondsPerFrame;
        private readonly Int32 _totalFrames;

        public AnimatedSprite(Texture2D texture, Int32 rows, Int32 columns, Vector2 position, Vector2 speed, Int32 totalFrames, Int32 millisecondsPerFrame) :
            base(texture, position, speed)
        {
            _columns = columns;
            // Integer division: a 500-pixel sheet in 5 columns gives 100-pixel frames.
            _frameWidth = texture.Width / columns;
            _frameHeight = texture.Height / rows;
            _totalFrames = totalFrames;
            _millisecondsPerFrame = millisecondsPerFrame;
        }

        public override void Update(GameTime gameTime, Rectangle clientBounds)
        {
            // Time carries over between updates: with 50 ms frames and 16 ms updates the sum goes
            // 16, 32, 48, 64, and only at 64 does the frame advance, keeping 14. A zero
            // totalFrames makes the modulo throw.
            _timeSinceLastFrame += gameTime.ElapsedGameTime.Milliseconds;
            if (_timeSinceLastFrame > _millisecondsPerFrame)
            {
                _timeSinceLastFrame -= _millisecondsPerFrame;
                _currentFrame = (_currentFrame + 1) % _totalFrames;
            }
            base.Update(gameTime, clientBounds);
        }

        /// <summary>
        /// One frame's size, not the whole sheet's.
        /// </summary>
        public override Rectangle HitBox => new Rectangle((Int32)_position.X, (Int32)_position.Y, _frameWidth, _frameHeight);
    }
}
