/*
 * Draws the menu backdrop: a full-screen image, three horizontally scrolling parallax layers and a
 * centered logo, all faded by the screen's transition alpha. LoadContent must run before Update or
 * Draw, because it creates the three GameObjectManager collections and puts two tiles in each,
 * 1280 apart. Update keeps the screen active while covered and wraps each tile back to x 1280 once
 * it passes x -1280, so each pair keeps cycling. Draw reads the same tile positions and draws the
 * slowest layer first, so the slower layers sit behind the faster ones.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using ZoomEngine.Animation;

namespace CALBERA
{
    /// <summary>
    /// The background screen sits behind all the other menu screens.
    /// It draws a background image that remains fixed in place regardless
    /// of whatever transitions the screens on top of it may be doing.
    /// </summary>
    class BackgroundScreen : GameScreen
    {
        #region Fields

        /// <summary>
        /// Created in LoadContent only if it does not exist yet, and emptied in UnloadContent,
        /// which releases every texture loaded through it.
        /// </summary>
        ContentManager content;

        Texture2D backgroundTexture;
        Texture2D logo;
        Texture2D background2;
        Texture2D background3;
        Texture2D background4;

        /// <summary>
        /// Three parallax layers of two tiles each: bg moves at bgSpeed, bg2 at half of it and bg3
        /// at a quarter, and Draw pairs them with background2, background3 and background4
        /// respectively.
        /// </summary>
        GameObjectManager bg;
        GameObjectManager bg2;
        GameObjectManager bg3;

        Texture2D continueBG;

        /// <summary>
        /// Set and animated in LoadContent, from x -1280 to x 0 at a height 120 above the viewport
        /// bottom.
        /// </summary>
        Vector2 continuePosition;


        Color bgColor;
        float bgSpeed;
        #endregion

        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        public BackgroundScreen()
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);

            // start the music
            Cue sound = Game1.soundBank.GetCue("menu");
            // The cue plays as soon as the screen is constructed, before it is added to a
            // ScreenManager or has loaded any content.
            sound.Play();
        }

        /// <summary>
        /// Loads graphics content for this screen into its own ContentManager,
        /// creating that ContentManager the first time it is needed.
        /// </summary>
        public override void LoadContent()
        {
            // load stuff
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            logo = content.Load<Texture2D>("Images/title-logo");

            backgroundTexture = content.Load<Texture2D>("Images/title_bg");

            background2 = content.Load<Texture2D>("Images/classic_bg_2");
            background3 = content.Load<Texture2D>("Images/classic_bg_3");
            background4 = content.Load<Texture2D>("Images/classic_bg_4");

            continueBG = content.Load<Texture2D>("Images/purchase_button");

            bg = new GameObjectManager(2);
            bg2 = new GameObjectManager(2);
            bg3 = new GameObjectManager(2);

            // set colors and speeds
            bgColor = Color.White;
            
            // Negative, so every layer drifts left; with the halving below, the three layers get
            // velocities of -0.25, -0.125 and -0.0625.
            bgSpeed = -0.25f;

            #region bg load loop
            // Tile i starts at x = i * 1280, so the second tile of each pair begins 1280 to the
            // right of the first.
            for (int i = 0; i < 2; i++)
            {
                GameObject go = new GameObject();
                go.position = new Vector2(i * 1280, 0);
                go.velocity = new Vector2(bgSpeed, 0);
                go.acceleration = Vector2.Zero;
                go.color = bgColor;

                bg.objects.Add(go);
            }

            for (int i = 0; i < 2; i++)
            {
                GameObject go2 = new GameObject();
                go2.position = new Vector2(i * 1280, 0);
                go2.velocity = new Vector2(bgSpeed / 2, 0);
                go2.acceleration = Vector2.Zero;
                go2.color = bgColor;

                bg2.objects.Add(go2);
            }

            for (int i = 0; i < 2; i++)
            {
                GameObject go3 = new GameObject();
                go3.position = new Vector2(i * 1280, 0);
                go3.velocity = new Vector2(bgSpeed / 4, 0);
                go3.acceleration = Vector2.Zero;
                go3.color = bgColor;

                bg3.objects.Add(go3);
            }
            #endregion

            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);

            // Starts 1280 to the left of the screen edge; the animation below slides it to x 0
            // over a Duration of 1.0, shaped by the Decelerate(8) progress transform.
            continuePosition = new Vector2(-1280, viewport.Height - 120);

            // Apply writes each interpolated value back into continuePosition; the animation is
            // driven by Game1.clockManager, not by this screen's Update.
            var anim = new Vector2FromToAnimation(Game1.clockManager)
            {
                From = continuePosition,
                To = new Vector2(0, continuePosition.Y),
                Duration = 1.0,
                ProgressTransform = ProgressTransforms.Decelerate(8),
                Apply = v => continuePosition = v
            };

            anim.Start();
        }


        /// <summary>
        /// Unloads graphics content for this screen.
        /// </summary>
        public override void UnloadContent()
        {
            // Unloads everything loaded through this screen's ContentManager; LoadContent must
            // have run first, since content is only created there.
            content.Unload();
        }


        #endregion

        #region Update and Draw


        /// <summary>
        /// Updates the background screen. Unlike most screens, this should not
        /// transition off even if it has been covered by another screen: it is
        /// supposed to be covered, after all! This overload forces the
        /// coveredByOtherScreen parameter to false in order to stop the base
        /// Update method wanting to transition off.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, false);

            for (int i = bg.objects.Count - 1; i >= 0; i--)
            {
                GameObject l = bg.objects[i];

                // Wrap example: a tile reaching x -1280.1 is set to 1280, while its partner, which
                // started 1280 to its right with the same velocity, is then near x 0, so the pair
                // keeps alternating. On the frame a tile wraps, its Update is skipped.
                if (l.position.X < -1280)
                {
                    l.position.X = 1280;
                }
                else
                {
                    l.Update(gameTime);
                }
            }

            // Same wrap rule for the half-speed layer.
            for (int i = bg2.objects.Count - 1; i >= 0; i--)
            {
                GameObject l = bg2.objects[i];

                if (l.position.X < -1280)
                {
                    l.position.X = 1280;
                }
                else
                {
                    l.Update(gameTime);
                }
            }

            // Same wrap rule for the quarter-speed layer.
            for (int i = bg3.objects.Count - 1; i >= 0; i--)
            {
                GameObject l = bg3.objects[i];

                if (l.position.X < -1280)
                {
                    l.position.X = 1280;
                }
                else
                {
                    l.Update(gameTime);
                }
            }
        }


        /// <summary>
        /// Draws the background screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Rectangle fullscreen = new Rectangle(0, 0, viewport.Width, viewport.Height);
            // TransitionAlpha is a byte that drops as the screen transitions off and rises as it
            // transitions on; every draw below uses it.
            byte fade = TransitionAlpha;

            // With the default Begin, sprites are layered in call order, so the depth values
            // passed below do not change stacking; only the order of the Draw calls does.
            spriteBatch.Begin();

            // The base image is darkened rather than made transparent: fade goes into all three
            // colour channels with full alpha, so at fade 128 it is drawn at about half
            // brightness.
            spriteBatch.Draw(backgroundTexture, fullscreen, new Color(fade, fade, fade));
            
            // Slowest layer is drawn first, so it ends up farthest back.
            foreach (GameObject bgObject in bg3.objects)
            {
                // Layers keep bgColor's RGB but take fade as their alpha, so they fade by
                // transparency.
                spriteBatch.Draw(background4, bgObject.position, null, new Color(bgColor.R, bgColor.G, bgColor.B, fade),
                    bgObject.rotation, Vector2.Zero, 1f, SpriteEffects.None, bgObject.depth);
            }

            foreach (GameObject bgObject in bg2.objects)
            {
                spriteBatch.Draw(background3, bgObject.position, null, new Color(bgColor.R, bgColor.G, bgColor.B, fade),
                    bgObject.rotation, Vector2.Zero, 1f, SpriteEffects.None, bgObject.depth);
            }

            foreach (GameObject bgObject in bg.objects)
            {
                spriteBatch.Draw(background2, bgObject.position, null, new Color(bgColor.R, bgColor.G, bgColor.B, fade),
                    bgObject.rotation, Vector2.Zero, 1f, SpriteEffects.None, bgObject.depth);
            }

            // Centered with integer division; for example a 1280-wide viewport and a 600-wide logo
            // give x = 640 - 300 = 340, at a fixed y of 75.
            spriteBatch.Draw(logo, new Vector2(viewport.Width / 2 - logo.Width / 2, 75),
                new Color((byte)255, (byte)255, (byte)255, fade));

            spriteBatch.End();
        }

        #endregion
    }
}
