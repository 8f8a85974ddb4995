using Microsoft.Xna.Framework;

namespace MonoGame.Tools.Services
{
    /// <summary>
    /// Registers itself as the game's mouse service.
    /// </summary>
    public class MouseService : GameComponent
    {
        public MouseService(Game game) : base(game)
        {
            game.Services.AddService(this);
        }
    }
}
