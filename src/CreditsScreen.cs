/*
 * Shows the credits image centred over four horizontally scrolling background layers, and returns
 * to the main menu on a button press. LoadContent builds four GameObjectManagers, each holding two
 * GameObjects placed 1280 apart. The layer speeds run from bgSpeed down to a sixth of it. Update
 * moves each layer's objects and sends any that have scrolled past -1280 back to 1280. Draw paints
 * the slowest layer first and the fastest last, so nearer layers cover farther ones.
 */
using System;

using ZoomEngine.Animation;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace CALBERA
{
    class CreditsScreen : GameScreen
    {
        ContentManager content;

        SpriteFont nevisLabel, nevis24, nevis44;

        Texture2D credits, background, background1, background2, background3, background4;

        /// <summary>
        /// One manager per scroll layer, with bg the fastest and bg4 the slowest. Draw pairs them
        /// with different textures: bg4 with background1, bg3 with background4, bg2 with
        /// background3 and bg with background2.
        /// </summary>
        GameObjectManager bg, bg2, bg3, bg4;

        Color bgColor;

        /// <summary>
        /// Horizontal velocity of the fastest layer; it is negative so the layers move left. The
        /// other layers use a half, a quarter and a sixth of it: -0.125, -0.0625 and about -0.0417.
        /// </summary>
        float bgSpeed;

        public CreditsScreen()
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        public override void LoadContent()
        {
            // The screen creates its own ContentManager, so the Unload in UnloadContent releases
            // only the assets loaded through it.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");


            nevisLabel = content.Load<SpriteFont>("Fonts/NevisLabel");
            nevis24 = content.Load<SpriteFont>("Fonts/Nevis24");
            nevis44 = content.Load<SpriteFont>("Fonts/Nevis44");

            background = content.Load<Texture2D>("Images/classic_bg2");
            credits = content.Load<Texture2D>("Images/credits");

            background1 = content.Load<Texture2D>("Images/classic_bg_1"); //bottom layer
            background2 = content.Load<Texture2D>("Images/classic_bg_2");
            background3 = content.Load<Texture2D>("Images/classic_bg_3");
            background4 = content.Load<Texture2D>("Images/classic_bg_4");

            bg = new GameObjectManager(2);
            bg2 = new GameObjectManager(2);
            bg3 = new GameObjectManager(2);
            bg4 = new GameObjectManager(2);

            bgColor = Color.White;
            bgSpeed = -0.25f;

            // Two tiles per layer, at x = 0 and x = 1280, so a second copy waits just right of the
            // visible one. The same pattern repeats below for bg2 to bg4 with slower velocities
            // and zero acceleration.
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
                temp.velocity = new Vector2(bgSpeed/2, 0);
                temp.acceleration = Vector2.Zero;
                temp.color = bgColor;

                bg2.objects.Add(temp);
            }
            for (int i = 0; i < 2; i++)
            {
                GameObject temp = new GameObject();
                temp.position = new Vector2(i * 1280, 0);
                temp.velocity = new Vector2(bgSpeed / 4, 0);
                temp.acceleration = Vector2.Zero;
                temp.color = bgColor;

                bg3.objects.Add(temp);
            }
            for (int i = 0; i < 2; i++)
            {
                GameObject temp = new GameObject();
                temp.position = new Vector2(i * 1280, 0);
                temp.velocity = new Vector2(bgSpeed / 6, 0);
                temp.acceleration = Vector2.Zero;
                temp.color = bgColor;

                bg4.objects.Add(temp);
            }
        }

        public override void UnloadContent()
        {
            content.Unload();
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // The layers only advance while IsActive is true and stay where they are otherwise.
            if (IsActive)
            {
                foreach(GameObject go in bg.objects)
                {
                    // A tile that has fallen below -1280 jumps to 1280 and is not updated that
                    // frame; any other tile moves through its own Update. The two tiles start 1280
                    // apart, so when the left one passes -1280 the other is near 0, and the moved
                    // tile lands about one width to its right.
                    if(go.position.X < -1280)
                    {
                        go.position.X = 1280;
                    }
                    else
                    {
                        go.Update(gameTime);
                    }
                }

                // The same wrap rule applies to the three slower layers.
                foreach (GameObject go in bg2.objects)
                {
                    if (go.position.X < -1280)
                    {
                        go.position.X = 1280;
                    }
                    else
                    {
                        go.Update(gameTime);
                    }
                }

                foreach (GameObject go in bg3.objects)
                {
                    if (go.position.X < -1280)
                    {
                        go.position.X = 1280;
                    }
                    else
                    {
                        go.Update(gameTime);
                    }
                }

                foreach (GameObject go in bg4.objects)
                {
                    if (go.position.X < -1280)
                    {
                        go.position.X = 1280;
                    }
                    else
                    {
                        go.Update(gameTime);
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
            // ControllingPlayer must hold a value here, because reading Value on an empty nullable
            // throws.
            KeyboardState keyboardState = input.CurrentKeyboardStates[playerIndex];
            GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];

            bool gamePadDisconnected = !gamePadState.IsConnected && input.GamePadWasConnected[playerIndex];

            // Stops vibration on the first gamepad on every input pass.
            GamePad.SetVibration(PlayerIndex.One, 0.0f, 0.0f);

            // A/Space and B/Enter make the same LoadingScreen.Load call, which brings back a fresh
            // BackgroundScreen and MainMenuScreen.
            if (gamePadState.IsButtonDown(Buttons.A) || keyboardState.IsKeyDown(Keys.Space))
            {
                LoadingScreen.Load(ScreenManager, false, null, new BackgroundScreen(), new MainMenuScreen());
            }

            if (gamePadState.IsButtonDown(Buttons.B) || keyboardState.IsKeyDown(Keys.Enter))
            {
                LoadingScreen.Load(ScreenManager, false, null, new BackgroundScreen(), new MainMenuScreen());
            }
        }

        public override void Draw(GameTime gameTime)
        {
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);

            // Clears to white before the layered sprites are drawn.
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.White,
                                               0f, 0);

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            spriteBatch.Begin();
            // Draws back to front, from the slowest layer (bg4) to the fastest (bg). Each tile is
            // drawn at its position and rotation, with a top-left origin and scale 1.
            foreach (GameObject go in bg4.objects)
            {
                spriteBatch.Draw(background1, go.position, null, new Color(bgColor.R, bgColor.G, bgColor.B, (byte)255), go.rotation, Vector2.Zero, 1f, SpriteEffects.None, 0);
            }
            foreach (GameObject go in bg3.objects)
            {
                spriteBatch.Draw(background4, go.position, null, new Color(bgColor.R, bgColor.G, bgColor.B, (byte)255), go.rotation, Vector2.Zero, 1f, SpriteEffects.None, 0);
            }
            foreach (GameObject go in bg2.objects)
            {
                spriteBatch.Draw(background3, go.position, null, new Color(bgColor.R, bgColor.G, bgColor.B, (byte)255), go.rotation, Vector2.Zero, 1f, SpriteEffects.None, 0);
            }
            foreach (GameObject go in bg.objects)
            {
                spriteBatch.Draw(background2, go.position, null, new Color(bgColor.R, bgColor.G, bgColor.B, (byte)255), go.rotation, Vector2.Zero, 1f, SpriteEffects.None, 0);
            }

            // Centres the credits image on a 1280x720 area; for example, a 600x400 image is drawn
            // at (340, 160).
            spriteBatch.Draw(credits, new Vector2(640 - (credits.Width / 2), 360 - (credits.Height / 2)), Color.White);

            spriteBatch.End();

            // While TransitionPosition is above zero, the frame is faded using 255 minus
            // TransitionAlpha.
            if (TransitionPosition > 0)
                ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
        }
    }
}
