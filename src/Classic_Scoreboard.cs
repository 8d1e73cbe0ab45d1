/*
 * Shows a scoreboard between turns in classic mode: a round heading, then one column per player
 * with name, hi score, last score and average score, with the current player's name in orange.
 * LoadContent loads fonts and textures, then starts an animation that slides the continue banner
 * in from the left over one second. Update counts down a half-second delay while the screen is
 * active. After that delay, A or Space moves to the next player and loads Classic_Intro, while B
 * or Enter returns to the main menu at any time. GameSession is read once in the constructor and
 * again on every draw.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using ZoomEngine.Animation;
using System.Linq;
#endregion

namespace CALBERA
{
    class Classic_Scoreboard : GameScreen
    {
        ContentManager content;
        SpriteFont nevisLabel, nevis24, nevis44;
        Texture2D background, scoreBG, continueBG;
        Vector2 continuePosition;
        /// <summary>
        /// Heading text, fixed once in the constructor and drawn centred on every frame.
        /// </summary>
        string round;
        /// <summary>
        /// Seconds left before continue input is accepted. It starts at 0.5 and Update lowers it,
        /// so at 60 frames per second about 30 active frames must pass before it drops below zero.
        /// </summary>
        double count;

        /// <summary>
        /// Constructor
        /// </summary>
        public Classic_Scoreboard()
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
            count = 0.5;
            // An index equal to the player count gives "END OF ROUND n"; any other index gives
            // "ROUND n". This is decided at construction, before HandleInput calls
            // GameSession.nextPlayer.
            if (GameSession.currentPlayerIndex == GameSession.players.Count())
                round = "END OF ROUND " + GameSession.currentRound.ToString();
            else
            {
                round = "ROUND " + GameSession.currentRound.ToString();
            }
        }

        public override void LoadContent()
        {
            // The ContentManager is created only once, so a second LoadContent call reuses it, and
            // UnloadContent releases everything loaded through it.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");
            nevisLabel = content.Load<SpriteFont>("Fonts/NevisLabel");
            nevis24 = content.Load<SpriteFont>("Fonts/Nevis24");
            nevis44 = content.Load<SpriteFont>("Fonts/Nevis44");
            background = content.Load<Texture2D>("Images/classic_bg2");
            scoreBG = content.Load<Texture2D>("Images/retry_score_bg");
            continueBG = content.Load<Texture2D>("Images/continue");
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);

            // The banner starts 1280 pixels left of the screen's origin and 120 pixels above the
            // bottom edge, and the animation below brings it to x = 0.
            continuePosition = new Vector2(-1280, viewport.Height - 120);

            // X is interpolated from -1280 to 0 over 1.0 second with decelerating progress, and Y
            // stays constant. The Apply delegate writes each value back into continuePosition,
            // which Draw reads.
            Vector2FromToAnimation animation = new Vector2FromToAnimation(Game1.clockManager)
            {
                From = continuePosition,
                To = new Vector2(0, continuePosition.Y),
                Duration = 1.0,
                ProgressTransform = ProgressTransforms.Decelerate(8),
                Apply = delegate(Vector2 v) { continuePosition = v; }
            };

            animation.Start();
        }

        public override void UnloadContent()
        {
            // Releases every font and texture that LoadContent loaded through this manager.
            content.Unload();
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            if (IsActive)
            {
                // The countdown advances only while IsActive, so time spent without that state
                // does not shorten the delay.
                count -= gameTime.ElapsedGameTime.TotalSeconds;
            }
        }

        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            // This uses .Value on the nullable ControllingPlayer, which throws when no controlling
            // player is set.
            int playerIndex = (int)ControllingPlayer.Value;

            var keyboardState = input.CurrentKeyboardStates[playerIndex];
            GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];

            // Vibration on player one's pad is cleared on every input pass, whichever player
            // controls the screen.
            GamePad.SetVibration(PlayerIndex.One, 0.0f, 0.0f);

            bool gamePadDisconnected = !gamePadState.IsConnected &&
                input.GamePadWasConnected[playerIndex];

            if (gamePadState.IsButtonDown(Buttons.A) ||
                keyboardState.IsKeyDown(Keys.Space))
            {
                // The buttons are read as held, not as new presses, so a key held through the
                // countdown fires as soon as count goes below zero. nextPlayer runs before the
                // load so that the new Classic_Intro sees the next player.
                if (count < 0)
                {
                    GameSession.nextPlayer();
                    LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new Classic_Intro());
                }
            }

            if (gamePadState.IsButtonDown(Buttons.B) ||
                keyboardState.IsKeyDown(Keys.Enter))
            {
                // This is checked separately from the continue branch, not as an else, and it
                // ignores the countdown.
                LoadingScreen.Load(ScreenManager, false, null, new BackgroundScreen(), new MainMenuScreen());
            }

        }

        public override void Draw(GameTime gameTime)
        {
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);

            // Clears the render target to white before the background textures are drawn over it.
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.White, 0, 0);
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            spriteBatch.Begin();

            //Background
            spriteBatch.Draw(background, new Vector2(0, 0), Color.White);
            spriteBatch.Draw(scoreBG, new Vector2(0, 65), Color.White);
            // X comes from the animation, while Y is recomputed from the viewport rather than read
            // from continuePosition.Y. Both give the same value.
            spriteBatch.Draw(continueBG, new Vector2(continuePosition.X, viewport.Height - 120), Color.White);

            Vector2 roundSize = nevis44.MeasureString(round);
            // Centred horizontally at y = 100. For example, 1280 wide with a 400-wide heading
            // gives x = 440.
            Vector2 roundPosition = new Vector2((viewportSize.X - roundSize.X) / 2, 100);
            TextObject roundLabel = new TextObject(round, nevis44, roundPosition);
            roundLabel.DrawWithStroke(spriteBatch, 0, Color.Black);

            for (int i = 0; i < GameSession.players.Count(); i++)
            {
                PlayerObject player = GameSession.players[i];

                // Each column is 210 wide, and initial is the left edge of the first column,
                // chosen so the block is centred in 1280. With 4 players the block is 840 wide:
                // 220 + 840 = 1060, leaving 220 on each side. Any count other than 2, 3 or 4 uses
                // the single-column offset 535.
                int width = 210, initial = 0;

                if (GameSession.players.Count() == 4)
                {
                    initial = 220;
                }
                else if (GameSession.players.Count() == 3)
                {
                    initial = 325;
                }
                else if (GameSession.players.Count() == 2)
                {
                    initial = 430;
                }
                else
                {
                    initial = 535;
                }

                Color c;
                // The current player's column text turns orange, and every other column stays
                // white.
                if (GameSession.currentPlayer() == GameSession.players[i])
                {
                    c = Color.Orange;
                }
                else
                {
                    c = Color.White;
                }

                Vector2 playerSize = nevis24.MeasureString(player.Name);
                // Text is centred within its column. For example, 4 players, i = 1 and a 100-wide
                // name give 220 + 210 + (210 - 100) / 2 = 485. The name row is fixed at y = 200.
                Vector2 positionP = new Vector2(initial + i * width + (width - playerSize.X) / 2, 2 * 100);

                TextObject playerName = new TextObject(player.Name, nevis24, positionP);
                playerName.textColor = c;
                playerName.DrawWithStroke(spriteBatch, 2, new Color(30, 30, 30));

                Vector2 labelHiscoreSize = nevisLabel.MeasureString("HI SCORE");
                // Each label sits 25 pixels below the bottom of the item above it. Each value then
                // starts 10 pixels above its label's bottom, which stacks name, HI SCORE, value,
                // LAST SCORE, value, AVG SCORE and value.
                Vector2 positionHiscoreL = new Vector2(initial + i * width + (width - labelHiscoreSize.X) / 2, positionP.Y
                    + playerSize.Y + 25);
                TextObject labelHiscore = new TextObject("HI SCORE", nevisLabel, positionHiscoreL);
                labelHiscore.DrawWithStroke(spriteBatch, 2, new Color(30, 30, 30));

                Vector2 hiscoreSize = nevis44.MeasureString(player.HiScore.ToString());
                Vector2 positionHiscore = new Vector2(initial + i * width + (width - hiscoreSize.X) / 2, positionHiscoreL.Y
                    + labelHiscoreSize.Y - 10);
                TextObject hiscore = new TextObject(player.HiScore.ToString(), nevis44, positionHiscore);
                hiscore.DrawWithStroke(spriteBatch, 2, new Color(30, 30, 30));

                Vector2 labelLastscoreSize = nevisLabel.MeasureString("LAST SCORE");
                Vector2 positionLastscoreL = new Vector2(initial + i * width + (width - labelLastscoreSize.X) / 2, positionHiscore.Y
                    + hiscoreSize.Y + 25);
                TextObject labelLastscore = new TextObject("LAST SCORE", nevisLabel, positionLastscoreL);
                labelLastscore.DrawWithStroke(spriteBatch, 2, new Color(30, 30, 30));

                Vector2 lastscoreSize = nevis44.MeasureString(player.LastScore.ToString());
                Vector2 positionLastscore = new Vector2(initial + i * width + (width - lastscoreSize.X) / 2, positionLastscoreL.Y
                    + labelLastscoreSize.Y - 10);
                TextObject lastscore = new TextObject(player.LastScore.ToString(), nevis44, positionLastscore);
                lastscore.DrawWithStroke(spriteBatch, 2, new Color(30, 30, 30));

                Vector2 labelAvgscoreSize = nevisLabel.MeasureString("AVG SCORE");
                Vector2 positionAvgscoreL = new Vector2(initial + i * width + (width - labelAvgscoreSize.X) / 2, positionLastscore.Y
                   + lastscoreSize.Y + 25);
                TextObject labelAvgscore = new TextObject("AVG SCORE", nevisLabel, positionAvgscoreL);
                labelAvgscore.DrawWithStroke(spriteBatch, 2, new Color(30, 30, 30));

                Vector2 avgscoreSize = nevis44.MeasureString(player.AvgScore.ToString());
                Vector2 positionAvgscore = new Vector2(initial + i * width + (width - avgscoreSize.X) / 2, positionAvgscoreL.Y
                   + labelAvgscoreSize.Y - 10);
                TextObject avgscore = new TextObject(player.AvgScore.ToString(), nevis44, positionAvgscore);
                avgscore.DrawWithStroke(spriteBatch, 2, new Color(30, 30, 30));
            }

            spriteBatch.End();
            // While transitioning, the frame is darkened using 255 minus TransitionAlpha.
            if (TransitionPosition > 0)
                ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
        }
    }
}
