/*
 * The main play screen. While not paused, it updates the player and three falling lists (diamonds,
 * gems, enemies) each frame. It then spawns new waves on timers, scores collisions, culls sprites
 * that are off-screen or have landed, and switches to an EndScreen when the score reaches a
 * threshold. Draw renders the scene in layers with the score, adding a pause overlay on top, and
 * HandleInput toggles pause with P.
 */
using DemoScreen.Metiers;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using MonoGame.Tools.Screens;
using MonoGame.Tools.Sprites;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galnelor.Sim.Tp2.TalleFen.Screens
{
    public class GameScreen : Screen
    {
        Texture2D background;
        Texture2D texGem;
        Texture2D texDiamond;
        Texture2D texPause;

        PlayerSprite player;
        private Int32 pointage;
        /// <summary>
        /// The enemy and pickup spawners share this interval, but each keeps its own accumulator.
        /// </summary>
        const int SPAWN_INTERVAL = 1500;
        private Int32 timeSinceLastSpawn;
        private Int32 timeSinceLastEnnemiSpawn;
        private List<DiamondSprite> lesDiamands;
        private List<GemSprite> lesGems;
        private List<EnnemiSprite> lesEnnemies;
        private List<Texture2D> TexEnnemies;
        private SpriteFont Arial18;
        private Color couleurPointage;
        private SoundEffect effect;
        private Boolean estEnPause;

        public GameScreen(Game game) : base(game)
        {
            // Initialize sprite
            lesDiamands = new List<DiamondSprite>();
            lesGems = new List<GemSprite>();
            lesEnnemies = new List<EnnemiSprite>();
            TexEnnemies = new List<Texture2D>();
            pointage = 0;
            couleurPointage = Color.LimeGreen;
            estEnPause = false;
        }
        public override void LoadContent()
        {            
            background = LoadTexture("Sprites/Background/background");
            //Textures du joueur
            Texture2D texRun = LoadTexture("Sprites/run");
            Texture2D texIdle = LoadTexture("Sprites/idle");

            //Textures des ennemies
            TexEnnemies.Add(LoadTexture("Sprites/Ennemies/0"));
            TexEnnemies.Add(LoadTexture("Sprites/Ennemies/1"));
            TexEnnemies.Add(LoadTexture("Sprites/Ennemies/2"));
            TexEnnemies.Add(LoadTexture("Sprites/Ennemies/3"));
            TexEnnemies.Add(LoadTexture("Sprites/Ennemies/4"));
            TexEnnemies.Add(LoadTexture("Sprites/Ennemies/5"));
            TexEnnemies.Add(LoadTexture("Sprites/Ennemies/6"));
            TexEnnemies.Add(LoadTexture("Sprites/Ennemies/7"));
            TexEnnemies.Add(LoadTexture("Sprites/Ennemies/8"));
            TexEnnemies.Add(LoadTexture("Sprites/Ennemies/9"));

            //Textures pour les items
            texGem = LoadTexture("Sprites/gem");
            texDiamond = LoadTexture("Sprites/diamond");

            //Texture pour la pause
            texPause = LoadTexture("Sprites/Background/pause");

            //Police de caractères
            Arial18 = Game.Content.Load<SpriteFont>(@"Fonts\Arial18");

            //Audio
            effect = Game.Content.Load<SoundEffect>("Audio/Jump");

            // The 1 row × 10 columns layout matches PlayerSprite's frames 0–9. The start Y of 400
            // + run texture height also becomes the player's ground line. The speed of 4 is
            // horizontal only.
            player = new PlayerSprite(
                texRun, 
                texIdle,
                1,
                10,
                new Vector2(
                        Game.Window.ClientBounds.Width/2,
                        400 + texRun.Height
                    ),
                new Vector2(
                        4,0
                    )
                );

        }
        public override void Update(GameTime gameTime) {
            if (!estEnPause) {
                // The jump sound is passed in so the player can play it when a jump begins.
                player.Update(gameTime, Game.Window.ClientBounds, effect);

                foreach (GemSprite gem in lesGems)
                {
                    gem.Update(gameTime, Game.Window.ClientBounds);
                }

                foreach (DiamondSprite diamond in lesDiamands)
                {
                    diamond.Update(gameTime, Game.Window.ClientBounds);
                }

                foreach (EnnemiSprite ennemi in lesEnnemies)
                {
                    ennemi.Update(gameTime, Game.Window.ClientBounds);
                }

                // The order matters. Sprites move first, then new ones spawn, then collisions are
                // tested on current positions, then leftovers are culled, and the win or lose
                // check sees this frame's final score.
                ChangerCouleurPointage();
                AjouterEnnemies(gameTime);
                AjouterPierre(gameTime);
                Collision();
                UnloadSprite(gameTime);
                GagnerOuPerdre();
            }
        }

        /// <summary>
        /// A score of 1000 or more wins and −500 or less loses. Either case adds an EndScreen and
        /// unloads this screen. The two ranges never overlap, so at most one screen is added.
        /// </summary>
        private void GagnerOuPerdre()
        {
            if(pointage>= 1000)
            {
                EndScreen screen = new EndScreen(Game, true);
                ScreenManager.AddScreen(screen);
                Unload();
            }
            if(pointage <= -500)
            {
                EndScreen screen = new EndScreen(Game, false);
                ScreenManager.AddScreen(screen);
                Unload();
            }
        }

        /// <summary>
        /// The score shows green at zero or above and red below zero.
        /// </summary>
        private void ChangerCouleurPointage()
        {
            if(pointage >= 0)
            {
                couleurPointage = Color.LimeGreen;
            }
            else
            {
                couleurPointage = Color.Crimson;
            }
        }

        public void AjouterEnnemies(GameTime gameTime)
        {
            timeSinceLastEnnemiSpawn += gameTime.ElapsedGameTime.Milliseconds;

            // The accumulator keeps its overshoot, so waves stay 1500 ms apart on average.
            if (timeSinceLastEnnemiSpawn >= SPAWN_INTERVAL)
            {
                timeSinceLastEnnemiSpawn -= SPAWN_INTERVAL;
                // The inclusive loop runs nb + 1 times, so every wave has at least one enemy, and
                // up to seven if Next excludes its upper bound.
                var nb = Random.Next(0, 7);
                for (int i = 0; i <= nb;i++)
                {
                    // Each enemy gets a random texture from the ten loaded ones, starts at the top
                    // edge at a random X, and falls straight down at a random speed.
                    lesEnnemies.Add(
                                new EnnemiSprite(
                                    TexEnnemies.ElementAt(Random.Next(0, TexEnnemies.Count)),
                                    new Vector2(
                                        Random.Next(0, Game.Window.ClientBounds.Width),
                                        0),
                                    new Vector2(
                                            0,
                                            Random.Next(2, 7)
                                        )
                                    )
                            );
                }
            }
        }

        /// <summary>
        /// Each list is walked over a ToList copy so hits can be removed during the loop. A diamond
        /// adds 50, a gem adds 10 and an enemy subtracts 100. For example, two enemy hits take a
        /// fresh game to −200.
        /// </summary>
        public void Collision()
        {
            foreach(DiamondSprite item in lesDiamands.ToList())
            {
                if (item.HitBox.Intersects(player.HitBox))
                {
                    lesDiamands.Remove(item);
                    pointage += 50;
                }
            }
            foreach(GemSprite item in lesGems.ToList())
            {
                if (item.HitBox.Intersects(player.HitBox))
                {
                    lesGems.Remove(item);
                    pointage += 10;
                }
            }
            foreach(EnnemiSprite ennemi in lesEnnemies.ToList())
            {
                if (ennemi.HitBox.Intersects(player.HitBox))
                {
                    lesEnnemies.Remove(ennemi);
                    pointage -= 100;
                }
            }
            
        }

        /// <summary>
        /// Gems and diamonds are dropped once their top edge passes the window bottom. Enemies stop
        /// once their top passes 400 plus the height of the first enemy texture, then stay until
        /// their own Despawn timer fires.
        /// </summary>
        public void UnloadSprite(GameTime gameTime)
        {
            foreach (GemSprite item in lesGems.ToList())
            {
                if(item.HitBox.Y > Game.Window.ClientBounds.Height)
                {
                    lesGems.Remove(item);

                }
            }
            foreach (DiamondSprite item in lesDiamands.ToList())
            {
                if (item.HitBox.Y > Game.Window.ClientBounds.Height)
                {
                    lesDiamands.Remove(item);

                }
            }

            foreach (EnnemiSprite item in lesEnnemies.ToList())
            {
                if (item.HitBox.Y > (400 + TexEnnemies.ElementAt(0).Height))
                {
                    item.ChangerSpeed(Vector2.Zero);
                    // Despawn is called only for stopped enemies, so the delay counts from the
                    // first frame each enemy spends on the ground.
                    if(item.Despawn(gameTime))
                        lesEnnemies.Remove(item);
                }
            }
        }

        /// <summary>
        /// This runs on the same 1500 ms rhythm as the enemy waves. The inclusive loop gives nb + 1
        /// pickups, so each wave has at least three.
        /// </summary>
        public void AjouterPierre(GameTime gameTime)
        {
            timeSinceLastSpawn += gameTime.ElapsedGameTime.Milliseconds;

            if (timeSinceLastSpawn >= SPAWN_INTERVAL)
            {
                timeSinceLastSpawn -= SPAWN_INTERVAL;
                var nb = Random.Next(2, 5);
                for (int i = 0; i <= nb; i++)
                {
                    Vector2 position = new Vector2(Random.Next(0, Game.Window.ClientBounds.Width),0);
                    // Only the draw of 1 gives a diamond, which is one chance in seven if Next
                    // excludes its upper bound. Diamonds fall at speeds from 3 up. Everything else
                    // becomes a five-frame gem that falls more slowly.
                    if (Random.Next(1, 8) == 1)
                    {
                        lesDiamands.Add(
                                new DiamondSprite(
                                    texDiamond,
                                    position,
                                    new Vector2(
                                            0,
                                            Random.Next(3, 8)
                                        )
                                    )
                            );
                    }
                    else
                    {
                        lesGems.Add(
                                new GemSprite(
                                    texGem,
                                    1,
                                    5,
                                    position,
                                    new Vector2(
                                            0,
                                            Random.Next(1, 5)
                                        )
                                    )
                            );
                    }   
                }
            }               
            
        }

        /// <summary>
        /// Later draws cover earlier ones, so the player sits above the pickups and enemies. The
        /// pause overlay is drawn last and covers the frozen scene, which still renders because
        /// Draw ignores the pause flag.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch.Begin();
            SpriteBatch.Draw(background, new Rectangle(0, 0, Game.Window.ClientBounds.Width, Game.Window.ClientBounds.Height), Color.White);
            SpriteBatch.DrawString(Arial18, $"Pointage : {pointage}", new Vector2(5, 5), couleurPointage);

            foreach (DiamondSprite diamond in lesDiamands)
            {
                diamond.Draw(SpriteBatch);
            }

            foreach (GemSprite gem in lesGems)
            {
                gem.Draw(SpriteBatch);
            }

            foreach (EnnemiSprite ennemi in lesEnnemies)
            {
                ennemi.Draw(SpriteBatch);
            }

            player.Draw(SpriteBatch);
            if (estEnPause)
            {
                SpriteBatch.Draw(texPause, new Rectangle(0, 0, Game.Window.ClientBounds.Width, Game.Window.ClientBounds.Height), Color.White);
            }
            SpriteBatch.End();
            
        }

        /// <summary>
        /// The pause flag does not gate input handling, so P can still clear the pause while Update
        /// is skipped.
        /// </summary>
        public override void HandleInput()
        {
            if (KeyboardService.IsKeyPressed(Microsoft.Xna.Framework.Input.Keys.P) && IsFocused)
            {
                if (estEnPause)
                {
                    estEnPause = false;
                }
                else
                {
                    estEnPause = true;
                }
            }
        }
    }
}
