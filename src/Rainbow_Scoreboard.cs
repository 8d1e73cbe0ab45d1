/*
 * Shows a scoreboard between turns: a round heading, then one centred column per player with name,
 * high, last and average scores, with the current player's name in orange. The constructor fixes
 * the heading and a half-second input delay. LoadContent starts an animation that slides the
 * continue prompt in from the left, and Update counts the delay down only while the screen is
 * active. HandleInput then either advances GameSession to the next player and loads Rainbow_Intro,
 * or returns to the main menu.
 */
using System;
using System.Diagnostics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Highscores2;
using System.Linq;
using Microsoft.Xna.Framework.Media;
using ZoomEngine.Animation;

namespace CALBERA
{
    /// <summary>
    /// The scoreboard screen provides the user the chance to
    /// review what their score was.
    /// </summary>
    internal class Rainbow_Scoreboard : GameScreen
    {
        #region Variables
        ContentManager content;

        SpriteFont nevisLabel;
        SpriteFont nevis24;
        SpriteFont nevis44;


        Texture2D background;
        Texture2D scoreBG;
        Texture2D continueBG;
        /// <summary>
        /// Written by the slide-in animation through SetContinuePosition; Draw reads only its X and
        /// offsets it by 400.
        /// </summary>
        Vector2 continuePosition;

        /// <summary>
        /// Seconds left before A or Space is accepted; starts at 0.5 and only falls while the
        /// screen is active.
        /// </summary>
        double count;

        /// <summary>
        /// Heading text, fixed once when the screen is constructed.
        /// </summary>
        String round;

        #endregion
        /// <summary>
        /// Constructor.
        /// </summary>
        public Rainbow_Scoreboard()
        {

            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);

            count = .5;

            // When currentPlayerIndex equals the player count, the heading reads END OF ROUND,
            // otherwise ROUND; e.g. with 3 players, index 3 and round 2 it shows END OF ROUND 2.
            if (GameSession.currentPlayerIndex == GameSession.players.Count())
            {
                round = "END OF ROUND " + GameSession.currentRound;
            }
            else
            {
                round = "ROUND " + GameSession.currentRound;
            }

        }

        /// <summary>
        /// Load graphics content for the scoreboard.
        /// </summary>
        public override void LoadContent()
        {

            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            nevisLabel = content.Load<SpriteFont>("Fonts/NevisLabel");
            nevis24 = content.Load<SpriteFont>("Fonts/Nevis24");
            nevis44 = content.Load<SpriteFont>("Fonts/Nevis44");
            background = content.Load<Texture2D>("Images/rainbow_bg");
            scoreBG = content.Load<Texture2D>("Images/retry_score_bg");
            continueBG = content.Load<Texture2D>("Images/continue");

            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);


            // The prompt starts 1280 pixels to the left. The animation below moves X to 0 over one
            // second with strong deceleration and keeps Y unchanged.
            continuePosition = new Vector2(-1280, viewport.Height - 120);

