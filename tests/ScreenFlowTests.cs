/*
 * Drives the real game through Play to check how screens follow each other: the title at start,
 * the game screen after any key, pausing, the end screen at the score limits, restarting and
 * exiting. Private fields of screens and sprites are read and written by name through Play.Get and
 * Play.Set, so each test can set up a state and watch the next frames act on it.
 */
using Galnelor.Sim.Tp2.TalleFen.Screens;
using DemoScreen.Metiers;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace TalleFen.Tests
{
    public class ScreenFlowTests
    {
        [Fact]
        public void StartOpensTheTitleInAnEightHundredBySixHundredWindowWithTheMusicLooping()
        {
            using Play play = new Play();
            // The title string is compared as it stands; the client area must be 800 by 600 and
            // the background music must be playing on repeat.
            Assert.Equal("L’attaque de l’espace", play.Game.Window.Title);
            Assert.Equal(new Point(800, 600), play.Game.Window.ClientBounds.Size);
            Assert.IsType<TitleScreen>(play.Screens.Single());
            Assert.Equal(MediaState.Playing, MediaPlayer.State);
            Assert.True(MediaPlayer.IsRepeating);
        }

        [Fact]
        public void AnyKeyOnTheTitleOpensTheGameScreenAndUnloadsTheTitle()
        {
            using Play play = new Play();
            // Three frames with no key leave the title alone; Press then holds Q for one frame and
            // releases it on the next.
            play.Step(3);
            Assert.IsType<TitleScreen>(play.Screens.Single());
            play.Press(Keys.Q);
            Assert.True(Assert.IsType<GameScreen>(play.Screens.Single()).IsFocused);
        }

        [Fact]
        public void PFreezesTheSceneAndPAgainResumesIt()
        {
            using Play play = new Play();
            GameScreen game = play.StartGame();
            // A gem falling 2 pixels a frame gives a position to watch while paused.
            GemSprite gem = new GemSprite(Play.Get<Microsoft.Xna.Framework.Graphics.Texture2D>(game, "texGem"), 1, 5, new Vector2(100, 0), new Vector2(0, 2));
            Play.Get<List<GemSprite>>(game, "lesGems").Add(gem);

            // Held for several frames, P still toggles once.
            play.Step(2, Keys.P);
            Assert.True(Play.Get<Boolean>(game, "estEnPause"));
            Vector2 frozenAt = Play.Get<Vector2>(gem, "_position");
            // A hundred frames run past the point where SpriteTests sees the first drop, yet the
            // gem stays put and no enemy appears.
            play.Step(100);
            Assert.Equal(frozenAt, Play.Get<Vector2>(gem, "_position"));
            Assert.Empty(Play.Get<List<EnnemiSprite>>(game, "lesEnnemies"));

            play.Press(Keys.P);
            Assert.False(Play.Get<Boolean>(game, "estEnPause"));
            // After the second press the gem falls again.
            Assert.True(Play.Get<Vector2>(gem, "_position").Y > frozenAt.Y);
        }

        [Theory]
        [InlineData(999, 1000, true)]
        [InlineData(-499, -500, false)]
        public void ReachingAThousandShowsVictoryAndMinusFiveHundredDefeat(Int32 before, Int32 score, Boolean won)
        {
            using Play play = new Play();
            GameScreen game = play.StartGame();
            // One point short of each limit keeps the game screen; reaching the limit replaces it
            // with the end screen, whose siGagner field tells victory from defeat.
            Play.Set(game, "pointage", before);
            play.Step(1);
            Assert.Same(game, play.Screens.Single());

            Play.Set(game, "pointage", score);
            play.Step(1);
            EndScreen end = Assert.IsType<EndScreen>(play.Screens.Single());
            Assert.Equal(won, Play.Get<Boolean>(end, "siGagner"));
        }

        [Fact]
        public void SpaceOnTheEndScreenStartsANewGameAtZeroWithNothingFalling()
        {
            using Play play = new Play();
            GameScreen first = play.StartGame();
            Play.Set(first, "pointage", 1000);
            play.Step(1);

            play.Press(Keys.Space);
            // The end screen stays below the new game screen, so the new one is read with Last.
            GameScreen again = Assert.IsType<GameScreen>(play.Screens.Last());
            Assert.NotSame(first, again);
            Assert.Equal(0, Play.Get<Int32>(again, "pointage"));
            Assert.Empty(Play.Get<List<GemSprite>>(again, "lesGems"));
            Assert.Empty(Play.Get<List<EnnemiSprite>>(again, "lesEnnemies"));

            // The end screen below has lost focus: Space no longer acts on it.
            play.Press(Keys.Space);
            Assert.Equal(2, play.Screens.Count);
        }

        [Fact]
        public void EscapeClosesTheGameFromTheGameScreen()
        {
            using Play play = new Play();
            play.StartGame();
            // _shouldExit is a private field of MonoGame's Game, read by name; one frame with
            // Escape held sets it.
            Assert.False(Play.Get<Boolean>(play.Game, "_shouldExit"));
            play.Step(1, Keys.Escape);
            Assert.True(Play.Get<Boolean>(play.Game, "_shouldExit"));
        }
    }
}
