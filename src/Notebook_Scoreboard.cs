/*
 * Shows a between-turns scoreboard with each session player's name, hi score, last score and
 * average score. The controlling player can continue to the next turn or return to the main menu.
 * The constructor reads GameSession to pick the round heading, and LoadContent loads fonts and
 * textures and starts an animation that slides the continue position in from the left through
 * SetContinue. Update counts down a half-second delay while the screen is active, and HandleInput
 * accepts Continue only after that delay, then advances GameSession and loads the next screen.
 * Draw rebuilds the whole layout every frame from the current players.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Highscores2;
using Microsoft.Xna.Framework.Audio;
using ZoomEngine.Animation;

namespace CALBERA
{
    class Notebook_Scoreboard : GameScreen
    {
        /// <summary>
        /// Created in LoadContent and unloaded in UnloadContent, so every font and texture below
        /// shares its lifetime.
        /// </summary>
        ContentManager content;

        SpriteFont nevisLabel;
        SpriteFont nevis24;
        SpriteFont nevis44;

        Texture2D background;
        Texture2D scoreBG;

        Texture2D continueBG;
        Vector2 continuePosition;

        String round;
        /// <summary>
        /// Seconds left before Continue is accepted; it starts at 0.5 and decreases only while the
        /// screen is active.
        /// </summary>
        double count;

        public Notebook_Scoreboard()
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);

            count = 0.5;

            // The heading is fixed at construction. For example, in round 3 with 2 players,
            // currentPlayerIndex 2 gives END OF ROUND 3, while index 1 gives ROUND 3.
            if (GameSession.currentPlayerIndex == GameSession.players.Count())
            {
                round = "END OF ROUND " + GameSession.currentRound.ToString();
            }
            else
            {
                round = "ROUND " + GameSession.currentRound.ToString();
            }
        }

        public override void LoadContent()
        {
            // The null check stops a repeated LoadContent from creating a second ContentManager.
            if (content == null) content = new ContentManager(ScreenManager.Game.Services, "Content");

            nevisLabel = content.Load<SpriteFont>("Fonts/NevisLabel");
            nevis24 = content.Load<SpriteFont>("Fonts/Nevis24");
            nevis44 = content.Load<SpriteFont>("Fonts/Nevis44");

            background = content.Load<Texture2D>("Images/notebook_bg");
            scoreBG = content.Load<Texture2D>("Images/retry_score_bg");

            continueBG = content.Load<Texture2D>("Images/continue");

            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);

            // Starts 1280 pixels left of the viewport's left edge and 120 pixels above the bottom;
            // the animation changes only X, moving it to 0.
            continuePosition = new Vector2(-1280, viewport.Height - 120);

            // Runs on Game1.clockManager rather than through this screen's Update, decelerating
            // over 1.0 second and handing each interpolated value to SetContinue.
            var continueAnimation = new Vector2FromToAnimation(Game1.clockManager)
            {
                From = continuePosition,
                To = new Vector2(0, continuePosition.Y),
                Duration = 1.0,
                ProgressTransform = ProgressTransforms.Decelerate(8),
                Apply = SetContinue
            };

            continueAnimation.Start();
        }

        public override void UnloadContent()
        {
            content.Unload();
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // The countdown pauses while another screen has focus, so the delay is measured in
            // active time only.
            if (IsActive)
            {
                count -= gameTime.ElapsedGameTime.TotalSeconds;
            }
        }

        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            // The controlling player's index selects which keyboard and gamepad state is read, so
            // input from other controllers is not checked here.
            int playerIndex = (int)ControllingPlayer;

            KeyboardState keyboardState = input.CurrentKeyboardStates[playerIndex];
            GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];

            bool gamePadDisconnected = !gamePadState.IsConnected && input.GamePadWasConnected[playerIndex];

            GamePad.SetVibration(PlayerIndex.One, 0f, 0f);

            // A or Space is checked every frame, but presses during the first 0.5 seconds of
            // active time do nothing.
            if (gamePadState.IsButtonDown(Buttons.A) || keyboardState.IsKeyDown(Keys.Space))
            {
                if (count < 0)
                {
                    // nextPlayer runs before the load, so the next screen sees GameSession already
                    // advanced.
                    GameSession.nextPlayer();
                    LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new Notebook_Intro());
                }
                
            }

            if (gamePadState.IsButtonDown(Buttons.B) || keyboardState.IsKeyDown(Keys.Enter))
            {
                // B or Enter returns to a fresh background and main menu at any time, with no
                // delay check and without advancing the player.
                LoadingScreen.Load(ScreenManager, false, null, new BackgroundScreen(), new MainMenuScreen());
            }
        }

        public override void Draw(GameTime gameTime)
        {
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);

            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.White, 0, 0);

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            spriteBatch.Begin();

            spriteBatch.Draw(background, new Vector2(0, 0), Color.White);

            // DIRECTIONS
            spriteBatch.DrawString(nevis24, "Press A to Continue, B to Exit", new Vector2(continuePosition.X + 400, viewport.Height-120), new Color(50, 50, 50));

            // END OF ROUND X

            Vector2 roundLength = nevis44.MeasureString(round);
            // Centers the heading: its left edge is half the leftover width. For example, a
            // 400-pixel string in a 1280-pixel viewport starts at x = 440.
            Vector2 roundPosition = new Vector2((viewportSize.X - roundLength.X) / 2, 100);
            TextObject roundLabel = new TextObject(round, nevis44, roundPosition);
            roundLabel.textColor = new Color(50, 50, 50);
            roundLabel.DrawWithStroke(spriteBatch, 0, Color.Black);

            for (int i = 0; i < GameSession.players.Count(); ++i)
            {
                PlayerObject player = GameSession.players[i];

                // Each player gets a 210-pixel column, and the starting offset depends on how many
                // players there are.
                int width = 210;

                int xOffset = 0;

                // The offsets center the columns on 1280 pixels. Four players span 840 pixels and
                // leave 220 on each side; three span 630 with 325; two span 420 with 430. Any
                // other count uses 535, the single-column offset.
                if (GameSession.players.Count() == 4)
                    xOffset = 220;
                else if (GameSession.players.Count() == 3)
                    xOffset = 325;
                else if (GameSession.players.Count() == 2)
                    xOffset = 430;
                else
                    xOffset = 535;

                Color nameColor;

                // The player GameSession reports as current has its name drawn in orange; all
                // other names are dark grey.
                if (GameSession.currentPlayer() == GameSession.players[i])
                    nameColor = Color.Orange;
                else
                    nameColor = new Color(50, 50, 50);

                Vector2 nameSize = nevis24.MeasureString(player.Name);
                // Each item is centered in its column, at the column's left edge (xOffset + i *
                // 210) plus half the spare width. For example, with 2 players, column 1 starts at
                // 640, so a 110-pixel name is drawn at x = 690.
                Vector2 namePos = new Vector2(xOffset + i * width + (width - nameSize.X) / 2, 200);
                TextObject nameText = new TextObject(player.Name, nevis24, namePos);
                nameText.textColor = nameColor;
                nameText.DrawWithStroke(spriteBatch, 0, new Color(30, 30, 30));

                Vector2 hiLabelLength = nevisLabel.MeasureString("HI SCORE");
                // Rows stack down from the name. Each label sits 25 pixels below the text above
                // it, and each number starts 10 pixels above its label's bottom edge, pulling it
                // up against the label.
                Vector2 hiLabelPos = new Vector2(xOffset + i * width + (width - hiLabelLength.X) / 2, namePos.Y + nameSize.Y + 25);
                TextObject hiLabel = new TextObject("HI SCORE", nevisLabel, hiLabelPos);
                hiLabel.textColor = new Color(50, 50, 50);
                hiLabel.DrawWithStroke(spriteBatch, 0, new Color(30, 30, 30));

                Vector2 hiNumberSize = nevis44.MeasureString(player.HiScore.ToString());
                Vector2 hiNumberPos = new Vector2(xOffset + i * width + (width - hiNumberSize.X) / 2, hiLabelPos.Y + hiLabelLength.Y - 10);
                TextObject hiNumber = new TextObject(player.HiScore.ToString(), nevis44, hiNumberPos);
                hiNumber.textColor = new Color(50, 50, 50);
                hiNumber.DrawWithStroke(spriteBatch, 0, new Color(30, 30, 30));

                Vector2 lastLabelLength = nevisLabel.MeasureString("LAST SCORE");
                Vector2 lastLabelPos = new Vector2(xOffset + i * width + (width - lastLabelLength.X) / 2, hiNumberPos.Y + hiNumberSize.Y + 25);
                TextObject lastLabel = new TextObject("LAST SCORE", nevisLabel, lastLabelPos);
                lastLabel.textColor = new Color(50, 50, 50);
                lastLabel.DrawWithStroke(spriteBatch, 0, new Color(30, 30, 30));

                Vector2 lastScoreSize = nevis44.MeasureString(player.LastScore.ToString());
                Vector2 lastNumberPos = new Vector2(xOffset + i * width + (width - lastScoreSize.X) / 2, lastLabelPos.Y + lastLabelLength.Y - 10);
                TextObject lastNumber = new TextObject(player.LastScore.ToString(), nevis44, lastNumberPos);
                lastNumber.textColor = new Color(50, 50, 50);
                lastNumber.DrawWithStroke(spriteBatch, 0, new Color(30, 30, 30));

                Vector2 avgLabelLength = nevisLabel.MeasureString("AVG SCORE");
                Vector2 avgLabelPos = new Vector2(xOffset + i * width + (width - avgLabelLength.X) / 2, lastNumberPos.Y + lastScoreSize.Y + 25);
                TextObject avgLabel = new TextObject("AVG SCORE", nevisLabel, avgLabelPos);
                avgLabel.textColor = new Color(50, 50, 50);
                avgLabel.DrawWithStroke(spriteBatch, 0, new Color(30, 30, 30));

                Vector2 avgScoreSize = nevis44.MeasureString(player.AvgScore.ToString());
                Vector2 avgNumberPos = new Vector2(xOffset + i * width + (width - avgScoreSize.X) / 2, avgLabelPos.Y + avgLabelLength.Y - 10);
                TextObject avgNumber = new TextObject(player.AvgScore.ToString(), nevis44, avgNumberPos);
                avgNumber.textColor = new Color(50, 50, 50);
                avgNumber.DrawWithStroke(spriteBatch, 0, new Color(30, 30, 30));
            }

            spriteBatch.End();

            // While the screen is transitioning, the frame fades toward black by the inverse of
            // TransitionAlpha.
            if (TransitionPosition > 0)
                ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
        }

        /// <summary>
        /// Called by the continue animation with each interpolated position. Only X changes,
        /// shifting the directions text drawn at continuePosition.X + 400.
        /// </summary>
        private void SetContinue(Vector2 v)
        {
            continuePosition = v;
        }
    }
}
