/*
 * The keyboard-driven player, with left/right running, an idle pose and an Up-key jump under
 * constant gravity. Update reads the current and previous keyboard states from KeyboardService. It
 * swaps between the run and idle textures, moves the sprite vertically every frame by its own
 * velocity, and advances the run animation and horizontal movement only while Left or Right is
 * held. The starting position serves as the ground line that ends a jump, and Draw mirrors the
 * frame to face the last direction.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using MonoGame.Tools.Services;
using MonoGame.Tools.Sprites;
using System;

namespace DemoScreen.Metiers
{
    public class PlayerSprite : KeyboardSprite
    {
        private const int MILLISECONDS_PER_FRAME = 85;
        private const int _MINIMUMFRAME = 0;
        private const int _MAXIMUMFRAME = 9;
        private Texture2D texRun;
        private Texture2D texIdle;
        private Vector2 velocite;
        private Vector2 positionInitial;
        private bool hasJump;
        SpriteEffects isInverse = SpriteEffects.None;

        /// <summary>
        /// hasJump starts true, so gravity runs at once. In frame 1 the velocity becomes 0.15. In
        /// frame 2 the sprite drops 0.15 below positionInitial.Y, hasJump clears and the velocity
        /// resets, which lets Up trigger the first jump.
        /// </summary>
        public PlayerSprite(Texture2D texture, Texture2D textureIdle, Int32 rows, Int32 columns, Vector2 position, Vector2 speed) : 
            base(texture, rows, columns, position, speed, rows * columns, MILLISECONDS_PER_FRAME)
        {
            texRun = texture;
            texIdle = textureIdle;
            hasJump = true;
            positionInitial = position;
        }

        public override void Update(GameTime gameTime, Rectangle clientBound,SoundEffect effect)
        {
            KeyboardService keyboard = ServicesHelper.GetService<KeyboardService>();
            KeyboardState currentState = keyboard.CurrentState;
            KeyboardState previousState = keyboard.PreviousState;
            Vector2 directionDeplacement = Vector2.Zero;
            bool isMoving = true;
            // The vertical velocity is applied before any key check, so a jump keeps rising or
            // falling even when no horizontal key is held.
            _position += velocite;
            
            // With no key down the idle texture is shown at frame 0. Up alone counts as a pressed
            // key, so it skips this branch and only isMoving turns false below.
            if (currentState.GetPressedKeys().Length == 0)
            {
                _texture = texIdle;
                isMoving = false;
                directionDeplacement = Vector2.Zero;
                _currentFrame = _MINIMUMFRAME;
            }
            else
            {
                if (currentState.IsKeyDown(Keys.Left))
                {
                    _texture = texRun;
                    directionDeplacement.X = -1; //Va à gauche
                    isInverse = SpriteEffects.None;
                }
                // Right is tested after Left, so holding both runs right with the frame flipped.
                if (currentState.IsKeyDown(Keys.Right))
                {
                    _texture = texRun;
                    directionDeplacement.X = 1; // Va à droite
                    isInverse = SpriteEffects.FlipHorizontally;
                }
                if (directionDeplacement == Vector2.Zero)
                {
                    isMoving = false;
                }
                // Any change in the set of held keys restarts the run cycle at frame 0.
                if (currentState != previousState)
                {
                    _currentFrame = _MINIMUMFRAME;
                }
            }
            
            // A jump lifts the sprite 10 pixels and sets an upward speed of 5. Gravity then adds
            // 0.15 per frame, so the rise stops after about 33 frames.
            if(currentState.IsKeyDown(Keys.Up) && !hasJump)
            {
                _position.Y -= 10;
                velocite.Y = -5f;
                hasJump = true;
                effect.Play();
            }

            if (hasJump)
            {
                var gravity = 1f;
                velocite.Y += 0.15f * gravity;
            }
            // The jump ends when the sprite falls back past its starting Y, and this also zeroes
            // the vertical velocity.
            if (_position.Y > positionInitial.Y)                
                hasJump = false;
            
            if(!hasJump)
            {
                velocite.Y = 0;
            }
            

            // Horizontal speed, animation and the wall check apply only while Left or Right is
            // held. Otherwise the sprite keeps its X.
            if (isMoving)
            {
                _speed = _initialSpeed * directionDeplacement; //les variablent sont minuscule (_initialSpeed et _speed) 
                // ceux avec le "_" sont accessibles avec la class en tant qu'enfant
                _timeSinceLastFrame += gameTime.ElapsedGameTime.Milliseconds;
                // At 85 ms per frame and about 16 ms per tick, the frame advances roughly every
                // sixth tick.
                if (_timeSinceLastFrame > _millisecondsPerFrame)
                {
                    _timeSinceLastFrame -= _millisecondsPerFrame;
                    _currentFrame++;
                    // The cycle wraps to 0 after the last frame, 9, so all ten frames play.
                    if (_currentFrame > _MAXIMUMFRAME)
                    {
                        _currentFrame = _MINIMUMFRAME;
                    }
                }
                // This is the base Update, which presumably applies _speed to the position.
                // HandleOutOfBound then undoes that step if it crossed a wall.
                Update();
                HandleOutOfBound(clientBound);
            }
        }
        

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The sheet has 1 row and 10 columns, so frame 7 is row 0, column 7.
            Int32 ligne = _currentFrame / _columns;  //Exemple : 0/21 = 0
            Int32 colonne = _currentFrame % _columns; //Exemple : 0 % 20 = 0
            Rectangle sourceRectangle = new Rectangle(colonne * _frameWidth, ligne * _frameHeight
                                                    , _frameWidth, _frameHeight);
            spriteBatch.Draw(_texture, _position, sourceRectangle, Color.White, 0f, Vector2.Zero,1.0f, isInverse, 0f);
        }

        

        // Fonction annexe permettant de gérer les rapprochements sur les murs
        protected override void HandleOutOfBound(Rectangle clientBounds)
        {
            // The allowed X range is from −10 up to just under the window width minus the idle
            // texture width plus 10. A step that leaves it is undone by subtracting the same
            // _speed.X.
            if (_position.X < -10 || _position.X >= clientBounds.Width - texIdle.Width + 10)
            {
                _position.X -= _speed.X;
            }
        }
    }
    
}
