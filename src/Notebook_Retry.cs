using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using ZoomEngine.Animation;

#if !WINDOWS_PHONE
#endif

namespace CALBERA
{
    /// <summary>
    /// Notebook Gameplay Retry Screen.  Used a slightly different background than in the other
    /// menus.
    /// </summary>
    class Notebook_Retry : GameScreen
    {
        #region Fields

        ContentManager content;
        SpriteFont nevis72;
        SpriteFont nevis24;
        SpriteFont nevisLabel;
        GameObject crash;

        Random random;
        TextObject introText;
        Vector2 scoreSize;
        Vector2 scorePosition;
        Vector2 textPosition;
        List<string> quotes;
        string quote;

        double count;

        Texture2D scoreBG;
        Texture2D continueBG;
        Vector2 continuePosition;

        Texture2D background1;
        Texture2D background2;
        Texture2D background3;
        Texture2D background4;

        GameObjectManager bg;
        GameObjectManager bg2;
        GameObjectManager bg3;
        GameObjectManager bg4;

        Color bgColor;
        float bgSpeed;

        #endregion

        #region Initialization

        /// <summary>
        ///  Sets up the display of this screen
        /// </summary>
        public Notebook_Retry()
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);

            // give player a second to process what happened.  otherwise they might miss some of the
            // text
            count = 0.5;
        }

        public override void LoadContent()
        {
            #region Loading

            if (content == null) content = new ContentManager(ScreenManager.Game.Services, "Content"); // This was the fix to the no background
            nevis72 = content.Load<SpriteFont>("Fonts/Nevis72");
            nevis24 = content.Load<SpriteFont>("Fonts/QuoteFont");
            scoreBG = content.Load<Texture2D>("Images/retry_score_bg");
            continueBG = content.Load<Texture2D>("Images/continue");
            nevisLabel = content.Load<SpriteFont>("Fonts/NevisLabel");

            // this will vary!
            crash = new GameObject(content.Load<Texture2D>("Images/notebook_crash"), new Vector2(640, 200), Vector2.Zero);
            crash.scale = 0.5f;
            crash.setCenter();

            // choose a random crash message
            random = new Random();

            quotes = new List<string>();
            quotes = crashQuotes();

            quote = quotes[random.Next(0, quotes.Count)];

            // this will vary!
            introText = new TextObject(quote, nevis24, new Vector2(-800, 0));
            introText.text = introText.WrapText(nevis24, introText.text, 660);

            // Setup background stuff.
            background1 = content.Load<Texture2D>("Images/notebook_bg");
            background2 = content.Load<Texture2D>("Images/classic_bg_2");
            background3 = content.Load<Texture2D>("Images/classic_bg_3");
            background4 = content.Load<Texture2D>("Images/classic_bg_4");

            bg = new GameObjectManager(2);
            bg2 = new GameObjectManager(2);
            bg3 = new GameObjectManager(2);
            bg4 = new GameObjectManager(2);

            bgColor = Color.White;
            bgSpeed = -.25f;

            // layer 1
            for (int i = 0; i < 2; i++)
            {
                GameObject temp = new GameObject();
                temp.position = new Vector2(i * 1280, 0); // width * index
                temp.velocity = new Vector2(bgSpeed, 0);
                temp.acceleration = Vector2.Zero;
                temp.color = bgColor;
                bg.objects.Add(temp);
            }

            // layer 2
            for (int i = 0; i < 2; i++)
            {
                GameObject temp = new GameObject();
                temp.position = new Vector2(i * 1280, 0); // width * index
                temp.velocity = new Vector2(bgSpeed / 2, 0);
                temp.acceleration = Vector2.Zero;
                temp.color = bgColor;
                bg2.objects.Add(temp);
            }

            // layer 3
            for (int i = 0; i < 2; i++)
            {
                GameObject temp = new GameObject();
                temp.position = new Vector2(i * 1280, 0); // width * index
                temp.velocity = new Vector2(bgSpeed / 4, 0);
                temp.acceleration = Vector2.Zero;
                temp.color = bgColor;
                bg3.objects.Add(temp);
            }

            // layer 4
            for (int i = 0; i < 2; i++)
            {
                GameObject temp = new GameObject();
                temp.position = new Vector2(i * 1280, 0); // width * index
                temp.velocity = new Vector2(bgSpeed / 6, 0);
                temp.acceleration = Vector2.Zero;
                temp.color = bgColor;
                bg4.objects.Add(temp);
            }

            // get viewport size
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 resolution = new Vector2(viewport.Width, viewport.Height);

            // animate the buttons in
            continuePosition = new Vector2(-1280, viewport.Height - 120);

            Vector2FromToAnimation continueAnim = new Vector2FromToAnimation(Game1.clockManager)
            {
                From = continuePosition,
                To = new Vector2(0, continuePosition.Y),
                Duration = 1.0,
                ProgressTransform = ProgressTransforms.Decelerate(8),
                Apply = v => continuePosition = v
            };
            continueAnim.Start();

            // animate the score/text into view
            scoreSize = nevis72.MeasureString(Notebook_Gameplay.score + " POINTS!");
            scorePosition = new Vector2((resolution.X - scoreSize.X) / 2, 280);

            Vector2FromToAnimation scoreAnim = new Vector2FromToAnimation(Game1.clockManager)
            {
                From = new Vector2(-scoreSize.X, scorePosition.Y),
                To = new Vector2(scorePosition.X, scorePosition.Y),
                Duration = 1.0,
                ProgressTransform = ProgressTransforms.Decelerate(8),
                Apply = v => scorePosition = v
            };
            scoreAnim.Start();

            textPosition = new Vector2(-660, 393);
            Vector2FromToAnimation textAnim = new Vector2FromToAnimation(Game1.clockManager)
            {
                From = textPosition,
                To = new Vector2(310, textPosition.Y),
                Duration = 1.0,
                BeginOffset = 0.1f,
                ProgressTransform = ProgressTransforms.Decelerate(8),
                Apply = v => textPosition = v
            };
            textAnim.Start();

            // the crash object scaling
            FloatFromToAnimation crashAnim = new FloatFromToAnimation(Game1.clockManager)
            {
                From = 0.65f,
                To = 0.75f,
                Duration = 15,
                ProgressTransform = ProgressTransforms.Decelerate(2.0f),
                Apply = v => crash.scale = v
            };
            crashAnim.Start();

            #endregion

            ScreenManager.Game.ResetElapsedTime();
        }

        public override void UnloadContent()
        {
            content.Unload();
        }

        #endregion

        #region Update and Draw

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            if (IsActive)
            {
                count -= gameTime.ElapsedGameTime.TotalSeconds;

                foreach (GameObject g in bg.objects)
                {
                    if (g.position.X < -1280)
                        g.position.X = 1280;
                    else
                        g.Update(gameTime);
                }

                foreach (GameObject g in bg2.objects)
                {
                    if (g.position.X < -1280)
                        g.position.X = 1280;
                    else
                        g.Update(gameTime);
                }

                foreach (GameObject g in bg3.objects)
                {
                    if (g.position.X < -1280)
                        g.position.X = 1280;
                    else
                        g.Update(gameTime);
                }

                foreach (GameObject g in bg4.objects)
                {
                    if (g.position.X < -1280)
                        g.position.X = 1280;
                    else
                        g.Update(gameTime);
                }
            }
        }

        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            int playerIndex = (int)ControllingPlayer.Value;
            var keyboardState = input.CurrentKeyboardStates[playerIndex];
            var gamePadState = input.CurrentGamePadStates[playerIndex];
            bool isControllerDisconnected = !gamePadState.IsConnected &&
                                            input.GamePadWasConnected[playerIndex];

            // The game pauses either if the user presses the pause button on either
            // controller or keyboard, or if the controller is disconnected.
            if (input.IsPauseGame(ControllingPlayer) || isControllerDisconnected)
            {
                ScreenManager.AddScreen(new PauseMenuScreen(), ControllingPlayer);
            }
            else
            {
                GamePad.SetVibration(PlayerIndex.One, 0, 0);
                
                #region Buttons and Touches

                // check if user has provided controls for continue
                if (gamePadState.IsButtonDown(Buttons.A) ||
                    keyboardState.IsKeyDown(Keys.Space))
                {
                    if (count < 0)
                    {
                        // move the score off the screen
                        Vector2FromToAnimation scoreAnim = new Vector2FromToAnimation(Game1.clockManager)
                        {
                            From = scorePosition,
                            To = new Vector2(scorePosition.X + 2000, scorePosition.Y),
                            Duration = 0.5,
                            ProgressTransform = ProgressTransforms.Accelerate(8),
                            Apply = v => scorePosition = v
                        };
                        scoreAnim.Start();

                        // move the text off the screen
                        Vector2FromToAnimation textAnim = new Vector2FromToAnimation(Game1.clockManager)
                        {
                            From = textPosition,
                            To = new Vector2(textPosition.X + 2000, textPosition.Y),
                            BeginOffset = 0.1f,
                            Duration = 0.5,
                            ProgressTransform = ProgressTransforms.Accelerate(8),
                            Apply = v => textPosition = v
                        };
                        textAnim.Start();

                        if (GameSession.multiplayer)
                            LoadingScreen.Load(ScreenManager, true, ControllingPlayer.Value, new Notebook_Scoreboard());
                        else
                            LoadingScreen.Load(ScreenManager, true, ControllingPlayer.Value, new Notebook_Gameplay());
                    }
                }

                // Check for back button
                if (gamePadState.IsButtonDown(Buttons.B) ||
                    keyboardState.IsKeyDown(Keys.Enter))
                {
                    LoadingScreen.Load(ScreenManager, false, null, new BackgroundScreen(), new MainMenuScreen());
                }

                if (gamePadState.IsButtonDown(Buttons.X) ||
                    keyboardState.IsKeyDown(Keys.X))
                {
                    if (Game1.trialMode)
                        LoadingScreen.Load(ScreenManager, true, ControllingPlayer.Value, new PurchaseScreen());
                }
                #endregion
            }
        }

        public override void Draw(GameTime gameTime)
        {
            // clear the background
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.White, 0, 0);

            // get viewport size
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            spriteBatch.Begin();

            #region Background

            foreach (GameObject g in bg4.objects)
            {

                    spriteBatch.Draw(background1, g.position, null,
                                    new Color(bgColor.R, bgColor.G, bgColor.B, (byte)255), g.rotation,
                                    Vector2.Zero, 1.0f,
                                    SpriteEffects.None, 0);
            }

            foreach (GameObject g in bg3.objects)
            {
                spriteBatch.Draw(background4, g.position, null,
                                Color.DimGray, g.rotation,
                                Vector2.Zero, 1.0f,
                                SpriteEffects.None, 0);
            }

            foreach (GameObject g in bg2.objects)
            {
                spriteBatch.Draw(background3, g.position, null,
                                Color.DimGray, g.rotation,
                                Vector2.Zero, 1.0f,
                                SpriteEffects.None, 0);
            }

            foreach (GameObject g in bg.objects)
            {
                spriteBatch.Draw(background2, g.position, null,
                                Color.DimGray, g.rotation,
                                Vector2.Zero, 1.0f,
                                SpriteEffects.None, 0);
            }
            #endregion

            #region Main Screen

            crash.Draw(spriteBatch);
            spriteBatch.DrawString(nevis24, "Press A to Continue, B to Exit", new Vector2(continuePosition.X + 400, viewport.Height - 120), new Color(50, 50, 50));

            // show the purchase hint in trial mode
            if (Game1.trialMode)
                spriteBatch.DrawString(nevisLabel, "PRESS X TO PURCHASE", new Vector2(continuePosition.X +100, 80), new Color(50, 50, 50));
            #endregion

            #region Score Text

            TextObject scoreText = new TextObject(Notebook_Gameplay.score + " POINTS!", nevis72, scorePosition);
            scoreText.textColor = new Color(50, 50, 50);
            scoreText.DrawWithStroke(spriteBatch, 0, Color.DimGray);

            introText = new TextObject(introText.text, nevis24, textPosition);
            introText.textColor = new Color(50, 50, 50);
            introText.DrawWithStroke(spriteBatch, 0, Color.DimGray);

            #endregion

            spriteBatch.End();

            // If the game is transitioning on or off, fade it out to black.
            if (TransitionPosition > 0)
                ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
        }

        #endregion
        
        public List<string> crashQuotes()
        {
            // generate list
            List<string> myCrashQuotes = new List<string>();
            myCrashQuotes.Add("You got caught between a rock and, well... another rock.");
            myCrashQuotes.Add("Can you smell what the rock is cooking? (hint: it's you)");
            myCrashQuotes.Add("First time piloting a space ship?");
            myCrashQuotes.Add("Fly much?");
            myCrashQuotes.Add("Oh!  I thought you were supposed to avoid the asteroids, but what do I know?  You're the pilot.");
            myCrashQuotes.Add("I'll express my condolences at your untimely passing as soon as I'm finished laughing.");
            myCrashQuotes.Add("Don't feel bad, lots of people have died in this asteroid field.");
            myCrashQuotes.Add("I wonder what the last thing that went through your mind was?  Oh, that's right. Asteroid.");
            myCrashQuotes.Add("Hmm... One button control.  Too complicated?");
            myCrashQuotes.Add("Next time maybe wear your glasses...");
            myCrashQuotes.Add("Don't worry, there are no asteroids in heaven.");
            myCrashQuotes.Add("Ever notice how nothing good ends with \"roids?\"");
            myCrashQuotes.Add("Hold on!  You're going to make it!  The space ambulance is almost here!  Look, there it is! Oh...nevermind.  It hit an asteroid.");
            myCrashQuotes.Add("You went up?  You should've gone down (that's what she said...)");
            myCrashQuotes.Add("We could have added an eject button but that would have doubled the number of controls.");
            myCrashQuotes.Add("I warned you about texting while flying...");
            myCrashQuotes.Add("I was wondering how the ship would hold up in a collision.  Turns out... not so well.");
            myCrashQuotes.Add("Hah!  You should have seen your face when you exploded!  Priceless.");
            myCrashQuotes.Add("Oh great.  Now I get to tell your parents that you died in a space crash.  Thanks a lot.  Jerk.");
            myCrashQuotes.Add("So now I get to spend my afternoon cleaning up space debris.  Wonderful.  No, really.  I didn't want to watch that football game or anything.");
            myCrashQuotes.Add("Yeah, you died horribly.  But I had twenty space dollars bet on you're crashing, so it's not all bad right?  Silver lining and all that...");
            myCrashQuotes.Add("Boom goes the dynamite...");
            myCrashQuotes.Add("Now that I think about it, maybe it was a bad idea to fill the ship with explosives.  Oh well, back to the drawing board...");
            myCrashQuotes.Add("Wow, did you see that explosion?!  I mean, I knew all along that you were going to die, but... wow!");
            myCrashQuotes.Add("That's soooo going to make the highlight reel!");
            myCrashQuotes.Add("What is it the kids are saying?  Epic fail?  Something like that?");
            myCrashQuotes.Add("Do we have your permission to use your death in one of those \"tv's wildest crashes\" shows?");
            myCrashQuotes.Add("So you didn't make it to the end of the field.  Don't worry, you're not missing much.  Well, except for seeing your kids grow up.");
            myCrashQuotes.Add("How ironic, five minutes after you crashed they discovered the cure for bad piloting...");
            myCrashQuotes.Add("I know you're too dead to appreciate the irony, but that's the same asteroid that killed your father.  Crazy, right?");
            myCrashQuotes.Add("Now that you're gone, what is your biggest regret in life?  Hitting that asteroid?  Or wearing that shirt with those shoes?");
            myCrashQuotes.Add("Hah!  I spiked your pre-flight drink!  Best prank ever!");
            myCrashQuotes.Add("So, how did that airbag work out?");
            myCrashQuotes.Add("Don't look at me!  Who told you to fly into an asteroid field anyway?  Oh that's right.  I did.");
            myCrashQuotes.Add("Hey, we worked hard on making these asteroids.  The least you can do is crash into a few of them..");
            myCrashQuotes.Add("How do you say \"horrible death\" in spanish?");
            myCrashQuotes.Add("Asteroid beats space ship!  FTW!");
            myCrashQuotes.Add("Tonight's score:  Asteroid 1, dead pilot person 0");
            myCrashQuotes.Add("Why did you hit that thing?!  You do know that it's solid rock, right?");
            myCrashQuotes.Add("Aren't you glad real highways are full of asteroids?");
            myCrashQuotes.Add("This whole crash thing is really just a metaphor for what a terrible friend you are.");
            myCrashQuotes.Add("You really should have told your children you love them before, you know, entering the deadly asteroid field.");
            myCrashQuotes.Add("There's not much left of you, but I promise to honor your wishes by gathering what's left of you and ramming it into another asteroid.");
            myCrashQuotes.Add("You know what's funny?  That check you sent in for your last life insurance payment bounced!  I think milk just came out of my nose!!");
            myCrashQuotes.Add("Hah!  I was having a bad week until I saw that!  Thanks man, you made my day!");
            myCrashQuotes.Add("Your sacrifice will be long remembered by... well, no one, because you're out in the middle of nowhere.");
            myCrashQuotes.Add("Good thing that space ship was a rental, am I right?");
            myCrashQuotes.Add("And to think you just got that ship paid off last month...");
            myCrashQuotes.Add("The lengths some people will go to to avoid their ex'es!  Wow.");
            myCrashQuotes.Add("Woo hoo!  High five!  Who's with me?  Don't leave me hangin'!");
            myCrashQuotes.Add("I'm soooo going to watch this in slow motion while listening to Carmina Burana!  Or maybe Verdi's Requiem... so many choices!");
            myCrashQuotes.Add("You know what they say about flying through asteroid fields:  don't do it.");
            myCrashQuotes.Add("Who would have ever thought that blinking can make you explode?");
            myCrashQuotes.Add("I heard from this guy that the ship's radio was playing \"stairway to heaven\" when it crashed.  Weird, right?");
            myCrashQuotes.Add("\"All the world's a stage, and all the men and women merely players...\"  Except for you.  You're dead.");
            myCrashQuotes.Add("I'm tempted to revoke your pilot's license.");
            myCrashQuotes.Add("I guess you slept through the whole \"avoid asteroids\" part of the instruction screen.");
            myCrashQuotes.Add("Were you even facing the right direction in the cockpit?");
            myCrashQuotes.Add("Hmm... do you think we should have added brakes to the ship?  Nah.");
            myCrashQuotes.Add("I guess you didn't need that helmet after all.");
            myCrashQuotes.Add("Were you wearing your seat belt?  No?  Well there you go.  What did you expect?");
            myCrashQuotes.Add("Let me guess:  you were trying to figure out the eq settings on your radio and then POW! right in the kisser.");
            myCrashQuotes.Add("You showed so much promise... turns out you really excel at exploding!  You're probably the best there is!");
            myCrashQuotes.Add("One day some small piece of you will drift onto some lifeless planet and your DNA will spawn a whole new species of terrible pilots!");
            myCrashQuotes.Add("Hey, don't blame me!  I'm just words on a screen.  What are you reading me for anyways?  Aren't you supposed to be dead?");
            myCrashQuotes.Add("Man, I bet that stings...");
            myCrashQuotes.Add("You know, your organs could have saved a lot of lives.  But you had to disintegrate.  How selfish is that?");
            myCrashQuotes.Add("You really gave it to that asteroid!  I doubt its fists will ever recover from the pummeling they received from your face.");
            myCrashQuotes.Add("When you get to heaven, will you ask my grandfather where he buried that gold?");
            myCrashQuotes.Add("Now that you're gone, can I have your car?");
            myCrashQuotes.Add("Friends don't let friends fly into asteroid fields.  Too bad you don't have any friends.");
            myCrashQuotes.Add("Your name would live on but we kind of ran out of room on the monument... sorry....");
            myCrashQuotes.Add("I'm sorry, I thought you could handle a one button control.  My bad.");
            myCrashQuotes.Add("You talk a lot of #*@% for a dead guy.");
            myCrashQuotes.Add("Now that you're in heaven, maybe you can ask the angels for flying lessons.  They've got wings, right?");
            myCrashQuotes.Add("So, I'm thinking closed casket.  What do you think?");
            myCrashQuotes.Add("\"The possibility of successfully navigating an asteroid field is approximately 3,720 to 1\" - Ancient mathematician See-Threepio.");
            myCrashQuotes.Add("I guess it's too late to tell you that they've recalled your space ship model for faulty steering?");
            myCrashQuotes.Add("This morning on the astral turnpike:  massive traffic backup due to an overnight asteroid collision...");
            myCrashQuotes.Add("I know the whole crash thing happened in the blink of an eye and all, but by any chance did you get a chance to fill out those TPS reports?");
            myCrashQuotes.Add("That piloting school you attended, was it one of those \"online\" ones that advertise on late night television?");
            myCrashQuotes.Add("Now you're one of the stars in the night sky.  A small, red, smushy star.");
            myCrashQuotes.Add("When you're whole life flashed before your eyes, did you see the part where I warned you about not hitting the asteroids?");
            myCrashQuotes.Add("I guess Monday morning I will have to clean out your cubicle at work.  And all the rest of my work will get pushed back.  Thanks for being such a team player.  Not.");
            myCrashQuotes.Add("Great, now we have to get Tony from accounting to pitch Saturday's softball game.  And his curveball sucks!");
            myCrashQuotes.Add("Remember when I let you borrow my ship?  And I said not to get a scratch on it?");
            myCrashQuotes.Add("You'll be missed.  Not by me so much, but by some one surely.");
            myCrashQuotes.Add("Now you know why asteroids concern me.");
            myCrashQuotes.Add("Would it be rude for me to hit on your spouse at your funeral?  Or should I wait until the after party?");
            myCrashQuotes.Add("Fire and shrapnel... hmm... not really a good look for you.");
            myCrashQuotes.Add("Waiter!  I asked for my pilot rare, not well done!  (what, too soon?)");
            myCrashQuotes.Add("Yeah, he was always flying too fast.  They used to call him ol' lead thumb.");
            myCrashQuotes.Add("Next time, maybe try sucking less.  I don't know, just a suggestion.");
            myCrashQuotes.Add("You can't repel asteroids of that magnitude!");
            myCrashQuotes.Add("Seeing you all in flames like that reminds me:  did I leave the oven on?");
            myCrashQuotes.Add("Asteroids:  apply directly to the forehead.  apply directly to the forehead.  apply directly to the forehead...");
            myCrashQuotes.Add("Did you know that asteroids have names?  Some examples are: 677 Aaltje, 773 Irmintraud, and 934 Thuringia.  The one you hit?  Fred.");
            myCrashQuotes.Add("Picture this:  an innocent asteroid, floating around, doing its thing, and then BAM!  A space ship comes out of nowhere and smacks right into it.  How rude.  Can you imagine?");
            myCrashQuotes.Add("Oh, did you crash?  I'm sorry, I wasn't watching...");
            myCrashQuotes.Add("Hey, I totally just saw this guy wipe out in an asteroid field, it was massively gross...oops, sorry, that was you.");
            myCrashQuotes.Add("Attention all Asteroids! Warning! Warning! An apparently blind pilot has entered the field. Also, he appears to be drunk...");
            myCrashQuotes.Add("Woo Hoo! Awesome! You really nailed it! Oh wait... you weren't trying to hit that asteroid? Oh...well this is awkward...");
            myCrashQuotes.Add("I'll need a toothbrush to scrape you off of that asteroid. Mind if use yours? I mean, c'mon, you won't be needing it anymore...");
            myCrashQuotes.Add("I guess you didn't see that warning on your medicine about operating heavy machinery.  Or maybe you just didn't see that asteroid.");
            myCrashQuotes.Add("Hey, don't feel bad.  That HUUUGGEE asteroid directly in front of you was hard to see!");
            myCrashQuotes.Add("You love that asteroid so much, you want to marry it and have ten thousand of its babies.");
            myCrashQuotes.Add("And you make fun of my driving?!");
            myCrashQuotes.Add("I've been watching you and that asteroid a long time.  I always knew you'd end up together.");
            myCrashQuotes.Add("Wow, I didn't know a person could evaporate like that!  Thanks for teaching me a little something.");
            myCrashQuotes.Add("You're fired.");
            myCrashQuotes.Add("Hey, at least the fire destroyed all the evidence of you soiling your self!");
            myCrashQuotes.Add("Boy, those expensive piloting lessons really paid off huh?  I told you to go to law school.");
            myCrashQuotes.Add("Ever dance with an asteroid in the pale moon light?");
            myCrashQuotes.Add("We'd play taps at your funeral but there's no sound in space.");
            myCrashQuotes.Add("Somewhere in the galaxy a young boy is looking up at a million points of light in the night sky and his heart is filled with wonder.  One of those points is you exploding.  Feel better now?");
            myCrashQuotes.Add("'What killed him?' they will ask.  'Was it pride?  Hubris?  A need for speed?'  No, it was the asteroid.");
            myCrashQuotes.Add("It's a one button control.  That occupied one of your hands.  So what was the other hand doing?  Hmm?  Tell the truth!");
            myCrashQuotes.Add("If if makes you feel any better, you survived at least a minute longer than I thought you would!");
            myCrashQuotes.Add("The sequel to this game will use motion control.  And real asteroids.  Bring a helmet.");
            myCrashQuotes.Add("Bad news:  I'm looking through your health insurance policy, I don't think asteroid collision is covered.");
            myCrashQuotes.Add("They were going to name that asteroid after you, to honor you and all, but then a more famous person crashed into it.  Sorry, man.");
            myCrashQuotes.Add("They put your tombstone on the asteroid.  It reads: Here lies a courageous pilot.   Well... here... and over there... and some more over there.... kind of all over the place actually.");
            myCrashQuotes.Add("That's the hardest I've ever seen somebody hit something, and I've been to Ultimate Giant Robot Fighting matches!");
            myCrashQuotes.Add("Am I hearing things, or did that asteroid call you a n00b?");
            myCrashQuotes.Add("One word:  pwnage (wait, that's not a real word...)");
            myCrashQuotes.Add("I guess I'll update your facebook status to dead.");

            return myCrashQuotes;
        }
    }
}
