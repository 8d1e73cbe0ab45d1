/*
 * Shows the interlude before a retro round. Four parallax layers, each made of two 1280-wide
 * tiles, scroll left behind either an instructions image (single-player Retro mode) or a
 * pass-the-controller prompt with the player name and round number. LoadContent builds the layers
 * and starts a one-second slide-in for the continue prompt. Update scrolls the layers and counts
 * down a short input lock. HandleInput starts Retro_Gameplay once that lock has expired, or
 * returns to the main menu. Draw reads the current player and round from GameSession, which must
 * already be set.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using ZoomEngine.Animation;

namespace CALBERA
{
    class Retro_Intro : GameScreen
    {
        /// <summary>
        /// This is the screen's own content manager. It is created on the first LoadContent and
        /// emptied in UnloadContent, so these assets are released with the screen.
        /// </summary>
        ContentManager content;

        SpriteFont nevis24;

        Texture2D instructions;

        /// <summary>
        /// Holds the seconds left before A or Space may continue. It counts down only while the
        /// screen is active, so with 0.5 the continue input is ignored for the first half second of
        /// activity.
        /// </summary>
        double count = 0.5f;

        Texture2D background1;
        Texture2D background2;
        Texture2D background3;
        Texture2D background4;
        /// <summary>
        /// Each manager holds one scrolling layer. bg is the fastest and bg4 the slowest, and each
        /// layer is drawn with a different texture in Draw.
        /// </summary>
        GameObjectManager bg;
        GameObjectManager bg2;
        GameObjectManager bg3;
        GameObjectManager bg4;
        Color bgColor;
        float bgSpeed;

        Texture2D scoreBG;

        Texture2D continueBG;
        /// <summary>
        /// This position is driven by the slide-in animation started in LoadContent. Draw only uses
        /// its X, offset by 400, to place the prompt text.
        /// </summary>
        Vector2 continuePosition;

        public Retro_Intro()
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);

            count = 0.5;
        }

        public override void LoadContent()
        {
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            nevis24 = content.Load<SpriteFont>("Fonts/Nevis24");

            instructions = content.Load<Texture2D>("Images/retro_instructions");

            // Load background content
            background1 = content.Load<Texture2D>("Images/retro_bg");
            background2 = content.Load<Texture2D>("Images/retro_bg_2");
            background3 = content.Load<Texture2D>("Images/retro_bg_3");
            background4 = content.Load<Texture2D>("Images/retro_bg_4");
            continueBG = content.Load<Texture2D>("Images/continue");
            scoreBG = content.Load<Texture2D>("Images/retry_score_bg");
            bg = new GameObjectManager(2);
            bg2 = new GameObjectManager(2);
            bg3 = new GameObjectManager(2);
            bg4 = new GameObjectManager(2);
            bgColor = Color.White;
            // This is the base horizontal velocity. The other layers use a half, a quarter and a
            // sixth of it, so with -0.25 they move at -0.125, -0.0625 and about -0.0417.
            bgSpeed = -0.25f;
            for (int i = 0; i < 2; i++)
            {
                GameObject background = new GameObject();
                // Two tiles placed side by side at x = 0 and x = 1280 cover the screen width plus
                // the next width to the right.
                background.position = new Vector2(i * 1280, 0f);
                background.velocity = new Vector2(bgSpeed, 0f);
                background.acceleration = Vector2.Zero;
                background.color = bgColor;
                bg.objects.Add(background);
            }
            for (int i = 0; i < 2; i++)
            {
                GameObject background = new GameObject();
                background.position = new Vector2(i * 1280, 0f);
                background.velocity = new Vector2(bgSpeed / 2.0f, 0f);
                background.acceleration = Vector2.Zero;
                background.color = bgColor;
                bg2.objects.Add(background);
            }
            for (int i = 0; i < 2; i++)
            {
                GameObject background = new GameObject();
                background.position = new Vector2(i * 1280, 0f);
                background.velocity = new Vector2(bgSpeed / 4.0f, 0f);
                background.acceleration = Vector2.Zero;
                background.color = bgColor;
                bg3.objects.Add(background);
            }
            for (int i = 0; i < 2; i++)
            {
                GameObject background = new GameObject();
                background.position = new Vector2(i * 1280, 0f);
                background.velocity = new Vector2(bgSpeed / 6.0f, 0f);
                background.acceleration = Vector2.Zero;
                background.color = bgColor;
                bg4.objects.Add(background);
            }

            Viewport vp = ScreenManager.GraphicsDevice.Viewport;
            Vector2 viewportSize = new Vector2(vp.Width, vp.Height);

            // The prompt starts one full screen width to the left, 120 pixels above the bottom
            // edge.
            continuePosition = new Vector2(-1280, vp.Height - 120);

            // Moves the prompt from x = -1280 to x = 0 over 1.0 second on the shared game clock,
            // decelerating toward the end. Apply writes each step back into continuePosition, so
            // the prompt text drawn at X + 400 slides from -880 to 400.
            Vector2FromToAnimation continueAnimation = new Vector2FromToAnimation(Game1.clockManager)
            {
                From = continuePosition,
                To = new Vector2(0, continuePosition.Y),
                Duration = 1.0,
                ProgressTransform = ProgressTransforms.Decelerate(8),
                Apply = point => continuePosition = point
            };

            continueAnimation.Start();

            // Resets the game's elapsed-time measurement after loading, so the time spent loading
            // is not fed into the next update as one large step.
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
                // The countdown and the scrolling both run only while IsActive is true, so they
                // pause otherwise.
                count -= gameTime.ElapsedGameTime.TotalSeconds;
                foreach (GameObject background in bg.objects)
                {
                    // Wraps a tile that has moved past x = -1280 back to x = 1280, to the right of
                    // the screen. The tile skips its Update on the frame it wraps. The same rule
                    // is repeated for each of the four layers.
                    if (background.position.X < -1280)
                    {
                        background.position.X = 1280;
                    }
                    else
                    {
                        background.Update(gameTime);
                    }
                }
                foreach (GameObject background in bg2.objects)
                {
                    if (background.position.X < -1280)
                    {
                        background.position.X = 1280;
                    }
                    else
                    {
                        background.Update(gameTime);
                    }
                }
                foreach (GameObject background in bg3.objects)
                {
                    if (background.position.X < -1280)
                    {
                        background.position.X = 1280;
                    }
                    else
                    {
                        background.Update(gameTime);
                    }
                }

                foreach (GameObject background in bg4.objects)
                {
                    if (background.position.X < -1280)
                    {
                        background.position.X = 1280;
                    }
                    else
                    {
                        background.Update(gameTime);
                    }
                }
            }
        }

        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            // Look up inputs for the active player profile.
            int playerIndex = (int)ControllingPlayer.Value;

            // ControllingPlayer.Value requires the screen to have been added with a controlling
            // player. Keyboard and gamepad state are read from that player's slot.
            KeyboardState keyboardState = input.CurrentKeyboardStates[playerIndex];
            GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];
            bool gamePadDisconnected = !gamePadState.IsConnected && input.GamePadWasConnected[playerIndex];

            Vector2 movement = Vector2.Zero;

            // Stops player one's gamepad vibration on every input pass, whichever player is
            // controlling this screen.
            GamePad.SetVibration(PlayerIndex.One, 0f, 0f);

            //Continue to next round
            if (gamePadState.IsButtonDown(Buttons.A) || keyboardState.IsKeyDown(Keys.Space))
            {
                // Space or A continues only once count has dropped below zero. Before that, the
                // press is ignored and is not queued.
                if (count < 0)
                {
                    // Replaces the screens with Retro_Gameplay through the loading screen, passing
                    // true and the same controlling player.
                    LoadingScreen.Load(ScreenManager, true, ControllingPlayer,new Retro_Gameplay());
                }
            }

            //Go back to main menu
            if (gamePadState.IsButtonDown(Buttons.B) || keyboardState.IsKeyDown(Keys.Enter))
            {
                // B or Enter is not gated by count and returns at once to the background and main
                // menu screens, with no controlling player.
                LoadingScreen.Load(ScreenManager, false, null, new BackgroundScreen(), new MainMenuScreen());
            }
        }

        public override void Draw(GameTime gameTime)
        {
            // currentPlayerIndex is treated as one-based, so player 1 reads players[0].
            string roundText = GameSession.players[GameSession.currentPlayerIndex - 1].Name + " - Round " + GameSession.currentRound;

            Viewport vp = ScreenManager.GraphicsDevice.Viewport;
            Vector2 viewportSize = new Vector2(vp.Width, vp.Height);
            Vector2 textSize = nevis24.MeasureString(roundText);
            Vector2 textPosition = (viewportSize - textSize) / 2;

            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.White, 0, 0);

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            spriteBatch.Begin();

            //Background Stuff
            foreach (GameObject background in bg4.objects)
            {
                // Layers are drawn from slowest to fastest, so faster layers cover slower ones.
                // bg4 uses background1 at full opacity in bgColor, then bg3, bg2 and bg use
                // background4, background3 and background2 tinted GreenYellow.
                spriteBatch.Draw(
                    background1,
                    background.position,
                    null,
                    new Color(bgColor.R, bgColor.G, bgColor.B, (byte)255),
                    background.rotation,
                    Vector2.Zero,
                    1.0f,
                    SpriteEffects.None,
                    0.0f);
            }
            foreach (GameObject background in bg3.objects)
            {
                spriteBatch.Draw(
                    background4,
                    background.position,
                    null,
                    Color.GreenYellow,
                    background.rotation,
                    Vector2.Zero,
                    1.0f,
                    SpriteEffects.None,
                    0.0f);
            }
            foreach (GameObject background in bg2.objects)
            {
                spriteBatch.Draw(
                    background3,
                    background.position,
                    null,
                    Color.GreenYellow,
                    background.rotation,
                    Vector2.Zero,
                    1.0f,
                    SpriteEffects.None,
                    0.0f);
            }
            foreach (GameObject background in bg.objects)
            {
                spriteBatch.Draw(
                    background2,
                    background.position,
                    null,
                    Color.GreenYellow,
                    background.rotation,
                    Vector2.Zero,
                    1.0f,
                    SpriteEffects.None,
                    0.0f);
            }
            // Single-player Retro mode shows the instructions image centered on x = 640. Any other
            // mode, or multiplayer, shows the pass-the-controller prompt and the round text over
            // the score panel instead.
            if (GameSession.mode == "Retro" && !GameSession.multiplayer)
            {//endless retry with no one competing against you score
                spriteBatch.Draw(instructions, new Vector2(640 - instructions.Width / 2, 100), Color.White);
                spriteBatch.DrawString(nevis24, "Press A to Continue, B to Exit", new Vector2(continuePosition.X + 400, vp.Height - 110), Color.White);
            }
            else
            {
                Vector2 textBottomSize = nevis24.MeasureString("PASS THE CONTROLLER TO " + GameSession.players[GameSession.currentPlayerIndex - 1].Name);
                // The prompt is centered horizontally on the viewport, 165 pixels above the bottom
                // edge.
                Vector2 textBottomPosition = new Vector2((viewportSize.X - textBottomSize.X) / 2, vp.Height - 165);
                TextObject bottomText = new TextObject("PASS THE CONTROLLER TO " + GameSession.players[GameSession.currentPlayerIndex - 1].Name, nevis24, textBottomPosition);

                bottomText.DrawWithStroke(spriteBatch, 2, Color.Green);
                spriteBatch.Draw(scoreBG, new Vector2(0, 275), Color.White);
                // The round text sits 25 pixels above the vertical center of the viewport.
                spriteBatch.DrawString(nevis24, roundText, new Vector2(textPosition.X, textPosition.Y - 25), Color.White);
                spriteBatch.DrawString(nevis24, "Press A to Continue, B to Exit", new Vector2(continuePosition.X + 400, vp.Height - 110), Color.White);
            }
            // After the batch ends, a black overlay of 255 - TransitionAlpha is drawn while
            // transitioning. At alpha 0 the screen is fully black, and at 255 the overlay has no
            // effect.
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
