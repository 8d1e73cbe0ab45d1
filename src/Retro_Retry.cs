/*
 * Shows the post-crash retry screen: a scrolling four-layer background, a slowly growing crash
 * image, the last score and a randomly chosen taunt. It then sends the player on when a button is
 * pressed. LoadContent must run before Update or Draw, because it builds every texture, font,
 * background tile and starting position those methods read. Animations on Game1.clockManager write
 * straight into scorePosition, textPosition, continuePosition and crash.scale through their Apply
 * lambdas, and Draw reads those fields each frame. Update counts down the input guard and scrolls
 * and wraps the background tiles only while the screen is active. HandleInput starts the slide-out
 * animations and hands control to the loading screen for the next screen.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using ZoomEngine.Animation;

namespace CALBERA
{
    /// <summary>
    /// The screen the player sees after crashing their ship.
    /// </summary>
 
    class Retro_Retry : GameScreen
    {
        #region Fields
	
	/// <summary>
	/// Created on the first LoadContent and kept for the screen's life; UnloadContent releases
	/// everything loaded through it.
	/// </summary>
	ContentManager content;
        SpriteFont nevis72;
        SpriteFont nevis24;
        SpriteFont nevisLabel;
        /// <summary>
        /// Crash image placed around (640,200); its scale is driven by an animation rather than
        /// held fixed.
        /// </summary>
        GameObject crash;
	Random random;
	/// <summary>
	/// Holds the chosen quote, already wrapped to 660 pixels; Draw replaces the object every frame
	/// but carries the wrapped text forward.
	/// </summary>
	TextObject introText;
	/// <summary>
	/// Pixel size of the score string in the 72-point font, measured once at load and used both to
	/// centre the score and to start it just off the left edge.
	/// </summary>
	Vector2 scoreSize;
	/// <summary>
	/// Current top-left of the score text; the slide-in and slide-out animations write it and Draw
	/// reads it.
	/// </summary>
	Vector2 scorePosition;
        /// <summary>
        /// Top-left of the quote text, animated the same way as scorePosition.
        /// </summary>
        Vector2 textPosition;
	List<string> quotes;
        string quote;
        /// <summary>
        /// Seconds of active time left before A or Space is accepted; Update counts it down and it
        /// can go negative.
        /// </summary>
        double count;
        Texture2D scoreBG;
        Texture2D continueBG;
        /// <summary>
        /// Only its X is used for drawing; both prompts are offset from it, so they slide in
        /// together.
        /// </summary>
        Vector2 continuePosition;

        // background
        Texture2D background1;
        Texture2D background2;
        Texture2D background3;
        Texture2D background4;
        /// <summary>
        /// Four tile sets, one per parallax layer, each with two tiles placed 1280 pixels apart so
        /// one can wrap while the other covers the screen. Draw pairs them with textures in a
        /// crossed order: bg4 draws background1, bg3 draws background4, bg2 draws background3 and
        /// bg draws background2.
        /// </summary>
        GameObjectManager bg;
        GameObjectManager bg2;
        GameObjectManager bg3;
        GameObjectManager bg4;
        /// <summary>
        /// Tint stored on every tile, and the opaque colour used for the rearmost layer; White
        /// leaves that texture's colours unchanged.
        /// </summary>
        Color bgColor;
        /// <summary>
        /// Base horizontal velocity of the front layer; the other layers use a half, a quarter and
        /// a sixth of it.
        /// </summary>
        float bgSpeed;

        #endregion

        #region Initialization


        /// <summary>
        /// The screen the player sees after crashing their ship.
        /// </summary>
        public Retro_Retry()
        {
            // Half-second transitions on and off; Draw fades toward black while either one is in
            // progress.
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
            // The same half second guards input: A or Space is ignored until this many active
            // seconds have passed.
            count = 0.5;
        }




        /// <summary>
        /// Loads graphics content for this screen into its own ContentManager.
        /// </summary>
        public override void LoadContent()
        {
            // Reuses an existing manager if LoadContent runs again, so every asset goes into the
            // one manager that UnloadContent clears.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            // All assets load through this screen's own manager, so they are freed together with
            // the screen.
            nevis72 = content.Load<SpriteFont>("Fonts/Nevis72");
            nevis24 = content.Load<SpriteFont>("Fonts/QuoteFont");
            nevisLabel = content.Load<SpriteFont>("Fonts/NevisLabel");
            scoreBG = content.Load<Texture2D>("Images/retry_score_bg");
            continueBG = content.Load<Texture2D>("Images/continue");

            crash = new GameObject(content.Load<Texture2D>("Images/retro_crash"), new Vector2(640,200), Vector2.Zero);
            // The scale is set before setCenter is called; once crashAnim runs, it takes over the
            // scale and moves it from 0.65 to 0.75.
            crash.scale = 0.5f;
            crash.setCenter();


            // A new Random on each load, so each crash can show a different quote.
            random = new Random();
            quotes = new List<string>();
            quotes = crashQuotes();
            // Next's upper bound is exclusive, so any index from 0 to Count - 1 can come out; with
            // three quotes the result would be 0, 1 or 2.
            quote = quotes[random.Next(0, quotes.Count)];
            // The (-800,0) position is not kept, because Draw rebuilds this object at textPosition
            // every frame.
            introText = new TextObject(quote, nevis24, new Vector2(-800, 0));
            // The 660-pixel wrap width matches the text's -660 start, so the whole wrapped block
            // begins fully off screen.
            introText.text = introText.WrapText(nevis24, introText.text, 660.0f);

            // set up background parallax
            background1 = content.Load<Texture2D>("Images/retro_bg");
            background2 = content.Load<Texture2D>("Images/retro_bg_2");
            background3 = content.Load<Texture2D>("Images/retro_bg_3");
            background4 = content.Load<Texture2D>("Images/retro_bg_4");
            // Two tiles per layer; because they are spaced 1280 pixels apart, one can cover the
            // screen while the other wraps around behind it.
            bg = new GameObjectManager(2); // number of repeats (for wrapping)
            bg2 = new GameObjectManager(2);
            bg3 = new GameObjectManager(2);
            bg4 = new GameObjectManager(2);
            bgColor = Color.White;
            bgSpeed = -0.25f;

            // Front layer: tiles at x = 0 and x = 1280, each with velocity bgSpeed (-0.25).
            for (var i = 0; i < 2; i++) // 2 = number of repeats (for wrapping)
            {
                GameObject newBg = new GameObject();
                newBg.position = new Vector2(i * 1280, 0);
                newBg.velocity = new Vector2(bgSpeed, 0);
                newBg.acceleration = Vector2.Zero;
                newBg.color = bgColor;
                bg.objects.Add(newBg);
            }

            for (var i = 0; i < 2; i++) // 2 = number of repeats (for wrapping)
            {
                GameObject newBg = new GameObject();
                newBg.position = new Vector2(i * 1280, 0);
                // Half of bgSpeed (-0.125), so this layer moves more slowly than bg.
                newBg.velocity = new Vector2(bgSpeed/2, 0);
                newBg.acceleration = Vector2.Zero;
                newBg.color = bgColor;
                bg2.objects.Add(newBg);
            }

            for (var i = 0; i < 2; i++) // 2 = number of repeats (for wrapping)
            {
                GameObject newBg = new GameObject();
                newBg.position = new Vector2(i * 1280, 0);
                // A quarter of bgSpeed (-0.0625), slower again.
                newBg.velocity = new Vector2(bgSpeed/4, 0);
                newBg.acceleration = Vector2.Zero;
                newBg.color = bgColor;
                bg3.objects.Add(newBg);
            }

            for (var i = 0; i < 2; i++) // 2 = number of repeats (for wrapping)
            {
                GameObject newBg = new GameObject();
                newBg.position = new Vector2(i * 1280, 0);
                // A sixth of bgSpeed, about -0.042, which makes bg4 the slowest layer; Draw paints
                // it first, behind the others.
                newBg.velocity = new Vector2(bgSpeed/6, 0);
                newBg.acceleration = Vector2.Zero;
                newBg.color = bgColor;
                bg4.objects.Add(newBg);
            }

            // set up slide animations

            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);

            // Starts one full screen width off the left edge and 120 pixels above the bottom; on a
            // 720-high viewport that is y = 600.
            continuePosition = new Vector2(-1280, viewport.Height - 120);

            // Moves only X, from -1280 to 0, over one second with a decelerating progress curve,
            // so most of the movement happens early.
            var continueAnim = new Vector2FromToAnimation(Game1.clockManager)
            {
                From = continuePosition,
                To = new Vector2(0, continuePosition.Y), 
                Duration = 1,
                ProgressTransform = ProgressTransforms.Decelerate(8),
                Apply = v => continuePosition = v
            };

            // Each animation must be started before its Apply lambda writes anything into the
            // field it drives.
            continueAnim.Start();

            // The width is measured only here, so Draw's centring always uses the score as it
            // stood at load time.
            scoreSize = nevis72.MeasureString(Retro_Gameplay.score.ToString() + " POINTS!");
            // Centres horizontally. With a 1280-wide viewport and a 500-pixel string, X = (1280 -
            // 500) / 2 = 390, at a fixed y of 280.
            scorePosition = new Vector2((viewportSize.X - scoreSize.X)/2, 280);

            // Starts exactly one string width left of x = 0, so the score is fully hidden before
            // it slides to its centred spot.
            var scoreAnim = new Vector2FromToAnimation(Game1.clockManager)
            {
                From = new Vector2(0 -scoreSize.X, scorePosition.Y),
                To = new Vector2(scorePosition.X, scorePosition.Y),
                Duration = 1,
                ProgressTransform = ProgressTransforms.Decelerate(8),
                Apply = v => scorePosition = v
            };

            scoreAnim.Start();

            // The start X of -660 equals the wrap width, so the wrapped quote begins just off
            // screen.
            textPosition = new Vector2(-660,393);

            // Ends at X = 310, starting 0.1 s after the score. With the 660-pixel wrap on a
            // 1280-wide viewport, that leaves 310 pixels on each side.
            var textAnim = new Vector2FromToAnimation(Game1.clockManager)
            {
                From = textPosition,
                To = new Vector2(310, textPosition.Y), 
                Duration = 1,
                BeginOffset = 0.1f, // slight delay after score slide
                ProgressTransform = ProgressTransforms.Decelerate(8),
                Apply = v => textPosition = v
            };

            textAnim.Start();

            // A slow 15-second swell of the crash image from 0.65 to 0.75 scale, with
            // Decelerate(2) giving a softer curve than the slides.
            var crashAnim = new FloatFromToAnimation(Game1.clockManager)
            {
                From = 0.65f,
                To = 0.75f,
                Duration = 15,
                ProgressTransform = ProgressTransforms.Decelerate(2),
                Apply = v => crash.scale = v
            };

            crashAnim.Start();

            // Discards the time spent loading, so the first Update's elapsed time does not eat
            // into the count guard or jump the tiles forward.
            ScreenManager.Game.ResetElapsedTime();


        }
        #endregion

        public override void UnloadContent()
        {
            // Releases every asset loaded through this screen's manager in one call.
            content.Unload();
        }

	#region Update & Input
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {

            // IsActive is read below only after the base update for this frame has run.
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // When IsActive is false, the countdown and the scrolling both freeze, so the guard
            // measures only active time.
            if (IsActive)
            {
                // Example: after 30 updates of 1/60 s, count is 0.5 - 0.5 = 0; the next update
                // takes it below zero, and A is accepted from then on.
                count -= gameTime.ElapsedGameTime.TotalSeconds;

                // update background
                
		foreach (var obj in bg.objects)
		{
			// Wrap rule: a tile past -1280 jumps to x = 1280 and skips Update that frame. With
			// tiles starting at 0 and 1280, the first tile wraps when the second is near 0, so it
			// lands just right of its partner and the two keep covering the screen.
			if(obj.position.X < -1280)
			{
				obj.position.X = 1280;
			}else{
				obj.Update(gameTime);
			}

		}

		// Same wrap for the half-speed layer.
		foreach (var obj in bg2.objects)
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
		
		// Same wrap for the quarter-speed layer.
		foreach (var obj in bg3.objects)
		{
			if(obj.position.X < -1280)
			{
				obj.position.X = 1280;
			}else{
				obj.Update(gameTime);
			}

		}

		// Same wrap for the slowest layer.
		foreach (var obj in bg4.objects)
		{
			if(obj.position.X < -1280)
			{
				obj.position.X = 1280;
			}else{
				obj.Update(gameTime);
			}

		}
              
            }
        }

        // if the user exits the game...
        public override void HandleInput(InputState input)
        {
            // A null InputState is rejected before any lookup.
            if (input == null)
                throw new ArgumentNullException("input");

            // Look up inputs for the active player profile.
            int playerIndex = (int)ControllingPlayer.Value;

            // ControllingPlayer.Value throws when the screen has no controlling player, so this
            // screen must be added with one; its index selects that player's keyboard and pad
            // states.
            KeyboardState keyboardState = input.CurrentKeyboardStates[playerIndex];
            GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];

            // True only when the pad is disconnected now but was connected before, so a pad that
            // was never plugged in does not force a pause.
            bool gamePadDisconnected = !gamePadState.IsConnected &&
                                       input.GamePadWasConnected[playerIndex];

            // Pause takes priority: when it fires, the A, B and X checks are all skipped for this
            // call.
            if (input.IsPauseGame(ControllingPlayer) || gamePadDisconnected)
            {
                ScreenManager.AddScreen(new PauseMenuScreen(), ControllingPlayer);
            }
            else
            {
               // Cancel vibration
                GamePad.SetVibration(PlayerIndex.One, 0.0f, 0.0f);
		
                // A or Space continues. These are held-state checks, not fresh presses, so a key
                // held down acts as soon as count drops below zero.
                if (gamePadState.IsButtonDown(Buttons.A) ||
                keyboardState.IsKeyDown(Keys.Space))
                {

                    // A press before the guard expires is ignored, not queued.
                    if(count < 0)
                    {
                    
                        // Slides the score 2000 pixels right over half a second with an
                        // accelerating curve; from a centred X of 390 it ends at 2390, well past a
                        // 1280-wide screen.
                        var scoreAnim = new Vector2FromToAnimation(Game1.clockManager)
                        {
                            From = scorePosition,
                            To = new Vector2(scorePosition.X + 2000, scorePosition.Y),
                            Duration = 0.5,
                            ProgressTransform = ProgressTransforms.Accelerate(8),
                            Apply = v => scorePosition = v
                        };

                            scoreAnim.Start();

                        // The same slide-out for the quote, 0.1 s behind the score, starting from
                        // wherever the quote currently sits.
                        var textAnim = new Vector2FromToAnimation(Game1.clockManager)
                        {
                            From = textPosition,
                            To = new Vector2(textPosition.X + 2000, textPosition.Y),
                            BeginOffset = 0.1f, // slight delay after score slide
                            Duration = 0.5,
                            ProgressTransform = ProgressTransforms.Accelerate(8),
                            Apply = v => textPosition = v
                        };

                            textAnim.Start();

                    // start level and continue gameplay
         	        if (GameSession.multiplayer)
		            {
			            // Multiplayer sessions move on to Retro_Scoreboard; single player starts a
			            // fresh Retro_Gameplay. The load is requested in the same call that starts
			            // the slide-outs.
			            LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new Retro_Scoreboard());
		            }
		            else
		            {
			            LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new Retro_Gameplay());
		            }



                    }

                }

 		        // B or Enter returns to the menu with no controlling player, stacking a
 		        // BackgroundScreen under MainMenuScreen. This check runs even when A was handled
 		        // in the same call.
 		        if (gamePadState.IsButtonDown(Buttons.B) ||
                keyboardState.IsKeyDown(Keys.Enter))
                {
                    // return to the main menu
                    LoadingScreen.Load(ScreenManager, false, null, new BackgroundScreen(), new MainMenuScreen());
                }

                if (gamePadState.IsButtonDown(Buttons.X) ||
                keyboardState.IsKeyDown(Keys.X))
                {
                    // X does nothing outside trial mode, which matches Draw showing the purchase
                    // prompt only then.
                    if (Game1.trialMode)
                    {
                        LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new PurchaseScreen());
                    }
                }
            }
        }
        #endregion

        #region Draw 


        /// <summary>
        /// Draws the retry screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // Clears only the colour target, to white; depth and stencil are left alone.
            this.ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.White, 0, 0);
            Viewport viewport = this.ScreenManager.GraphicsDevice.Viewport;
            SpriteBatch sb = this.ScreenManager.SpriteBatch;
            // A single default Begin covers the whole screen, so later draw calls paint over
            // earlier ones and call order sets the layering.
            sb.Begin();

            // Slowest layer, drawn first and furthest back; it paints background1 at full opacity
            // in bgColor.
            foreach (GameObject _object in bg4.objects)
            {
		sb.Draw(background1, _object.position, null, new Color(bgColor.R, bgColor.G, bgColor.B, (byte)255),  _object.rotation, Vector2.Zero, 1.0f, SpriteEffects.None, 0);
            }

            foreach (GameObject _object in bg3.objects)
            {
                // The three remaining layers are tinted GreenYellow instead of bgColor, drawn from
                // slower to faster.
                sb.Draw(background4, _object.position, null, Color.GreenYellow,  _object.rotation, Vector2.Zero, 1.0f, SpriteEffects.None, 0);
            }

            foreach (GameObject _object in bg2.objects)
            {
                sb.Draw(background3, _object.position, null, Color.GreenYellow,  _object.rotation, Vector2.Zero, 1.0f, SpriteEffects.None, 0);
            }
             foreach (GameObject _object in bg.objects)
            {
                sb.Draw(background2, _object.position, null, Color.GreenYellow,  _object.rotation, Vector2.Zero, 1.0f, SpriteEffects.None, 0);
            }
			
		
            // The crash image sits above every background layer and below the score band and text.
            crash.Draw(sb);

            // Fixed band behind the score at y = 273, 7 pixels above the score's y of 280.
            sb.Draw(scoreBG, new Vector2(0, 273), Color.YellowGreen);

            // Uses only continuePosition.X. The prompt sits 400 pixels right of the animated X, so
            // at rest it is at x = 400, 110 pixels above the bottom.
            sb.DrawString(nevis24, "Press A to Continue, B to Exit", new Vector2(continuePosition.X + 400, viewport.Height - 110), Color.White);
	
            if (Game1.trialMode)
            {
                // Rides the same slide as the continue prompt and comes to rest at x = 100 near
                // the top.
                sb.DrawString(nevisLabel, "PRESS X TO PURCHASE", new Vector2(continuePosition.X + 100, 80), Color.White);
            }


            // Rebuilt each frame from the static score and the animated position, then drawn with
            // a 2-pixel green stroke.
            var scoreText = new TextObject(Retro_Gameplay.score.ToString() + " POINTS!", nevis72, scorePosition);
            scoreText.DrawWithStroke(sb, 2.0f, Color.Green);

            // Keeps the wrapped text but replaces the object, so the quote's position follows
            // textPosition.
            introText = new TextObject(introText.text, nevis24, textPosition);
            introText.DrawWithStroke(sb, 1.0f, Color.Green);

            sb.End();

            // If the game is transitioning on or off, fade it out to black.
            if (TransitionPosition > 0)
                ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);

        }
        #endregion

        /// <summary>
        /// Builds a fresh list of quotes on each call. LoadContent picks one at random, so adding
        /// or removing a line only changes the pool and needs no other edit.
        /// </summary>
        public List<string> crashQuotes()
	{
		List<string> quotes = new List<string>();

		quotes.Add("You got caught between a rock and, well... another rock.");
		quotes.Add("Can you smell what the rock is cooking? (hint: it's you)");
		quotes.Add("First time piloting a space ship?");
		quotes.Add("Fly much?");
		quotes.Add("Oh!  I thought you were supposed to avoid the asteroids, but what do I know?  You're the pilot.");
		quotes.Add("I'll express my condolences at your untimely passing as soon as I'm finished laughing.");
		quotes.Add("Don't feel bad, lots of people have died in this asteroid field.");
		quotes.Add("I wonder what the last thing that went through your mind was?  Oh, that's right. Asteroid.");
		quotes.Add("Hmm... One button control.  Too complicated?");
		quotes.Add("Next time maybe wear your glasses...");
		quotes.Add("Don't worry, there are no asteroids in heaven.");
		quotes.Add("Ever notice how nothing good ends with \"roids?\"");
		quotes.Add("Hold on!  You're going to make it!  The space ambulance is almost here!  Look, there it is! Oh...nevermind.  It hit an asteroid.");
		quotes.Add("You went up?  You should've gone down (that's what she said...)");
		quotes.Add("We could have added an eject button but that would have doubled the number of controls.");
		quotes.Add("I warned you about texting while flying...");
		quotes.Add("I was wondering how the ship would hold up in a collision.  Turns out... not so well.");
		quotes.Add("Hah!  You should have seen your face when you exploded!  Priceless.");
		quotes.Add("Oh great.  Now I get to tell your parents that you died in a space crash.  Thanks a lot.  Jerk.");
		quotes.Add("So now I get to spend my afternoon cleaning up space debris.  Wonderful.  No, really.  I didn't want to watch that football game or anything.");
		quotes.Add("Yeah, you died horribly.  But I had twenty space dollars bet on you're crashing, so it's not all bad right?  Silver lining and all that...");
		quotes.Add("Boom goes the dynamite...");
		quotes.Add("Now that I think about it, maybe it was a bad idea to fill the ship with explosives.  Oh well, back to the drawing board...");
		quotes.Add("Wow, did you see that explosion?!  I mean, I knew all along that you were going to die, but... wow!");
		quotes.Add("That's soooo going to make the highlight reel!");
		quotes.Add("What is it the kids are saying?  Epic fail?  Something like that?");
		quotes.Add("Do we have your permission to use your death in one of those \"tv's wildest crashes\" shows?");
		quotes.Add("So you didn't make it to the end of the field.  Don't worry, you're not missing much.  Well, except for seeing your kids grow up.");
		quotes.Add("How ironic, five minutes after you crashed they discovered the cure for bad piloting...");
		quotes.Add("I know you're too dead to appreciate the irony, but that's the same asteroid that killed your father.  Crazy, right?");
		quotes.Add("Now that you're gone, what is your biggest regret in life?  Hitting that asteroid?  Or wearing that shirt with those shoes?");
		quotes.Add("Hah!  I spiked your pre-flight drink!  Best prank ever!");
		quotes.Add("So, how did that airbag work out?");
		quotes.Add("Don't look at me!  Who told you to fly into an asteroid field anyway?  Oh that's right.  I did.");
		quotes.Add("Hey, we worked hard on making these asteroids.  The least you can do is crash into a few of them..");
		quotes.Add("How do you say \"horrible death\" in spanish?");
		quotes.Add("Asteroid beats space ship!  FTW!");
		quotes.Add("Tonight's score:  Asteroid 1, dead pilot person 0");
		quotes.Add("Why did you hit that thing?!  You do know that it's solid rock, right?");
		quotes.Add("Aren't you glad real highways are full of asteroids?");
		quotes.Add("This whole crash thing is really just a metaphor for what a terrible friend you are.");
		quotes.Add("You really should have told your children you love them before, you know, entering the deadly asteroid field.");
		quotes.Add("There's not much left of you, but I promise to honor your wishes by gathering what's left of you and ramming it into another asteroid.");
		quotes.Add("You know what's funny?  That check you sent in for your last life insurance payment bounced!  I think milk just came out of my nose!!");
		quotes.Add("Hah!  I was having a bad week until I saw that!  Thanks man, you made my day!");
		quotes.Add("Your sacrifice will be long remembered by... well, no one, because you're out in the middle of nowhere.");
		quotes.Add("Good thing that space ship was a rental, am I right?");
		quotes.Add("And to think you just got that ship paid off last month...");
		quotes.Add("The lengths some people will go to to avoid their ex'es!  Wow.");
		quotes.Add("Woo hoo!  High five!  Who's with me?  Don't leave me hangin'!");
		quotes.Add("I'm soooo going to watch this in slow motion while listening to Carmina Burana!  Or maybe Verdi's Requiem... so many choices!");
		quotes.Add("You know what they say about flying through asteroid fields:  don't do it.");
		quotes.Add("Who would have ever thought that blinking can make you explode?");
		quotes.Add("I heard from this guy that the ship's radio was playing \"stairway to heaven\" when it crashed.  Weird, right?");
		quotes.Add("\"All the world's a stage, and all the men and women merely players...\"  Except for you.  You're dead.");
		quotes.Add("I'm tempted to revoke your pilot's license.");
		quotes.Add("I guess you slept through the whole \"avoid asteroids\" part of the instruction screen.");
		quotes.Add("Were you even facing the right direction in the cockpit?");
		quotes.Add("Hmm... do you think we should have added brakes to the ship?  Nah.");
		quotes.Add("I guess you didn't need that helmet after all.");
		quotes.Add("Were you wearing your seat belt?  No?  Well there you go.  What did you expect?");
		quotes.Add("Let me guess:  you were trying to figure out the eq settings on your radio and then POW! right in the kisser.");
		quotes.Add("You showed so much promise... turns out you really excel at exploding!  You're probably the best there is!");
		quotes.Add("One day some small piece of you will drift onto some lifeless planet and your DNA will spawn a whole new species of terrible pilots!");
		quotes.Add("Hey, don't blame me!  I'm just words on a screen.  What are you reading me for anyways?  Aren't you supposed to be dead?");
		quotes.Add("Man, I bet that stings...");
		quotes.Add("You know, your organs could have saved a lot of lives.  But you had to disintegrate.  How selfish is that?");
		quotes.Add("You really gave it to that asteroid!  I doubt its fists will ever recover from the pummeling they received from your face.");
		quotes.Add("When you get to heaven, will you ask my grandfather where he buried that gold?");
		quotes.Add("Now that you're gone, can I have your car?");
		quotes.Add("Friends don't let friends fly into asteroid fields.  Too bad you don't have any friends.");
		quotes.Add("Your name would live on but we kind of ran out of room on the monument... sorry....");
		quotes.Add("I'm sorry, I thought you could handle a one button control.  My bad.");
		quotes.Add("You talk a lot of #*@% for a dead guy.");
		quotes.Add("Now that you're in heaven, maybe you can ask the angels for flying lessons.  They've got wings, right?");
		quotes.Add("So, I'm thinking closed casket.  What do you think?");
		quotes.Add("\"The possibility of successfully navigating an asteroid field is approximately 3,720 to 1\" - Ancient mathematician See-Threepio.");
		quotes.Add("I guess it's too late to tell you that they've recalled your space ship model for faulty steering?");
		quotes.Add("This morning on the astral turnpike:  massive traffic backup due to an overnight asteroid collision...");
		quotes.Add("I know the whole crash thing happened in the blink of an eye and all, but by any chance did you get a chance to fill out those TPS reports?");
		quotes.Add("That piloting school you attended, was it one of those \"online\" ones that advertise on late night television?");
		quotes.Add("Now you're one of the stars in the night sky.  A small, red, smushy star.");
		quotes.Add("When you're whole life flashed before your eyes, did you see the part where I warned you about not hitting the asteroids?");
		quotes.Add("I guess Monday morning I will have to clean out your cubicle at work.  And all the rest of my work will get pushed back.  Thanks for being such a team player.  Not.");
		quotes.Add("Great, now we have to get Tony from accounting to pitch Saturday's softball game.  And his curveball sucks!");
		quotes.Add("Remember when I let you borrow my ship?  And I said not to get a scratch on it?");
		quotes.Add("You'll be missed.  Not by me so much, but by some one surely.");
		quotes.Add("Now you know why asteroids concern me.");
		quotes.Add("Would it be rude for me to hit on your spouse at your funeral?  Or should I wait until the after party?");
		quotes.Add("Fire and shrapnel... hmm... not really a good look for you.");
		quotes.Add("Waiter!  I asked for my pilot rare, not well done!  (what, too soon?)");
		quotes.Add("Yeah, he was always flying too fast.  They used to call him ol' lead thumb.");
		quotes.Add("Next time, maybe try sucking less.  I don't know, just a suggestion.");
		quotes.Add("You can't repel asteroids of that magnitude!");
		quotes.Add("Seeing you all in flames like that reminds me:  did I leave the oven on?");
		quotes.Add("Asteroids:  apply directly to the forehead.  apply directly to the forehead.  apply directly to the forehead...");
		quotes.Add("Did you know that asteroids have names?  Some examples are: 677 Aaltje, 773 Irmintraud, and 934 Thuringia.  The one you hit?  Fred.");
		quotes.Add("Picture this:  an innocent asteroid, floating around, doing its thing, and then BAM!  A space ship comes out of nowhere and smacks right into it.  How rude.  Can you imagine?");
		quotes.Add("Oh, did you crash?  I'm sorry, I wasn't watching...");
		quotes.Add("Hey, I totally just saw this guy wipe out in an asteroid field, it was massively gross...oops, sorry, that was you.");
		quotes.Add("Attention all Asteroids! Warning! Warning! An apparently blind pilot has entered the field. Also, he appears to be drunk...");
		quotes.Add("Woo Hoo! Awesome! You really nailed it! Oh wait... you weren't trying to hit that asteroid? Oh...well this is awkward...");
		quotes.Add("I'll need a toothbrush to scrape you off of that asteroid. Mind if use yours? I mean, c'mon, you won't be needing it anymore...");
		quotes.Add("I guess you didn't see that warning on your medicine about operating heavy machinery.  Or maybe you just didn't see that asteroid.");
		quotes.Add("Hey, don't feel bad.  That HUUUGGEE asteroid directly in front of you was hard to see!");
		quotes.Add("You love that asteroid so much, you want to marry it and have ten thousand of its babies.");
		quotes.Add("And you make fun of my driving?!");
		quotes.Add("I've been watching you and that asteroid a long time.  I always knew you'd end up together.");
		quotes.Add("Wow, I didn't know a person could evaporate like that!  Thanks for teaching me a little something.");
		quotes.Add("You're fired.");
		quotes.Add("Hey, at least the fire destroyed all the evidence of you soiling your self!");
		quotes.Add("Boy, those expensive piloting lessons really paid off huh?  I told you to go to law school.");
		quotes.Add("Ever dance with an asteroid in the pale moon light?");
		quotes.Add("We'd play taps at your funeral but there's no sound in space.");
		quotes.Add("Somewhere in the galaxy a young boy is looking up at a million points of light in the night sky and his heart is filled with wonder.  One of those points is you exploding.  Feel better now?");
		quotes.Add("'What killed him?' they will ask.  'Was it pride?  Hubris?  A need for speed?'  No, it was the asteroid.");
		quotes.Add("It's a one button control.  That occupied one of your hands.  So what was the other hand doing?  Hmm?  Tell the truth!");
		quotes.Add("If if makes you feel any better, you survived at least a minute longer than I thought you would!");
		quotes.Add("The sequel to this game will use motion control.  And real asteroids.  Bring a helmet.");
		quotes.Add("Bad news:  I'm looking through your health insurance policy, I don't think asteroid collision is covered.");
		quotes.Add("They were going to name that asteroid after you, to honor you and all, but then a more famous person crashed into it.  Sorry, man.");
		quotes.Add("They put your tombstone on the asteroid.  It reads: Here lies a courageous pilot.   Well... here... and over there... and some more over there.... kind of all over the place actually.");
		quotes.Add("That's the hardest I've ever seen somebody hit something, and I've been to Ultimate Giant Robot Fighting matches!");
		quotes.Add("Am I hearing things, or did that asteroid call you a n00b?");
		quotes.Add("One word:  pwnage (wait, that's not a real word...)");
		quotes.Add("I guess I'll update your facebook status to dead.");



		// Callers get a new list each time, so changing one list does not affect later calls.
		return quotes;
	}
    }
}
