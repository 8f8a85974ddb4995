using Microsoft.Xna.Framework;
using MonoGame.Tools.Screens;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MonoGame.Tools.Managers
{
    /// <summary>
    /// Holds a stack of screens: the last added is on top, focused and drawn last.
    /// </summary>
    public class ScreenManager : DrawableGameComponent
    {
        private readonly List<Screen> screens = new List<Screen>();
        /// <summary>
        /// Whether screens that are not focused still get HandleInput, Update and Draw.
        /// </summary>
        private readonly Boolean runUnfocusedScreens;

        public ScreenManager(Game game, Boolean runUnfocusedScreens) : base(game)
        {
            this.runUnfocusedScreens = runUnfocusedScreens;
        }

        public void AddScreen<T>() where T : Screen
        {
            AddScreen((Screen)Activator.CreateInstance(typeof(T), Game));
        }

        public void AddScreen(Screen screen)
        {
            screen.ScreenManager = this;
            screen.LoadContent();
            screens.Add(screen);
            FocusTop();
        }

        internal void RemoveScreen(Screen screen)
        {
            screens.Remove(screen);
            FocusTop();
        }

        private void FocusTop()
        {
            foreach (Screen screen in screens)
                screen.IsFocused = screen == screens[screens.Count - 1];
        }

        /// <summary>
        /// A copy, bottom to top, since screens add and unload screens while they run.
        /// </summary>
        private List<Screen> RunningScreens()
        {
            return screens.Where(screen => runUnfocusedScreens || screen.IsFocused).ToList();
        }

        public override void Update(GameTime gameTime)
        {
            foreach (Screen screen in RunningScreens())
            {
                screen.HandleInput();
                screen.Update(gameTime);
            }
        }

        public override void Draw(GameTime gameTime)
        {
            foreach (Screen screen in RunningScreens())
                screen.Draw(gameTime);
        }
    }
}
