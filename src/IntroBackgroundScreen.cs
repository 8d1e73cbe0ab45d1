/*
 * Plays an animated intro backdrop: four parallax layers of two side-by-side tiles scroll left at
 * different speeds, small asteroids spawn at random points and drift outward while growing, and a
 * story paragraph scrolls upward over them. LoadContent builds the layers and loads the textures.
 * Update moves everything, and once 110 seconds of game time have built up it stops the intro
 * music cue and loads the press-start screens. Draw paints the slowest layer first, then the
 * asteroids, then the text. Update and Draw share the layer managers, the obstacle manager and
 * textPosition, so LoadContent must run before either.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Highscores2;
using Microsoft.Xna.Framework.Audio;

namespace CALBERA
{
    class IntroBackgroundScreen : GameScreen
    {

        #region Variables

        ContentManager content;
        Texture2D backgroundTexture;
        SpriteFont nevis24;
       

        /// <summary>
        /// Update picks a texture with random.Next(0, 4), which returns 0 to 3, so this list must
        /// hold at least four entries.
        /// </summary>
        List<Texture2D> asteroidTextures;
        GameObjectManager obstacles;
        GameObject asteroid;

        /// <summary>
        /// Y coordinate of the top of the story paragraph; it starts at 700 and falls by 0.425 on
        /// every Update call.
        /// </summary>
        float textPosition;
        
        Random random = new Random();
        /// <summary>
        /// Seconds until the next asteroid spawns; Update subtracts elapsed time, spawns once it
        /// drops below zero, then resets it to 0.15.
        /// </summary>
        public double countDown;
        /// <summary>
        /// Seconds of game time accumulated since LoadContent; once it passes 110 the screen hands
        /// over to the press-start screens.
        /// </summary>
        double textCountDown;


        Texture2D background1;
        Texture2D background2;
        Texture2D background3;
        Texture2D background4;

        /// <summary>
        /// Each manager holds the two tiles of one layer, with bg fastest and bg4 slowest; Draw
        /// pairs them with textures in a different order from their names (bg4 draws background1,
        /// bg draws background2).
        /// </summary>
        GameObjectManager bg;
        GameObjectManager bg2;
        GameObjectManager bg3;
        GameObjectManager bg4;

        Color bgColor;

        /// <summary>
        /// Speed of the fastest layer; the other layers use a half, a quarter and a sixth of it.
        /// </summary>
        float bgSpeed;
        #endregion


        #region METHODS

        public IntroBackgroundScreen()
        {
            // Fading in takes half a second, while fading out is nearly instant.
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.05);
             textPosition=700;
        }

        public override void LoadContent()
        {
            // The manager is created only once, so a later LoadContent reuses it and a single
            // Unload frees everything loaded through it.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            
            nevis24 = content.Load<SpriteFont>("Fonts/Nevis24");
            backgroundTexture = content.Load<Texture2D>("Images/classic_bg2");

            asteroidTextures = new List<Texture2D>();
            asteroidTextures.Add(content.Load<Texture2D>("Images/classic_obstacle_1"));
            asteroidTextures.Add(content.Load<Texture2D>("Images/classic_obstacle_2"));
            asteroidTextures.Add(content.Load<Texture2D>("Images/classic_obstacle_3"));
            asteroidTextures.Add(content.Load<Texture2D>("Images/classic_obstacle_4"));


            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);

            // Setup Classic
            obstacles = new GameObjectManager();
            // Both timers start at zero, so the first Update with any elapsed time drives
            // countDown negative and spawns an asteroid at once.
            textCountDown = 0;
            countDown = 0;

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
            // Each layer gets two tiles at X 0 and 1280 so one follows the other; with bgSpeed at
            // -0.25, the layer speeds are -0.25, -0.125, -0.0625 and about -0.042.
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
                GameObject go = new GameObject();
                go.position = new Vector2(i * 1280, 0);
                go.velocity = new Vector2(bgSpeed / 2, 0);
                go.acceleration = Vector2.Zero;
                go.color = bgColor;
                bg2.objects.Add(go);
            }

            for (int i = 0; i < 2; i++)
            {
                GameObject go = new GameObject();
                go.position = new Vector2(i * 1280, 0);
                go.velocity = new Vector2(bgSpeed / 4, 0);
                go.acceleration = Vector2.Zero;
                go.color = bgColor;
                bg3.objects.Add(go);
            }

            for (int i = 0; i < 2; i++)
            {
                GameObject go = new GameObject();
                go.position = new Vector2(i * 1280, 0);
                go.velocity = new Vector2(bgSpeed / 6, 0);
                go.acceleration = Vector2.Zero;
                go.color = bgColor;
                bg4.objects.Add(go);
            }

        }

        public override void UnloadContent()
        {
            // Releases every asset loaded through this screen's own ContentManager.
            content.Unload();

        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {

            // Obstacles outside the X range -129 to 1280 are only flagged here; the list is not
            // changed inside the foreach, since altering a List while enumerating it throws, and
            // dead objects are left to the CleanUp call below.
            foreach (GameObject go in obstacles.objects)
            {
                // obstacle has reached its end destination, remove it
                if (go.position.X < -129 || go.position.X > 1280)
                {
                    go.alive = false;
                }
                else
                {

                    // Scale starts at 0.05 and grows by 0.001 per Update, so an asteroid reaches
                    // scale 1.0 after 950 updates if it stays on screen that long.
                    go.scale += 0.001f;
                    go.Update(gameTime);
                }
            }

            // do this stuff every x seconds
            countDown -= gameTime.ElapsedGameTime.TotalSeconds;
            if (countDown < 0)
            {
                // FIRE EM ALL!
                asteroid = new GameObject(asteroidTextures[random.Next(0, 4)],
                         new Vector2(1280*(float)random.NextDouble(),720 * (float)random.NextDouble()),
                         Vector2.Zero);
                // Asteroids on the right half move right and those on the left move left, at a
                // horizontal speed between 0.5 and 1.5. random.Next(-1, 1) returns only -1 or 0,
                // so the vertical speed is either zero or between -1 and 0.
                if (asteroid.position.X > 1280 / 2)
                {
                    asteroid.velocity = new Vector2((float)random.NextDouble() + 0.5f, (random.Next(-1,1)) * (float)random.NextDouble());
                }
                else
                {
                    asteroid.velocity = new Vector2(-(float)random.NextDouble() - .5f, (random.Next(-1,1)) * (float)random.NextDouble());
                }
                asteroid.scale = 0.05f;
                obstacles.objects.Add(asteroid);

                // At most one asteroid spawns per Update, and any time left below zero is dropped,
                // so spawns come at least 0.15 s apart.
                countDown =  0.15f;
            }

            obstacles.CleanUp();

            // The step is fixed per Update rather than scaled by elapsed time, so the scroll rate
            // follows the update rate.
            textPosition -= 0.425f;

            textCountDown += gameTime.ElapsedGameTime.TotalSeconds;

            // When the 110 seconds are up, the intro cue is stopped and LoadingScreen switches to
            // a BackgroundScreen and PressStartScreen. textCountDown is not reset, so this block
            // repeats on each Update until this screen is gone.
            if (textCountDown > 110)
            {
                IntroScreen.cue.Stop(AudioStopOptions.AsAuthored);
                LoadingScreen.Load(ScreenManager, false, null, new BackgroundScreen(), new PressStartScreen());
            }


            foreach (GameObject go in bg.objects)
            {
                // A tile that has slid a full width past the left edge jumps to X 1280, behind its
                // partner. It is not moved on that Update, so the pair stays nearly seamless.
                if (go.position.X < -1280)
                {
                    go.position.X = 1280;
                }
                else
                {
                    go.Update(gameTime);
                }

            }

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




            // Passing false instead of coveredByOtherScreen keeps the base transition logic from
            // treating this screen as covered while other screens sit on top of it.
            base.Update(gameTime, otherScreenHasFocus, false);

        }

        public override void Draw(GameTime gameTime)
        {

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Rectangle fullscreen = new Rectangle(0,0, viewport.Width, viewport.Height);

            byte fade = TransitionAlpha;

            // Layers are drawn back to front: bg4, the slowest, first, then bg3, bg2 and bg, so
            // faster layers cover slower ones; the asteroids and text go on top.
            spriteBatch.Begin();


            // clouds
            foreach (GameObject go in bg4.objects)
            {
                // The tint rebuilds bgColor with alpha forced to 255, so every layer is drawn
                // fully opaque no matter how far the screen transition has progressed.
                spriteBatch.Draw(background1,
                         go.position,
                         null, new Color(bgColor.R, bgColor.G, bgColor.B, (byte)255),
                         go.rotation, Vector2.Zero, 1f, SpriteEffects.None, 0);

            }

            // far clouds
            foreach (GameObject go in bg3.objects)
            {
                spriteBatch.Draw(background4,
                         go.position,
                         null, new Color(bgColor.R, bgColor.G, bgColor.B, (byte)255),
                         go.rotation, Vector2.Zero, 1f, SpriteEffects.None, 0);

            }

            foreach (GameObject go in bg2.objects)
            {
                spriteBatch.Draw(background3,
                         go.position,
                         null, new Color(bgColor.R, bgColor.G, bgColor.B, (byte)255),
                         go.rotation, Vector2.Zero, 1f, SpriteEffects.None, 0);
            }

            // mountain
            foreach (GameObject go in bg.objects)
            {
                spriteBatch.Draw(background2,
                         go.position,
                         null, new Color(bgColor.R, bgColor.G, bgColor.B, (byte)255),
                         go.rotation, Vector2.Zero, 1f, SpriteEffects.None, 0);
            }



            // draw asteroids
            obstacles.Draw(spriteBatch);

            


            String line = "Out beyond the edge of the universe.  Far past any celestial wilderness you could hope to imagine, lies a vast ocean of impenetrable rock.  Some might call them asteroids, but these are more than mere space debris.  Being the oldest remnants of the universes chaotic creation, they are the very first ripples let loose from the fountainhead of existence.  The ancients believed this sacred asteroid field to be a doorway to the gods.  It was said that, for the brave soul that successfully traversed them, there awaited a power too great to comprehend.  For thousands of years these borderlands taunted them, and became the final resting place for untold multitudes.  In time, they forgot why they even attempted this suicidal feat.  Still, they went on.  They continued because they felt compelled to, they continued because they had to.  It was said that no man who dared enter that void ever returned, and yet for generations countless men tried, hoping to achieve, for themselves, immortality in the annals of history.  All of them failed...save one.  His name was Rocky Montana, and with a courage and skill that defied comprehension he accepted this ancient challenge.  On that fateful day he entered the asteroid field a man, and emerged...";
            // A new TextObject is built every frame at X 310 and the current textPosition, and
            // DrawParagraph2 lays the string out within a width of 660.
            TextObject to = new TextObject(line, nevis24, new Vector2(310, textPosition));
            to.DrawParagraph2(spriteBatch, 660);

            spriteBatch.End();
        }

        #endregion
    }
}
