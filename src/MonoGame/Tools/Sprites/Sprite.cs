/*
 * Each update adds the speed to the position, then lets subclasses react to the window through
 * HandleOutOfBound; Draw and HitBox both read that moved position.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace MonoGame.Tools.Sprites
{
    /// <summary>
    /// A texture that moves by its speed each update.
    /// </summary>
    public class Sprite
    {
        protected Texture2D _texture;
        protected Vector2 _position;
        protected Vector2 _speed;
        protected Vector2 _initialSpeed;

        public Sprite(Texture2D texture, Vector2 position, Vector2 speed)
        {
            _texture = texture;
            _position = position;
            _speed = speed;
            _initialSpeed = speed;
        }

        public virtual void Update(GameTime gameTime, Rectangle clientBounds)
        {
            Update();
            // Runs after the move, so the bounds check sees this update's new position.
            HandleOutOfBound(clientBounds);
        }

        protected void Update()
        {
            _position += _speed;
        }

        /// <summary>
        /// Nothing by default, so falling sprites can pass the window's bottom.
        /// </summary>
        protected virtual void HandleOutOfBound(Rectangle clientBounds) { }

        public virtual void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(_texture, _position, Color.White);
        }

        /// <summary>
        /// The casts truncate toward zero: position (10.7, -0.5) with a 32x32 texture gives (10, 0,
        /// 32, 32).
        /// </summary>
        public virtual Rectangle HitBox => new Rectangle((Int32)_position.X, (Int32)_position.Y, _texture.Width, _texture.Height);
    }
}
