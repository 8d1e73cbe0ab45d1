/*
 * Shows the intro screen before a round of the rainbow mode. Four layers, each of two background
 * tiles, scroll left at different speeds for a parallax effect, and a continue prompt slides in
 * from the left. LoadContent builds the layers and starts the slide animation. Update moves the
 * layers and counts down a short delay, which HandleInput checks before A or Space may start
 * gameplay; B or Enter goes back to the main menu at any time. Draw reads the shared GameSession
 * state for the player's name, the round and the mode.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using ZoomEngine.Animation;

namespace CALBERA
{
    class Rainbow_Intro: GameScreen
    {
        private ContentManager content;
        SpriteFont nevis24;
        Texture2D background;
        Texture2D instructions;
        /// <summary>
        /// Seconds left before A or Space is accepted. The constructor sets it to 0.5 and Update
        /// lowers it only while the screen is active.
        /// </summary>
        double count;
        Texture2D background1, background2, background3, background4;
        /// <summary>
        /// Each manager holds two tiles placed side by side at X 0 and X 1280, so one of them
        /// covers the view while the other scrolls in behind it.
        /// </summary>
        GameObjectManager bg, bg2, bg3, bg4;
        Color bgColor;
        /// <summary>
        /// Base horizontal velocity, negative so tiles move left. The layers use it whole, halved,
        /// quartered and divided by six.
        /// </summary>
        float bgSpeed;

        Texture2D scoreBG;
        Texture2D continueBG;
        Vector2 continuePosition;

        public Rainbow_Intro()
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);

            // Example: at 60 updates per second each update takes off about 0.0167, so after about
            // 30 active updates count drops below zero and continue works.
            count = 0.5;
        }

        public override void LoadContent()
        {
            // The manager is only created when none exists yet, and UnloadContent releases every
            // asset loaded through it.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            nevis24 = content.Load<SpriteFont>("Fonts/Nevis24");
            background = content.Load<Texture2D>("Images/classic_bg2");
            instructions = content.Load<Texture2D>("Images/rainbow-instructions");
            background1 = content.Load<Texture2D>("Images/rainbow_bg");
            background2 = content.Load<Texture2D>("Images/rainbow_bg_2");
            background3 = content.Load<Texture2D>("Images/rainbow_bg_3");
            background4 = content.Load<Texture2D>("Images/rainbow_bg_4");
            continueBG = content.Load<Texture2D>("Images/continue");
            scoreBG = content.Load<Texture2D>("Images/retry_score_bg");

            
            // The capacity of 2 matches the two tiles added to each layer below.
            bg = new GameObjectManager(2);
            bg2 = new GameObjectManager(2);
            bg3 = new GameObjectManager(2);
            bg4 = new GameObjectManager(2);
            bgColor = Color.White;
            bgSpeed = -0.25f;

            // Layer speeds work out to -0.25 for bg, -0.125 for bg2, -0.0625 for bg3 and about
            // -0.0417 for bg4, so bg moves fastest and bg4 slowest.
            for(int i = 0; i < 2; i++)
            {
                GameObject go1 = new GameObject();
                go1.position = new Vector2(i * 1280, 0);
                go1.velocity = new Vector2(bgSpeed, 0);
                go1.acceleration = Vector2.Zero;
                go1.color = bgColor;
                bg.objects.Add(go1);
            }

            for (int i = 0; i < 2; i++)
            {
                GameObject go1 = new GameObject();
                go1.position = new Vector2(i * 1280, 0);
                go1.velocity = new Vector2(bgSpeed/2, 0);
                go1.acceleration = Vector2.Zero;
                go1.color = bgColor;
                bg2.objects.Add(go1);
            }

            for (int i = 0; i < 2; i++)
            {
                GameObject go1 = new GameObject();
                go1.position = new Vector2(i * 1280, 0);
                go1.velocity = new Vector2(bgSpeed/4, 0);
                go1.acceleration = Vector2.Zero;
                go1.color = bgColor;
                bg3.objects.Add(go1);
            }

            for (int i = 0; i < 2; i++)
            {
                GameObject go1 = new GameObject();
                go1.position = new Vector2(i * 1280, 0);
                go1.velocity = new Vector2(bgSpeed/6, 0);
                go1.acceleration = Vector2.Zero;
                go1.color = bgColor;
                bg4.objects.Add(go1);
            }

            var vp = ScreenManager.GraphicsDevice.Viewport;
            var screenSize = new Vector2(vp.Width, vp.Height);

            // The prompt starts one full screen width to the left, out of view, 120 pixels above
            // the bottom edge.
            continuePosition = new Vector2(-1280, vp.Height - 120);
            // Moves X from -1280 to 0 over 1.0 second, slowing hard near the end, and writes each
            // value back into continuePosition through Apply. Draw adds 400 to this X, so the
            // prompt text settles at X 400.
            var animation = new Vector2FromToAnimation(Game1.clockManager)
            {
                From = continuePosition, To = new Vector2(0, continuePosition.Y), 
                Duration = 1.0, ProgressTransform = ProgressTransforms.Decelerate(8), 
                Apply = val => continuePosition = val
            };
            animation.Start();

            // Keeps the time spent loading from being counted as one very long first frame, which
            // would throw the tiles and the countdown forward.
            ScreenManager.Game.ResetElapsedTime();
        }

        public override void UnloadContent()
        {
            content.Unload();
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            if (IsActive)
            {
                // Lowers the countdown only while the screen is active, so time spent covered or
                // unfocused does not count toward unlocking continue.
                count -= gameTime.ElapsedGameTime.TotalSeconds;

                foreach (GameObject go in bg.objects)
                {
                    // A tile that has moved past X -1280 is fully off the left side, so it jumps
                    // to X 1280 to re-enter from the right. On that update it is not moved.
                    if (go.position.X < -1280)
                        go.position.X = 1280;
                    else
                        go.Update(gameTime);
                }

                foreach (GameObject go in bg2.objects)
                {
                    if (go.position.X < -1280)
                        go.position.X = 1280;
                    else
                        go.Update(gameTime);
                }

                foreach (GameObject go in bg3.objects)
                {
                    if (go.position.X < -1280)
                        go.position.X = 1280;
                    else
                        go.Update(gameTime);
                }

                foreach (GameObject go in bg4.objects)
                {
                    if (go.position.X < -1280)
                        go.position.X = 1280;
                    else
                        go.Update(gameTime);
                }
            }
        }

        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            // Look up inputs for the active player profile.
            int playerIndex = (int)ControllingPlayer;

            // The ControllingPlayer value is used as the index into the per-player input arrays.
            KeyboardState keyboard = input.CurrentKeyboardStates[playerIndex];
            GamePadState gamepad = input.CurrentGamePadStates[playerIndex];

            bool gamePadDisconnected = !gamepad.IsConnected &&
                                       input.GamePadWasConnected[playerIndex];

            var currentVibration = Vector2.Zero;

            // Turns off rumble on the first controller on every input pass, whichever player
            // controls this screen.
            GamePad.SetVibration(PlayerIndex.One, 0f, 0f);

            if (gamepad.IsButtonDown(Buttons.A) || keyboard.IsKeyDown(Keys.Space))
            {
                // Until the countdown passes zero a press is ignored, so a button still held when
                // the screen opens does not start gameplay at once.
                if (count < 0)
                {
                    LoadingScreen.Load(ScreenManager, true, ControllingPlayer,
                                new Rainbow_Gameplay());
                }
            }
            if (gamepad.IsButtonDown(Buttons.B) || keyboard.IsKeyDown(Keys.Enter))
            {
                // Exit is not gated by the countdown and loads the menu without a controlling
                // player.
                LoadingScreen.Load(ScreenManager, false, null,
                                   new BackgroundScreen(),
                                   new MainMenuScreen());
            }

        }


        public override void Draw(GameTime gameTime)
        {
            // currentPlayerIndex is treated as one-based here, since 1 is subtracted before
            // indexing players.
            String msg = GameSession.players[GameSession.currentPlayerIndex-1].Name + " - Round " + GameSession.currentRound;
        
            var vp = ScreenManager.GraphicsDevice.Viewport;
            var screenSize = new Vector2(vp.Width, vp.Height);
            var msgSize = nevis24.MeasureString(msg);
            // Centers the text in the viewport. Example: a 300 by 40 message in a 1280 by 720 view
            // lands at (490, 340), and it is drawn 25 pixels higher than that.
            var msgPos = (screenSize - msgSize) / 2;

            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target,
                                                    Color.White, 0, 0);

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            spriteBatch.Begin();

            // Layers are drawn from slowest to fastest, so faster layers appear in front. Every
            // tile uses bgColor with its alpha forced to 255.
            foreach (GameObject go in bg4.objects)
            {
                spriteBatch.Draw(background1, go.position, null,
                    new Color(bgColor.R, bgColor.G, bgColor.B, (byte)255), go.rotation, Vector2.Zero, 1f, SpriteEffects.None, 0);
            }

            foreach (GameObject go in bg3.objects)
            {
                spriteBatch.Draw(background4, go.position, null,
                    new Color(bgColor.R, bgColor.G, bgColor.B, (byte)255), go.rotation, Vector2.Zero, 1f, SpriteEffects.None, 0);
            }

            foreach (GameObject go in bg2.objects)
            {
                spriteBatch.Draw(background3, go.position, null,
                    new Color(bgColor.R, bgColor.G, bgColor.B, (byte)255), go.rotation, Vector2.Zero, 1f, SpriteEffects.None, 0);
            }

            foreach (GameObject go in bg.objects)
            {
                spriteBatch.Draw(background2, go.position, null,
                    new Color(bgColor.R, bgColor.G, bgColor.B, (byte)255), go.rotation, Vector2.Zero, 1f, SpriteEffects.None, 0);
            }

            // Single-player Double Rainbow shows the instruction image instead of the
            // pass-the-controller text and the round line.
            if (GameSession.mode == "Double Rainbow" && !GameSession.multiplayer)
            {
                // Centered on X 640, which is half of the 1280 tile width used for the layers.
                spriteBatch.Draw(instructions, new Vector2(640-instructions.Width/2, 100), Color.White);
            }
            else
            {
                var text = "PASS THE CONTROLLER TO " + GameSession.players[GameSession.currentPlayerIndex - 1].Name;
                var textMes = nevis24.MeasureString(text);
                // Horizontally centered, 165 pixels above the bottom, just above the sliding
                // prompt.
                Vector2 passMsgPos = new Vector2((screenSize.X - textMes.X) / 2, vp.Height-165);
                var passMsg = new TextObject(text, nevis24, passMsgPos);
                passMsg.DrawWithStroke(spriteBatch, 2, new Color(75, 75, 135));

                spriteBatch.DrawString(nevis24, msg, new Vector2(msgPos.X, msgPos.Y - 25), new Color(75,75, 135));
            }
            // Tracks continuePosition, so this text slides in along with the animation.
            spriteBatch.DrawString(nevis24, "Press A to Continue, B to Exit",
                                      new Vector2(continuePosition.X+400, vp.Height - 110), 
                                      new Color(75, 75, 135));

            spriteBatch.End();
 
            // During a transition the back buffer is darkened in step with TransitionAlpha.
            if (TransitionPosition > 0)
                ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
        }

        public void GameOver()
        {
        }
    }
}
