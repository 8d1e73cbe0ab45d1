/*
 * Shows the intro screen that comes before a Notebook round. Four layers of background tiles
 * scroll left at different speeds, and a "Press A to Continue, B to Exit" prompt slides in from
 * the left. In single-player Notebook mode the screen shows instructions; otherwise it shows a
 * pass-the-controller message and the round text. LoadContent builds the layers and starts the
 * slide animation, and Update moves the layers and runs down a short delay, but only while the
 * screen is active. HandleInput starts gameplay once that delay has passed, or returns to the main
 * menu. Draw reads the current player's name and round from GameSession.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using ZoomEngine.Animation;


namespace CALBERA
{
    class Notebook_Intro : GameScreen
    {
        ContentManager content;
        SpriteFont nevis24;
        Texture2D background;
        Texture2D instructions;
        /// <summary>
        /// Seconds left before A or Space may start gameplay; it is set in the constructor, reduced
        /// in Update only while the screen is active, and checked in HandleInput.
        /// </summary>
        double count;

        Texture2D background1;
        Texture2D background2;
        Texture2D background3;
        Texture2D background4;

        /// <summary>
        /// One manager per scroll layer, each holding two tiles placed 1280 apart, so one tile can
        /// follow the other across the screen.
        /// </summary>
        GameObjectManager bg;
        GameObjectManager bg2;
        GameObjectManager bg3;
        GameObjectManager bg4;
        Color bgColor;
        /// <summary>
        /// Base horizontal velocity; bg uses it whole, bg2 half, bg3 a quarter and bg4 a sixth,
        /// giving -0.25, -0.125, -0.0625 and about -0.0417.
        /// </summary>
        float bgSpeed;

        //gameover element

        Texture2D scoreBG;
        Texture2D continueBG;
        /// <summary>
        /// Written by the slide animation's Apply on each tick and read in Draw, which offsets the
        /// prompt text by 400 from its X.
        /// </summary>
        Vector2 continuePosition;

        public Notebook_Intro()
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
            // With 0.5 here, an A or Space press in roughly the first half second of active
            // updates does not start gameplay.
            count = .5;
        }

        public override void LoadContent()
        {
            // Creates a ContentManager to load content used by this screen.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            nevis24 = content.Load<SpriteFont>("Fonts/Nevis24");
            background = content.Load<Texture2D>("Images/classic_bg2");
            instructions = content.Load<Texture2D>("Images/notebook_instructions");
            background1 = content.Load<Texture2D>("Images/notebook_bg");
            background2 = content.Load<Texture2D>("Images/classic_bg_2");
            background3 = content.Load<Texture2D>("Images/classic_bg_3");
            background4 = content.Load<Texture2D>("Images/classic_bg_4");
            continueBG = content.Load<Texture2D>("Images/continue");
            scoreBG = content.Load<Texture2D>("Images/retry_score_bg");

            bg = new GameObjectManager(2);
            bg2 = new GameObjectManager(2);
            bg3 = new GameObjectManager(2);
            bg4 = new GameObjectManager(2);

            bgColor = Color.White;
            bgSpeed = -.25f;
            // Each layer gets two tiles, at X = 0 and X = 1280, with the same layer velocity and
            // no acceleration, so the pair moves as a strip.
            for (int i = 0; i < 2; ++i)
            {
                GameObject go = new GameObject();
                go.position = new Vector2(i * 1280, 0);
                go.velocity = new Vector2(bgSpeed, 0);
                go.acceleration = Vector2.Zero;
                go.color = bgColor;
                bg.objects.Add(go);
            }
            for (int i = 0; i < 2; ++i)
            {
                GameObject go = new GameObject();
                go.position = new Vector2(i * 1280, 0);
                go.velocity = new Vector2(bgSpeed / 2, 0);
                go.acceleration = Vector2.Zero;
                go.color = bgColor;
                bg2.objects.Add(go);
            }
            for (int i = 0; i < 2; ++i)
            {
                GameObject go = new GameObject();
                go.position = new Vector2(i * 1280, 0);
                go.velocity = new Vector2(bgSpeed / 4, 0);
                go.acceleration = Vector2.Zero;
                go.color = bgColor;
                bg3.objects.Add(go);
            }
            for (int i = 0; i < 2; ++i)
            {
                GameObject go = new GameObject();
                go.position = new Vector2(i * 1280, 0);
                go.velocity = new Vector2(bgSpeed / 6, 0);
                go.acceleration = Vector2.Zero;
                go.color = bgColor;
                bg4.objects.Add(go);
            }

            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);


            //set up the continue element

            continuePosition = new Vector2(-1280, viewport.Height - 120);


            // Animates continuePosition from X = -1280 to X = 0 over a duration of 1,
            // decelerating, while Y stays at the viewport height minus 120; Game1.clockManager
            // drives it and Apply writes each value back into the field.
            Vector2FromToAnimation continueAnimation = new Vector2FromToAnimation(Game1.clockManager)
            {
                From = continuePosition,
                To = new Vector2(0, continuePosition.Y),
                Duration = 1,
                ProgressTransform = ProgressTransforms.Decelerate(8),
                Apply = c => continuePosition = c
            };
            continueAnimation.Start();

            // Tells XNA not to try to catch up on the time spent loading content, so the first
            // Update does not get one large elapsed step.
            ScreenManager.Game.ResetElapsedTime();

        }

        public override void UnloadContent()
        {
            // Releases everything this screen loaded through its own ContentManager.
            content.Unload();
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            // When the screen is not active, the layers and the countdown both freeze.
            if (IsActive)
            {
                count -= gameTime.ElapsedGameTime.TotalSeconds;
                foreach (GameObject o in bg.objects)
                {
                    // A tile whose X has dropped below -1280 is moved to X = 1280 and is not
                    // updated on that frame; otherwise it moves by its velocity.
                    if (o.position.X < -1280)
                        o.position.X = 1280;
                    else
                        o.Update(gameTime);

                }
                // Same wrap rule for the half-speed layer.
                foreach (GameObject o in bg2.objects)
                {
                    if (o.position.X < -1280)
                        o.position.X = 1280;
                    else
                        o.Update(gameTime);

                }
                // Same wrap rule for the quarter-speed layer.
                foreach (GameObject o in bg3.objects)
                {
                    if (o.position.X < -1280)
                        o.position.X = 1280;
                    else
                        o.Update(gameTime);

                }

                // Same wrap rule for the slowest layer.
                foreach (GameObject o in bg4.objects)
                {
                    if (o.position.X < -1280)
                        o.position.X = 1280;
                    else
                        o.Update(gameTime);

                }
            }

        }

        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            // Look up inputs for the active player profile.
            int playerIndex = (int)ControllingPlayer;

            // Reads the keyboard and gamepad state for the player who controls this screen.
            KeyboardState keyboardState = input.CurrentKeyboardStates[playerIndex];
            GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];

            bool gamePadDisconnected = !gamePadState.IsConnected &&
                input.GamePadWasConnected[playerIndex];
            Vector2 thumbstick = Vector2.Zero;
            // Sets player one's gamepad vibration to zero on every input pass, so any rumble stops
            // while this screen is up.
            GamePad.SetVibration(PlayerIndex.One, 0, 0f);

            if (gamePadState.IsButtonDown(Buttons.A) ||
                            keyboardState.IsKeyDown(Keys.Space))
            {
                // Ignores A or Space until count has gone below zero.
                if (count < 0)
                {
                    // Moves on to Notebook_Gameplay through the loading screen, keeping the same
                    // controlling player.
                    LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new Notebook_Gameplay());
                }

            }
            if (gamePadState.IsButtonDown(Buttons.B) ||
                keyboardState.IsKeyDown(Keys.Enter))
            {
                // B or Enter goes back to the background and main menu screens right away, with no
                // delay check and no controlling player.
                LoadingScreen.Load(ScreenManager, false, null, new BackgroundScreen(), new MainMenuScreen());
            }

        }

        public override void Draw(GameTime gameTime)
        {
            // currentPlayerIndex is 1-based here, so player 1 reads players[0]; a value of 0 would
            // index -1 and throw.
            string roundText = GameSession.players[GameSession.currentPlayerIndex-1].Name+" - Round "+ GameSession.currentRound;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);

            Vector2 textSize = nevis24.MeasureString(roundText);
            // Centers the text in the viewport: a 1280x720 viewport and 300x40 text give (490,
            // 340), and the text is then drawn 25 pixels higher.
            Vector2 textPosition = (viewportSize - textSize) / 2.0f;

            // Clears to white before anything else is drawn this frame.
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target,
                                         Color.White, 0, 0);
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            spriteBatch.Begin();


            // Layers are drawn from slowest to fastest so that faster layers appear on top; only
            // this back layer uses bgColor at full alpha, and the others are tinted DimGray.
            foreach (GameObject go in bg4.objects)
            {
                spriteBatch.Draw(background1, go.position, null, new Color(bgColor.R, bgColor.G, bgColor.B, (byte)255), go.rotation, Vector2.Zero, 1, SpriteEffects.None, 0);
            }
            foreach (GameObject go in bg3.objects)
            {
                spriteBatch.Draw(background4, go.position, null, Color.DimGray, go.rotation, Vector2.Zero, 1, SpriteEffects.None, 0);
            }
            foreach (GameObject go in bg2.objects)
            {
                spriteBatch.Draw(background3, go.position, null, Color.DimGray, go.rotation, Vector2.Zero, 1, SpriteEffects.None, 0);
            }
            foreach (GameObject go in bg.objects)
            {
                spriteBatch.Draw(background2, go.position, null, Color.DimGray, go.rotation, Vector2.Zero, 1, SpriteEffects.None, 0);
            }
            // The instructions image is centered on X = 640, which is half the 1280 tile width,
            // and is drawn 100 pixels from the top.
            if (GameSession.mode == "Notebook" && !GameSession.multiplayer)
            {
                spriteBatch.Draw(instructions, new Vector2(640 - (instructions.Width / 2), 100), Color.White);
            }
            else
            {
                Vector2 holderPosition;
                // Measures the message so it can be centered horizontally and placed 165 pixels
                // above the bottom of the viewport.
                Vector2 holderSize = nevis24.MeasureString("PASS THE CONTROLLER TO " + GameSession.players[GameSession.currentPlayerIndex - 1].Name);
                holderPosition = new Vector2((viewportSize.X - holderSize.X) / 2.0f, viewport.Height - 165);

                TextObject passController = new TextObject("PASS THE CONTROLLER TO " + GameSession.players[GameSession.currentPlayerIndex - 1].Name, nevis24, holderPosition);
                passController.textColor = new Color(50, 50, 50);

                // Draws the message in dark gray with a green stroke, and the round text above the
                // screen center.
                passController.DrawWithStroke(spriteBatch, 0, Color.Green);
                spriteBatch.DrawString(nevis24, roundText, new Vector2(textPosition.X, textPosition.Y - 25f), new Color(50, 50, 50));
            }
            // The prompt follows the slide animation, moving from X = -880 to X = 400.
            spriteBatch.DrawString(nevis24, "Press A to Continue, B to Exit", new Vector2(continuePosition.X + 400, viewport.Height - 120), new Color(50, 50, 50));
            spriteBatch.End();

            // If the game is transitioning on or off, fade it out to black.
            if (TransitionPosition > 0)
                ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);

        }
        public void GameOver()
        {

        }

    }
}
