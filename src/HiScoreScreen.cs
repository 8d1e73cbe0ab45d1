/*
 * Shows four top-ten high score tables, one per game mode, over a four-layer parallax background,
 * and lets the player page through the tables or return to the main menu. The constructor fetches
 * up to ten scores per mode from Storage. LoadContent loads fonts and textures and places two
 * tiles on each background layer. Update scrolls and wraps those tiles and counts down the input
 * delay, and HandleInput uses that delay to space out A/Space and B/Enter presses. Draw paints the
 * layers from back to front, then the scoreboard image, the table chosen by scoresIndex and the
 * centred title.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
using Highscores2;
using System.Collections.Generic;
using System.Linq;

namespace CALBERA
{
    /// <summary>
    /// This screen handles the High Scores.
    /// </summary>
    class HiScoreScreen : GameScreen
    {
        #region Fields

        /// <summary>
        /// Created only when first needed in LoadContent and released in UnloadContent, so every
        /// asset below shares its lifetime.
        /// </summary>
        ContentManager content;
        SpriteFont nevisLabel;
        SpriteFont nevis24;
        SpriteFont nevis44;
        Texture2D background;

        /// <summary>
        /// Set inside Draw from scoresIndex just before it is measured and drawn, so it always
        /// matches the table on screen.
        /// </summary>
        string title;

        /// <summary>
        /// Each array holds the results of one Storage query, at most ten entries.
        /// </summary>
        Highscore[] localScores;
        Highscore[] classicScores;
        Highscore[] retroScores;
        Highscore[] rainbowScores;
        Highscore[] notebookScores;
        /// <summary>
        /// Built in the constructor in the order local, classic, retro, double rainbow, notebook.
        /// </summary>
        List<Highscore[]> allScores;
        /// <summary>
        /// Chooses the table Draw renders: 0 classic, 1 retro, 2 double rainbow, 3 notebook.
        /// HandleInput moves it forward and wraps it from 3 back to 0.
        /// </summary>
        int scoresIndex;

        /// <summary>
        /// Seconds left before input is accepted again. It starts at 0.5, goes back to 0.5 after
        /// each page flip, and drops only in Update while the screen is active. A held A button
        /// therefore flips one page every half second, not one every frame.
        /// </summary>
        double count;

        Texture2D background1;
        Texture2D background2;
        Texture2D background3;
        Texture2D background4;
        /// <summary>
        /// Each manager holds two side-by-side tiles for one parallax layer. bg moves fastest and
        /// bg4 slowest.
        /// </summary>
        GameObjectManager bg;
        GameObjectManager bg2;
        GameObjectManager bg3;
        GameObjectManager bg4;
        Color bgColor;
        /// <summary>
        /// Base horizontal velocity. It is negative, so tiles move left, and the layers use it
        /// divided by 1, 2, 4 and 6.
        /// </summary>
        float bgSpeed;

        #endregion

        #region Initialization


        /// <summary>
        /// Constructor.
        /// </summary>
        public HiScoreScreen()
        {
            // Half-second transitions on and off. Draw reads these through TransitionPosition and
            // TransitionAlpha for the fade.
            TransitionOnTime = TimeSpan.FromSeconds(.5);
            TransitionOffTime = TimeSpan.FromSeconds(.5);

            count = 0.5;

            string name = "";
            // With no controlling player the name is "Guest"; otherwise it is the gamertag of the
            // signed-in gamer at that player index.
            if (!ControllingPlayer.HasValue)
            {
                name = "Guest";
            }
            else
            {
                name = SignedInGamer.SignedInGamers[ControllingPlayer.Value].Gamertag;
            }

            // The four queries differ only in the mode string, and each asks for at most 10
            // results. Ten rows at 37-pixel spacing fit between y 205 and y 538 in Draw.
            classicScores = Storage.Instance.QueryHighscores(null, "Classic", null, null, 10);
            retroScores = Storage.Instance.QueryHighscores(null, "Retro", null, null, 10);
            rainbowScores = Storage.Instance.QueryHighscores(null, "Double Rainbow", null, null, 10);
            notebookScores = Storage.Instance.QueryHighscores(null, "Notebook", null, null, 10);

            allScores = new List<Highscore[]>();
            allScores.Add(localScores);
            allScores.Add(classicScores);
            allScores.Add(retroScores);
            allScores.Add(rainbowScores);
            allScores.Add(notebookScores);
            // The screen opens on the classic table.
            scoresIndex = 0;
        }
        public override void LoadContent()
        {
            // Creates the manager only once, so a second LoadContent reuses it and does not leak a
            // new one.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            nevisLabel = content.Load<SpriteFont>("Fonts/NevisLabel");
            nevis24 = content.Load<SpriteFont>("Fonts/Nevis24");
            nevis44 = content.Load<SpriteFont>("Fonts/Nevis44");
            background = content.Load<Texture2D>("Images/scoreboard");

            // Layer textures. In Draw, bg4 uses background1, bg3 uses background4, bg2 uses
            // background3 and bg uses background2.
            background1 = content.Load<Texture2D>("Images/classic_bg_1");
            background2 = content.Load<Texture2D>("Images/classic_bg_2");
            background3 = content.Load<Texture2D>("Images/classic_bg_3");
            background4 = content.Load<Texture2D>("Images/classic_bg_4");

            bg = new GameObjectManager(2);
            bg2 = new GameObjectManager(2);
            bg3 = new GameObjectManager(2);
            bg4 = new GameObjectManager(2);

            bgColor = Color.White;

            bgSpeed = -0.25f;

            // Two tiles per layer start at x = 0 and x = 1280. Update then leapfrogs them so one
            // fills the space the other scrolls out of.
            for (int i = 0; i < 2; i++)
            {
                GameObject temp = new GameObject();
                temp.position = new Vector2(i * 1280, 0);

                temp.velocity = new Vector2(bgSpeed, 0);

                temp.acceleration = Vector2.Zero;
                temp.color = bgColor;

                bg.objects.Add(temp);
            }
            for (int i = 0; i < 2; i++)
            {
                GameObject temp = new GameObject();
                temp.position = new Vector2(i * 1280, 0);

                // bg2 moves at half the base speed, -0.125.
                temp.velocity = new Vector2(bgSpeed / 2f, 0);

                temp.acceleration = Vector2.Zero;
                temp.color = bgColor;

                bg2.objects.Add(temp);
            }
            for (int i = 0; i < 2; i++)
            {
                GameObject temp = new GameObject();
                temp.position = new Vector2(i * 1280, 0);

                // bg3 moves at a quarter of the base speed, -0.0625.
                temp.velocity = new Vector2(bgSpeed / 4f, 0);

                temp.acceleration = Vector2.Zero;
                temp.color = bgColor;

                bg3.objects.Add(temp);
            }
            for (int i = 0; i < 2; i++)
            {
                GameObject temp = new GameObject();
                temp.position = new Vector2(i * 1280, 0);

                // bg4 moves at a sixth of the base speed, about -0.042, the slowest and farthest
                // layer.
                temp.velocity = new Vector2(bgSpeed / 6f, 0);

                temp.acceleration = Vector2.Zero;
                temp.color = bgColor;

                bg4.objects.Add(temp);
            }
        }

        public override void UnloadContent()
        {
            // Frees every asset loaded through this screen's own content manager.
            content.Unload();
        }


        #endregion

        #region Update and Draw


        /// <summary>
        /// Scrolls the background layers and counts down the input delay.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // While IsActive is false, both the input timer and the scrolling freeze.
            if (IsActive)
            {
                // For example, at 60 frames per second the 0.5 starting value reaches zero after
                // about 30 frames.
                count -= gameTime.ElapsedGameTime.TotalSeconds;
                foreach (GameObject temp in bg.objects)
                {
                    // A tile past x = -1280 has fully left the view, so it jumps to x = 1280,
                    // behind its partner, and skips its move that frame. Example: with tiles at 0
                    // and 1280, by the time the first passes -1280 the second is near 0, so the
                    // first lands just to its right.
                    if (temp.position.X < -1280)
                    {
                        temp.position.X = 1280;
                        continue;
                    }
                    temp.Update(gameTime);
                }

                // Same wrap rule for the half-speed layer.
                foreach (GameObject temp in bg2.objects)
                {
                    if (temp.position.X < -1280)
                    {
                        temp.position.X = 1280;
                        continue;
                    }
                    temp.Update(gameTime);
                }

                // Same wrap rule for the quarter-speed layer.
                foreach (GameObject temp in bg3.objects)
                {
                    if (temp.position.X < -1280)
                    {
                        temp.position.X = 1280;
                        continue;
                    }
                    temp.Update(gameTime);
                }

                // Same wrap rule for the slowest layer.
                foreach (GameObject temp in bg4.objects)
                {
                    if (temp.position.X < -1280)
                    {
                        temp.position.X = 1280;
                        continue;
                    }
                    temp.Update(gameTime);
                }
            }
        }

        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            // Look up inputs for the active player profile.
            int playerIndex = (int)ControllingPlayer.Value;

            // Input is read only for the controlling player's index.
            KeyboardState keyboardState = input.CurrentKeyboardStates[playerIndex];
            GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];

            // The game pad is connected if the CurrentGamePadStates is connected
            // or if it was connected and now it's missing (because the user
            // unplugged it)
            bool gamePadDisconnected = !gamePadState.IsConnected &&
                                       input.GamePadWasConnected[playerIndex];

            // No input is handled until the delay set by the last flip, or by the constructor, has
            // run out.
            if (count < 0)
            {
                if (gamePadState.IsButtonDown(Buttons.A) ||
                    keyboardState.IsKeyDown(Keys.Space))
                {
                    // Cycles 0 → 1 → 2 → 3 → 0. Resetting count makes the next flip wait another
                    // half second.
                    if (scoresIndex == 3) scoresIndex = 0;
                    else scoresIndex++;
                    count = 0.5;
                }

                if (gamePadState.IsButtonDown(Buttons.B) ||
                    keyboardState.IsKeyDown(Keys.Enter))
                {
                    // Leaves through the loading screen and replaces this screen with the
                    // background and main menu screens.
                    LoadingScreen.Load(ScreenManager, false, null, new BackgroundScreen(),
                                                                   new MainMenuScreen());
                }
            }

        }

        /// <summary>
        /// Draws the scoreboard.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);

            // Clears the target to white before the layers draw over it.
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.White, 0, 0);

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            spriteBatch.Begin();

            // The slowest layer draws first, so each faster layer draws on top of the slower ones
            // behind it.
            foreach (GameObject temp in bg4.objects)
            {
                spriteBatch.Draw(background1, temp.position, null,
                                            new Color(bgColor.R, bgColor.G, bgColor.B, (byte)255),
                                            temp.rotation, Vector2.Zero, 1f,
                                            SpriteEffects.None, 0);
            }

            foreach (GameObject temp in bg3.objects)
            {
                spriteBatch.Draw(background4, temp.position, null,
                                            new Color(bgColor.R, bgColor.G, bgColor.B, (byte)255),
                                            temp.rotation, Vector2.Zero, 1f,
                                            SpriteEffects.None, 0);
            }

            foreach (GameObject temp in bg2.objects)
            {
                spriteBatch.Draw(background3, temp.position, null,
                                            new Color(bgColor.R, bgColor.G, bgColor.B, (byte)255),
                                            temp.rotation, Vector2.Zero, 1f,
                                            SpriteEffects.None, 0);
            }

            foreach (GameObject temp in bg.objects)
            {
                spriteBatch.Draw(background2, temp.position, null,
                                            new Color(bgColor.R, bgColor.G, bgColor.B, (byte)255),
                                            temp.rotation, Vector2.Zero, 1f,
                                            SpriteEffects.None, 0);
            }

            // The scoreboard image draws at the origin on top of all layers, and the text draws
            // over it.
            spriteBatch.Draw(background, Vector2.Zero, Color.White);
            string[] str = { "WMWYD", "EASY", "NORMAL", "HARD", "NTMTO" };
            // Only values 0 to 3 have a case. Each case draws its own array with the same layout.
            switch (scoresIndex)
            {
                case 0:
                    title = "CLASSIC MODE";
                    for (int i = 0; i < classicScores.Count(); i++)
                    {
                        Vector2 textDimensions = nevis24.MeasureString(classicScores[i].Note);
                        // Note column at x 220. Row i sits at y = 205 + 37 * i, so row 0 is at 205
                        // and row 9 at 538.
                        Vector2 position = new Vector2(
                                220,
                                205 + 37 * i);
                        TextObject noteText = new TextObject(
                            classicScores[i].Note, nevis24, position);
                        noteText.DrawWithStroke(spriteBatch, 0, new Color(75, 75, 135));

                        textDimensions = nevis24.MeasureString(classicScores[i].Gamertag);
                        // Gamertag column at x 520, on the same row height as the note.
                        position = new Vector2(
                                520,
                                205 + 37 * i);
                        TextObject gamertagText = new TextObject(
                            classicScores[i].Gamertag, nevis24, position);
                        gamertagText.DrawWithStroke(spriteBatch, 0, new Color(75, 75, 135));

                        textDimensions = nevis24.MeasureString(classicScores[i].Score.ToString());
                        // Centres the score in a 150-pixel column that starts at x 910. Example: a
                        // 60-pixel-wide score starts at 910 + (150 - 60) / 2 = 955.
                        position = new Vector2(
                                910 + (150 - textDimensions.X) / 2,
                                205 + 37 * i);
                        TextObject scoreText = new TextObject(
                            classicScores[i].Score.ToString(), nevis24, position);
                        scoreText.DrawWithStroke(spriteBatch, 0, new Color(75, 75, 135));
                    }
                    break;
                case 1:
                    // Same row layout as the classic table, drawn from retroScores.
                    title = "RETRO MODE";
                    for (int i = 0; i < retroScores.Count(); i++)
                    {
                        Vector2 textDimensions = nevis24.MeasureString(retroScores[i].Note);
                        Vector2 position = new Vector2(
                                220,
                                205 + 37 * i);
                        TextObject noteText = new TextObject(
                            retroScores[i].Note, nevis24, position);
                        noteText.DrawWithStroke(spriteBatch, 0, new Color(75, 75, 135));

                        textDimensions = nevis24.MeasureString(retroScores[i].Gamertag);
                        position = new Vector2(
                                520,
                                205 + 37 * i);
                        TextObject gamertagText = new TextObject(
                            retroScores[i].Gamertag, nevis24, position);
                        gamertagText.DrawWithStroke(spriteBatch, 0, new Color(75, 75, 135));

                        textDimensions = nevis24.MeasureString(retroScores[i].Score.ToString());
                        position = new Vector2(
                                910 + (150 - textDimensions.X) / 2,
                                205 + 37 * i);
                        TextObject scoreText = new TextObject(
                            retroScores[i].Score.ToString(), nevis24, position);
                        scoreText.DrawWithStroke(spriteBatch, 0, new Color(75, 75, 135));
                    }
                    break;
                case 2:
                    // Same row layout, drawn from rainbowScores.
                    title = "DOUBLE RAINBOW MODE";
                    for (int i = 0; i < rainbowScores.Count(); i++)
                    {
                        Vector2 textDimensions = nevis24.MeasureString(rainbowScores[i].Note);
                        Vector2 position = new Vector2(
                                220,
                                205 + 37 * i);
                        TextObject noteText = new TextObject(
                            rainbowScores[i].Note, nevis24, position);
                        noteText.DrawWithStroke(spriteBatch, 0, new Color(75, 75, 135));

                        textDimensions = nevis24.MeasureString(rainbowScores[i].Gamertag);
                        position = new Vector2(
                                520,
                                205 + 37 * i);
                        TextObject gamertagText = new TextObject(
                            rainbowScores[i].Gamertag, nevis24, position);
                        gamertagText.DrawWithStroke(spriteBatch, 0, new Color(75, 75, 135));

                        textDimensions = nevis24.MeasureString(rainbowScores[i].Score.ToString());
                        position = new Vector2(
                                910 + (150 - textDimensions.X) / 2,
                                205 + 37 * i);
                        TextObject scoreText = new TextObject(
                            rainbowScores[i].Score.ToString(), nevis24, position);
                        scoreText.DrawWithStroke(spriteBatch, 0, new Color(75, 75, 135));
                    }
                    break;
                case 3:
                    // Same row layout, drawn from notebookScores.
                    title = "NOTEBOOK MODE";
                    for (int i = 0; i < notebookScores.Count(); i++)
                    {
                        Vector2 textDimensions = nevis24.MeasureString(notebookScores[i].Note);
                        Vector2 position = new Vector2(
                                220,
                                205 + 37 * i);
                        TextObject noteText = new TextObject(
                            notebookScores[i].Note, nevis24, position);
                        noteText.DrawWithStroke(spriteBatch, 0, new Color(75, 75, 135));

                        textDimensions = nevis24.MeasureString(notebookScores[i].Gamertag);
                        position = new Vector2(
                                520,
                                205 + 37 * i);
                        TextObject gamertagText = new TextObject(
                            notebookScores[i].Gamertag, nevis24, position);
                        gamertagText.DrawWithStroke(spriteBatch, 0, new Color(75, 75, 135));

                        textDimensions = nevis24.MeasureString(notebookScores[i].Score.ToString());
                        position = new Vector2(
                                910 + (150 - textDimensions.X) / 2,
                                205 + 37 * i);
                        TextObject scoreText = new TextObject(
                            notebookScores[i].Score.ToString(), nevis24, position);
                        scoreText.DrawWithStroke(spriteBatch, 0, new Color(75, 75, 135));
                    }
                    break;
            }
            Vector2 titleDimensions = nevis44.MeasureString(title);
            // Centres the title horizontally at y 75. Example: in a 1280-wide viewport, a 400-wide
            // title starts at (1280 - 400) / 2 = 440.
            Vector2 titlePosition = new Vector2((viewportSize.X - titleDimensions.X) / 2, 75);
            TextObject gameTitle = new TextObject(
                title, nevis44, titlePosition);
            gameTitle.DrawWithStroke(spriteBatch, 0, new Color(75, 75, 135));

            spriteBatch.End();

            // If the game is transitioning on or off, fade it out to black.
            if (TransitionPosition > 0)
                ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
        }


        #endregion

    }
}
