/*
 * Shows a round scoreboard with each player's name and high, last and average scores in centred
 * columns, then moves play on to the next player or back to the main menu. The constructor picks
 * the round title from GameSession and sets a half-second countdown, which Update runs down while
 * the screen is active. LoadContent starts a ZoomEngine animation that slides the continue prompt
 * in from the left by writing continuePosition, and Draw reads that field each frame. HandleInput
 * accepts A or Space only after the countdown passes zero, then calls GameSession.nextPlayer
 * before loading Retro_Intro. B or Enter returns to the menu at any time.
 */
using System;
using System.Linq;
using ZoomEngine.Animation;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace CALBERA
{
    class Retro_Scoreboard : GameScreen
    {
        ContentManager content;

        SpriteFont nevisLabel, nevis24, nevis44;

        Texture2D background, scoreBG, continueBG;

        /// <summary>
        /// Written by the animation started in LoadContent; Draw uses only its X for the prompt.
        /// </summary>
        Vector2 continuePosition;

        /// <summary>
        /// Title text, fixed when the screen is constructed.
        /// </summary>
        string round;

        /// <summary>
        /// Seconds left before A or Space is accepted; it starts at 0.5 and only decreases.
        /// </summary>
        double count;

        public Retro_Scoreboard()
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
            count = 0.5;

            // When currentPlayerIndex equals the player count, the title reads END OF ROUND n,
            // otherwise ROUND n. The n is GameSession.currentRound at construction time.
            if (GameSession.currentPlayerIndex == GameSession.players.Count())
            {
                round = "END OF ROUND " + GameSession.currentRound;
            }
            else
            {
                round = "ROUND " + GameSession.currentRound;
            }
        }

        public override void LoadContent()
        {
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");


            nevisLabel = content.Load<SpriteFont>("Fonts/NevisLabel");
            nevis24 = content.Load<SpriteFont>("Fonts/Nevis24");
            nevis44 = content.Load<SpriteFont>("Fonts/Nevis44");

            background = content.Load<Texture2D>("Images/retro_bg");
            scoreBG = content.Load<Texture2D>("Images/retry_score_bg");
            continueBG = content.Load<Texture2D>("Images/continue");

            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);

            // Starts one 1280-wide screen off to the left, 120 pixels above the bottom.
            continuePosition = new Vector2(-1280, viewport.Height - 120);

            // Moves continuePosition from x = -1280 to x = 0 over a Duration of 1 on
            // Game1.clockManager, slowing toward the end through Decelerate(8). Apply writes each
            // value back into the field.
            var translationAnimation = new Vector2FromToAnimation(Game1.clockManager)
            {
                From = continuePosition,
                To = new Vector2(0, continuePosition.Y),
                Duration = 1,
                ProgressTransform = ProgressTransforms.Decelerate(8),
                Apply = val => continuePosition = val
            };
            translationAnimation.Start();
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
                // Counts down elapsed game time only while active; at 60 updates per second, about
                // 30 active frames pass before count drops below zero.
                count -= (gameTime.ElapsedGameTime.TotalSeconds);
            }
        }

        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            // Look up inputs for the active player profile.
            int playerIndex = (int)ControllingPlayer.Value;
            KeyboardState keyboardState = input.CurrentKeyboardStates[playerIndex];
            GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];

            bool gamePadDisconnected = !gamePadState.IsConnected && input.GamePadWasConnected[playerIndex];

            GamePad.SetVibration(PlayerIndex.One, 0.0f, 0.0f);

            if (gamePadState.IsButtonDown(Buttons.A) || keyboardState.IsKeyDown(Keys.Space))
            {
                // Presses before the countdown ends are ignored. nextPlayer runs before the
                // Retro_Intro instance is constructed and handed to LoadingScreen.Load.
                if (count < 0)
                {
                    GameSession.nextPlayer();

                    LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new Retro_Intro());
                }
            }

            // B or Enter leaves for the main menu whatever the value of count.
            if (gamePadState.IsButtonDown(Buttons.B) || keyboardState.IsKeyDown(Keys.Enter))
            {
                LoadingScreen.Load(ScreenManager, false, null, new BackgroundScreen(), new MainMenuScreen());
            }

    }

        public override void Draw(GameTime gameTime)
        {
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);

            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.White,
                                               0f, 0);

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            spriteBatch.Begin();
            spriteBatch.Draw(background, new Vector2(0, 0), Color.White);

            // The prompt's X follows the slide plus 400, ending at 400. Its Y stays fixed 110
            // above the bottom, ten pixels lower than continuePosition.Y.
            spriteBatch.DrawString(nevis24, "Press A to Continue, B to Exit", new Vector2(continuePosition.X + 400, viewport.Height - 110), Color.White);

            // Each player's column is 210 pixels wide, and every text in it is centred by adding
            // half the leftover width.
            const int SCORE_BOX_WIDTH = 210;
            
            // for title
            Vector2 round_size = nevis44.MeasureString(round);
            // Title centred horizontally at y = 100, using the measured width of the 44-point
            // font.
            Vector2 round_pos = new Vector2((viewportSize.X - round_size.X) / 2, 100);

            TextObject round_tobj = new TextObject(round, nevis44, round_pos);

            round_tobj.DrawWithStroke(spriteBatch, 0, Color.Black);

            for (int i = 0; i < GameSession.players.Count(); i++)
            {
                PlayerObject p = GameSession.players[i];
                int padding = 0;
                // The padding centres the block of columns on a 1280-wide screen: (1280 - count *
                // 210) / 2 gives 220, 325, 430 and 535 for 4, 3, 2 and 1 players. Any other count
                // falls into the last branch.
                if (GameSession.players.Count() == 4)
                {
                    padding = 220;
                }
                else if (GameSession.players.Count() == 3)
                {
                    padding = 325;
                }
                else if (GameSession.players.Count() == 2)
                {
                    padding = 430;
                }
                else
                {
                    padding = 535;
                }

                Color nameColor;

                // The player returned by GameSession.currentPlayer() gets a lime name; all others
                // are white.
                if (GameSession.currentPlayer() == GameSession.players[i])
                {
                    nameColor = Color.Lime;
                }
                else
                {
                    nameColor = Color.White;
                }

                Vector2 name_size = nevis24.MeasureString(p.Name);
                // Column i starts at padding + i * 210. With 2 players the second column starts at
                // 640, so a 100-wide name there goes at x = 695.
                Vector2 name_pos = new Vector2(padding + (i * SCORE_BOX_WIDTH) + (SCORE_BOX_WIDTH - name_size.X) / 2, 200);

                TextObject name_tobj = new TextObject(p.Name, nevis24, name_pos);
                name_tobj.textColor = nameColor;
                name_tobj.DrawWithStroke(spriteBatch, 2, Color.Green);

                Vector2 label_size = nevisLabel.MeasureString("HI SCORE");
                // Rows stack downward from y = 200. Each label sits 25 pixels below the text above
                // it, and each score starts 10 pixels above its label's measured bottom.
                Vector2 label_pos = new Vector2(padding + (i * SCORE_BOX_WIDTH) + (SCORE_BOX_WIDTH - label_size.X) / 2, name_pos.Y + name_size.Y + 25);

                TextObject label_tobj = new TextObject("HI SCORE", nevisLabel, label_pos);
                label_tobj.DrawWithStroke(spriteBatch, 2, Color.Green);

                Vector2 score_size = nevis44.MeasureString(p.HiScore.ToString());
                Vector2 score_pos = new Vector2(padding + (i * SCORE_BOX_WIDTH) + (SCORE_BOX_WIDTH - score_size.X) / 2, label_pos.Y + label_size.Y - 10);

                TextObject tobj = new TextObject(p.HiScore.ToString(), nevis44, score_pos);
                tobj.DrawWithStroke(spriteBatch, 2, Color.Green);

                // for last score

                Vector2 label_size2 = nevisLabel.MeasureString("LAST SCORE");
                // The last-score pair repeats the same spacing below the high score, and the
                // average-score pair repeats it again below that.
                Vector2 label_pos2 = new Vector2(padding + (i * SCORE_BOX_WIDTH) + (SCORE_BOX_WIDTH - label_size2.X) / 2, score_pos.Y + score_size.Y + 25);

                TextObject label_tobj2 = new TextObject("LAST SCORE", nevisLabel, label_pos2);
                label_tobj2.DrawWithStroke(spriteBatch, 2, Color.Green);

                Vector2 score_size2 = nevis44.MeasureString(p.LastScore.ToString());
                Vector2 score_pos2 = new Vector2(padding + (i * SCORE_BOX_WIDTH) + (SCORE_BOX_WIDTH - score_size2.X) / 2, label_pos2.Y + label_size2.Y - 10);

                TextObject tobj2 = new TextObject(p.LastScore.ToString(), nevis44, score_pos2);
                tobj2.DrawWithStroke(spriteBatch, 2, Color.Green);

                // for avg score

                Vector2 label_size3 = nevisLabel.MeasureString("AVG SCORE");
                Vector2 label_pos3 = new Vector2(padding + (i * SCORE_BOX_WIDTH) + (SCORE_BOX_WIDTH - label_size3.X) / 2, score_pos2.Y + score_size2.Y + 25);

                TextObject label_tobj3 = new TextObject("AVG SCORE", nevisLabel, label_pos3);
                label_tobj3.DrawWithStroke(spriteBatch, 2, Color.Green);

                Vector2 score_size3 = nevis44.MeasureString(p.AvgScore.ToString());
                Vector2 score_pos3 = new Vector2(padding + (i * SCORE_BOX_WIDTH) + (SCORE_BOX_WIDTH - score_size3.X) / 2, label_pos3.Y + label_size3.Y - 10);

                TextObject tobj3 = new TextObject(p.AvgScore.ToString(), nevis44, score_pos3);
                tobj3.DrawWithStroke(spriteBatch, 2, Color.Green);

                
            }
            spriteBatch.End();

            // As in the credits screen, the frame is faded by 255 minus TransitionAlpha while a
            // transition is in progress.
            if (TransitionPosition > 0)
                ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
        }
    }
}
