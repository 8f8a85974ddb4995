using Microsoft.Xna.Framework;
using System;

namespace MonoGame.Tools.Services
{
    /// <summary>
    /// Reaches the running game's services and the one random generator that the game shares.
    /// </summary>
    public static class ServicesHelper
    {
        public static Game Game { get; set; }
        public static Random RandomGenerator { get; } = new Random();

        public static T GetService<T>() where T : class
        {
            return Game.Services.GetService<T>();
        }
    }
}
