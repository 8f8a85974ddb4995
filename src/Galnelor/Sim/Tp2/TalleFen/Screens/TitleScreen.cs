/*
 * The opening screen. It fills the window with a title background and moves to a new GameScreen on
 * the first key press while focused.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using MonoGame.Tools.Screens;

namespace Galnelor.Sim.Tp2.TalleFen.Screens
{
    public class TitleScreen : Screen
    {
        Texture2D background;
        public TitleScreen(Game game) : base(game)
        {

        }

        public override void LoadContent()
        {
            background = LoadTexture("Sprites/Background/titre");
        }

        public override void HandleInput()
        {
            // Any key starts the game. The title screen then unloads itself after adding the
            // GameScreen.
            if (KeyboardService.IsAnyKeyPressed() && IsFocused){
                ScreenManager.AddScreen<GameScreen>();
                Unload();
            }
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch.Begin();
            // The background is stretched to the window's client size, the same way the end and
            // game screens draw theirs.
            SpriteBatch.Draw(background, new Rectangle(0, 0, Game.Window.ClientBounds.Width, Game.Window.ClientBounds.Height), Color.White);
            SpriteBatch.End();
        }
    }

}
