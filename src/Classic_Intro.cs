/*
 * Shows the screen before a round. Four layers, each of two 1280-wide tiles, scroll left at
 * different speeds behind either an instructions image or a pass-the-controller prompt with the
 * player's name and round. A continue banner slides in from the left. LoadContent builds the
 * layers and starts the banner animation. Update counts down a short delay and wraps tiles that
 * leave the screen. HandleInput starts Classic_Gameplay once that delay has passed, or returns to
 * the main menu. Draw reads GameSession each frame to pick the text.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using ZoomEngine.Animation;

namespace CALBERA
{
    class Classic_Intro : GameScreen
    {
        //Always dispose the ContentManager
        ContentManager content;
        SpriteFont nevis24;
        Texture2D background;
        Texture2D instructions;

        /// <summary>
        /// Seconds left before Start or Space is accepted. The constructor sets it, Update lowers
        /// it only while the screen is active, and HandleInput checks that it is below zero.
        /// </summary>
        double count;

        //Background & Foreground 
        Texture2D background1, background2, background3, background4;
        /// <summary>
        /// Each manager holds two tiles. bg moves at bgSpeed, bg2 at half, bg3 at a quarter and bg4
        /// at a sixth of it, and Draw paints them from bg4 up to bg.
        /// </summary>
        GameObjectManager bg;
        GameObjectManager bg2;
        GameObjectManager bg3;
        GameObjectManager bg4;
        Color bgColor;
        /// <summary>
        /// Negative, so every layer drifts left, and the divisors in LoadContent keep that sign.
        /// </summary>
        float bgSpeed;
        Texture2D scoreBG;
        Texture2D continueBG;
        /// <summary>
        /// Written by the SlideIn animation. Draw uses only its X and recomputes Y from the
        /// viewport.
        /// </summary>
        Vector2 continuePosition;

        public Classic_Intro()
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
            // Time covered by another screen does not count, because Update only subtracts while
            // IsActive.
            count = 0.5;
        }

        public override void LoadContent()
        {
            // The manager is created once, so a second load reuses it. UnloadContent releases
            // everything loaded through it.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            nevis24 = content.Load<SpriteFont>("Fonts/Nevis24");
            background = content.Load<Texture2D>("Images/classic_bg2");
            instructions = content.Load<Texture2D>("Images/classic_instructions");

            background1 = content.Load<Texture2D>("Images/classic_bg_1");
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
            bgSpeed = -0.25f;

            // Tiles go at X 0 and X 1280, so the second begins exactly where the first ends.
            for (int i = 0; i < 2; ++i)
            {
                GameObject gO = new GameObject();
                gO.position = new Vector2(i * 1280, 0);
                gO.velocity = new Vector2(bgSpeed, 0);
                gO.acceleration = Vector2.Zero;
                gO.color = bgColor;
                bg.objects.Add(gO);
            }

            for (int i = 0; i < 2; ++i)
            {
                GameObject gO = new GameObject();
                gO.position = new Vector2(i * 1280, 0);
                gO.velocity = new Vector2(bgSpeed / 2, 0);
                gO.acceleration = Vector2.Zero;
                gO.color = bgColor;
                bg2.objects.Add(gO);
            }

            for (int i = 0; i < 2; ++i)
            {
                GameObject gO = new GameObject();
                gO.position = new Vector2(i * 1280, 0);
                gO.velocity = new Vector2(bgSpeed / 4, 0);
                gO.acceleration = Vector2.Zero;
                gO.color = bgColor;
                bg3.objects.Add(gO);
            }

            for (int i = 0; i < 2; ++i)
            {
                GameObject gO = new GameObject();
                gO.position = new Vector2(i * 1280, 0);
                // bgSpeed / 6 is about -0.0417, the slowest layer, drawn furthest back.
                gO.velocity = new Vector2(bgSpeed / 6, 0);
                gO.acceleration = Vector2.Zero;
                gO.color = bgColor;
                bg4.objects.Add(gO);
            }

            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);

            // The banner starts a full 1280 left of X 0, 120 pixels above the bottom of the
            // viewport.
            continuePosition = new Vector2(-1280, viewport.Height - 120);
            Vector2FromToAnimation SlideIn = new Vector2FromToAnimation(Game1.clockManager);
            SlideIn.From = continuePosition;
            SlideIn.To = new Vector2(0, continuePosition.Y);
            SlideIn.Duration = 1.0;
            SlideIn.ProgressTransform = ProgressTransforms.Decelerate(8.0f);
            // The animation passes each eased value to this callback, which stores it for Draw to
            // read on the next frame.
            SlideIn.Apply = v => continuePosition = v;
            SlideIn.Start();

            // Makes the next Update see a normal frame time, not the time spent loading the
            // textures above.
            ScreenManager.Game.ResetElapsedTime();
        }

        public override void UnloadContent()
        {
            content.Unload();  
        }
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            //Update the transition	
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            if (IsActive)
            {
                // At 60 frames per second each frame subtracts about 0.0167, so 0.5 drops below
                // zero after roughly 31 active frames.
                count -= gameTime.ElapsedGameTime.TotalSeconds;

                //Update Background
                foreach (GameObject gO in bg.objects)
                {
                    // A tile past X -1280 is entirely off the left edge and jumps to 1280. On that
                    // frame it skips its own Update.
                    if (gO.position.X < -1280)
                        gO.position.X = 1280;
                    else
                        gO.Update(gameTime);
                }
                foreach (GameObject gO in bg2.objects)
                {
                    if (gO.position.X < -1280)
                        gO.position.X = 1280;
                    else
                        gO.Update(gameTime);
                }
                foreach (GameObject gO in bg3.objects)
                {
                    if (gO.position.X < -1280)
                        gO.position.X = 1280;
                    else
                        gO.Update(gameTime);
                }

                foreach (GameObject gO in bg4.objects)
                {
                    if (gO.position.X < -1280)
                        gO.position.X = 1280;
                    else
                        gO.Update(gameTime);
                }
            }
        }

        public override void HandleInput(InputState input)
        {
            // Rejects a null state before indexing its per-player arrays.
            if (input == null)
                throw new ArgumentNullException("input");

            // Look up inputs for the active player profile.
            int playerIndex = (int)ControllingPlayer.Value;

            KeyboardState keyboardState = input.CurrentKeyboardStates[playerIndex];
            GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];

            bool gamePadDisconnected = !gamePadState.IsConnected &&
                                       input.GamePadWasConnected[playerIndex];

            Vector2 movement = Vector2.Zero;

            // Rumble Handling
            GamePad.SetVibration(PlayerIndex.One, 0, 0);

            //Start the round once the delay has passed
            if (gamePadState.IsButtonDown(Buttons.Start) ||
                keyboardState.IsKeyDown(Keys.Space))
            {
                // A press before the delay runs out does nothing and is not remembered. A press
                // after it replaces this screen with Classic_Gameplay through LoadingScreen.
                if (count < 0)
                {
                    //Creates a new LoadingScreen with the GameplayScreen substituted in the place of the current screen
                    LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new Classic_Gameplay());
                }

            }

            //Return to the main menu
            if (gamePadState.IsButtonDown(Buttons.Back) ||
                keyboardState.IsKeyDown(Keys.Enter))
            {
                // Back or Enter works at any time, with no delay, and loads the background and
                // main menu with no controlling player.
                LoadingScreen.Load(ScreenManager, false, null, new BackgroundScreen(), new MainMenuScreen());
            }
        }

        public override void Draw(GameTime gameTime)
        {
            // currentPlayerIndex is used one-based. A value of 0, or one greater than the number
            // of players, throws here. An example result is "Name - Round 3".
            string player = GameSession.players[GameSession.currentPlayerIndex - 1].Name + " - Round " + GameSession.currentRound;


            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);
            Vector2 playerTextSize = nevis24.MeasureString(player);
            // Centres the text on both axes. The multiplayer branch later lifts it 25 pixels.
            Vector2 playerTextPosition = (viewportSize - playerTextSize) / 2;

            // Clear the back buffer.
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target,
                                               Color.White, 0, 0);

            // Blit the background.
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            spriteBatch.Begin();

            // Painted back to front, so bg, using background2, ends up on top. Each layer is drawn
            // with bgColor and its alpha forced to 255.
            foreach (GameObject gO in bg4.objects)
                spriteBatch.Draw(background1, gO.position, null, new Color(bgColor.R, bgColor.G, bgColor.B, (byte)255), gO.rotation, Vector2.Zero, 1.0f, SpriteEffects.None, 0);
            foreach (GameObject gO in bg3.objects)
                spriteBatch.Draw(background4, gO.position, null, new Color(bgColor.R, bgColor.G, bgColor.B, (byte)255), gO.rotation, Vector2.Zero, 1.0f, SpriteEffects.None, 0);
            foreach (GameObject gO in bg2.objects)
                spriteBatch.Draw(background3, gO.position, null, new Color(bgColor.R, bgColor.G, bgColor.B, (byte)255), gO.rotation, Vector2.Zero, 1.0f, SpriteEffects.None, 0);
            foreach (GameObject gO in bg.objects)
                spriteBatch.Draw(background2, gO.position, null, new Color(bgColor.R, bgColor.G, bgColor.B, (byte)255), gO.rotation, Vector2.Zero, 1.0f, SpriteEffects.None, 0);

            // Only single-player Classic gets the instructions image. Any other mode, or
            // multiplayer, gets the pass prompt and the player line over the score panel.
            if (GameSession.mode == "Classic" && !GameSession.multiplayer)
            {
                // 640 is half of 1280, so the image is centred on a 1280-wide screen whatever the
                // real viewport width.
                spriteBatch.Draw(instructions, new Vector2(640 - instructions.Width/2, 100), Color.White);
            }
            else
            {
                Vector2 passTextSize = nevis24.MeasureString("PASS THE CONTROLLER TO " + GameSession.players[GameSession.currentPlayerIndex - 1].Name);
                // Centred across the viewport width and placed 165 pixels above the bottom, which
                // is 45 above the banner's Y.
                Vector2 passTextPosition = new Vector2((viewportSize.X - passTextSize.X) / 2, viewport.Height - 165);
                TextObject tO_PassText = new TextObject("PASS THE CONTROLLER TO " + GameSession.players[GameSession.currentPlayerIndex - 1].Name, nevis24, passTextPosition);
                tO_PassText.DrawWithStroke(spriteBatch, 0f, Color.Green);

                spriteBatch.Draw(scoreBG, new Vector2(0, 275), Color.White);
                spriteBatch.DrawString(nevis24, player, new Vector2(playerTextPosition.X, playerTextPosition.Y - 25), Color.White);
            }
            // Drawn last so it stays above every layer while it slides in from X -1280 to 0.
            spriteBatch.Draw(continueBG, new Vector2(continuePosition.X, viewport.Height - 120), Color.White);
            spriteBatch.End();

            // If the game is transitioning between screens, fade it.
            if (TransitionPosition > 0)
                ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
        }

        public void GameOver()
        {
            
        }
    }
}
