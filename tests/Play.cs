using Galnelor.Sim.Tp2.TalleFen;
using Galnelor.Sim.Tp2.TalleFen.Screens;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using MonoGame.Tools.Managers;
using MonoGame.Tools.Screens;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TalleFen.Tests
{
    /// <summary>
    /// The real game, stepped one frame of the game's own length at a time; held keys are written
    /// into MonoGame's keyboard list, where its SDL loop puts them.
    /// </summary>
    public sealed class Play : IDisposable
    {
        private const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Instance;
        private static readonly MethodInfo DoUpdate = typeof(Game).GetMethod("DoUpdate", Hidden);
        private static readonly MethodInfo DoDraw = typeof(Game).GetMethod("DoDraw", Hidden);
        private GameTime time = new GameTime();

        public TheEpicGame Game { get; }

        public Play()
        {
            TakeUiThread();
            Game = new TheEpicGame();
            Game.RunOneFrame();
        }

        /// <summary>
        /// MonoGame keeps the first thread that used it as the only one allowed to draw; each test
        /// runs on its own.
        /// </summary>
        private static void TakeUiThread() =>
            typeof(Game).Assembly.GetType("Microsoft.Xna.Framework.Threading")
                .GetField("_mainThreadId", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, Environment.CurrentManagedThreadId);

        private static List<Keys> HeldKeys =>
            (List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

        public List<Screen> Screens => Get<List<Screen>>(Game.Components.OfType<ScreenManager>().Single(), "screens");

        public void Step(Int32 frames, params Keys[] held)
        {
            HeldKeys.Clear();
            HeldKeys.AddRange(held);
            for (Int32 i = 0; i < frames; i++)
            {
                time = new GameTime(time.TotalGameTime + Game.TargetElapsedTime, Game.TargetElapsedTime);
                DoUpdate.Invoke(Game, new Object[] { time });
                DoDraw.Invoke(Game, new Object[] { time });
            }
        }

        public void Press(Keys key)
        {
            Step(1, key);
            Step(1);
        }

        /// <summary>
        /// Leaves the title; the game screen has run one frame.
        /// </summary>
        public GameScreen StartGame()
        {
            Press(Keys.Enter);
            return (GameScreen)Screens.Single();
        }

        private static FieldInfo Field(Type type, String name) => type.GetField(name, Hidden) ?? Field(type.BaseType, name);
        public static T Get<T>(Object target, String name) => (T)Field(target.GetType(), name).GetValue(target);
        public static void Set(Object target, String name, Object value) => Field(target.GetType(), name).SetValue(target, value);

        public void Dispose()
        {
            HeldKeys.Clear();
            Game.Dispose();
        }
    }
}
