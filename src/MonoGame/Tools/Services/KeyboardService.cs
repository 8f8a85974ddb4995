using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using System;
using System.Linq;

namespace MonoGame.Tools.Services
{
    /// <summary>
    /// Keeps this update's and the previous update's keyboard state; added to Components before the
    /// screens so it updates first.
    /// </summary>
    public class KeyboardService : GameComponent
    {
        public KeyboardState PreviousState { get; private set; }
        public KeyboardState CurrentState { get; private set; }

        public KeyboardService(Game game) : base(game)
        {
            game.Services.AddService(this);
        }

        public override void Update(GameTime gameTime)
        {
            PreviousState = CurrentState;
            CurrentState = Keyboard.GetState();
        }

        /// <summary>
        /// True only on the update in which the key goes down.
        /// </summary>
        public Boolean IsKeyPressed(Keys key)
        {
            return CurrentState.IsKeyDown(key) && PreviousState.IsKeyUp(key);
        }

        public Boolean IsAnyKeyPressed()
        {
            return CurrentState.GetPressedKeys().Any(IsKeyPressed);
        }
    }
}
