/*
 * Sets up the game window and the shared keyboard and mouse services, starts the screen manager on
 * the title screen, and loops background music. It also exits on Escape or the gamepad Back
 * button. Program is the entry point that runs the game and disposes of it afterward.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using MonoGame.Tools.Managers;
using MonoGame.Tools.Services;
using Galnelor.Sim.Tp2.TalleFen.Screens;
using System;

namespace Galnelor.Sim.Tp2.TalleFen
{
    public class TheEpicGame : Game
    {
        private GraphicsDeviceManager graphics;
        private SpriteBatch spriteBatch;
        private ScreenManager screenManager;
        private Song song;

        public TheEpicGame()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";

            // The 800×600 back buffer is applied here in the constructor. Screens size their
            // backgrounds from the window's client bounds.
            graphics.PreferredBackBufferWidth = 800;
            graphics.PreferredBackBufferHeight = 600;
            graphics.ApplyChanges();
            Window.Title = "L’attaque de l’espace";
        }
        protected override void Initialize()
        {
            // This is set before any service is created, so the static ServicesHelper has a game
            // to reach.
            ServicesHelper.Game = this;
            
            // KeyboardService is a game component, so it is updated each frame. The player reads
            // it through ServicesHelper.GetService.
            Components.Add(new KeyboardService(this));
            Components.Add(new MouseService(this));

            // Create and add screen to managers
            screenManager = new ScreenManager(this, true);
            Components.Add(screenManager);
            // The title screen is the first screen shown. The others are added later by the
            // screens themselves.
            screenManager.AddScreen<TitleScreen>();                               

            base.Initialize();
        }
        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            song = Content.Load<Song>("Audio/Arcade");
            // The song starts once at load and repeats for the whole session, across every screen.
            MediaPlayer.Play(song);
            MediaPlayer.IsRepeating = true;
            
        }
        protected override void UnloadContent()
        {
        }
        protected override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            // The exit check runs after base.Update, so the components and screens still update in
            // the frame that quits.
            if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed || Keyboard.GetState().IsKeyDown(Keys.Escape))
                Exit();
        }
        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.CornflowerBlue);
            base.Draw(gameTime);
        }

        
    }
    public static class Program
    {
        [STAThread]
        static void Main()
        {
            // The using block disposes of the game once Run returns.
            using (var game = new TheEpicGame())
                game.Run();
        }
    }
}
