/*
 * Shows a scrolling layered background with an instruction image and a "continue" banner that
 * slides in from the left, then sends the player on or back to the menu. LoadContent builds four
 * two-tile background layers and starts the banner animation. Update runs down a short countdown
 * and moves three of the layers. HandleInput opens the next screen on A or Space once the
 * countdown has passed zero, or returns to the main menu on B or Enter. Draw paints the layers
 * back to front, then the instructions and the banner.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.IO.IsolatedStorage;
using ZoomEngine.Animation;

namespace CALBERA
{
    /// <summary>
    /// All fields are filled in LoadContent, so Update, HandleInput and Draw depend on it having
    /// run first.
    /// </summary>
    class Classic_Intro2 : GameScreen
    {
        /// <summary>
        /// Created on the first LoadContent and kept on later calls; UnloadContent releases
        /// everything loaded through it.
        /// </summary>
        ContentManager content;

        SpriteFont nevis24;

        Texture2D background;
        Texture2D instructions;
        /// <summary>
        /// Seconds left before A or Space is accepted. It starts at 0.5 and drops only in frames
        /// where IsActive is true.
        /// </summary>
        double count;

        private Texture2D background1;
        private Texture2D background2;
        private Texture2D background3;
        private Texture2D background4;
        /// <summary>
        /// Each manager holds the two tiles of one layer. bg moves at bgSpeed, bg2 at half, bg3 at
        /// a quarter and bg4 at a sixth of it. Draw pairs them with background2, background3,
        /// background4 and background1 in that order.
        /// </summary>
        private GameObjectManager bg;
        private GameObjectManager bg2;
        private GameObjectManager bg3;
        private GameObjectManager bg4;

        private Color bgColor;
        /// <summary>
        /// Horizontal velocity of the front layer. It is negative, so tiles move toward smaller X,
        /// and the other layers use fractions of it.
        /// </summary>
        private float bgSpeed;
        Texture2D scoreBG;
        Texture2D continueBG;

        /// <summary>
        /// Only X is animated. Draw recomputes Y from the viewport height instead of reading it
        /// here.
        /// </summary>
        private Vector2 continuePosition;

        public Classic_Intro2()
        {
            this.TransitionOnTime = TimeSpan.FromSeconds(.5);
            this.TransitionOffTime = TimeSpan.FromSeconds(.5);
            // Matches the half-second transition, so A or Space can't move on before about half a
            // second of active time.
            count = .5;
        }

        public override void LoadContent()
        {
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            nevis24 = content.Load<SpriteFont>("Fonts/Nevis24");

            background = content.Load<Texture2D>("Images/classic_bg2");
            instructions = content.Load<Texture2D>("Images/campaign_instructions");
            this.background1 = content.Load<Texture2D>("Images/classic_bg_1");
            this.background2 = content.Load<Texture2D>("Images/classic_bg_2");
            this.background3 = content.Load<Texture2D>("Images/classic_bg_3");
            this.background4 = content.Load<Texture2D>("Images/classic_bg_4");

            this.continueBG = content.Load<Texture2D>("Images/continue");
            this.scoreBG = content.Load<Texture2D>("Images/retry_score_bg");

            this.bg = new GameObjectManager(2);
            this.bg2 = new GameObjectManager(2);
            this.bg3 = new GameObjectManager(2);
            this.bg4 = new GameObjectManager(2);
            this.bgColor = Color.White;
            this.bgSpeed = -0.25f;
            GameObject obj;
            // Two tiles per layer, at X = 0 and X = 1280, placed end to end so one covers the
            // screen while the other follows. Update moves a tile that has passed -1280 back to
            // 1280.
            for (int i = 0; i < 2; i++)
            {
                obj = new GameObject();
                obj.position = new Vector2(i * 1280, 0);
                obj.velocity = new Vector2(bgSpeed, 0);
                obj.acceleration = Vector2.Zero;
                obj.color = this.bgColor;
                bg.objects.Add(obj);
            }
            for (int i = 0; i < 2; i++)
            {
                obj = new GameObject();
                obj.position = new Vector2(i * 1280, 0);
                // Half the front speed: -0.25 / 2 = -0.125. bg3 gets -0.0625 and bg4 about
                // -0.0417.
                obj.velocity = new Vector2(bgSpeed / 2f, 0);
                obj.acceleration = Vector2.Zero;
                obj.color = this.bgColor;
                bg2.objects.Add(obj);
            }
            for (int i = 0; i < 2; i++)
            {
                obj = new GameObject();
                obj.position = new Vector2(i * 1280, 0);
                obj.velocity = new Vector2(bgSpeed / 4f, 0);
                obj.acceleration = Vector2.Zero;
                obj.color = this.bgColor;
                bg3.objects.Add(obj);
            }
            for (int i = 0; i < 2; i++)
            {
                obj = new GameObject();
                obj.position = new Vector2(i * 1280, 0);
                obj.velocity = new Vector2(bgSpeed / 6f, 0);
                obj.acceleration = Vector2.Zero;
                obj.color = this.bgColor;
                bg4.objects.Add(obj);
            }

            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);
            // Starts the banner one full 1280-wide width to the left, 120 pixels above the bottom
            // edge.
            this.continuePosition = new Vector2(-1280, viewport.Height - 120);
 
            // Moves continuePosition from X = -1280 to X = 0 at the same Y, easing out through
            // Decelerate(8). Apply writes each step back into the field that Draw reads.
            var animation = new Vector2FromToAnimation(Game1.clockManager)
            {
                From = continuePosition,
                To = new Vector2(0, continuePosition.Y),
                Duration = 1,
                ProgressTransform = ProgressTransforms.Decelerate(8),
                Apply = (v) => { continuePosition = v; }
            };


            animation.Start();
            // Resets the game's elapsed-time counter so the time spent loading isn't treated as
            // one long frame by the next Update.
            ScreenManager.Game.ResetElapsedTime();
        }

        public override void UnloadContent()
        {
            // Releases every asset loaded through this screen's ContentManager.
            content.Unload();
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            if (IsActive)
            {
                // Example: at 60 updates per second each step subtracts about 0.0167, so count
                // falls below zero after about 30 active frames.
                count -= gameTime.ElapsedGameTime.TotalSeconds;

                foreach (var obj in bg.objects)
                {
                    // A tile past -1280 jumps to 1280 and skips its own Update that frame. With
                    // the tiles 1280 apart, this keeps them end to end, give or take one frame's
                    // movement.
                    if (obj.position.X < -1280) obj.position.X = 1280;
                    else obj.Update(gameTime);
                }
                foreach (var obj in bg2.objects)
                {
                    if (obj.position.X < -1280) obj.position.X = 1280;
                    else obj.Update(gameTime);
                }
                foreach (var obj in bg3.objects)
                {
                    if (obj.position.X < -1280) obj.position.X = 1280;
                    else obj.Update(gameTime);
                }
            }
        }

        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            // ControllingPlayer is nullable, and .Value throws InvalidOperationException when no
            // controlling player is set.
            int playerIndex = (int)ControllingPlayer.Value;

            KeyboardState keyboardState = input.CurrentKeyboardStates[playerIndex];
            GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];

            bool gamePadDisconnected = !gamePadState.IsConnected &&
                                       input.GamePadWasConnected[playerIndex];

            Vector2 position = Vector2.Zero;
            // Turns off rumble on player one's pad on every input pass, whichever player controls
            // the screen.
            GamePad.SetVibration(PlayerIndex.One, 0, 0);

            if (gamePadState.IsButtonDown(Buttons.A) || keyboardState.IsKeyDown(Keys.Space))
            {
                // This check runs on every call, so a button already held when count passes zero
                // triggers the load without a fresh press.
                if(count<0)
                    LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new Story_Intro());
            }
            if (gamePadState.IsButtonDown(Buttons.B) || keyboardState.IsKeyDown(Keys.Enter))
            {
                // This path is not gated by count, so B or Enter goes back to the main menu at
                // once.
                LoadingScreen.Load(ScreenManager, false, null,
                    new BackgroundScreen(),
                    new MainMenuScreen());
            }

        }

        public override void Draw(GameTime gameTime)
        {
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);
            // clear screen
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.White, 0, 0);

            // draw background
            SpriteBatch spritebatch = ScreenManager.SpriteBatch;
            spritebatch.Begin();
            // Painted back to front: bg4 with background1 first and bg with background2 last, so
            // the faster layers cover the slower ones.
            foreach (var obj in bg4.objects)
                spritebatch.Draw(background1, obj.position, null,
                    new Color(this.bgColor.R, this.bgColor.G, this.bgColor.B, (byte)255),
                    obj.rotation, Vector2.Zero, 1, SpriteEffects.None, 0);
            foreach (var obj in bg3.objects)
                spritebatch.Draw(background4, obj.position, null,
                    new Color(this.bgColor.R, this.bgColor.G, this.bgColor.B, (byte)255),
                    obj.rotation, Vector2.Zero, 1, SpriteEffects.None, 0);
            foreach (var obj in bg2.objects)
                spritebatch.Draw(background3, obj.position, null,
                    new Color(this.bgColor.R, this.bgColor.G, this.bgColor.B, (byte)255),
                    obj.rotation, Vector2.Zero, 1, SpriteEffects.None, 0);
            foreach (var obj in bg.objects)
                spritebatch.Draw(background2, obj.position, null,
                    new Color(this.bgColor.R, this.bgColor.G, this.bgColor.B, (byte)255),
                    obj.rotation, Vector2.Zero, 1, SpriteEffects.None, 0);

            // Centered on X = 640, half of a 1280-wide screen, whatever the real viewport width. A
            // 600-pixel-wide image lands at X = 340.
            spritebatch.Draw(instructions, new Vector2(640- instructions.Width/2, 100), Color.White);

            spritebatch.Draw(continueBG, new Vector2(continuePosition.X, viewport.Height - 120), Color.White);
            spritebatch.End();


            // If the screen is in the process of transitioning on or off,
            // fade it out to black.
            if (TransitionPosition > 0)
                ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
        }

        public void GameOver()
        {
        }
    }
}
