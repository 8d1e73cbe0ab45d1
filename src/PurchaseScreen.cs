/*
 * Shows a purchase prompt for the trial version. An instruction image is drawn over four tiled
 * background layers, each given its own leftward speed. A or Space opens the marketplace through
 * Game1.showMarketplace, and B or Enter returns to the main menu. Update also goes to the main
 * menu on its own once Game1 reports the game is no longer a trial. LoadContent starts an
 * animation that writes its values into continuePosition through the Continue callback. That
 * animation is advanced by Game1's clock manager.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
using ZoomEngine.Animation;


namespace CALBERA
{
    class PurchaseScreen : GameScreen
    {

        ContentManager content;

        SpriteFont nevis24;

        Texture2D background;
        Texture2D instructions;

        double count;

        Texture2D background1, background2, background3, background4;
        /// <summary>
        /// Each manager holds one two-tile strip. bg scrolls fastest, and bg2, bg3 and bg4 are
        /// progressively slower.
        /// </summary>
        GameObjectManager bg, bg2, bg3, bg4;
        Color bgColor;
        float bgSpeed;

        Texture2D scoreBG;

        Texture2D continueBG; Vector2 continuePosition;

        public PurchaseScreen()
        {
            // Half-second fades are used when the screen enters and when it leaves.
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);

            count = 0.5;
        }

        public override void LoadContent()
        {
            // Created only once, so UnloadContent can release everything loaded through this
            // manager.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");


            nevis24 = content.Load<SpriteFont>("Fonts/Nevis24");
            background = content.Load<Texture2D>("Images/classic_bg2");
            instructions = content.Load<Texture2D>("Images/purchase_screen");

            background1 = content.Load<Texture2D>("Images/classic_bg_1");
            background2 = content.Load<Texture2D>("Images/classic_bg_2");
            background3 = content.Load<Texture2D>("Images/classic_bg_3");
            background4 = content.Load<Texture2D>("Images/classic_bg_4");

            continueBG = content.Load<Texture2D>("Images/purchase_button");
            scoreBG = content.Load<Texture2D>("Images/retry_score_bg");


            bg = new GameObjectManager(2);
            bg2 = new GameObjectManager(2);
            bg3 = new GameObjectManager(2);
            bg4 = new GameObjectManager(2);

            bgColor = Color.White;
            bgSpeed = -.25f;

            // Two tiles sit at x = 0 and x = 1280, one back-buffer width apart, so together they
            // cover 2560 pixels.
            for (int x = 0; x < 2; x++)
            {
                GameObject temp = new GameObject();
                temp.position = new Vector2(x * 1280, 0);
                temp.velocity = new Vector2(bgSpeed, 0);
                temp.acceleration = Vector2.Zero;
                temp.color = bgColor;
                bg.objects.Add(temp);
            }
            for (int x = 0; x < 2; x++)
            {
                GameObject temp = new GameObject();
                temp.position = new Vector2(x * 1280, 0);
                // The divisors give speeds of -0.25 for bg, -0.125 for bg2, -0.0625 for bg3 and
                // about -0.042 for bg4.
                temp.velocity = new Vector2(bgSpeed / 2, 0);
                temp.acceleration = Vector2.Zero;
                temp.color = bgColor;
                bg2.objects.Add(temp);
            }
            for (int x = 0; x < 2; x++)
            {
                GameObject temp = new GameObject();
                temp.position = new Vector2(x * 1280, 0);
                temp.velocity = new Vector2(bgSpeed / 4, 0);
                temp.acceleration = Vector2.Zero;
                temp.color = bgColor;
                bg3.objects.Add(temp);
            }
            for (int x = 0; x < 2; x++)
            {
                GameObject temp = new GameObject();
                temp.position = new Vector2(x * 1280, 0);
                temp.velocity = new Vector2(bgSpeed / 6, 0);
                temp.acceleration = Vector2.Zero;
                temp.color = bgColor;
                bg4.objects.Add(temp);
            }

            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);

            // The starting point is one full screen width off the left edge and 120 pixels above
            // the bottom; at 720 pixels high, Y is 600.
            continuePosition = new Vector2(-1280, viewport.Height - 120);

            // The animation moves from (-1280, 600) to (0, 600) with a Duration of 1.0, eased by
            // Decelerate(8.0f). Each step is handed to Continue, which stores it in
            // continuePosition.
            var continueAnimation = new Vector2FromToAnimation(CALBERA.Game1.clockManager)
            {
                From = continuePosition,
                To = new Vector2(0, continuePosition.Y),
                Duration = 1.0f,
                ProgressTransform = ProgressTransforms.Decelerate(8.0f),
                Apply = Continue
            };

            continueAnimation.Start();

            // Resets the game's elapsed-time counter so the time spent loading content is not
            // treated as one long frame.
            ScreenManager.Game.ResetElapsedTime();
        }

        public override void UnloadContent()
        {
            content.Unload();
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            if (IsActive)
            {
                // Counts down from the 0.5 set in the constructor by each frame's elapsed seconds.
                count -= gameTime.ElapsedGameTime.TotalSeconds;

                // Runs on every active frame, so the main menu is loaded as soon as the trial flag
                // clears, for example after a purchase.
                if (!Game1.trialMode)
                {
                    LoadingScreen.Load(ScreenManager, false, null, new BackgroundScreen(), new MainMenuScreen());
                }

                foreach (GameObject go in bg.objects)
                {
                    // Tiles start 1280 apart and move at equal speed. When one passes -1280, the
                    // other is near 0, so jumping to 1280 places it just behind its partner. The
                    // tile skips its Update on the frame it wraps.
                    if (go.position.X < -1280)
                    {
                        go.position.X = 1280;
                        continue;
                    }

                    go.Update(gameTime);
                }

                foreach (GameObject go in bg2.objects)
                {
                    if (go.position.X < -1280)
                    {
                        go.position.X = 1280;
                        continue;
                    }

                    go.Update(gameTime);
                }

                foreach (GameObject go in bg3.objects)
                {
                    if (go.position.X < -1280)
                    {
                        go.position.X = 1280;
                        continue;
                    }

                    go.Update(gameTime);
                }

            }
        }

        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            // Requires a controlling player, so the screen must be added with a non-null player
            // index.
            int playerIndex = (int)ControllingPlayer.Value;

            KeyboardState keyboardState = input.CurrentKeyboardStates[playerIndex];
            GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];

            bool gamePadDisconnected = !gamePadState.IsConnected &&
                                       input.GamePadWasConnected[playerIndex];

            Vector2 thumbsticks = Vector2.Zero;

            // Player one's vibration is set to zero on every input pass.
            GamePad.SetVibration(PlayerIndex.One, 0.0f, 0.0f);

            // IsButtonDown tests whether the button is held, not whether it was just pressed, so
            // showMarketplace is called on every input pass while A or Space stays down.
            if (gamePadState.IsButtonDown(Buttons.A) || keyboardState.IsKeyDown(Keys.Space))
            {
                Game1.showMarketplace(ControllingPlayer);
            }

            if (gamePadState.IsButtonDown(Buttons.B) || keyboardState.IsKeyDown(Keys.Enter))
            {
                // Loading both screens together puts the main menu on top of a background screen.
                LoadingScreen.Load(ScreenManager, false, null, new BackgroundScreen(), new MainMenuScreen());
            }

        }

        public override void Draw(GameTime gameTime)
        {

            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);

            // The clear fills only the colour target, with white.
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target,
                                               Color.White, 0, 0);

            SpriteBatch sb = ScreenManager.SpriteBatch;

            sb.Begin();

            /* menu background */
            foreach (GameObject go in bg4.objects)
            {
                sb.Draw(background1, go.position, null,
                    new Color(bgColor.R, bgColor.G, bgColor.B, (byte)255), go.rotation,
                    Vector2.Zero, 1.0f, SpriteEffects.None, 0);
            }
            foreach (GameObject go in bg3.objects)
            {
                sb.Draw(background4, go.position, null,
                    new Color(bgColor.R, bgColor.G, bgColor.B, (byte)255), go.rotation,
                    Vector2.Zero, 1.0f, SpriteEffects.None, 0);
            }
            foreach (GameObject go in bg2.objects)
            {
                sb.Draw(background3, go.position, null,
                    new Color(bgColor.R, bgColor.G, bgColor.B, (byte)255), go.rotation,
                    Vector2.Zero, 1.0f, SpriteEffects.None, 0);
            }
            foreach (GameObject go in bg.objects)
            {
                sb.Draw(background2, go.position, null,
                    new Color(bgColor.R, bgColor.G, bgColor.B, (byte)255), go.rotation,
                    Vector2.Zero, 1.0f, SpriteEffects.None, 0);
            }

            // The instruction image is drawn last, at the origin, so it covers the background
            // layers.
            sb.Draw(instructions, Vector2.Zero, Color.White);

            sb.End();

            // While the screen fades in or out, the back buffer is darkened by 255 minus
            // TransitionAlpha.
            if (TransitionPosition > 0)
                ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
        }


        public void GameOver()
        {

        }

        /// <summary>
        /// This is the Apply callback of the slide-in animation.
        /// </summary>
        void Continue(Vector2 v) { continuePosition = v; }

    }
}
