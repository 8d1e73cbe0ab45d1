/*
 * Shows the act slate before each chapter, or a closing slate after the last, over a four-layer
 * scrolling background while that chapter's music plays. LoadContent loads the art, builds each
 * layer as two tiles 1280 pixels apart, picks the soundtrack from GameSession.chapter (a random
 * ending for chapter 5) and schedules a banner to slide in once introTime has passed. Update
 * counts down the skip timer and scrolls and wraps the tiles. HandleInput leaves for the next
 * level or the main menu. Draw paints the layers back to front, then the slate, the banner and the
 * timer text.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using ZoomEngine.Animation;

namespace CALBERA
{
    class Story_Intro : GameScreen
    {
        private ContentManager content;

        private SpriteFont nevis24;

        private Texture2D background;
        private Texture2D instructions;

        /// <summary>
        /// Seconds left before A or Space may skip. It starts at 5 in the constructor and only
        /// falls in Update while IsActive holds.
        /// </summary>
        private double count;

        /// <summary>
        /// Indexed by GameSession.chapter in Draw, so the six entries must stay in chapter order 0
        /// to 5.
        /// </summary>
        private List<Texture2D> slates;

        private Texture2D background1;
        private Texture2D background2;
        private Texture2D background3;
        private Texture2D background4;

        /// <summary>
        /// Each manager holds the two tiles of one parallax layer; bg moves fastest and bg4
        /// slowest.
        /// </summary>
        private GameObjectManager bg;
        private GameObjectManager bg2;
        private GameObjectManager bg3;
        private GameObjectManager bg4;

        private Random random = new Random();
        /// <summary>
        /// Cue names for chapter 5. One is picked with random.Next(0,5), whose upper bound is
        /// exclusive, giving an index from 0 to 4.
        /// </summary>
        private List<String> endings = new List<String>(5);

        /// <summary>
        /// Delay before the continue banner starts sliding in, set per chapter or ending in
        /// LoadContent.
        /// </summary>
        private float introTime = 0.0f;

        private Color bgColor;
        private float bgSpeed;

        private Texture2D scoreBG;
        private Texture2D continueBG;

        /// <summary>
        /// Written on each step by the slide-in animation; only X is used when drawing.
        /// </summary>
        private Vector2 continuePosition;
        
        private String title;
        private String text;
        private Cue soundtrack;

        public Story_Intro()
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);

            count = 5;
        }

        public override void LoadContent()
        {
            // The manager is created once with root "Content" and reused if LoadContent runs
            // again. UnloadContent releases everything it loaded.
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

            slates = new List<Texture2D>();
            slates.Add(content.Load<Texture2D>("Images/act1_slate"));
            slates.Add(content.Load<Texture2D>("Images/act2_slate"));
            slates.Add(content.Load<Texture2D>("Images/act3_slate"));
            slates.Add(content.Load<Texture2D>("Images/act4_slate"));
            slates.Add(content.Load<Texture2D>("Images/act5_slate"));
            slates.Add(content.Load<Texture2D>("Images/the_end_slate"));

            bg = new GameObjectManager(2);
            bg2 = new GameObjectManager(2);
            bg3 = new GameObjectManager(2);
            bg4 = new GameObjectManager(2);

            bgColor = Color.White;
            bgSpeed = -0.25f;

            // Load Boulevard Background
            for (int i = 0; i < 2; i++)
            {
                // Tiles sit at x 0 and 1280, so the second enters the screen as the first leaves
                // it. Only motion and color are set here; the textures are chosen in Draw.
                GameObject gameObject = new GameObject();
                gameObject.position = new Vector2(i * 1280, 0);
                gameObject.velocity = new Vector2(bgSpeed, 0);
                gameObject.acceleration = Vector2.Zero;
                gameObject.color = bgColor;
                bg.objects.Add(gameObject);  
            }

            for (int i = 0; i < 2; i++)
            {
                GameObject gameObject = new GameObject();
                gameObject.position = new Vector2(i * 1280, 0);
                // Each deeper layer moves slower. A bgSpeed of -0.25 gives -0.125 here, -0.0625
                // for bg3 and about -0.0417 for bg4, in pixels per update.
                gameObject.velocity = new Vector2(bgSpeed/2, 0);
                gameObject.acceleration = Vector2.Zero;
                gameObject.color = bgColor;
                bg2.objects.Add(gameObject);
            }

            for (int i = 0; i < 2; i++)
            {
                GameObject gameObject = new GameObject();
                gameObject.position = new Vector2(i * 1280, 0);
                gameObject.velocity = new Vector2(bgSpeed/4, 0);
                gameObject.acceleration = Vector2.Zero;
                gameObject.color = bgColor;
                bg3.objects.Add(gameObject);
            }

            for (int i = 0; i < 2; i++)
            {
                GameObject gameObject = new GameObject();
                gameObject.position = new Vector2(i * 1280, 0);
                gameObject.velocity = new Vector2(bgSpeed/6, 0);
                gameObject.acceleration = Vector2.Zero;
                gameObject.color = bgColor;
                bg4.objects.Add(gameObject);
            }

            endings.Add("ending_standard");
            endings.Add("ending_sex");
            endings.Add("ending_retro");
            endings.Add("ending_notebook");
            endings.Add("ending_rainbow");

            // Audio
            switch (GameSession.chapter)
            {
                // Each case starts its cue at once and sets the banner delay. A chapter outside 0
                // to 5 leaves soundtrack null and introTime at 0.
                case 0:
                    soundtrack = Game1.soundBank.GetCue("act1_intro");
                    soundtrack.Play();
                    introTime = 4;
                    break;
                case 1:
                    soundtrack = Game1.soundBank.GetCue("act2_intro");
                    soundtrack.Play();
                    introTime = 66;
                    break;
                case 2:
                    soundtrack = Game1.soundBank.GetCue("act3_intro");
                    soundtrack.Play();
                    introTime = 23;
                    break;
                case 3:
                    soundtrack = Game1.soundBank.GetCue("act4_intro");
                    soundtrack.Play();
                    introTime = 27;
                    break;
                case 4:
                    soundtrack = Game1.soundBank.GetCue("act5_intro");
                    soundtrack.Play();
                    introTime = 24;
                    break;
                case 5:
                    int eNum = random.Next(0,5);
                    soundtrack = Game1.soundBank.GetCue(endings[eNum]);
                    soundtrack.Play();

                    // introTime follows the chosen ending's index in endings, so reordering that
                    // list means reordering these cases too.
                    switch (eNum)
                    {
                        case 0:
                            introTime = 26;
                            break;
                        case 1:
                            introTime = 14;
                            break;
                        case 2:
                            introTime = 33;
                            break;
                        case 3:
                            introTime = 34;
                            break;
                        case 4:
                            introTime = 33;
                            break;
                    }

                    break;
            }

            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);

            // The banner starts 2480 pixels left of the screen, 120 pixels above the bottom edge.
            continuePosition = new Vector2(-2480, viewport.Height - 120);

            // Moves the banner to x 0 over a Duration of 1, after a delay of introTime, with a
            // decelerating curve. Each value is written back into continuePosition through Apply.
            // The animation runs on Game1.clockManager, not in this screen's Update.
            var continueTransitionAnimation = new Vector2FromToAnimation(Game1.clockManager)
            {
                From = continuePosition,
                To = new Vector2(0, continuePosition.Y),
                Duration = 1,
                BeginOffset = introTime,
                ProgressTransform = ProgressTransforms.Decelerate(8),
                Apply = (v) => continuePosition = v
            };

            continueTransitionAnimation.Start();

            // Resets the game's elapsed time so the time spent loading is not counted as one long
            // frame, which would otherwise cut into count on the first Update.
            ScreenManager.Game.ResetElapsedTime();
        }

        public override void UnloadContent()
        {
            // AsAuthored lets the cue stop the way its sound bank defines instead of cutting it
            // off.
            soundtrack.Stop(AudioStopOptions.AsAuthored);
            content.Unload();
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            
            if (IsActive)
            {
                count -= gameTime.ElapsedGameTime.TotalSeconds;

                //Background Loop
                foreach (GameObject gameObject in bg.objects)
                    if (gameObject.position.X < -1280) gameObject.position.X = 1280; else gameObject.Update(gameTime); 

                // A tile past x -1280 is fully off screen, so it jumps to 1280, right of the other
                // tile, which is then just left of 0. A tile does not move on the frame it wraps.
                foreach (GameObject gameObject in bg2.objects)
                    if (gameObject.position.X < -1280) gameObject.position.X = 1280; else gameObject.Update(gameTime); 

                foreach (GameObject gameObject in bg3.objects)
                    if (gameObject.position.X < -1280) gameObject.position.X = 1280; else gameObject.Update(gameTime);

                foreach (GameObject gameObject in bg4.objects)
                    if (gameObject.position.X < -1280) gameObject.position.X = 1280; else gameObject.Update(gameTime);
            }
        }

        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            // ControllingPlayer must be set; reading .Value on an empty nullable throws
            // InvalidOperationException.
            int playerIndex = (int)ControllingPlayer.Value;

            KeyboardState keyboardState = input.CurrentKeyboardStates[playerIndex];
            GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];
            
            bool gamePadDisconnected = !gamePadState.IsConnected &&
                                       input.GamePadWasConnected[playerIndex];

            Vector2 thumbstick = Vector2.Zero;
            // Clears vibration on player one's pad on every call, whichever player controls the
            // screen.
            GamePad.SetVibration(PlayerIndex.One, 0, 0);
            
            // Input is read as held state, not as a new press, so holding A or Space through the
            // countdown triggers as soon as count drops below 0.
            if (gamePadState.IsButtonDown(Buttons.A) || keyboardState.IsKeyDown(Keys.Space))
            {
                if (count < 0)
                {
                    // After the final chapter the player returns to the main menu; every other
                    // chapter loads Story_Level_01 for the controlling player.
                    if (GameSession.chapter == 5)
                        LoadingScreen.Load(ScreenManager, false, null, new BackgroundScreen(), new MainMenuScreen());
                    else
                        LoadingScreen.Load(ScreenManager, true, ControllingPlayer,new Story_Level_01());
                }
            }

            // B or Enter leaves for the main menu at any time, without waiting for the countdown.
            if (gamePadState.IsButtonDown(Buttons.B) || keyboardState.IsKeyDown(Keys.Enter))
            {
                LoadingScreen.Load(ScreenManager, false, null, new BackgroundScreen(), new MainMenuScreen());
            }
               
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);

            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.White, 0, 0);
            
            spriteBatch.Begin();

            // Layers draw slowest first, so faster layers overlap them. Each layer uses its own
            // texture, tinted by bgColor with alpha forced to 255.
            foreach (GameObject gameObject in bg4.objects)
                spriteBatch.Draw(background1, gameObject.position, null, new Color(bgColor.R, bgColor.G, bgColor.B, (byte)255), gameObject.rotation, Vector2.Zero, 1.0f, SpriteEffects.None, 0.0f);

            foreach (GameObject gameObject in bg3.objects)
                spriteBatch.Draw(background4, gameObject.position, null, new Color(bgColor.R, bgColor.G, bgColor.B, (byte)255), gameObject.rotation, Vector2.Zero, 1.0f, SpriteEffects.None, 0.0f);

            foreach (GameObject gameObject in bg2.objects)
                spriteBatch.Draw(background3, gameObject.position, null, new Color(bgColor.R, bgColor.G, bgColor.B, (byte)255), gameObject.rotation, Vector2.Zero, 1.0f, SpriteEffects.None, 0.0f);

            foreach (GameObject gameObject in bg.objects)
                spriteBatch.Draw(background2, gameObject.position, null, new Color(bgColor.R, bgColor.G, bgColor.B, (byte)255), gameObject.rotation, Vector2.Zero, 1.0f, SpriteEffects.None, 0.0f);

            // Draw Slate
            switch (GameSession.chapter)
            {
                // Draws the slate whose index equals the chapter. For any other chapter no slate
                // is drawn.
                case 0:
                    spriteBatch.Draw(slates[0], Vector2.Zero, Color.White);
                    break;
                case 1:
                    spriteBatch.Draw(slates[1], Vector2.Zero, Color.White);
                    break;
                case 2:
                    spriteBatch.Draw(slates[2], Vector2.Zero, Color.White);
                    break;
                case 3:
                    spriteBatch.Draw(slates[3], Vector2.Zero, Color.White);
                    break;
                case 4:
                    spriteBatch.Draw(slates[4], Vector2.Zero, Color.White);
                    break;
                case 5:
                    spriteBatch.Draw(slates[5], Vector2.Zero, Color.White);
                    break;
            }
            
            // Only X comes from the animation; Y is recomputed from the current viewport height.
            spriteBatch.Draw(continueBG, new Vector2(continuePosition.X, viewport.Height - 120), Color.White);

            // Math.Round shows 4.6 as "5 SECONDS" and 0.4 as "0 SECONDS". The skip prompt appears
            // once count is at or below 0, while HandleInput needs it below 0.
            if (count > 0)
            {
                spriteBatch.DrawString(nevis24, (Math.Round(count)).ToString() + " SECONDS", new Vector2(540, 540), Color.White);
            }
            else
            {
                spriteBatch.DrawString(nevis24, "PRESS A TO SKIP", new Vector2(480, 540), Color.White);
            }

            spriteBatch.End();
            
            // While the screen is transitioning, the back buffer is faded using TransitionAlpha.
            if (TransitionPosition > 0)
                ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
        }

        public void GameOver()
        {
            
        }
    }
}
