/*
 * Shows the retry screen after a classic-mode crash: a four-layer parallax background scrolls
 * behind a crash image, while the final score, one randomly chosen quote and a continue banner
 * slide in from the left. LoadContent loads assets through a screen-owned ContentManager, builds
 * two tiles per layer and starts tweens on Game1.clockManager whose Apply callbacks write the
 * position and scale fields that Draw reads. Update runs a half-second input delay and wraps the
 * tiles; HandleInput then routes to retry, main menu or purchase.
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
    /// <summary>
    /// Overrides the GameScreen hooks; every animated value lives in a field so the tween callbacks
    /// started in LoadContent and HandleInput can change it between Draw calls.
    /// </summary>
    class Classic_Retry : GameScreen
    {
        /// <summary>
        /// Created only for this screen in LoadContent, so UnloadContent releases exactly the fonts
        /// and textures loaded here and nothing that other screens loaded.
        /// </summary>
        ContentManager content;
        SpriteFont nevis72, nevis24, nevisLabel;
        Texture2D background;
        /// <summary>
        /// Crash image; its scale starts at 0.5 in LoadContent and is then driven by the 15-second
        /// tween.
        /// </summary>
        GameObject crash;
        Random random;
        /// <summary>
        /// Each of these is overwritten on every clock tick by a tween's Apply callback, and Draw
        /// uses whatever value is current. Draw ignores continuePosition.Y and recomputes the
        /// banner's Y from the viewport.
        /// </summary>
        Vector2 scorePosition, textPosition, continuePosition;
        /// <summary>
        /// Holds the list built by crashQuotes; quote is the single entry picked for this visit.
        /// </summary>
        List<string> quotes;
        string quote;
        /// <summary>
        /// Seconds of active time left before A or Space is accepted. It starts at 0.5 and only
        /// decreases, so once negative it stays negative; at 60 updates per second, each
        /// subtracting about 0.0167, it drops below zero after roughly 30 active updates.
        /// </summary>
        double count;
        Texture2D scoreBG;
        Texture2D continueBG;

        /// <summary>
        /// Layer textures. Draw pairs them with the managers as bg4 to background1, bg3 to
        /// background4, bg2 to background3 and bg to background2, so a texture's number does not
        /// match the number of the manager that moves it.
        /// </summary>
        Texture2D background1;
        Texture2D background2;
        Texture2D background3;
        Texture2D background4;

        /// <summary>
        /// One manager per parallax layer, each holding two tiles that start 1280 apart so that as
        /// one scrolls left the other follows behind it. bg is the front layer; bg2, bg3 and bg4
        /// move at a half, a quarter and a sixth of its speed.
        /// </summary>
        GameObjectManager bg, bg2, bg3, bg4;

        /// <summary>
        /// Tint for every background tile; Draw rebuilds it with alpha forced to 255, so the layers
        /// are drawn opaque whatever alpha this holds.
        /// </summary>
        Color bgColor;
        /// <summary>
        /// Base horizontal velocity of the front layer, negative so tiles move left. The slower
        /// layers get -0.125, -0.0625 and about -0.0417.
        /// </summary>
        float bgSpeed;

        /// <summary>
        /// Quote text object. LoadContent stores the wrapped quote in it once; Draw replaces the
        /// object every frame at textPosition but carries its already wrapped text over, so
        /// wrapping is never repeated.
        /// </summary>
        TextObject introText;
        /// <summary>
        /// Size of the score string in nevis72, measured once in LoadContent and used both to
        /// centre the score and to start its slide just past the left edge.
        /// </summary>
        Vector2 scoreSize;

        /// <summary>
        /// Sets half-second fade-in and fade-out transitions and arms the input delay, so A or
        /// Space held when the screen opens is ignored until half a second of active updates has
        /// passed.
        /// </summary>
        public Classic_Retry()
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
            count = 0.5;
            if (GameSession.multiplayer)
            { }
        }

        /// <summary>
        /// Loads assets, picks the quote, builds the background tiles and starts the intro tweens.
        /// The tweens run on Game1.clockManager and their Apply lambdas capture this screen, so
        /// they keep writing its fields after this method returns.
        /// </summary>
        public override void LoadContent()
        {

            // Create our Content Manager to load non-game content.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            // Paths are relative to the Content root given to the manager; an asset that cannot be
            // found makes Load throw a ContentLoadException.
            nevis72 = content.Load<SpriteFont>("Fonts/Nevis72");
            nevisLabel = content.Load<SpriteFont>("Fonts/NevisLabel");
            nevis24 = content.Load<SpriteFont>("Fonts/QuoteFont");
            background = content.Load<Texture2D>("Images/classic_bg2");
            scoreBG = content.Load<Texture2D>("Images/retry_score_bg");
            continueBG = content.Load<Texture2D>("Images/continue");

            // Placed at (640, 200); the 0.5 scale set here is replaced by the crash tween's
            // starting value of 0.65 once that tween applies.
            crash = new GameObject(content.Load<Texture2D>("Images/classic_crash_new"), new Vector2(640, 200), Vector2.Zero);
            crash.scale = 0.5f;
            crash.setCenter();

            // Seeded from the clock on each load, so each visit to this screen can show a
            // different quote.
            random = new Random();

            quotes = new List<string>();
            quotes = crashQuotes();
            // Next's upper bound is exclusive, so the index runs from 0 to Count - 1; with the 126
            // entries of crashQuotes that is 0 to 125. The list is never empty, so the index is
            // always valid.
            quote = quotes[random.Next(0, quotes.Count)];

            introText = new TextObject(quote, nevis24, new Vector2(-800, 0));
            // Wraps the quote to a width of 660 in the same font it is drawn with; the quote's
            // slide below starts at X = -660, matching this width.
            introText.text = introText.WrapText(nevis24, introText.text, 660);

            background1 = content.Load<Texture2D>("Images/classic_bg_1");
            background2 = content.Load<Texture2D>("Images/classic_bg_2");
            background3 = content.Load<Texture2D>("Images/classic_bg_3");
            background4 = content.Load<Texture2D>("Images/classic_bg_4");

            // The argument 2 matches the two tiles that each loop below adds.
            bg = new GameObjectManager(2);
            bg2 = new GameObjectManager(2);
            bg3 = new GameObjectManager(2);
            bg4 = new GameObjectManager(2);
            // White as a SpriteBatch tint leaves the textures' own colors unchanged.
            bgColor = Color.White;
            bgSpeed = -0.25f;

            // The four loops differ only in speed: tile 0 starts at X = 0 and tile 1 at X = 1280,
            // both with constant leftward velocity and no acceleration. This front layer gets the
            // full bgSpeed.
            for (int i = 0; i < 2; i++)
            {
                GameObject myBackgroundContent = new GameObject();
                myBackgroundContent.position = new Vector2(i * 1280, 0);
                myBackgroundContent.velocity = new Vector2(bgSpeed, 0);
                myBackgroundContent.acceleration = Vector2.Zero;
                myBackgroundContent.color = bgColor;
                bg.objects.Add(myBackgroundContent);
            }

            // Half the base speed for bg2.
            for (int i = 0; i < 2; i++)
            {
                GameObject myBackground2Content = new GameObject();
                myBackground2Content.position = new Vector2(i * 1280, 0);
                myBackground2Content.velocity = new Vector2(bgSpeed / 2, 0);
                myBackground2Content.acceleration = Vector2.Zero;
                myBackground2Content.color = bgColor;
                bg2.objects.Add(myBackground2Content);
            }

            // A quarter of the base speed for bg3.
            for (int i = 0; i < 2; i++)
            {
                GameObject myBackground3Content = new GameObject();
                myBackground3Content.position = new Vector2(i * 1280, 0);
                myBackground3Content.velocity = new Vector2(bgSpeed / 4, 0);
                myBackground3Content.acceleration = Vector2.Zero;
                myBackground3Content.color = bgColor;
                bg3.objects.Add(myBackground3Content);
            }

            // A sixth of the base speed for bg4, the slowest and farthest-back layer.
            for (int i = 0; i < 2; i++)
            {
                GameObject myBackground4Content = new GameObject();
                myBackground4Content.position = new Vector2(i * 1280, 0);
                myBackground4Content.velocity = new Vector2(bgSpeed / 6, 0);
                myBackground4Content.acceleration = Vector2.Zero;
                myBackground4Content.color = bgColor;
                bg4.objects.Add(myBackground4Content);
            }

            // The viewport size sets the banner's Y and the score's centred X.
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);

            //slide in the continue text
            continuePosition = new Vector2(-1280, viewport.Height - 120);

            // Slides the continue banner from X = -1280 to 0 over one second; From and To share Y,
            // so only X changes.
            var continueAnimation = new Vector2FromToAnimation(Game1.clockManager)
            {
                From = continuePosition,
                To = new Vector2(0, continuePosition.Y),
                Duration = 1.00,
                ProgressTransform = ProgressTransforms.Decelerate(8),
                Apply = (v) => continuePosition = v
            };
            continueAnimation.Start();

            // The string measured here must be the same one Draw builds from
            // Classic_Gameplay.score, or the centring will not match what is shown.
            scoreSize = nevis72.MeasureString(Classic_Gameplay.score.ToString() + " POINTS!");

            // The centred X is half the leftover width: with a 1280-wide viewport and a 500-wide
            // string, (1280 - 500) / 2 = 390. Y = 280 puts the text 7 below the top of the score
            // panel drawn at 273.
            scorePosition = new Vector2((viewportSize.X - scoreSize.X) / 2, 280);

            // Starts at -scoreSize.X, so the whole string begins just past the left edge, then
            // moves to the centred position over one second.
            var scoreAnimation = new Vector2FromToAnimation(Game1.clockManager)
            {
                From = new Vector2(-scoreSize.X, scorePosition.Y),
                To = new Vector2(scorePosition.X, scorePosition.Y),
                Duration = 1.00,
                ProgressTransform = ProgressTransforms.Decelerate(8),
                Apply = (v) => scorePosition = v
            };
            scoreAnimation.Start();

            //slide in the scoreboard text
            textPosition = new Vector2(-660, 393);

            // The quote slides from -660 to X = 310 over one second with a BeginOffset of 0.1, so
            // it trails the score.
            var textAnimation = new Vector2FromToAnimation(Game1.clockManager)
            {
                From = textPosition,
                To = new Vector2(310, textPosition.Y),
                Duration = 1f,
                BeginOffset = 0.1f,
                ProgressTransform = ProgressTransforms.Decelerate(8),
                Apply = (v) => textPosition = v
            };
            textAnimation.Start();

            //the crash object scaling
            var crashAnimation = new FloatFromToAnimation(Game1.clockManager)
            {
                From = 0.65f,
                To = 0.75f,
                Duration = 15d,
                ProgressTransform = ProgressTransforms.Decelerate(2),
                Apply = (scale) => crash.scale = scale
            };
            // Grows the crash image from 0.65 to 0.75 over 15 seconds, a slow zoom that keeps
            // running long after the one-second intro tweens finish.
            crashAnimation.Start();


            // Tells the XNA game loop not to catch up on the time spent loading, so the first
            // Update afterwards does not see one large frame that would jump count and the tile
            // positions.
            ScreenManager.Game.ResetElapsedTime();
        }

        public override void UnloadContent()
        {
            // Releases every asset this screen's manager loaded; the fields that reference them
            // must not be drawn after this.
            content.Unload();
        }

        /// <summary>
        /// Advances the input countdown and scrolls the four background layers.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // The base update runs first so transition state and IsActive are current before the
            // checks below.
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // When IsActive is false nothing below runs, so neither the input delay nor the
            // background scrolling advances.
            if (IsActive)
            {
                // Subtracts the real frame time; HandleInput only allows a retry once this is
                // below zero.
                count -= gameTime.ElapsedGameTime.TotalSeconds;
                //the bg objects
                foreach (GameObject bgMember in bg.objects)
                {
                    // The wrap check comes before movement: a tile past X = -1280 jumps to X =
                    // 1280 on this update and moves again only on the next one, which leaves it
                    // about 1280 to the right of the other tile.
                    if (bgMember.position.X < -1280) bgMember.position.X = 1280;
                    else bgMember.Update(gameTime);
                }
                foreach (GameObject bgMember in bg2.objects)
                {
                    // Same wrap rule for bg2; it moves at half speed, so it reaches -1280 half as
                    // often as bg.
                    if (bgMember.position.X < -1280) bgMember.position.X = 1280;
                    else bgMember.Update(gameTime);
                }
                foreach (GameObject bgMember in bg3.objects)
                {
                    // Same wrap rule for bg3 at a quarter of the base speed.
                    if (bgMember.position.X < -1280) bgMember.position.X = 1280;
                    else bgMember.Update(gameTime);
                }

                foreach (GameObject bgMember in bg4.objects)
                {
                    // Same wrap rule for bg4 at a sixth of the base speed.
                    if (bgMember.position.X < -1280) bgMember.position.X = 1280;
                    else bgMember.Update(gameTime);
                }
            }
        }

        /// <summary>
        /// Reads this player's keyboard and gamepad. Pause returns early; the retry, main menu and
        /// purchase checks are independent, so more than one of them can fire in the same call.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            // Null input is rejected before any state is read.
            if (input == null)
                throw new ArgumentNullException("input");

            // ControllingPlayer must have a value here, because casting a null nullable
            // PlayerIndex throws InvalidOperationException. The index then selects this player's
            // entries in the input state arrays.
            PlayerIndex playerIndex = (PlayerIndex)ControllingPlayer;
            KeyboardState keyboard = input.CurrentKeyboardStates[(int)playerIndex];
            GamePadState gamePad = input.CurrentGamePadStates[(int)playerIndex];

            // True when the pad is not connected now but input.GamePadWasConnected records that it
            // had been.
            bool gamePadDisconnected = !gamePad.IsConnected && input.GamePadWasConnected[(int)playerIndex];

            // Pause game on Start or Esc, or when the gamepad was unplugged
            if (input.IsPauseGame(ControllingPlayer) || gamePadDisconnected)
            {
                // Pushes the pause menu over this screen and returns, so no other input is handled
                // in the same call.
                ScreenManager.AddScreen(new PauseMenuScreen(), ControllingPlayer);
                return;
            }

            //ensure that gamepad isn't vibrating, since we return to gameplay screen
            GamePad.SetVibration(PlayerIndex.One, 0.0f, 0.0f);

            // Uses IsButtonDown and IsKeyDown rather than new presses, so a button held through
            // the delay triggers as soon as count drops below zero.
            if (gamePad.IsButtonDown(Buttons.A) || keyboard.IsKeyDown(Keys.Space))
            {
                // A retry is accepted only after the half-second delay has run out.
                if (count < 0)
                {
                    // The exit tweens push the score and the quote 2000 to the right in half a
                    // second, accelerating, from wherever the intro tweens had left them.
                    var scoreAnimation = new Vector2FromToAnimation(Game1.clockManager)
                    {
                        From = scorePosition,
                        To = new Vector2(scorePosition.X + 2000, scorePosition.Y),
                        Duration = 0.50,
                        ProgressTransform = ProgressTransforms.Accelerate(8),
                        Apply = (v) => scorePosition = v
                    };
                    scoreAnimation.Start();

                    var textAnimation = new Vector2FromToAnimation(Game1.clockManager)
                    {
                        From = textPosition,
                        To = new Vector2(textPosition.X + 2000, textPosition.Y),
                        Duration = 0.50f,
                        BeginOffset = 0.1f,
                        ProgressTransform = ProgressTransforms.Accelerate(8),
                        Apply = (v) => textPosition = v
                    };
                    textAnimation.Start();

                    // GameSession.multiplayer picks the destination: multiplayer goes to
                    // Classic_Scoreboard, single player starts a new Classic_Gameplay, both loaded
                    // with true and this player's index.
                    if (GameSession.multiplayer)
                    {
                        //Go to multiplayer scoreboard
                        LoadingScreen.Load(ScreenManager, true, (PlayerIndex)ControllingPlayer,
                                                new Classic_Scoreboard());
                    }
                    else
                    {
                        //Go to gameplay
                        LoadingScreen.Load(ScreenManager, true, (PlayerIndex)ControllingPlayer,
                                                new Classic_Gameplay());
                    }
                    
                }
            }

            //exit to main menu
            if (gamePad.IsButtonDown(Buttons.B) || keyboard.IsKeyDown(Keys.Enter))
            {
                // Loading the main menu passes false and no controlling player, and loads
                // BackgroundScreen together with MainMenuScreen.
                LoadingScreen.Load(ScreenManager, false, null,
                                        new BackgroundScreen(),
                                        new MainMenuScreen());
            }

            //purchase upon x
            if (gamePad.IsButtonDown(Buttons.X) || keyboard.IsKeyDown(Keys.X))
            {
                // Outside trial mode X does nothing; in trial mode it opens PurchaseScreen for
                // this player, matching the prompt that Draw shows only in trial mode.
                if (Game1.trialMode)
                {
                    //Go to purchase screen
                    LoadingScreen.Load(ScreenManager, true, (PlayerIndex)ControllingPlayer,
                                            new PurchaseScreen());
                }
            }
        }

        /// <summary>
        /// Clears to white, draws the background layers and then the foreground in call order, and
        /// darkens the result during transitions.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // Clear the back buffer.
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.White, 0f, 0);

            // Its height positions the continue banner.
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            // The default Begin draws in call order, so later calls appear on top. bg4 is drawn
            // first, then bg3, bg2 and bg, putting the slowest layer farthest back and the fastest
            // in front; each tile is drawn unscaled from its top-left corner with bgColor at full
            // alpha.
            spriteBatch.Begin();

            //draw the bg objects
            foreach (GameObject bgMember in bg4.objects)
                spriteBatch.Draw(background1, bgMember.position, null, new Color((bgColor).R, (bgColor).G, (bgColor).B, (byte)255), bgMember.rotation, Vector2.Zero, 1f, SpriteEffects.None, 0.0f);

            foreach (GameObject bgMember in bg3.objects)
                spriteBatch.Draw(background4, bgMember.position, null, new Color((bgColor).R, (bgColor).G, (bgColor).B, (byte)255), bgMember.rotation, Vector2.Zero, 1f, SpriteEffects.None, 0.0f);
            foreach (GameObject bgMember in bg2.objects)
                spriteBatch.Draw(background3, bgMember.position, null, new Color((bgColor).R, (bgColor).G, (bgColor).B, (byte)255), bgMember.rotation, Vector2.Zero, 1f, SpriteEffects.None, 0.0f);
            foreach (GameObject bgMember in bg.objects)
                spriteBatch.Draw(background2, bgMember.position, null, new Color((bgColor).R, (bgColor).G, (bgColor).B, (byte)255), bgMember.rotation, Vector2.Zero, 1f, SpriteEffects.None, 0.0f);


            // The crash image, the panels and the text follow the layers, so they cover the
            // backgrounds.
            crash.Draw(spriteBatch);
            // The score panel is fixed at Y = 273 and does not slide; only the text drawn on it
            // moves.
            spriteBatch.Draw(scoreBG, new Vector2(0, 273), Color.White);
            // Only continuePosition.X is used; Y is recomputed from the viewport height minus 120.
            spriteBatch.Draw(continueBG, new Vector2(continuePosition.X, viewport.Height - 120), Color.White);
            if (Game1.trialMode)
            {
                // The purchase prompt sits at the banner's X plus 100, so it slides in with the
                // banner, but at a fixed Y of 80.
                spriteBatch.DrawString(nevisLabel, "PRESS X TO PURCHASE", new Vector2(continuePosition.X + 100, 80), Color.White);
            }

            // Builds a new TextObject every frame from the current score and scorePosition, drawn
            // with a stroke argument of 2 in the color (75, 75, 135).
            TextObject score = new TextObject(Classic_Gameplay.score.ToString() + " POINTS!", nevis72, scorePosition);
            score.DrawWithStroke(spriteBatch, 2, new Color(75, 75, 135));

            // Replaces introText with a copy at the current textPosition that keeps the text
            // wrapped in LoadContent.
            introText = new TextObject(introText.text, nevis24, textPosition);
            introText.DrawWithStroke(spriteBatch, 1, new Color(75, 75, 135));

            // The batch is ended before the transition fade is applied.
            spriteBatch.End();

            // If the game is transitioning, darken the screen.
            if (TransitionPosition > 0)
                ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
        }

        /// <summary>
        /// Returns a new list of 126 quote strings on each call; LoadContent calls it once per
        /// load. The order carries no meaning because one entry is picked at random, and entries
        /// can be added or removed freely since the index range comes from Count.
        /// </summary>
        public List<string> crashQuotes()
        {
            // This local list hides the quotes field; the caller stores only the returned list.
            List<string> quotes = new List<string>();
            //Single player gameplay
            quotes.Add(
                "You got caught between a rock and, well... another rock.");
            quotes.Add(
                "Can you smell what the rock is cooking? (hint: it's you)");
            quotes.Add(
                "First time piloting a space ship?");
            quotes.Add(
                "Fly much?");
            quotes.Add(
                "Oh!  I thought you were supposed to avoid the asteroids, but what do I know?  You're the pilot.");
            quotes.Add(
                "I'll express my condolences at your untimely passing as soon as I'm finished laughing.");
            quotes.Add(
                "Don't feel bad, lots of people have died in this asteroid field.");
            quotes.Add(
                "I wonder what the last thing that went through your mind was?  Oh, that's right. Asteroid.");
            quotes.Add(
                "Hmm... One button control.  Too complicated?");
            quotes.Add(
                "Next time maybe wear your glasses...");
            quotes.Add(
                "Don't worry, there are no asteroids in heaven.");
            quotes.Add(
                "Ever notice how nothing good ends with \"roids?\"");
            quotes.Add(
                "Hold on!  You're going to make it!  The space ambulance is almost here!  Look, there it is! Oh...nevermind.  It hit an asteroid.");
            quotes.Add(
                "You went up?  You should've gone down (that's what she said...)");
            quotes.Add(
                "We could have added an eject button but that would have doubled the number of controls.");
            quotes.Add(
                "I warned you about texting while flying...");
            quotes.Add(
                "I was wondering how the ship would hold up in a collision.  Turns out... not so well.");
            quotes.Add(
                "Hah!  You should have seen your face when you exploded!  Priceless.");
            quotes.Add(
                "Oh great.  Now I get to tell your parents that you died in a space crash.  Thanks a lot.  Jerk.");
            quotes.Add(
                "So now I get to spend my afternoon cleaning up space debris.  Wonderful.  No, really.  I didn't want to watch that football game or anything.");
            quotes.Add(
                "Yeah, you died horribly.  But I had twenty space dollars bet on you're crashing, so it's not all bad right?  Silver lining and all that...");
            quotes.Add(
                "Boom goes the dynamite...");
            quotes.Add(
                "Now that I think about it, maybe it was a bad idea to fill the ship with explosives.  Oh well, back to the drawing board...");
            quotes.Add(
                "Wow, did you see that explosion?!  I mean, I knew all along that you were going to die, but... wow!");
            quotes.Add(
                "That's soooo going to make the highlight reel!");
            quotes.Add(
                "What is it the kids are saying?  Epic fail?  Something like that?");
            quotes.Add(
                "Do we have your permission to use your death in one of those \"tv's wildest crashes\" shows?");
            quotes.Add(
                "So you didn't make it to the end of the field.  Don't worry, you're not missing much.  Well, except for seeing your kids grow up.");
            quotes.Add(
                "How ironic, five minutes after you crashed they discovered the cure for bad piloting...");
            quotes.Add(
                "I know you're too dead to appreciate the irony, but that's the same asteroid that killed your father.  Crazy, right?");
            quotes.Add(
                "Now that you're gone, what is your biggest regret in life?  Hitting that asteroid?  Or wearing that shirt with those shoes?");
            quotes.Add(
                "Hah!  I spiked your pre-flight drink!  Best prank ever!");
            quotes.Add(
                "So, how did that airbag work out?");
            quotes.Add(
                "Don't look at me!  Who told you to fly into an asteroid field anyway?  Oh that's right.  I did.");
            quotes.Add(
                "Hey, we worked hard on making these asteroids.  The least you can do is crash into a few of them..");
            quotes.Add(
                "How do you say \"horrible death\" in spanish?");
            quotes.Add(
                "Asteroid beats space ship!  FTW!");
            quotes.Add(
                "Tonight's score:  Asteroid 1, dead pilot person 0");
            quotes.Add(
                "Why did you hit that thing?!  You do know that it's solid rock, right?");
            quotes.Add(
                "Aren't you glad real highways are full of asteroids?");
            quotes.Add(
                "This whole crash thing is really just a metaphor for what a terrible friend you are.");
            quotes.Add(
                "You really should have told your children you love them before, you know, entering the deadly asteroid field.");
            quotes.Add(
                "There's not much left of you, but I promise to honor your wishes by gathering what's left of you and ramming it into another asteroid.");
            quotes.Add(
                "You know what's funny?  That check you sent in for your last life insurance payment bounced!  I think milk just came out of my nose!!");
            quotes.Add(
                "Hah!  I was having a bad week until I saw that!  Thanks man, you made my day!");
            quotes.Add(
                "Your sacrifice will be long remembered by... well, no one, because you're out in the middle of nowhere.");
            quotes.Add(
                "Good thing that space ship was a rental, am I right?");
            quotes.Add(
                "And to think you just got that ship paid off last month...");
            quotes.Add(
                "The lengths some people will go to to avoid their ex'es!  Wow.");
            quotes.Add(
                "Woo hoo!  High five!  Who's with me?  Don't leave me hangin'!");
            quotes.Add(
                "I'm soooo going to watch this in slow motion while listening to Carmina Burana!  Or maybe Verdi's Requiem... so many choices!");
            quotes.Add(
                "You know what they say about flying through asteroid fields:  don't do it.");
            quotes.Add(
                "Who would have ever thought that blinking can make you explode?");
            quotes.Add(
                "I heard from this guy that the ship's radio was playing \"stairway to heaven\" when it crashed.  Weird, right?");
            quotes.Add(
                "\"All the world's a stage, and all the men and women merely players...\"  Except for you.  You're dead.");
            quotes.Add(
                "I'm tempted to revoke your pilot's license.");
            quotes.Add(
                "I guess you slept through the whole \"avoid asteroids\" part of the instruction screen.");
            quotes.Add(
                "Were you even facing the right direction in the cockpit?");
            quotes.Add(
                "Hmm... do you think we should have added brakes to the ship?  Nah.");
            quotes.Add(
                "I guess you didn't need that helmet after all.");
            quotes.Add(
                "Were you wearing your seat belt?  No?  Well there you go.  What did you expect?");
            quotes.Add(
                "Let me guess:  you were trying to figure out the eq settings on your radio and then POW! right in the kisser.");
            quotes.Add(
                "You showed so much promise... turns out you really excel at exploding!  You're probably the best there is!");
            quotes.Add(
                "One day some small piece of you will drift onto some lifeless planet and your DNA will spawn a whole new species of terrible pilots!");
            quotes.Add(
                "Hey, don't blame me!  I'm just words on a screen.  What are you reading me for anyways?  Aren't you supposed to be dead?");
            quotes.Add(
                "Man, I bet that stings...");
            quotes.Add(
                "You know, your organs could have saved a lot of lives.  But you had to disintegrate.  How selfish is that?");
            quotes.Add(
                "You really gave it to that asteroid!  I doubt its fists will ever recover from the pummeling they received from your face.");
            quotes.Add(
                "When you get to heaven, will you ask my grandfather where he buried that gold?");
            quotes.Add(
                "Now that you're gone, can I have your car?");
            quotes.Add(
                "Friends don't let friends fly into asteroid fields.  Too bad you don't have any friends.");
            quotes.Add(
                "Your name would live on but we kind of ran out of room on the monument... sorry....");
            quotes.Add(
                "I'm sorry, I thought you could handle a one button control.  My bad.");
            quotes.Add(
                "You talk a lot of #*@% for a dead guy.");
            quotes.Add(
                "Now that you're in heaven, maybe you can ask the angels for flying lessons.  They've got wings, right?");
            quotes.Add(
                "So, I'm thinking closed casket.  What do you think?");
            quotes.Add(
                "\"The possibility of successfully navigating an asteroid field is approximately 3,720 to 1\" - Ancient mathematician See-Threepio.");
            quotes.Add(
                "I guess it's too late to tell you that they've recalled your space ship model for faulty steering?");
            quotes.Add(
                "This morning on the astral turnpike:  massive traffic backup due to an overnight asteroid collision...");
            quotes.Add(
                "I know the whole crash thing happened in the blink of an eye and all, but by any chance did you get a chance to fill out those TPS reports?");
            quotes.Add(
                "That piloting school you attended, was it one of those \"online\" ones that advertise on late night television?");
            quotes.Add(
                "Now you're one of the stars in the night sky.  A small, red, smushy star.");
            quotes.Add(
                "When you're whole life flashed before your eyes, did you see the part where I warned you about not hitting the asteroids?");
            quotes.Add(
                "I guess Monday morning I will have to clean out your cubicle at work.  And all the rest of my work will get pushed back.  Thanks for being such a team player.  Not.");
            quotes.Add(
                "Great, now we have to get Tony from accounting to pitch Saturday's softball game.  And his curveball sucks!");
            quotes.Add(
                "Remember when I let you borrow my ship?  And I said not to get a scratch on it?");
            quotes.Add(
                "You'll be missed.  Not by me so much, but by some one surely.");
            quotes.Add(
                "Now you know why asteroids concern me.");
            quotes.Add(
                "Would it be rude for me to hit on your spouse at your funeral?  Or should I wait until the after party?");
            quotes.Add(
                "Fire and shrapnel... hmm... not really a good look for you.");
            quotes.Add(
                "Waiter!  I asked for my pilot rare, not well done!  (what, too soon?)");
            quotes.Add(
                "Yeah, he was always flying too fast.  They used to call him ol' lead thumb.");
            quotes.Add(
                "Next time, maybe try sucking less.  I don't know, just a suggestion.");
            quotes.Add(
                "You can't repel asteroids of that magnitude!");
            quotes.Add(
                "Seeing you all in flames like that reminds me:  did I leave the oven on?");
            quotes.Add(
                "Asteroids:  apply directly to the forehead.  apply directly to the forehead.  apply directly to the forehead...");
            quotes.Add(
                "Did you know that asteroids have names?  Some examples are: 677 Aaltje, 773 Irmintraud, and 934 Thuringia.  The one you hit?  Fred.");
            quotes.Add(
                "Picture this:  an innocent asteroid, floating around, doing its thing, and then BAM!  A space ship comes out of nowhere and smacks right into it.  How rude.  Can you imagine?");
            quotes.Add(
                "Oh, did you crash?  I'm sorry, I wasn't watching...");
            quotes.Add(
                "Hey, I totally just saw this guy wipe out in an asteroid field, it was massively gross...oops, sorry, that was you.");
            quotes.Add(
                "Attention all Asteroids! Warning! Warning! An apparently blind pilot has entered the field. Also, he appears to be drunk...");
            quotes.Add(
                "Woo Hoo! Awesome! You really nailed it! Oh wait... you weren't trying to hit that asteroid? Oh...well this is awkward...");
            quotes.Add(
                "I'll need a toothbrush to scrape you off of that asteroid. Mind if use yours? I mean, c'mon, you won't be needing it anymore...");
            quotes.Add(
                "I guess you didn't see that warning on your medicine about operating heavy machinery.  Or maybe you just didn't see that asteroid.");
            quotes.Add(
                "Hey, don't feel bad.  That HUUUGGEE asteroid directly in front of you was hard to see!");
            quotes.Add(
                "You love that asteroid so much, you want to marry it and have ten thousand of its babies.");
            quotes.Add(
                "And you make fun of my driving?!");
            quotes.Add(
                "I've been watching you and that asteroid a long time.  I always knew you'd end up together.");
            quotes.Add(
                "Wow, I didn't know a person could evaporate like that!  Thanks for teaching me a little something.");
            quotes.Add(
                "You're fired.");
            quotes.Add(
                "Hey, at least the fire destroyed all the evidence of you soiling your self!");
            quotes.Add(
                "Boy, those expensive piloting lessons really paid off huh?  I told you to go to law school.");
            quotes.Add(
                "Ever dance with an asteroid in the pale moon light?");
            quotes.Add(
                "We'd play taps at your funeral but there's no sound in space.");
            quotes.Add(
                "Somewhere in the galaxy a young boy is looking up at a million points of light in the night sky and his heart is filled with wonder.  One of those points is you exploding.  Feel better now?");
            quotes.Add(
                "'What killed him?' they will ask.  'Was it pride?  Hubris?  A need for speed?'  No, it was the asteroid.");
            quotes.Add(
                "It's a one button control.  That occupied one of your hands.  So what was the other hand doing?  Hmm?  Tell the truth!");
            quotes.Add(
                "If if makes you feel any better, you survived at least a minute longer than I thought you would!");
            quotes.Add(
                "The sequel to this game will use motion control.  And real asteroids.  Bring a helmet.");
            quotes.Add(
                "Bad news:  I'm looking through your health insurance policy, I don't think asteroid collision is covered.");
            quotes.Add(
                "They were going to name that asteroid after you, to honor you and all, but then a more famous person crashed into it.  Sorry, man.");
            quotes.Add(
                "They put your tombstone on the asteroid.  It reads: Here lies a courageous pilot.   Well... here... and over there... and some more over there.... kind of all over the place actually.");
            quotes.Add(
                "That's the hardest I've ever seen somebody hit something, and I've been to Ultimate Giant Robot Fighting matches!");
            quotes.Add(
                "Am I hearing things, or did that asteroid call you a n00b?");
            quotes.Add(
                "One word:  pwnage (wait, that's not a real word...)");
            quotes.Add(
                "I guess I'll update your facebook status to dead.");

            // The caller indexes this list directly, so it must always keep at least one entry.
            return quotes;
        }
    }
}
