/*
 * An animated gem pickup drawn at three-quarter size. It uses every cell of a rows × columns sheet
 * as a frame and advances a frame every 85 ms through AnimatedSprite.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using MonoGame.Tools.Services;
using MonoGame.Tools.Sprites;
using System;

namespace DemoScreen.Metiers
{
    public class GemSprite : AnimatedSprite
    {
        private const int MILLISECONDS_PER_FRAME = 85;
        private const float SCALE = 0.75f;
        public GemSprite(Texture2D texture, Int32 rows, Int32 columns, Vector2 position, Vector2 speed) :
           base(texture, rows, columns, position, speed, rows * columns, MILLISECONDS_PER_FRAME)
        {
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Frames are counted row by row. With 5 columns, frame 7 is row 7/5 = 1, column 7%5 =
            // 2.
            Int32 row = _currentFrame / _columns;
            Int32 column = _currentFrame % _columns;
            Rectangle sourceRectangle = new Rectangle(column * _frameWidth, row * _frameHeight, _frameWidth, _frameHeight);
            spriteBatch.Draw(_texture, _position, sourceRectangle, Color.White, 0f, Vector2.Zero,SCALE, SpriteEffects.None, 0f);
        }

        /// <summary>
        /// The hit box uses one frame cell, not the whole sheet, scaled by 0.75, so it matches the
        /// drawn size.
        /// </summary>
        public override Rectangle HitBox => new Rectangle((Int32)_position.X, (Int32)_position.Y, (Int32)(_frameWidth * SCALE), (Int32)(_frameHeight * SCALE));
    }
}
