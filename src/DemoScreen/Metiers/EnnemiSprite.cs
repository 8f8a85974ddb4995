/*
 * A falling enemy sprite drawn at half size, with a hit box shrunk to match. Once the game screen
 * stops it, a per-enemy timer set to a random delay decides when it can be removed.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using MonoGame.Tools.Services;
using MonoGame.Tools.Sprites;
using System;

namespace DemoScreen.Metiers
{
    public class EnnemiSprite : Sprite
    {
        private const Int32 MILLISECONDS_PER_FRAME = 85;
        private const Single SCALE = 0.5f;
        private readonly Int32 DespawnInterval;
        private Int32 timeSinceLastDespawn;

        public EnnemiSprite(Texture2D texture,Vector2 position,Vector2 speed) : base(texture,position,speed)
        {
            // Each enemy draws its own delay between 300 and 1000 ms when it is built, so stopped
            // enemies disappear at different times.
            DespawnInterval = ServicesHelper.RandomGenerator.Next(300,1000);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(_texture, _position, null, Color.White, 0f, Vector2.Zero, SCALE, SpriteEffects.None, 0f);
        }

        public void ChangerSpeed(Vector2 speed)
        {
            _speed = speed;
        }

        /// <summary>
        /// The caller checks this each frame. It adds the frame's elapsed milliseconds and returns
        /// true once the total reaches DespawnInterval. Subtracting the interval, rather than
        /// resetting to zero, keeps the overshoot.
        /// </summary>
        public Boolean Despawn(GameTime gameTime)
        {
            timeSinceLastDespawn += gameTime.ElapsedGameTime.Milliseconds;
            if(timeSinceLastDespawn >= DespawnInterval)
            {
                timeSinceLastDespawn -= DespawnInterval;
                return true;
            }
            return false;
        }

        /// <summary>
        /// The box is scaled by SCALE like Draw, so a 64×64 texture gives a 32×32 box at the
        /// sprite's top-left corner.
        /// </summary>
        public override Rectangle HitBox => new Rectangle((Int32)_position.X, (Int32)_position.Y, (Int32)(_texture.Width * SCALE), (Int32)(_texture.Height * SCALE));
    }
}
