/*
 * Runs one side-scrolling run in which the player's ship rises while the A button or Space is held
 * and falls under gravity, while rock rows, obstacles and pickups scroll left. LoadContent picks
 * the physics constants from GameSession.level and builds fixed pools of objects parked off
 * screen. Update moves everything and hands pooled obstacles and pickups out in round-robin order
 * through each manager's index. Any collision raises hit_count, and that switches Update to a
 * crash sequence that reports the score and adds a Rainbow_Retry screen. HandleInput ends the
 * pregame state and applies thrust; Draw paints the layers back to front.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Highscores2;
using ZoomEngine.Animation;

namespace CALBERA
{
    class Rainbow_Gameplay : GameScreen
    {
        /// <summary>
        /// Created lazily in LoadContent and unloaded in UnloadContent; every asset this screen
        /// loads goes through it.
        /// </summary>
        ContentManager content;
        SpriteFont nevis72, nevis24;
        ParticleEngine particleEngine, explosionEngine;
        List<Texture2D> textures, explosionTextures;
        /// <summary>
        /// Built from the same fire texture list as particleEngine and given a different mode
        /// string; it emits a trail every frame rather than only on thrust.
        /// </summary>
        ParticleEngine rainbowEngine;
        /// <summary>
        /// Parked at (-1000, -1000) until the first hit, when Update pins it to the ship and grows
        /// it each frame.
        /// </summary>
        GameObject crash;
        Texture2D powerupTexture;
        List<Texture2D> asteroidTextures;
        Texture2D background1, background2, background3, background4;
        /// <summary>
        /// Four parallax layers, each holding two 1280-wide tiles placed side by side so they can
        /// take turns covering the screen.
        /// </summary>
        GameObjectManager bg, bg2, bg3, bg4;
        /// <summary>
        /// Draw reads this field directly for every background tile, so turning it red during the
        /// crash tints all four layers at once.
        /// </summary>
        Color bgColor;
        /// <summary>
        /// Horizontal velocity of the nearest layer; the other layers get half, a quarter and a
        /// sixth of it.
        /// </summary>
        float bgSpeed;

        GameObject shipObject;

        GameObjectManager ceiling, floor, obstacles, powerups;

        Vector2 scorePosition, hiScorePosition;
        /// <summary>
        /// thrust is taken off the vertical velocity on each input frame and gravity is added on
        /// each update; the two clamps bound upward and downward speed.
        /// </summary>
        float thrust, thrustClamp, gravity, gravityClamp;
        /// <summary>
        /// Set per level, raised by 0.25 per pickup, and used for the score rate and for each
        /// obstacle or pickup spawned later; floor and ceiling velocities are fixed from its
        /// starting value.
        /// </summary>
        float speed;
        /// <summary>
        /// Fractional score accumulator; score is its rounded value, so fractions are kept between
        /// frames.
        /// </summary>
        private float raw_score;
        Random random = new Random();
        /// <summary>
        /// Public static so they can be read outside this class; LoadContent resets all four to
        /// zero.
        /// </summary>
        public static int score, finalScore, powerup_count, powerup_multiplier;
        /// <summary>
        /// Only whether it is above zero matters: one or more collisions in a frame end live play.
        /// </summary>
        int hit_count;
        /// <summary>
        /// hitwait counts crash seconds, countDown counts seconds to the next obstacle spawn,
        /// powerUpTimer seconds to the next pickup slot.
        /// </summary>
        public double hitwait, countDown, powerUpTimer;
        /// <summary>
        /// Ensures the rumble fade animation is started only on the first crash frame.
        /// </summary>
        bool crashed = false;
        /// <summary>
        /// Rumble strength, animated from 1 toward 0 once the ship has crashed.
        /// </summary>
        float vibration = 1.0f;
        /// <summary>
        /// Counts active update frames after pregame, not seconds, so the spawn-interval thresholds
        /// depend on frame rate.
        /// </summary>
        int tickTock = 0;
        /// <summary>
        /// While true the ship, obstacles and pickups are frozen, but the rock rows, trail and
        /// backgrounds keep scrolling.
        /// </summary>
        bool pregame = true;
        SoundEffect engine;
        /// <summary>
        /// Looping engine sound, started silent in LoadContent; HandleInput ramps its volume up and
        /// down.
        /// </summary>
        SoundEffectInstance engineSFX;

        SoundEffect explosion;
        SoundEffectInstance explosionSFX;

        SoundEffect powerup;
        SoundEffectInstance powerupSFX;

        /// <summary>
        /// Sets the screen transitions: a 1.5 second fade in and a 0.5 second fade out.
        /// </summary>
        public Rainbow_Gameplay()
        {
            TransitionOnTime = TimeSpan.FromSeconds(1.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        /// <summary>
        /// Load your graphics content.
        /// </summary>
        public override void LoadContent()
        {
            // The manager is created only once, so a second LoadContent call reuses it.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");
            
            nevis72 = content.Load<SpriteFont>("Fonts/Nevis72");
            nevis24 = content.Load<SpriteFont>("Fonts/Nevis24");

            // Draw does not use these in layer order: bg4 draws background1, bg3 background4, bg2
            // background3 and bg background2.
            background1 = content.Load<Texture2D>("Images/rainbow_bg"); background2 = content.Load<Texture2D>("Images/rainbow_bg_2");
            background3 = content.Load<Texture2D>("Images/rainbow_bg_3"); background4 = content.Load<Texture2D>("Images/rainbow_bg_4");
            
            //Load textures for different asteroids
            asteroidTextures = new List<Texture2D>();
            // Fourteen obstacle textures in a fixed order; Update draws indices 0 to 4 for
            // straight movers and floor tiles, 0 to 2 for ceiling tiles, and 6 to 13 for bouncing
            // obstacles.
            asteroidTextures.Add(content.Load<Texture2D>("Images/rainbow_obstacle_1"));
            asteroidTextures.Add(content.Load<Texture2D>("Images/rainbow_obstacle_2"));
            asteroidTextures.Add(content.Load<Texture2D>("Images/rainbow_obstacle_3"));
            asteroidTextures.Add(content.Load<Texture2D>("Images/rainbow_obstacle_4"));
            asteroidTextures.Add(content.Load<Texture2D>("Images/rainbow_obstacle_5"));
            asteroidTextures.Add(content.Load<Texture2D>("Images/rainbow_obstacle_6"));
            asteroidTextures.Add(content.Load<Texture2D>("Images/rainbow_obstacle_7"));
            asteroidTextures.Add(content.Load<Texture2D>("Images/rainbow_obstacle_8"));
            asteroidTextures.Add(content.Load<Texture2D>("Images/rainbow_obstacle_9"));
            asteroidTextures.Add(content.Load<Texture2D>("Images/rainbow_obstacle_10"));
            asteroidTextures.Add(content.Load<Texture2D>("Images/rainbow_obstacle_11"));
            asteroidTextures.Add(content.Load<Texture2D>("Images/rainbow_obstacle_12"));
            asteroidTextures.Add(content.Load<Texture2D>("Images/rainbow_obstacle_13"));
            asteroidTextures.Add(content.Load<Texture2D>("Images/rainbow_obstacle_14"));
            
            //Load textures for rocket particle engine
            textures = new List<Texture2D>();
            // Twelve fire frames shared by the rocket exhaust and the rainbow trail engines.
            textures.Add(content.Load<Texture2D>("Images/fire/rainbow_fire_01"));
            textures.Add(content.Load<Texture2D>("Images/fire/rainbow_fire_02"));
            textures.Add(content.Load<Texture2D>("Images/fire/rainbow_fire_03"));
            textures.Add(content.Load<Texture2D>("Images/fire/rainbow_fire_04"));
            textures.Add(content.Load<Texture2D>("Images/fire/rainbow_fire_05"));
            textures.Add(content.Load<Texture2D>("Images/fire/rainbow_fire_06"));
            textures.Add(content.Load<Texture2D>("Images/fire/rainbow_fire_07"));
            textures.Add(content.Load<Texture2D>("Images/fire/rainbow_fire_08"));
            textures.Add(content.Load<Texture2D>("Images/fire/rainbow_fire_09"));
            textures.Add(content.Load<Texture2D>("Images/fire/rainbow_fire_10"));
            textures.Add(content.Load<Texture2D>("Images/fire/rainbow_fire_11"));
            textures.Add(content.Load<Texture2D>("Images/fire/rainbow_fire_12"));
            // The emitter positions given here are overwritten by Update before the engines emit
            // anything.
            particleEngine = new ParticleEngine(textures, new Vector2(400, 300));

            //Load textures for blast-effect particle engine
            explosionTextures = new List<Texture2D>();
            explosionTextures.Add(content.Load<Texture2D>("Images/circle"));
            explosionTextures.Add(content.Load<Texture2D>("Images/star"));
            explosionTextures.Add(content.Load<Texture2D>("Images/diamond"));

            //load Particle engines - blast and rainbow
            explosionEngine = new ParticleEngine(explosionTextures, new Vector2(400, 300));
            rainbowEngine = new ParticleEngine(textures, new Vector2(400, 300));
            
            particleEngine.mode = "rocket";
            rainbowEngine.mode = "rainbow";
            explosionEngine.mode = "powerup";

            powerupTexture = content.Load<Texture2D>("Images/rainbow_powerup");

            //Object Managers
            bg = new GameObjectManager(2); bg2 = new GameObjectManager(2);  bg3 = new GameObjectManager(2); bg4 = new GameObjectManager(2);
            bgColor = Color.White; bgSpeed = -1f;
            ceiling = new GameObjectManager(22); floor = new GameObjectManager(22);
            
            // Starts with an upward velocity of 5, but it is only applied once pregame ends,
            // because shipObject.Update is skipped until then.
            shipObject = new GameObject(content.Load<Texture2D>("Images/rainbow_ship"), new Vector2(400, 450), new Vector2(0, -5));

            // Higher levels scale all four constants together; at every level thrust is 2.5 times
            // gravity and thrustClamp is 0.75 times gravityClamp, e.g. level 0 gives 0.8333/0.333
            // and 6/8. Levels outside 0 to 4 get the level 2 values.
            if(GameSession.level == 0)
            {
                speed = 10; thrust = 0.8333f; thrustClamp = 6f;
                gravity = 0.333f; gravityClamp = 8f;
            }
            else if(GameSession.level == 1)
            {
                speed = 12.5f; thrust = 1.041667f; thrustClamp = 7.5f;
                gravity = 0.41667f; gravityClamp = 10f;
            }
            else if(GameSession.level == 2)
            {
                speed = 15f; thrust = 5f/4f; thrustClamp = 9f;
                gravity = 0.5f; gravityClamp = 12f;
            }
            else if (GameSession.level == 3)
            {
                speed = 20f; thrust = 1.45833f; thrustClamp = 10.5f;
                gravity = 0.5833f; gravityClamp = 14f;
            }
            else if(GameSession.level == 4)
            {
                speed = 25f; thrust = 1.667f; thrustClamp = 12f;
                gravity = 0.667f; gravityClamp = 16f;
            }
            else
            {
                speed = 15f; thrust = 5f/4f; thrustClamp = 9f;
                gravity = 0.5f; gravityClamp = 12f;
            }

            // Starts at scale 0.15 so the crash growth in Update begins small.
            crash = new GameObject(content.Load<Texture2D>("Images/rainbow_crash"), new Vector2(-1000f, -1000f), Vector2.Zero);
            crash.scale = 0.15f; crash.setCenter();

            // The first obstacle appears 1.75 seconds after pregame ends and the first pickup slot
            // after 1 second.
            hitwait = 0; hit_count = 0; countDown = 1.75;
            // Static, so they must be cleared here or a new run would start with the previous
            // run's numbers.
            score = 0; finalScore = 0; powerup_count = 0; powerup_multiplier = 0;
            powerUpTimer = 1;
            
            //set backgrounds and obstacles
            #region new_object_manager
            for(int i = 0; i < 22; i++)
            {
                // Floor tile i starts at x = i times its own texture width, with y between 605 and
                // 680; the ceiling tile above it sits 710 higher, between -105 and -30.
                Texture2D temp = asteroidTextures[random.Next(0, 5)];
                // Velocity is speed plus 5 to the left from the starting speed, e.g. 15 at level
                // 0, and it is never recomputed, so later pickups do not speed up the rows.
                GameObject object_floor = new GameObject(temp, new Vector2(i*temp.Width, 680 - ((float)random.NextDouble()*75)), new Vector2(-speed - 5, 0));
                floor.objects.Add(object_floor);

                Texture2D temp2 = asteroidTextures[random.Next(0, 3)];
                GameObject object_ceiling = new GameObject(temp2, new Vector2(object_floor.position.X, object_floor.position.Y - (710)), new Vector2(-speed - 5, 0));
                ceiling.objects.Add(object_ceiling);
            }
            #endregion new_object_manager
            
            #region parallax_background_managers
            // Each layer gets tiles at x 0 and 1280 with no acceleration.
            for(int i = 0; i < 2; i++)
            {
                GameObject background = new GameObject();
                background.position = new Vector2(i*1280, 0); background.velocity = new Vector2(bgSpeed, 0); background.acceleration = Vector2.Zero; background.color = bgColor;
                bg.objects.Add(background);
            }
            for(int i = 0; i < 2; i++)
            {
                GameObject background = new GameObject();
                background.position = new Vector2(i*1280, 0); background.velocity = new Vector2(bgSpeed/2, 0); background.acceleration = Vector2.Zero; background.color = bgColor;
                bg2.objects.Add(background);
            }
            for (int i = 0; i < 2; i++)
            {
                GameObject background = new GameObject();
                background.position = new Vector2(i * 1280, 0); background.velocity = new Vector2(bgSpeed / 4, 0); background.acceleration = Vector2.Zero; background.color = bgColor;
                bg3.objects.Add(background);
            }
            for(int i = 0; i < 2; i++)
            {
                GameObject background = new GameObject();
                background.position = new Vector2(i*1280, 0); background.velocity = new Vector2(bgSpeed/6, 0); background.acceleration = Vector2.Zero; background.color = bgColor;
                bg4.objects.Add(background);
            }
            #endregion parallax_background_managers

            // Fourteen obstacles, one per texture, parked off screen with zero velocity; each
            // stays idle until Update assigns it a spawn.
            obstacles = new GameObjectManager(6);
            #region temp_objects_obstacles
            obstacles.objects.Add(new GameObject(asteroidTextures[0], new Vector2(-1000f, -1000f), Vector2.Zero));
            obstacles.objects.Add(new GameObject(asteroidTextures[1], new Vector2(-1000f, -1000f), Vector2.Zero));
            obstacles.objects.Add(new GameObject(asteroidTextures[2], new Vector2(-1000f, -1000f), Vector2.Zero));
            obstacles.objects.Add(new GameObject(asteroidTextures[3], new Vector2(-1000f, -1000f), Vector2.Zero));
            obstacles.objects.Add(new GameObject(asteroidTextures[4], new Vector2(-1000f, -1000f), Vector2.Zero));
            obstacles.objects.Add(new GameObject(asteroidTextures[5], new Vector2(-1000f, -1000f), Vector2.Zero));
            obstacles.objects.Add(new GameObject(asteroidTextures[6], new Vector2(-1000f, -1000f), Vector2.Zero));
            obstacles.objects.Add(new GameObject(asteroidTextures[7], new Vector2(-1000f, -1000f), Vector2.Zero));
            obstacles.objects.Add(new GameObject(asteroidTextures[8], new Vector2(-1000f, -1000f), Vector2.Zero));
            obstacles.objects.Add(new GameObject(asteroidTextures[9], new Vector2(-1000f, -1000f), Vector2.Zero));
            obstacles.objects.Add(new GameObject(asteroidTextures[10], new Vector2(-1000f, -1000f), Vector2.Zero));
            obstacles.objects.Add(new GameObject(asteroidTextures[11], new Vector2(-1000f, -1000f), Vector2.Zero));
            obstacles.objects.Add(new GameObject(asteroidTextures[12], new Vector2(-1000f, -1000f), Vector2.Zero));
            obstacles.objects.Add(new GameObject(asteroidTextures[13], new Vector2(-1000f, -1000f), Vector2.Zero));
            #endregion temp_objects_obstacles

            // Four pickups parked the same way; Update later positions them and sets alive.
            powerups = new GameObjectManager(4);
            #region temp_objects_powerups
            powerups.objects.Add(new GameObject(content.Load<Texture2D>("Images/rainbow_powerup"), new Vector2(-1000f, -1000f), Vector2.Zero));
            powerups.objects.Add(new GameObject(content.Load<Texture2D>("Images/rainbow_powerup"), new Vector2(-1000f, -1000f), Vector2.Zero));
            powerups.objects.Add(new GameObject(content.Load<Texture2D>("Images/rainbow_powerup"), new Vector2(-1000f, -1000f), Vector2.Zero));
            powerups.objects.Add(new GameObject(content.Load<Texture2D>("Images/rainbow_powerup"), new Vector2(-1000f, -1000f), Vector2.Zero));
            #endregion temp_objects_powerups

            //Load audio
            engine = content.Load<SoundEffect>("Audio/rainbow_engine");
            // Plays looped at volume zero from the start so HandleInput only has to change the
            // volume, never start or stop it during live play.
            engineSFX = engine.CreateInstance();
            engineSFX.IsLooped = true; engineSFX.Volume = 0f; engineSFX.Pitch = 0f; engineSFX.Play();

            explosion = content.Load<SoundEffect>("Audio/rainbow_explosion");
            explosionSFX = explosion.CreateInstance();
            explosionSFX.Volume = .45f;

            powerup = content.Load<SoundEffect>("Audio/rainbow_powerup");
            powerupSFX = powerup.CreateInstance();
            powerupSFX.Volume = .15f;

            #region timers and clocks
            // The score slides in from x = -300 to 80 over 2 seconds; the Apply delegate writes
            // the field each tick and Draw reads it.
            scorePosition = new Vector2(-300, 135);
            new Vector2FromToAnimation(Game1.clockManager)
            {
                From = scorePosition,
                To = new Vector2(80, 135),
                Duration = 2,
                ProgressTransform = ProgressTransforms.Decelerate(8f),
                Apply = v => scorePosition = v
            }.Start();

            // Same slide for the speed readout, starting 0.1 seconds later so the two lines arrive
            // staggered.
            hiScorePosition = new Vector2(-300, 110);
            new Vector2FromToAnimation(Game1.clockManager)
            {
                From = hiScorePosition,
                To = new Vector2(90, 110),
                Duration = 2,
                BeginOffset = 0.1f,
                ProgressTransform = ProgressTransforms.Decelerate(8f),
                Apply = v => hiScorePosition = v
            }.Start();
            #endregion
            // Stops the time spent loading from being counted as one large elapsed step in the
            // first Update.
            ScreenManager.Game.ResetElapsedTime();
        }

        /// <summary>
        /// Unload your graphics content.
        /// </summary>
        public override void UnloadContent()
        {
            // Releases every asset loaded through this screen's content manager.
            content.Unload();
        }
        
        /// <summary>
        /// Updates the state of the game. This method checks the GameScreen.IsActive
        /// property, so the game will stop updating when the pause menu is active,
        /// or if you tab away to a different application.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // Runs the base screen logic, which updates the transition state and IsActive before
            // this screen checks it.
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            
            if (IsActive)
            {
                float time = (float)gameTime.ElapsedGameTime.TotalSeconds;
                
                #region game_ended
                // Once hit_count is above zero this branch runs on every frame, and nothing in
                // live play runs again.
                if (hit_count > 0)
                {
                    // On the first crash frame the fade is started; later frames only read the
                    // animated vibration value.
                    if (!crashed)
                    {
                        new FloatFromToAnimation(Game1.clockManager)
                        {
                            From = vibration,
                            To = 0f,
                            Duration = 2,
                            ProgressTransform = ProgressTransforms.Decelerate(8f),
                            Apply = v => vibration = v
                        }.Start();
                        crashed = true;
                    }
                    // Rumble is applied only when the options menu has vibration enabled.
                    if(OptionsMenuScreen.vibration)GamePad.SetVibration(ControllingPlayer.Value, vibration, vibration);
                    engineSFX.Stop();
                    hitwait = hitwait + gameTime.ElapsedGameTime.TotalSeconds;
                    // The crash sprite follows the ship, shifted 25 pixels right.
                    crash.position = shipObject.position + new Vector2(25, 0);
                    // From 0.15 the scale multiplies by 1.4 per frame: 0.21, 0.29, 0.41, 0.58,
                    // 0.81, 1.13, 1.58, so seven fast frames, then it creeps up 0.1% per frame;
                    // the red tint is set during the fast phase and is never reset.
                    if (crash.scale <= 1.45f)
                    {
                        crash.scale *= 1.4f;
                        bgColor = Color.Red;
                    }
                    else
                    {
                        crash.scale *= 1.001f;
                    }

                    // After 0.75 seconds of crash time the score goes to the current player and
                    // the retry screen is added on top; hitwait is reset to zero at the same time.
                    if (hitwait > 0.75)
                    {
                        hitwait = 0;
                        GameSession.currentPlayer().processScores(score, ControllingPlayer.Value);
                        this.ScreenManager.AddScreen(new Rainbow_Retry(), ControllingPlayer);
                    }
                }
                #endregion game_ended
                else
                {
                    #region game_going
                    // Ship physics, obstacles, pickups and scoring only run after the first press
                    // ends pregame.
                    if (!pregame)
                    {
                        tickTock++;
                        // Gravity is added before the clamp, so at level 0 vertical velocity
                        // always stays between -6 and 8.
                        shipObject.velocity.Y = shipObject.velocity.Y + gravity;
                        shipObject.velocity.Y = MathHelper.Clamp(shipObject.velocity.Y, -thrustClamp, gravityClamp);
                        // Hitting the bottom (720) or top edge pins the ship there and reverses
                        // its speed at 10%, e.g. falling at 8 becomes rising at 0.8.
                        if (shipObject.position.Y + shipObject.sprite.Height > 720)
                        {
                            shipObject.position.Y = 720 - shipObject.sprite.Height;
                            shipObject.velocity.Y = shipObject.velocity.Y * -0.1f;
                        }
                        else if (shipObject.position.Y < 0f)
                        {
                            shipObject.position.Y = 0f;
                            shipObject.velocity.Y = shipObject.velocity.Y * -0.1f;
                        }
                        shipObject.Update(gameTime);

                        // Moves the exhaust emitter to a fixed offset from the ship before that
                        // engine updates.
                        particleEngine.EmitterLocation = shipObject.position + new Vector2(10, 28);
                        particleEngine.Update();

                        #region update_obstacles
                        foreach(GameObject o in obstacles.objects)
                        {
                        	// Every overlapping obstacle adds one to hit_count and plays the
                        	// explosion; a single hit is enough to end the run.
                        	if(o.collidesWith(shipObject))
			                {
				                hit_count++;
				                explosionSFX.Play();
			                }
			
			                // Vertical velocity flips when an obstacle leaves the 100 to 500 band;
			                // straight movers have zero vertical speed, so only bouncing ones are
			                // affected.
			                if(o.position.Y < 100)
                            {
                                o.velocity.Y = o.velocity.Y * -1;
                            }
			                else if(o.position.Y > 500)
                            {
                                o.velocity.Y = o.velocity.Y * -1;
                            }
			            
			                o.Update(gameTime);
			            }

                        // Counts down in real seconds, although the interval chosen below depends
                        // on frame count.
                        countDown = countDown - gameTime.ElapsedGameTime.TotalSeconds;
                        if (countDown < 0)
                        {
                            // NextDouble above 0.75 happens one time in four, so a quarter of
                            // bouncing obstacles start moving up (negative y) and the rest start
                            // moving down.
                            int neg = 0;
                            if (random.NextDouble() > 0.75)
                                neg = -1;
                            else
                                neg = 1;

                            // Half the spawns are bouncers using textures 6 to 13 at full speed
                            // with vertical speed 2; the rest use textures 0 to 4 moving straight
                            // at between speed - 5 and speed - 1, e.g. 5 to 9 when speed is 10.
                            if (random.NextDouble() > 0.5)
                            {
                                obstacles.objects[obstacles.index].sprite = asteroidTextures[random.Next(6, 14)];
                                obstacles.objects[obstacles.index].velocity = new Vector2(-speed, 2*neg);
                            }
                            else
                            {
                                obstacles.objects[obstacles.index].sprite = asteroidTextures[random.Next(0, 5)];
                                obstacles.objects[obstacles.index].velocity = new Vector2(-random.Next((int)speed - 5, (int)speed), 0);
                            }
                            // Every spawn starts at x = 1280 with y between 100 and 500, inside
                            // the bounce band.
                            obstacles.objects[obstacles.index].position = new Vector2(1280, 500 - ((float)random.NextDouble() * 400));

                            // Levels 0 and 1 step the interval 2.5, 2, 1.25, 0.75 seconds at 500,
                            // 1250 and 2000 frames; level 2 steps 1.5, 1, 0.9, 0.75; higher levels
                            // use 0.75 from the start. At 60 updates a second, 500 frames is about
                            // 8.3 seconds.
                            if (GameSession.level <= 1)
                            {
                                if (tickTock < 500)
                                    countDown = 2.5;
                                else if (tickTock < 1250)
                                    countDown = 2;
                                else if (tickTock < 2000)
                                    countDown = 1.25;
                                else
                                    countDown = .75;
                            }
                            else if (GameSession.level <= 2)
                            {
                                if (tickTock < 500)
                                    countDown = 1.5;
                                else if (tickTock < 1250)
                                    countDown = 1;
                                else if (tickTock < 2000)
                                    countDown = 0.9f;
                                else
                                    countDown = .75;
                            }
                            else
                            {
                                countDown = .75;
                            }
                            
                            // Round-robin reuse of the 14 pooled obstacles: the next spawn takes
                            // the next slot, wherever that obstacle is.
                            obstacles.index++;
                            if (obstacles.index == obstacles.objects.Count())
                            {
                                obstacles.index = 0;
                            }
                        }
                        #endregion update_obstacles

                        #region update_powerups
                        // Only a pickup still alive counts, so each spawned pickup scores once;
                        // dead ones keep moving but Draw skips them.
                        foreach (GameObject o in powerups.objects)
                        {
                            if (o.collidesWith(shipObject))
                            {
                                if (o.alive)
                                {
                                    powerup_count++;
                                    powerupSFX.Play();
                                    explosionEngine.EmitterLocation = o.position;
                                    explosionEngine.startParticles(250);
                                    // Each pickup adds 0.25 to speed, which raises the score rate
                                    // and the speed of obstacles and pickups spawned later.
                                    speed += 0.25f;
                                    o.alive = false;
                                }
                            }

                            o.Update(gameTime);
                        }
                        // Runs here so pickup bursts animate only outside pregame and the crash
                        // branch.
                        explosionEngine.Update();
                        powerUpTimer = powerUpTimer - gameTime.ElapsedGameTime.TotalSeconds;
                        if (powerUpTimer < 0)
                        {
                            // In 5% of slots nothing is spawned, but the timer still resets and
                            // the index still advances, so that slot is skipped.
                            if (random.NextDouble() > 0.95)
                            {
                            }
                            else
                            {
                                powerups.objects[powerups.index].position = new Vector2(1280, 500 - ((float)random.NextDouble() * 400));
                                // Pickups move at speed - 5 to the left, e.g. 5 at level 0 before
                                // any pickups.
                                powerups.objects[powerups.index].velocity = new Vector2(-(speed - 5), 0); ;
                                powerups.objects[powerups.index].alive = true;
                            }

                            // A fixed 2.5 seconds between pickup slots, at every level.
                            powerUpTimer = 2.5;
                            powerups.index++;
                            if (powerups.index == powerups.objects.Count())
                            {
                                powerups.index = 0;
                            }
                        }
                        #endregion update_powerups
                    }
                    #region update_floor_ceiling
                    // The ceiling and floor collide even during pregame; touching either ends the
                    // run just like an obstacle.
                    foreach(GameObject o in ceiling.objects)
                    {
                        if(o.collidesWith(shipObject))
                            {
                                hit_count++;
			                    explosionSFX.Play();
                            }
                        // A tile past x = -65 jumps to x = 1280 with a new ceiling height between
                        // -80 and -15; it is not moved on the frame it wraps.
                        if(o.position.X < -65)
                        {
                            o.position = new Vector2(1280, -15 - ((float)random.NextDouble()*65));
                        }
                        else
                        {
                            o.Update(gameTime);
                        }
                    }

                    foreach(GameObject o in floor.objects)
                    {
                        if(o.collidesWith(shipObject))
                        {
                            hit_count++;
			                explosionSFX.Play();
                        }
                        if(o.position.X < -65)
                        {
                            // Floor tiles wrap the same way with a new height between 605 and 680.
                            o.position = new Vector2(1280, 680 - ((float)random.NextDouble()*75));
                        }
                        else
                        {
                            o.Update(gameTime);
                        }
                    }
                    #endregion update_floor_ceiling

                    // The trail emits 10 particles every frame, in pregame too, from a fixed
                    // offset on the ship.
                    rainbowEngine.EmitterLocation = shipObject.position + new Vector2(10, 15);
                    rainbowEngine.startParticles(10);
                    rainbowEngine.Update();
                    
                    #region background_updates
                    // Each background tile that has moved past x = -1280 is jumped to x = 1280; on
                    // that frame it is not moved.
                    foreach(GameObject o in bg.objects)
                    {
                        if(o.position.X < -1280)
                        {
                            o.position.X = 1280;
                        }
                        else
                        {
                            o.Update(gameTime);
                        }
                    }
                    foreach(GameObject o in bg2.objects)
                    {
                        if(o.position.X < -1280)
                        {
                            o.position.X = 1280;
                        }
                        else
                        {
                            o.Update(gameTime);
                        }
                    }
                    foreach (GameObject o in bg3.objects)
                    {
                        if (o.position.X < -1280)
                        {
                            o.position.X = 1280;
                        }
                        else
                        {
                            o.Update(gameTime);
                        }
                    }
                    foreach (GameObject o in bg4.objects)
                    {
                        if (o.position.X < -1280)
                        {
                            o.position.X = 1280;
                        }
                        else
                        {
                            o.Update(gameTime);
                        }
                    }
                    #endregion background_updates

                    #region score_calculations
                    if (!pregame)
                    {
                        // Score rises by (speed/15) squared per frame: 1 point at speed 15, about
                        // 0.44 at 10 and about 2.78 at 25, so faster levels score more than
                        // proportionally.
                        raw_score += ((speed / 15) * (speed / 15));
                        score = (int)Math.Round(raw_score);
                        // Set to 100 every scoring frame.
                        powerup_multiplier = 100;
                    }
                    #endregion
                    #endregion game_going
                }
            }
        }

        /// <summary>
        /// Lets the game respond to player input. Unlike the Update method,
        /// this will only be called when the gameplay screen is active.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            // A null input state is rejected at once.
            if (input == null)
                throw new ArgumentNullException("input");

            // Assumes a controlling player is set; ControllingPlayer.Value throws if it is null.
            int playerIndex = (int)ControllingPlayer.Value;
            KeyboardState keyboardState = input.CurrentKeyboardStates[playerIndex];
            GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];

            // Look up inputs for pausing
            bool gamePadDisconnected = !gamePadState.IsConnected &&
                                        input.GamePadWasConnected[playerIndex];

            // Pausing wins over thrust, so a pause frame never applies thrust.
            if (input.IsPauseGame(ControllingPlayer) || gamePadDisconnected)
            {
                this.ScreenManager.AddScreen(new PauseMenuScreen(), ControllingPlayer);
            }
            else if (keyboardState.IsKeyDown(Keys.Space) || gamePadState.IsButtonDown(Buttons.A))
            {
                // The first press only ends pregame; thrust starts on the next frame the button is
                // held.
                if (pregame)
                {
                    pregame = false;
                }
                else
                {
                    // Thrust is ignored once any hit has been counted.
                    if (hit_count <= 0)
                    {
                        // Applied on every held frame; against the gravity Update adds, level 0
                        // nets 0.8333 - 0.333 = 0.5 upward per frame.
                        shipObject.velocity.Y -= thrust;
                        particleEngine.startParticles(3);
                        if (OptionsMenuScreen.vibration) GamePad.SetVibration(ControllingPlayer.Value, 0.4f, 0.6f);
                        float vol_inc = 0.01f;
                        // Volume climbs by 0.01 per held frame and stops near 0.2, since it only
                        // rises while at or below 0.19.
                        if (engineSFX.Volume <= 0.2f - vol_inc)
                        {
                            engineSFX.Volume += vol_inc;
                        }
                        // A small negative rotation tilts the ship while thrusting.
                        shipObject.rotation = -.04f;
                    }
                }
            }
            else
            {
                // With no button held the engine fades by 0.01 per frame, rumble is set to zero
                // whatever the option says, and the tilt is removed.
                float vol_dec = 0.01f;
                if (engineSFX.Volume >= vol_dec)
                {
                    engineSFX.Volume -= vol_dec;
                }
                GamePad.SetVibration(ControllingPlayer.Value, 0f, 0f);
                shipObject.rotation = 0;
            }
        }

        /// <summary>
        /// Draws the gameplay screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // Clears the target to purple before the layers are drawn over it.
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.Purple, 0, 0);
            
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);

            spriteBatch.Begin();
            
            #region draw_backgrounds
            // Farthest layer first: bg4 moves at a sixth of bgSpeed; alpha is forced to 255 so
            // only the red crash tint changes them.
            foreach (GameObject o in bg4.objects)
            {
                spriteBatch.Draw(background1, o.position, null, new Color(bgColor.R, bgColor.G, bgColor.B, (byte)255), o.rotation, Vector2.Zero, 1f, SpriteEffects.None, 0f);
            }
            foreach (GameObject o in bg3.objects)
            {
                spriteBatch.Draw(background4, o.position, null, new Color(bgColor.R, bgColor.G, bgColor.B, (byte)255), o.rotation, Vector2.Zero, 1f, SpriteEffects.None, 0f);
            }
            foreach (GameObject o in bg2.objects)
            {
                spriteBatch.Draw(background3, o.position, null, new Color(bgColor.R, bgColor.G, bgColor.B, (byte)255), o.rotation, Vector2.Zero, 1f, SpriteEffects.None, 0f);
            }
            foreach (GameObject o in bg.objects)
            {
                spriteBatch.Draw(background2, o.position, null, new Color(bgColor.R, bgColor.G, bgColor.B, (byte)255), o.rotation, Vector2.Zero, 1f, SpriteEffects.None, 0f);
            }
            #endregion draw_backgrounds
            // The rock rows are drawn over the backgrounds and under the HUD and ship.
            floor.Draw(spriteBatch); ceiling.Draw(spriteBatch);

            #region draw_powerup_and_fuel
            // The pickup icon is drawn at 0.3 scale beside the speed readout, which shows speed /
            // 10, e.g. 12.75 shows as 1.275.
            spriteBatch.Draw(powerupTexture, hiScorePosition + new Vector2(0, 2), null, Color.White, 0f, Vector2.Zero, 0.3f, SpriteEffects.None, 0f);
            float numSpeed = speed / 10;
            TextObject speedMeterText = new TextObject(numSpeed.ToString(), nevis24, hiScorePosition + new Vector2(35, 0)); speedMeterText.textColor = Color.White;
            speedMeterText.DrawWithStroke(spriteBatch, 1, new Color(75, 75, 135));

            // The score follows the position animated in from LoadContent.
            TextObject scoreText = new TextObject(score.ToString(), nevis72, scorePosition);
            scoreText.DrawWithStroke(spriteBatch, 2, new Color(75, 75, 135));
            #endregion draw_powerup_and_fuel

            // The trail and exhaust go behind the ship; obstacles, pickups, the crash sprite, the
            // prompt and pickup bursts are drawn over it.
            rainbowEngine.Draw(spriteBatch);
            particleEngine.Draw(spriteBatch);
            // Drawn with shipObject.center as the origin and no scaling.
            spriteBatch.Draw(shipObject.sprite, shipObject.position, null, shipObject.color, shipObject.rotation, shipObject.center, 1f, SpriteEffects.None, 0f);
            
            #region draw_objects
            foreach (GameObject o in obstacles.objects)
            {
                spriteBatch.Draw(o.sprite, o.position, null, o.color, o.rotation, o.center, o.scale, SpriteEffects.None, 0f);
            }
            foreach (GameObject o in powerups.objects)
            {
                // Only pickups still alive are drawn.
                if (o.alive) spriteBatch.Draw(o.sprite, o.position, null, o.color, o.rotation, o.center, o.scale, SpriteEffects.None, 0f);
            }
            #endregion draw_objects

            crash.Draw(spriteBatch);

            #region start_text
            if (pregame)
            {
                // The prompt's x follows scorePosition, so it slides in with the score.
                TextObject pressStart = new TextObject("PRESS A TO BEGIN", nevis72, new Vector2(scorePosition.X + 85, 300));
                pressStart.DrawWithStroke(spriteBatch, 2, new Color(75, 75, 135));
            }
            #endregion start_text
            explosionEngine.Draw(spriteBatch);
            spriteBatch.End();
            
            // Fades the frame toward black while the screen transitions on or off.
            if (TransitionPosition > 0)
                ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
        }
    }
}
