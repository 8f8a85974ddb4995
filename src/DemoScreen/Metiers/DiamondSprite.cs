/*
 * A falling pickup sprite that adds only a constructor and takes its movement, drawing and hit box
 * from Sprite unchanged.
 */
using MonoGame.Tools.Sprites;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using MonoGame.Tools.Services;

namespace DemoScreen.Metiers
{
    public class DiamondSprite : Sprite
    {
        public DiamondSprite(Texture2D texture, Vector2 position, Vector2 speed) : base(texture, position, speed)
        {
        }
    }
}
