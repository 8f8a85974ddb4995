/*
 * The victory or defeat screen. It shows one of two full-window backgrounds, chosen by the flag
 * given at construction, and starts a new game when Space is pressed while the screen is focused.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using MonoGame.Tools.Screens;

namespace Galnelor.Sim.Tp2.TalleFen.Screens
{
    public class EndScreen : Screen
    {
        Texture2D winBackground;
        Texture2D lostBackground;        
        bool siGagner;

        /// <summary>
        /// The win flag is fixed for the screen's lifetime. GameScreen passes true at 1000 points
        /// and false at −500.
        /// </summary>
        public EndScreen(Game game,bool win) : base(game)
        {
            siGagner = win;           
        }

        public override void LoadContent()
        {
            winBackground = LoadTexture("Sprites/Background/victoire");
            lostBackground = LoadTexture("Sprites/Background/perdu");            
        }
        public override void HandleInput()
        {
            if (KeyboardService.IsKeyPressed(Keys.Space) && IsFocused)
            {
                // The screen adds a fresh GameScreen with a new score of zero. This screen does
                // not call Unload here.
                ScreenManager.AddScreen<GameScreen>();
            }
        }

        public override void Draw(GameTime gameTime)
        {
            Rectangle destinationRectangle;
            // The background is stretched to the window's current client size rather than the
            // texture's own size.
            destinationRectangle = new Rectangle(0, 0, Game.Window.ClientBounds.Width, Game.Window.ClientBounds.Height);
            SpriteBatch.Begin();
            if (siGagner)
                SpriteBatch.Draw(winBackground, destinationRectangle, Color.White);
            else
                SpriteBatch.Draw(lostBackground, destinationRectangle, Color.White);
            SpriteBatch.End();
        }
    }
}