            Vector2FromToAnimation ani = new Vector2FromToAnimation(Game1.clockManager);
            ani.From = continuePosition;
            ani.To = new Vector2(0, continuePosition.Y);
            ani.Duration = 1.0;
            ani.ProgressTransform = ProgressTransforms.Decelerate(8f);
            // Each step of the animation, driven by Game1.clockManager, hands the interpolated
            // vector to SetContinuePosition.
            ani.Apply = SetContinuePosition;
            ani.Start();


        }


        /// <summary>
        /// Unload graphics content for the scoreboard.
        /// </summary>
        public override void UnloadContent()
        {

            content.Unload();
        }


        /// <summary>
        /// Update the scoreboard to accomodate the time being displayed
        /// on the scoreboard and the option to press enter to continue.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // While IsActive is false, the input delay is paused rather than running out.
            if (IsActive)
            {
                count -= gameTime.ElapsedGameTime.TotalSeconds;
            }

        }

        /// <summary>
        /// Handles the user pressing A or space to continue,
        /// or B or enter to exit.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            // ControllingPlayer must be set by whoever adds this screen; reading .Value from an
            // empty nullable throws InvalidOperationException.
            int playerIndex = (int)ControllingPlayer.Value;


            KeyboardState keyboardState = input.CurrentKeyboardStates[playerIndex];
            GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];

            bool gamePadDisconnected = !gamePadState.IsConnected &&
                                       input.GamePadWasConnected[playerIndex];

            // Every input pass stops rumble on the first gamepad, whichever player controls the
            // screen.
            GamePad.SetVibration(PlayerIndex.One, 0.0f, 0.0f);

            if (gamePadState.IsButtonDown(Buttons.A) ||
                keyboardState.IsKeyDown(Keys.Space))
            {
                // A or Space is ignored until count drops below zero, that is, during the first
                // half second of active time.
                if (count < 0)
                {

                    // GameSession advances before Rainbow_Intro is constructed in the next
                    // statement.
                    GameSession.nextPlayer();

                    LoadingScreen.Load(ScreenManager, true, ControllingPlayer.Value, new Rainbow_Intro());
                }
            }

            // This check is independent of the A branch and of count, so B or Enter returns to the
            // menu at any time.
            if (gamePadState.IsButtonDown(Buttons.B) ||
                keyboardState.IsKeyDown(Keys.Enter))
            {
                // Switch back to the main menu.
                LoadingScreen.Load(ScreenManager, false, null, new BackgroundScreen(), new MainMenuScreen());
            }


        }

        /// <summary>
        /// Draws the level header and the score currently attained.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);

            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target,
                                                   Color.White, 0, 0);

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            spriteBatch.Begin();
            spriteBatch.Draw(background, new Vector2(0, 0), Color.White);
            // The prompt's X follows the animated continuePosition, sliding from -880 to 400; its
            // Y is taken from the viewport directly.
            spriteBatch.DrawString(nevis24, "Press A to Continue, B to Exit", new Vector2(continuePosition.X + 400, viewport.Height - 120), new Color(75, 75, 135));


            Vector2 roundSize = nevis44.MeasureString(round);

            // The heading is centred horizontally with x = (viewport width - text width) / 2, e.g.
            // (1280 - 400) / 2 = 440.
            Vector2 roundPos = new Vector2(((viewportSize.X - roundSize.X) / 2), 100);

            TextObject roundText = new TextObject(round, nevis44, roundPos);
            roundText.DrawWithStroke(spriteBatch, 2, new Color(75, 75, 135));

            for (int i = 0; i < GameSession.players.Count(); i++)
            {
                PlayerObject currentPlayer = GameSession.players[i];

                // Columns are 210 wide, and xOffset sets the left edge of the first one. For 4, 3,
                // 2 and 1 players the block spans 220-1060, 325-955, 430-850 and 535-745, each
                // centred on X 640; any other count falls to the 535 case.
                int width = 210;
                int xOffset = 0;
                if (GameSession.players.Count() == 4)
                {
                    xOffset = 220;
                }
                else if (GameSession.players.Count() == 3)
                {
                    xOffset = 325;
                }
                else if (GameSession.players.Count() == 2)
                {
                    xOffset = 430;
                }
                else
                {
                    xOffset = 535;
                }

                Color color;

                // The player returned by currentPlayer() gets an orange name; all others are
                // white.
                if (GameSession.currentPlayer() == GameSession.players[i])
                {
                    color = Color.Orange;
                }
                else
                {
                    color = Color.White;
                }


                Vector2 nameSize = nevis24.MeasureString(currentPlayer.Name);

                // Every item is centred in its column with xOffset + i * width + (width -
                // textWidth) / 2; e.g. 2 players, i = 1 and text 100 wide give 430 + 210 + 55 =
                // 695.
                Vector2 namePos = new Vector2(xOffset + i * width + (width - nameSize.X) / 2, 200);


                TextObject nameText = new TextObject(currentPlayer.Name, nevis24, namePos);
                nameText.textColor = color;
                nameText.DrawWithStroke(spriteBatch, 2, new Color(30, 30, 30));



                Vector2 hiLabelSize = nevisLabel.MeasureString("HI SCORE");

                // Rows stack downward from the name at Y 200: each label sits 25 below the item
                // above it, and each value is pulled 10 up into its label's height.
                Vector2 hiLabelPos = new Vector2(xOffset + i * width + (width - hiLabelSize.X) / 2, namePos.Y + nameSize.Y + 25);

                TextObject hiLabel = new TextObject("HI SCORE", nevisLabel, hiLabelPos);
                hiLabel.DrawWithStroke(spriteBatch, 2, new Color(75, 75, 135));

                Vector2 hiSize = nevis44.MeasureString(currentPlayer.HiScore.ToString());

                Vector2 hiScorePos = new Vector2(xOffset + i * width + (width - hiSize.X) / 2, hiLabelPos.Y + hiLabelSize.Y - 10);


                TextObject hiScore = new TextObject(currentPlayer.HiScore.ToString(), nevis44, hiScorePos);
                hiScore.DrawWithStroke(spriteBatch, 2, new Color(75, 75, 135));


                Vector2 lstLabelSize = nevisLabel.MeasureString("LAST SCORE");

                Vector2 lstLabelPos = new Vector2(xOffset + i * width + (width - lstLabelSize.X) / 2, hiScorePos.Y + hiSize.Y + 25);

                TextObject lstLabel = new TextObject("LAST SCORE", nevisLabel, lstLabelPos);
                lstLabel.DrawWithStroke(spriteBatch, 2, new Color(75, 75, 135));

                Vector2 lstScoreSize = nevis44.MeasureString(currentPlayer.LastScore.ToString());

                Vector2 lstScorePos = new Vector2(xOffset + i * width + (width - lstScoreSize.X) / 2, lstLabelPos.Y + lstLabelSize.Y - 10);


                TextObject lastScore =
                    new TextObject(currentPlayer.LastScore.ToString(),
                        nevis44, lstScorePos);

                lastScore.DrawWithStroke(spriteBatch, 2, new Color(75, 75, 135));

                Vector2 avgLabelSize = nevisLabel.MeasureString("AVG SCORE");

                Vector2 avgLabelPos = new Vector2(xOffset + i * width + (width - avgLabelSize.X) / 2, lstScorePos.Y + lstScoreSize.Y + 25);

                TextObject avgLabel = new TextObject("AVG SCORE", nevisLabel, avgLabelPos);
                avgLabel.DrawWithStroke(spriteBatch, 2, new Color(75, 75, 135));

                Vector2 avgScoreSize = nevis44.MeasureString(currentPlayer.AvgScore.ToString());

                Vector2 avgScorePos = new Vector2(xOffset + i * width + (width - avgScoreSize.X) / 2, avgLabelPos.Y + avgLabelSize.Y - 10);

                TextObject avgScore =
                    new TextObject(currentPlayer.AvgScore.ToString(),
                        nevis44, avgScorePos);

                avgScore.DrawWithStroke(spriteBatch, 2, new Color(75, 75, 135));
            }

            spriteBatch.End();

            // While transitioning, the back buffer is darkened by 255 minus TransitionAlpha, so
            // the screen fades from or to black as it comes on or goes off.
            if (TransitionPosition > 0)
                ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
        }

        #region Animation Support Data & Methods

        /// <summary>
        /// Apply callback for the slide-in animation; it only stores the vector for Draw to read.
        /// </summary>
        void SetContinuePosition(Vector2 v)
        {
            continuePosition = v;
        }

        #endregion
    }
}
