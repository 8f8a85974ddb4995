/*
 * Checks sprite behaviour inside a running game screen: the player's run, facing, jump and wall
 * stop, the timed fall of pickups and enemies, and scoring on touch. Each test steps whole frames
 * with chosen keys held and plants sprites in the screen's private lists by field name, where they
 * take part in the next frame like spawned ones.
 */
using Galnelor.Sim.Tp2.TalleFen.Screens;
using DemoScreen.Metiers;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace TalleFen.Tests
{
    public class SpriteTests
    {
        /// <summary>
        /// _position is found on the sprite's own type or the nearest base type that declares it.
        /// </summary>
        private static Vector2 Position(Object sprite) => Play.Get<Vector2>(sprite, "_position");

        [Fact]
        public void LeftAndRightRunFourPixelsAFrameAnimatedAndTheSideWallsStopThePlayer()
        {
            using Play play = new Play();
            PlayerSprite player = Play.Get<PlayerSprite>(play.StartGame(), "player");
            Single x = Position(player).X;

            // 30 frames at 4 pixels each give the 120-pixel shift; while moving, the run texture
            // is shown and its frame has left 0.
            play.Step(30, Keys.Left);
            Assert.Equal(x - 120, Position(player).X);
            Assert.Same(Play.Get<Texture2D>(player, "texRun"), Play.Get<Texture2D>(player, "_texture"));
            Assert.InRange(Play.Get<Int32>(player, "_currentFrame"), 1, 8);
            Assert.Equal(SpriteEffects.None, Play.Get<SpriteEffects>(player, "isInverse"));

            // Held on, the run sheet's tenth frame, 9, plays before the cycle wraps to 0.
            List<Int32> frames = new List<Int32>();
            for (Int32 i = 0; i < 40; i++)
            {
                play.Step(1, Keys.Left);
                frames.Add(Play.Get<Int32>(player, "_currentFrame"));
            }
            Assert.Contains(9, frames);
            // SkipWhile drops everything before the first 9, so a 0 must come after it.
            Assert.Contains(0, frames.SkipWhile(frame => frame != 9));

            play.Step(1, Keys.Right);
            Assert.Equal(SpriteEffects.FlipHorizontally, Play.Get<SpriteEffects>(player, "isInverse"));

            // With no key held the idle texture returns and the frame counter goes back to 0.
            play.Step(1);
            Assert.Same(Play.Get<Texture2D>(player, "texIdle"), Play.Get<Texture2D>(player, "_texture"));
            Assert.Equal(0, Play.Get<Int32>(player, "_currentFrame"));

            // 200 frames could carry the player 800 pixels, the whole window width, so ending
            // between -10 and 0 shows the left wall stopped it.
            play.Step(200, Keys.Left);
            Assert.InRange(Position(player).X, -10, 0);
        }

        [Fact]
        public void UpJumpsOnceUntilGravityBringsThePlayerBackToItsLine()
        {
            using Play play = new Play();
            PlayerSprite player = Play.Get<PlayerSprite>(play.StartGame(), "player");
            play.Step(2);
            Single line = Position(player).Y;

            play.Step(1, Keys.Up);
            // One frame of Up lifts the player 10 pixels.
            Assert.Equal(line - 10, Position(player).Y);
            // Still held in the air: no second lift.
            play.Step(10, Keys.Up);
            Assert.InRange(Position(player).Y, line - 55, line - 45);

            play.Step(80);
            // Eighty idle frames bring it back within a few pixels of the line, with hasJump
            // cleared.
            Assert.InRange(Position(player).Y, line - 1, line + 6);
            Assert.False(Play.Get<Boolean>(player, "hasJump"));
        }

        [Fact]
        public void EveryOneAndAHalfSecondsThreeToFivePickupsFallAnimatedAndVanishPastTheBottom()
        {
            using Play play = new Play();
            GameScreen game = play.StartGame();
            List<GemSprite> gems = Play.Get<List<GemSprite>>(game, "lesGems");
            List<DiamondSprite> diamonds = Play.Get<List<DiamondSprite>>(game, "lesDiamands");

            // Together with the frame StartGame already ran, 92 more frames drop nothing and the
            // next one drops three to five pickups, gems and diamonds counted together.
            play.Step(92);
            Assert.Empty(gems);
            Assert.Empty(diamonds);
            play.Step(1);
            Assert.InRange(gems.Count + diamonds.Count, 3, 5);

            // Six frames move this gem's animation off frame 0; placed at y 600, the bottom of the
            // window, it is gone after one frame.
            GemSprite gem = new GemSprite(Play.Get<Texture2D>(game, "texGem"), 1, 5, new Vector2(100, 0), new Vector2(0, 1));
            gems.Add(gem);
            play.Step(6);
            Assert.NotEqual(0, Play.Get<Int32>(gem, "_currentFrame"));
            Play.Set(gem, "_position", new Vector2(100, 600));
            play.Step(1);
            Assert.DoesNotContain(gem, gems);
        }

        [Fact]
        public void EnemiesFallAtHalfSizeStopOnTheGroundLineAndVanishFrom300To999MillisecondsLater()
        {
            using Play play = new Play();
            GameScreen game = play.StartGame();
            List<EnnemiSprite> enemies = Play.Get<List<EnnemiSprite>>(game, "lesEnnemies");
            play.Step(93);
            Assert.InRange(enemies.Count, 1, 7);

            EnnemiSprite enemy = enemies[0];
            Texture2D texture = Play.Get<Texture2D>(enemy, "_texture");
            Assert.Equal(new Point(texture.Width / 2, texture.Height / 2), enemy.HitBox.Size);
            // Away from the player, just above the ground line (400 + 64).
            Play.Set(enemy, "_position", new Vector2(700, 440));
            // At most 20 frames, stopping once the box top has passed the line at 464.
            for (Int32 i = 0; i < 20 && enemy.HitBox.Y <= 464; i++)
                play.Step(1);
            Single ground = Position(enemy).Y;
            Assert.InRange(ground, 465, 470);

            // The two waits bracket the range in the test's name: after 17 frames the enemy is
            // still there and not moving, after 46 more it is gone.
            play.Step(17);
            Assert.Equal(ground, Position(enemy).Y);
            Assert.Contains(enemy, enemies);
            play.Step(46);
            Assert.DoesNotContain(enemy, enemies);
        }

        [Fact]
        public void TouchingAGemDiamondOrEnemyScoresAndRemovesItAndTheScoreTurnsRedBelowZero()
        {
            using Play play = new Play();
            GameScreen game = play.StartGame();
            PlayerSprite player = Play.Get<PlayerSprite>(game, "player");
            // on is the top-left corner of the player's box, so sprites planted there overlap it.
            Vector2 on = player.HitBox.Location.ToVector2();
            List<GemSprite> gems = Play.Get<List<GemSprite>>(game, "lesGems");

            // The player's box is one frame of its run sheet, not the whole sheet.
            gems.Add(new GemSprite(Play.Get<Texture2D>(game, "texGem"), 1, 5, on + new Vector2(Play.Get<Texture2D>(player, "texIdle").Width + 1, 0), Vector2.Zero));
            // The first gem sits one pixel beyond the idle texture's width and must remain; this
            // one, on the player, is taken for 10 points.
            gems.Add(new GemSprite(Play.Get<Texture2D>(game, "texGem"), 1, 5, on, Vector2.Zero));
            play.Step(1);
            Assert.Equal(10, Play.Get<Int32>(game, "pointage"));
            Assert.Single(gems);

            Play.Get<List<DiamondSprite>>(game, "lesDiamands").Add(new DiamondSprite(Play.Get<Texture2D>(game, "texDiamond"), on, Vector2.Zero));
            play.Step(1);
            // A diamond adds 50, to 60, and the score shows lime green.
            Assert.Equal(60, Play.Get<Int32>(game, "pointage"));
            Assert.Equal(Color.LimeGreen, Play.Get<Color>(game, "couleurPointage"));

            List<EnnemiSprite> enemies = Play.Get<List<EnnemiSprite>>(game, "lesEnnemies");
            enemies.Add(new EnnemiSprite(Play.Get<List<Texture2D>>(game, "TexEnnemies")[0], on, Vector2.Zero));
            play.Step(2);
            // An enemy takes 100, to -40, and below zero the score turns crimson.
            Assert.Equal(-40, Play.Get<Int32>(game, "pointage"));
            Assert.Empty(enemies);
            Assert.Equal(Color.Crimson, Play.Get<Color>(game, "couleurPointage"));
        }
    }
}
