/*
 * Shows the retry screen after a crash in the rainbow mode: a parallax background, the crash
 * sprite, the score, a random taunting quote and the continue, exit and purchase prompts.
 * LoadContent loads the assets, picks the quote, builds four two-tile background layers and starts
 * slide-in tweens on the shared animation clock. The tweens' Apply lambdas write straight into the
 * position and scale fields, and Draw reads those fields every frame. Update scrolls and wraps the
 * background tiles and counts down the input delay. HandleInput reads that countdown before it
 * lets the player replay, and also handles pause, exit and purchase.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using ZoomEngine.Animation;

namespace CALBERA
{
    /// <summary>
    /// Screen with its own content manager, so everything it loads is released together when the
    /// screen unloads.
    /// </summary>
    class Rainbow_Retry : GameScreen
    {
        /// <summary>
        /// Created on the first LoadContent call only; UnloadContent releases every asset loaded
        /// through it.
        /// </summary>
        ContentManager content;

        /// <summary>
        /// Large font used for the score line and for measuring it, which sets where the score is
        /// centred.
        /// </summary>
        SpriteFont nevis72;
        /// <summary>
        /// Smaller font loaded from the quote font asset; used for the quote text and the continue
        /// prompt.
        /// </summary>
        SpriteFont nevis24;
        /// <summary>
        /// Label font, used only for the purchase prompt drawn in trial mode.
        /// </summary>
        SpriteFont nevisLabel;

        Texture2D background;

        /// <summary>
        /// Crash sprite drawn near the top centre; a long tween in LoadContent keeps changing its
        /// scale.
        /// </summary>
        GameObject crash;
       
        /// <summary>
        /// Picks which quote is shown; seeded once per LoadContent call.
        /// </summary>
        System.Random random;

        /// <summary>
        /// Holds the wrapped quote text. Draw rebuilds it at textPosition each frame, so only its
        /// text survives from LoadContent.
        /// </summary>
        TextObject introText;
        /// <summary>
        /// Measured size of the score string, kept so the score can be centred and slid in from
        /// just off the left edge.
        /// </summary>
        Vector2 scoreSize;
        /// <summary>
        /// Current score position, written by the slide-in tween and later by the slide-out tween
        /// in HandleInput.
        /// </summary>
        Vector2 scorePosition;
        /// <summary>
        /// Current quote position, driven by tweens in the same way as scorePosition.
        /// </summary>
        Vector2 textPosition;

        /// <summary>
        /// Every crash quote; filled from crashQuotes in LoadContent.
        /// </summary>
        List<string> quotes;
        string quote;

        /// <summary>
        /// Seconds of active time left before A or Space may leave the screen. It starts at 0.5 and
        /// only counts down while the screen is active.
        /// </summary>
        double count;

        Texture2D scoreBG;
        Texture2D continueBG;
        /// <summary>
        /// Shared x offset for the continue prompt and the purchase label; the tween slides it from
        /// -1280 to 0.
        /// </summary>
        Vector2 continuePosition;

        /// <summary>
        /// Four layer textures. In Draw, bg4 uses background1, bg3 uses background4, bg2 uses
        /// background3 and bg uses background2.
        /// </summary>
        Texture2D background1;
        Texture2D background2;
        Texture2D background3;
        Texture2D background4;

        /// <summary>
        /// Four parallax layers, two tiles each. bg scrolls fastest and bg4 slowest, and Draw
        /// paints bg4 first so the faster layers lie on top.
        /// </summary>
        GameObjectManager bg;
        GameObjectManager bg2;
        GameObjectManager bg3;
        GameObjectManager bg4;

        /// <summary>
        /// Tint for every background tile. Draw keeps its RGB but forces alpha to 255, so the tiles
        /// are always opaque.
        /// </summary>
        Color bgColor;
        /// <summary>
        /// Base horizontal velocity for the nearest layer; the other layers divide it by 2, 4 and
        /// 6.
        /// </summary>
        float bgSpeed;

        /// <summary>
        /// Sets half-second fade-in and fade-out transitions and arms the half-second input delay.
        /// </summary>
        public Rainbow_Retry()
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);

            count = 0.5;
        }

        /// <summary>
        /// Loads the assets and lays out the screen. It also starts four tweens that run on
        /// Game1.clockManager and write into this screen's fields through their Apply lambdas.
        /// </summary>
        public override void LoadContent()
        {
            // Reuses an existing content manager if LoadContent runs again, so a second manager is
            // not created.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            nevis72 = content.Load<SpriteFont>("Fonts/Nevis72");
            nevis24 = content.Load<SpriteFont>("Fonts/QuoteFont");

            background = content.Load<Texture2D>("Images/classic_bg2");
            scoreBG = content.Load<Texture2D>("Images/retry_score_bg");
            continueBG = content.Load<Texture2D>("Images/continue");

            nevisLabel = content.Load<SpriteFont>("Fonts/NevisLabel");

            // Places the crash sprite at (640, 200) at half scale and centres its origin; the
            // scale tween below takes over its scale afterwards.
            crash = new GameObject(content.Load<Texture2D>("Images/rainbow_crash"), new Vector2(640, 200), Vector2.Zero);
            crash.scale = .5f;
            crash.setCenter();

            random = new System.Random();
            quotes = new List<string>();

            // Replaces the empty list made on the line above with a fresh list of every quote.
            quotes = crashQuotes();

            // Next's upper bound is exclusive, so the index runs from 0 to Count - 1 and every
            // quote can be chosen. An empty list would make this throw.
            quote = quotes[random.Next(0, quotes.Count)];

            // The starting position here does not matter, since Draw replaces the object at
            // textPosition each frame.
            introText = new TextObject(quote, nevis24, new Vector2(-800, 0));
            // Breaks the quote into lines no wider than 660 pixels in the quote font, which
            // matches the 660-pixel off-screen start used for the text slide.
            introText.text = introText.WrapText(nevis24, introText.text, 660);

            //Setup the background

            background1 = content.Load<Texture2D>("Images/rainbow_bg");
            background2 = content.Load<Texture2D>("Images/rainbow_bg_2");
            background3 = content.Load<Texture2D>("Images/rainbow_bg_3");
            background4 = content.Load<Texture2D>("Images/rainbow_bg_4");

            // Each manager is sized for the two tiles added below.
            bg = new GameObjectManager(2);
            bg2 = new GameObjectManager(2);
            bg3 = new GameObjectManager(2);
            bg4 = new GameObjectManager(2);

            bgColor = Color.White;
            bgSpeed = -.25f;

            // Nearest layer: tiles at x = 0 and x = 1280 sit side by side, so together they cover
            // two screen widths of 1280 and the seam stays hidden while they scroll left.
            for (int i = 0; i < 2; i++)
            {
                GameObject tempBG = new GameObject();
                tempBG.position = new Vector2(i * 1280, 0);
                tempBG.velocity = new Vector2(bgSpeed, 0);
                tempBG.acceleration = Vector2.Zero;
                tempBG.color = bgColor;

                bg.objects.Add(tempBG);
            }

            // Second layer at half the base speed, -0.125 per update, for parallax depth.
            for (int i = 0; i < 2; i++)
            {
                GameObject tempBG = new GameObject();
                tempBG.position = new Vector2(i * 1280, 0);
                tempBG.velocity = new Vector2(bgSpeed / 2, 0);
                tempBG.acceleration = Vector2.Zero;
                tempBG.color = bgColor;

                bg2.objects.Add(tempBG);
            }

            // Third layer at a quarter of the base speed, -0.0625.
            for (int i = 0; i < 2; i++)
            {
                GameObject tempBG = new GameObject();
                tempBG.position = new Vector2(i * 1280, 0);
                tempBG.velocity = new Vector2(bgSpeed / 4, 0);
                tempBG.acceleration = Vector2.Zero;
                tempBG.color = bgColor;

                bg3.objects.Add(tempBG);
            }

            // Farthest layer at a sixth of the base speed, about -0.0417.
            for (int i = 0; i < 2; i++)
            {
                GameObject tempBG = new GameObject();
                tempBG.position = new Vector2(i * 1280, 0);
                tempBG.velocity = new Vector2(bgSpeed / 6, 0);
                tempBG.acceleration = Vector2.Zero;
                tempBG.color = bgColor;

                bg4.objects.Add(tempBG);
            }

            // The viewport size is used to anchor the prompts to the bottom edge and to centre the
            // score.
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);

            // Starts the prompts one full screen width off the left edge, 120 pixels up from the
            // bottom; on a 720-high viewport that is y = 600.
            continuePosition = new Vector2(-1280, viewport.Height - 120);

            // Slides the prompt x offset from -1280 to 0 over a duration of 1, keeping y fixed.
            // The steep deceleration makes most of the movement happen early.
            var animation = new Vector2FromToAnimation(Game1.clockManager)
            {
                From = continuePosition,
                To = new Vector2(0, continuePosition.Y),
                Duration = 1.0f,
                ProgressTransform = ProgressTransforms.Decelerate(8),
                Apply = x => continuePosition = x,
            };
            animation.Start();

            // Measures the exact string Draw prints, so the centred position matches the text on
            // screen.
            scoreSize = nevis72.MeasureString(Rainbow_Gameplay.score.ToString() + " POINTS!");
            // Centres horizontally at y = 280. For example, a 1280-wide viewport and a 600-wide
            // string give x = (1280 - 600) / 2 = 340.
            scorePosition = new Vector2((viewportSize.X - scoreSize.X) / 2, 280);

            // Starts the score just past the left edge, at x = -scoreSize.X, and eases it to the
            // centred position.
            var animation1 = new Vector2FromToAnimation(Game1.clockManager)
            {
                From = new Vector2(0 - scoreSize.X, scorePosition.Y),
                To = new Vector2(scorePosition.X, scorePosition.Y),
                Duration = 1.0f,
                ProgressTransform = ProgressTransforms.Decelerate(8),
                Apply = x => scorePosition = x,
            };

            animation1.Start();

            //Text
            textPosition = new Vector2(-(660), 393);

            // Moves the quote 970 to the right, from x = -660 to x = 310, starting 0.1 after the
            // other slides so it trails the score.
            var animation2 = new Vector2FromToAnimation(Game1.clockManager)
            {
                From = textPosition,
                To = new Vector2(textPosition.X + 970, textPosition.Y),
                Duration = 1.0f,
                BeginOffset = 0.1f,
                ProgressTransform = ProgressTransforms.Decelerate(8),
                Apply = x => textPosition = x,
            };

            animation2.Start();

            // Slowly grows the crash sprite from 0.65 to 0.75 scale over a duration of 15, much
            // longer than the slides. Its first frame replaces the 0.5 scale set above.
            var animation3 = new FloatFromToAnimation(Game1.clockManager)
            {
                From = 0.65f,
                To = 0.75f,
                Duration = 15,
                ProgressTransform = ProgressTransforms.Decelerate(2),
                Apply = x => crash.scale = x,
            };

            animation3.Start();
            // Tells the game loop to ignore the time spent loading, so the first update does not
            // get a large elapsed time that would skip the tweens and the input delay.
            ScreenManager.Game.ResetElapsedTime();
        }

        /// <summary>
        /// Releases every asset loaded through this screen's content manager.
        /// </summary>
        public override void UnloadContent()
        {
            content.Unload();
        }

        /// <summary>
        /// Runs the base transition logic first. While the screen is active it counts down the
        /// input delay and scrolls each background layer.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            if (IsActive)
            {
                // At 60 updates per second each frame removes about 0.0167, so count drops below
                // zero after roughly 30 active frames.
                count = count - gameTime.ElapsedGameTime.TotalSeconds;

                // A tile that has moved more than one screen width past the left edge jumps to x =
                // 1280, just right of the screen behind its partner tile. It does not move on the
                // frame it jumps.
                foreach (GameObject obj in bg.objects)
                {
                    if (obj.position.X < -1280)
                    {
                        obj.position.X = 1280;
                    }
                    else
                    {
                        obj.Update(gameTime);
                    }
                }

                // Same wrap-and-move rule for the half-speed layer.
                foreach (GameObject obj in bg2.objects)
                {
                    if (obj.position.X < -1280)
                    {
                        obj.position.X = 1280;
                    }
                    else
                    {
                        obj.Update(gameTime);
                    }
                }

                // Same wrap-and-move rule for the quarter-speed layer.
                foreach (GameObject obj in bg3.objects)
                {
                    if (obj.position.X < -1280)
                    {
                        obj.position.X = 1280;
                    }
                    else
                    {
                        obj.Update(gameTime);
                    }
                }

                // Same wrap-and-move rule for the slowest layer.
                foreach (GameObject obj in bg4.objects)
                {
                    if (obj.position.X < -1280)
                    {
                        obj.position.X = 1280;
                    }
                    else
                    {
                        obj.Update(gameTime);
                    }
                }
            }
        }

        /// <summary>
        /// Reads the controlling player's keyboard and gamepad. It pushes a pause menu, or else
        /// handles replay on A or Space, exit on B or Enter, and purchase on X.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            // Look up inputs for the active player profile.
            int playerIndex = (int)ControllingPlayer.Value;

            KeyboardState keyboardState = input.CurrentKeyboardStates[playerIndex];
            GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];

            // The game pauses either if the user presses the pause button, or if
            // they unplug the active gamepad. This requires us to keep track of
            // whether a gamepad was ever plugged in, because we don't want to pause
            // on PC if they are playing with a keyboard and have no gamepad at all!
            bool gamePadDisconnected = !gamePadState.IsConnected &&
                                       input.GamePadWasConnected[playerIndex];

            // Pausing adds the pause menu on top of this screen; none of the other buttons are
            // read on that call.
            if (input.IsPauseGame(ControllingPlayer) || gamePadDisconnected)
            {
                ScreenManager.AddScreen(new PauseMenuScreen(), ControllingPlayer);
            }
            else
            {
                Vector2 thumbstick = Vector2.Zero;

                // Stops rumble on the first player's gamepad each time input is handled here.
                GamePad.SetVibration(PlayerIndex.One, 0.0f, 0.0f);

                // hit a to exit retry scene
                if (gamePadState.IsButtonDown(Buttons.A) ||
                    keyboardState.IsKeyDown(Keys.Space))
                {
                    // Ignores replay until the 0.5-second delay has run out in Update, so a button
                    // still held from the crash does not skip the screen right away.
                    if (count < 0)
                    {
                        // Throws the score 2000 pixels to the right with an accelerating curve,
                        // the reverse feel of its decelerating entrance.
                        var animation = new Vector2FromToAnimation(Game1.clockManager)
                        {
                            From = scorePosition,
                            To = new Vector2(scorePosition.X + 2000, scorePosition.Y),
                            Duration = 0.5f,
                            ProgressTransform = ProgressTransforms.Accelerate(8),
                            Apply = x => scorePosition = x,
                        };
                        animation.Start();

                        // Sends the quote the same way, starting 0.1 later so it follows the score
                        // off screen.
                        var animation2 = new Vector2FromToAnimation(Game1.clockManager)
                        {
                            From = textPosition,
                            To = new Vector2(textPosition.X + 2000, textPosition.Y),
                            BeginOffset = 0.1f,
                            Duration = 0.5f,
                            ProgressTransform = ProgressTransforms.Accelerate(8),
                            Apply = x => textPosition = x,
                        };
                        animation2.Start();

                        // In multiplayer, continuing leads to the scoreboard screen; otherwise a
                        // new gameplay screen starts right away.
                        if (GameSession.multiplayer)
                        {
                            LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new Rainbow_Scoreboard());
                        }
                        else
                        {
                            LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new Rainbow_Gameplay());
                        }

                    }
                }

                // Leaves to the main menu with the background screen behind it. It passes no
                // controlling player and false where the replay routes pass true.
                if (gamePadState.IsButtonDown(Buttons.B) ||
                    keyboardState.IsKeyDown(Keys.Enter))
                {
                    LoadingScreen.Load(ScreenManager, false, null, new BackgroundScreen(), new MainMenuScreen());
                }

                // check for purchase screen
                if (gamePadState.IsButtonDown(Buttons.X) ||
                    keyboardState.IsKeyDown(Keys.X))
                {
		    // The purchase screen is reachable only in trial mode; X does nothing otherwise.
		    if (Game1.trialMode)
                    {
                        LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new PurchaseScreen());
                    }
                }
            }
        }


        /// <summary>
        /// Clears to white and then draws, back to front: the four background layers, the crash
        /// sprite, the score, the prompts and the quote. It applies the transition fade last.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target,
                                               Color.White, 0, 0);

            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            spriteBatch.Begin();

            // Farthest, slowest layer first, so every other layer is drawn over it.
            foreach (GameObject obj in bg4.objects)
            {
                // Draws at full size with a zero origin, so each tile's top-left corner sits
                // exactly at its object position.
                spriteBatch.Draw(background1, obj.position, null,
                       new Color(bgColor.R, bgColor.G, bgColor.B, (byte)255), obj.rotation, Vector2.Zero, 1, SpriteEffects.None, 0.0f);
            }

            foreach (GameObject obj in bg3.objects)
            {
                spriteBatch.Draw(background4, obj.position, null,
                       new Color(bgColor.R, bgColor.G, bgColor.B, (byte)255), obj.rotation, Vector2.Zero, 1, SpriteEffects.None, 0.0f);
            }

            foreach (GameObject obj in bg2.objects)
            {
                spriteBatch.Draw(background3, obj.position, null,
                       new Color(bgColor.R, bgColor.G, bgColor.B, (byte)255), obj.rotation, Vector2.Zero, 1, SpriteEffects.None, 0.0f);
            }

            // Nearest, fastest layer last among the backgrounds.
            foreach (GameObject obj in bg.objects)
            {
                spriteBatch.Draw(background2, obj.position, null,
                       new Color(bgColor.R, bgColor.G, bgColor.B, (byte)255), obj.rotation, Vector2.Zero, 1, SpriteEffects.None, 0.0f);
            }


            crash.Draw(spriteBatch);

            // Builds the score text from the current static score and the position the tweens last
            // wrote, so the score slides without any separate state.
            TextObject score = new TextObject(Rainbow_Gameplay.score.ToString() + " POINTS!", nevis72, scorePosition);
            // Draws the score with a 3-pixel outline in the shared dark blue-purple tint.
            score.DrawWithStroke(spriteBatch, 3, new Color(75, 75, 135));
            // The prompt sits 400 to the right of the tweened offset and 110 up from the bottom,
            // so it slides in along with the continue strip.
            spriteBatch.DrawString(nevis24, "Press A to Continue, B to Exit", 
                new Vector2 (continuePosition.X + 400, viewport.Height - 110), 
                new Color(75, 75, 135));

	    if(Game1.trialMode)
            {
                // The purchase label uses the same sliding offset, 100 in from it, near the top at
                // y = 80.
                spriteBatch.DrawString(nevisLabel, "PRESS X TO PURCHASE", new Vector2(continuePosition.X + 100, 80), new Color(75, 75, 135));
            }

            // Replaces the quote object each frame so it draws at the current tweened
            // textPosition, while keeping the text wrapped in LoadContent.
            introText = new TextObject(introText.text, nevis24, textPosition);
            introText.DrawWithStroke(spriteBatch, 2, new Color(75, 75, 135));

            spriteBatch.End();

            // If the game is transitioning between screens, it draws a fade effect
            if (TransitionPosition > 0)
                ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
        }

        /// <summary>
        /// Builds and returns a new list of all 126 crash quotes on each call. LoadContent picks
        /// one of them at random.
        /// </summary>
        public List<string> crashQuotes()
        {
            List<string> CrashQuotes = new List<string>();

            CrashQuotes.Add("You got caught between a rock and, well... another rock.");
            CrashQuotes.Add("Can you smell what the rock is cooking? (hint: it's you)");
            CrashQuotes.Add("First time piloting a space ship?");
            CrashQuotes.Add("Fly much?");
            CrashQuotes.Add("Oh!  I thought you were supposed to avoid the asteroids, but what do I know?  You're the pilot.");
            CrashQuotes.Add("I'll express my condolences at your untimely passing as soon as I'm finished laughing.");
            CrashQuotes.Add("Don't feel bad, lots of people have died in this asteroid field.");
            CrashQuotes.Add("I wonder what the last thing that went through your mind was?  Oh, that's right. Asteroid.");
            CrashQuotes.Add("Hmm... One button control.  Too complicated?");
            CrashQuotes.Add("Next time maybe wear your glasses...");
            CrashQuotes.Add("Don't worry, there are no asteroids in heaven.");
            CrashQuotes.Add("Ever notice how nothing good ends with \"roids?\"");
            CrashQuotes.Add("Hold on!  You're going to make it!  The space ambulance is almost here!  Look, there it is! Oh...nevermind.  It hit an asteroid.");
            CrashQuotes.Add("You went up?  You should've gone down (that's what she said...)");
            CrashQuotes.Add("We could have added an eject button but that would have doubled the number of controls.");
            CrashQuotes.Add("I warned you about texting while flying...");
            CrashQuotes.Add("I was wondering how the ship would hold up in a collision.  Turns out... not so well.");
            CrashQuotes.Add("Hah!  You should have seen your face when you exploded!  Priceless.");
            CrashQuotes.Add("Oh great.  Now I get to tell your parents that you died in a space crash.  Thanks a lot.  Jerk.");
            CrashQuotes.Add("So now I get to spend my afternoon cleaning up space debris.  Wonderful.  No, really.  I didn't want to watch that football game or anything.");
            CrashQuotes.Add("Yeah, you died horribly.  But I had twenty space dollars bet on you're crashing, so it's not all bad right?  Silver lining and all that...");
            CrashQuotes.Add("Boom goes the dynamite...");
            CrashQuotes.Add("Now that I think about it, maybe it was a bad idea to fill the ship with explosives.  Oh well, back to the drawing board...");
            CrashQuotes.Add("Wow, did you see that explosion?!  I mean, I knew all along that you were going to die, but... wow!");
            CrashQuotes.Add("That's soooo going to make the highlight reel!");
            CrashQuotes.Add("What is it the kids are saying?  Epic fail?  Something like that?");
            CrashQuotes.Add("Do we have your permission to use your death in one of those \"tv's wildest crashes\" shows?");
            CrashQuotes.Add("So you didn't make it to the end of the field.  Don't worry, you're not missing much.  Well, except for seeing your kids grow up.");
            CrashQuotes.Add("How ironic, five minutes after you crashed they discovered the cure for bad piloting...");
            CrashQuotes.Add("I know you're too dead to appreciate the irony, but that's the same asteroid that killed your father.  Crazy, right?");
            CrashQuotes.Add("Now that you're gone, what is your biggest regret in life?  Hitting that asteroid?  Or wearing that shirt with those shoes?");
            CrashQuotes.Add("Hah!  I spiked your pre-flight drink!  Best prank ever!");
            CrashQuotes.Add("So, how did that airbag work out?");
            CrashQuotes.Add("Don't look at me!  Who told you to fly into an asteroid field anyway?  Oh that's right.  I did.");
            CrashQuotes.Add("Hey, we worked hard on making these asteroids.  The least you can do is crash into a few of them..");
            CrashQuotes.Add("How do you say \"horrible death\" in spanish?");
            CrashQuotes.Add("Asteroid beats space ship!  FTW!");
            CrashQuotes.Add("Tonight's score:  Asteroid 1, dead pilot person 0");
            CrashQuotes.Add("Why did you hit that thing?!  You do know that it's solid rock, right?");
            CrashQuotes.Add("Aren't you glad real highways are full of asteroids?");
            CrashQuotes.Add("This whole crash thing is really just a metaphor for what a terrible friend you are.");
            CrashQuotes.Add("You really should have told your children you love them before, you know, entering the deadly asteroid field.");
            CrashQuotes.Add("There's not much left of you, but I promise to honor your wishes by gathering what's left of you and ramming it into another asteroid.");
            CrashQuotes.Add("You know what's funny?  That check you sent in for your last life insurance payment bounced!  I think milk just came out of my nose!!");
            CrashQuotes.Add("Hah!  I was having a bad week until I saw that!  Thanks man, you made my day!");
            CrashQuotes.Add("Your sacrifice will be long remembered by... well, no one, because you're out in the middle of nowhere.");
            CrashQuotes.Add("Good thing that space ship was a rental, am I right?");
            CrashQuotes.Add("And to think you just got that ship paid off last month...");
            CrashQuotes.Add("The lengths some people will go to to avoid their ex'es!  Wow.");
            CrashQuotes.Add("Woo hoo!  High five!  Who's with me?  Don't leave me hangin'!");
            CrashQuotes.Add("I'm soooo going to watch this in slow motion while listening to Carmina Burana!  Or maybe Verdi's Requiem... so many choices!");
            CrashQuotes.Add("You know what they say about flying through asteroid fields:  don't do it.");
            CrashQuotes.Add("Who would have ever thought that blinking can make you explode?");
            CrashQuotes.Add("I heard from this guy that the ship's radio was playing \"stairway to heaven\" when it crashed.  Weird, right?");
            CrashQuotes.Add("\"All the world's a stage, and all the men and women merely players...\"  Except for you.  You're dead.");
            CrashQuotes.Add("I'm tempted to revoke your pilot's license.");
            CrashQuotes.Add("I guess you slept through the whole \"avoid asteroids\" part of the instruction screen.");
            CrashQuotes.Add("Were you even facing the right direction in the cockpit?");
            CrashQuotes.Add("Hmm... do you think we should have added brakes to the ship?  Nah.");
            CrashQuotes.Add("I guess you didn't need that helmet after all.");
            CrashQuotes.Add("Were you wearing your seat belt?  No?  Well there you go.  What did you expect?");
            CrashQuotes.Add("Let me guess:  you were trying to figure out the eq settings on your radio and then POW! right in the kisser.");
            CrashQuotes.Add("You showed so much promise... turns out you really excel at exploding!  You're probably the best there is!");
            CrashQuotes.Add("One day some small piece of you will drift onto some lifeless planet and your DNA will spawn a whole new species of terrible pilots!");
            CrashQuotes.Add("Hey, don't blame me!  I'm just words on a screen.  What are you reading me for anyways?  Aren't you supposed to be dead?");
            CrashQuotes.Add("Man, I bet that stings...");
            CrashQuotes.Add("You know, your organs could have saved a lot of lives.  But you had to disintegrate.  How selfish is that?");
            CrashQuotes.Add("You really gave it to that asteroid!  I doubt its fists will ever recover from the pummeling they received from your face.");
            CrashQuotes.Add("When you get to heaven, will you ask my grandfather where he buried that gold?");
            CrashQuotes.Add("Now that you're gone, can I have your car?");
            CrashQuotes.Add("Friends don't let friends fly into asteroid fields.  Too bad you don't have any friends.");
            CrashQuotes.Add("Your name would live on but we kind of ran out of room on the monument... sorry....");
            CrashQuotes.Add("I'm sorry, I thought you could handle a one button control.  My bad.");
            CrashQuotes.Add("You talk a lot of #*@% for a dead guy.");
            CrashQuotes.Add("Now that you're in heaven, maybe you can ask the angels for flying lessons.  They've got wings, right?");
            CrashQuotes.Add("So, I'm thinking closed casket.  What do you think?");
            CrashQuotes.Add("\"The possibility of successfully navigating an asteroid field is approximately 3,720 to 1\" - Ancient mathematician See-Threepio.");
            CrashQuotes.Add("I guess it's too late to tell you that they've recalled your space ship model for faulty steering?");
            CrashQuotes.Add("This morning on the astral turnpike:  massive traffic backup due to an overnight asteroid collision...");
            CrashQuotes.Add("I know the whole crash thing happened in the blink of an eye and all, but by any chance did you get a chance to fill out those TPS reports?");
            CrashQuotes.Add("That piloting school you attended, was it one of those \"online\" ones that advertise on late night television?");
            CrashQuotes.Add("Now you're one of the stars in the night sky.  A small, red, smushy star.");
            CrashQuotes.Add("When you're whole life flashed before your eyes, did you see the part where I warned you about not hitting the asteroids?");
            CrashQuotes.Add("I guess Monday morning I will have to clean out your cubicle at work.  And all the rest of my work will get pushed back.  Thanks for being such a team player.  Not.");
            CrashQuotes.Add("Great, now we have to get Tony from accounting to pitch Saturday's softball game.  And his curveball sucks!");
            CrashQuotes.Add("Remember when I let you borrow my ship?  And I said not to get a scratch on it?");
            CrashQuotes.Add("You'll be missed.  Not by me so much, but by some one surely.");
            CrashQuotes.Add("Now you know why asteroids concern me.");
            CrashQuotes.Add("Would it be rude for me to hit on your spouse at your funeral?  Or should I wait until the after party?");
            CrashQuotes.Add("Fire and shrapnel... hmm... not really a good look for you.");
            CrashQuotes.Add("Waiter!  I asked for my pilot rare, not well done!  (what, too soon?)");
            CrashQuotes.Add("Yeah, he was always flying too fast.  They used to call him ol' lead thumb.");
            CrashQuotes.Add("Next time, maybe try sucking less.  I don't know, just a suggestion.");
            CrashQuotes.Add("You can't repel asteroids of that magnitude!");
            CrashQuotes.Add("Seeing you all in flames like that reminds me:  did I leave the oven on?");
            CrashQuotes.Add("Asteroids:  apply directly to the forehead.  apply directly to the forehead.  apply directly to the forehead...");
            CrashQuotes.Add("Did you know that asteroids have names?  Some examples are: 677 Aaltje, 773 Irmintraud, and 934 Thuringia.  The one you hit?  Fred.");
            CrashQuotes.Add("Picture this:  an innocent asteroid, floating around, doing its thing, and then BAM!  A space ship comes out of nowhere and smacks right into it.  How rude.  Can you imagine?");
            CrashQuotes.Add("Oh, did you crash?  I'm sorry, I wasn't watching...");
            CrashQuotes.Add("Hey, I totally just saw this guy wipe out in an asteroid field, it was massively gross...oops, sorry, that was you.");
            CrashQuotes.Add("Attention all Asteroids! Warning! Warning! An apparently blind pilot has entered the field. Also, he appears to be drunk...");
            CrashQuotes.Add("Woo Hoo! Awesome! You really nailed it! Oh wait... you weren't trying to hit that asteroid? Oh...well this is awkward...");
            CrashQuotes.Add("I'll need a toothbrush to scrape you off of that asteroid. Mind if use yours? I mean, c'mon, you won't be needing it anymore...");
            CrashQuotes.Add("I guess you didn't see that warning on your medicine about operating heavy machinery.  Or maybe you just didn't see that asteroid.");
            CrashQuotes.Add("Hey, don't feel bad.  That HUUUGGEE asteroid directly in front of you was hard to see!");
            CrashQuotes.Add("You love that asteroid so much, you want to marry it and have ten thousand of its babies.");
            CrashQuotes.Add("And you make fun of my driving?!");
            CrashQuotes.Add("I've been watching you and that asteroid a long time.  I always knew you'd end up together.");
            CrashQuotes.Add("Wow, I didn't know a person could evaporate like that!  Thanks for teaching me a little something.");
            CrashQuotes.Add("You're fired.");
            CrashQuotes.Add("Hey, at least the fire destroyed all the evidence of you soiling your self!");
            CrashQuotes.Add("Boy, those expensive piloting lessons really paid off huh?  I told you to go to law school.");
            CrashQuotes.Add("Ever dance with an asteroid in the pale moon light?");
            CrashQuotes.Add("We'd play taps at your funeral but there's no sound in space.");
            CrashQuotes.Add("Somewhere in the galaxy a young boy is looking up at a million points of light in the night sky and his heart is filled with wonder.  One of those points is you exploding.  Feel better now?");
            CrashQuotes.Add("'What killed him?' they will ask.  'Was it pride?  Hubris?  A need for speed?'  No, it was the asteroid.");
            CrashQuotes.Add("It's a one button control.  That occupied one of your hands.  So what was the other hand doing?  Hmm?  Tell the truth!");
            CrashQuotes.Add("If if makes you feel any better, you survived at least a minute longer than I thought you would!");
            CrashQuotes.Add("The sequel to this game will use motion control.  And real asteroids.  Bring a helmet.");
            CrashQuotes.Add("Bad news:  I'm looking through your health insurance policy, I don't think asteroid collision is covered.");
            CrashQuotes.Add("They were going to name that asteroid after you, to honor you and all, but then a more famous person crashed into it.  Sorry, man.");
            CrashQuotes.Add("They put your tombstone on the asteroid.  It reads: Here lies a courageous pilot.   Well... here... and over there... and some more over there.... kind of all over the place actually.");
            CrashQuotes.Add("That's the hardest I've ever seen somebody hit something, and I've been to Ultimate Giant Robot Fighting matches!");
            CrashQuotes.Add("Am I hearing things, or did that asteroid call you a n00b?");
            CrashQuotes.Add("One word:  pwnage (wait, that's not a real word...)");
            CrashQuotes.Add("I guess I'll update your facebook status to dead.");

            return CrashQuotes;
        }
    }
}
