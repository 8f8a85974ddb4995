using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using MonoGame.Tools.Managers;
using MonoGame.Tools.Services;
using System;

namespace MonoGame.Tools.Screens
{
    /// <summary>
    /// One screen of the ScreenManager's stack; only the focused one, on top, takes input.
    /// </summary>
    public abstract class Screen
    {
        public Game Game { get; }
        public SpriteBatch SpriteBatch { get; }
        public ScreenManager ScreenManager { get; internal set; }
        public Boolean IsFocused { get; internal set; }
        public KeyboardService KeyboardService => ServicesHelper.GetService<KeyboardService>();
        public Random Random => ServicesHelper.RandomGenerator;

        protected Screen(Game game)
        {
            Game = game;
            SpriteBatch = new SpriteBatch(game.GraphicsDevice);
        }

        public Texture2D LoadTexture(String assetName)
        {
            return Game.Content.Load<Texture2D>(assetName);
        }

        /// <summary>
        /// Takes this screen off the stack; the one below regains focus.
        /// </summary>
        public void Unload()
        {
            ScreenManager.RemoveScreen(this);
        }

        public virtual void LoadContent() { }
        public virtual void HandleInput() { }
        public virtual void Update(GameTime gameTime) { }
        public virtual void Draw(GameTime gameTime) { }
    }
}
