/*
 * Runs the classic-mode play screen, where a ship held up by thrust against gravity flies between
 * scrolling asteroid borders, dodging obstacles and collecting power-ups. LoadContent loads the
 * assets, picks the physics constants from GameSession.level and builds fixed-size pools of game
 * objects. Update recycles those objects by moving them back to the right edge rather than
 * creating new ones. HandleInput turns Space or the A button first into the start signal and then
 * into upward thrust, engine volume and rumble, while Update applies gravity, collisions, spawning
 * and scoring once pregame is cleared. Any collision raises hit_count, which switches Update into
 * a crash sequence that stops the engine, grows the crash sprite, records the score and opens the
 * retry screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using ZoomEngine.Animation;

namespace CALBERA
{    
    //The background/gameplay screen for classic mode, y'know, the fun one!
    class Classic_Gameplay : GameScreen
    {
        /// <summary>
        /// Created once per screen and used for every load below, so UnloadContent can release all
        /// of this screen's assets through it in one call.
        /// </summary>
        ContentManager content;
        SpriteFont nevis72;
        SpriteFont nevis24;
        /// <summary>
        /// Fire particles emitted behind the ship while thrusting; explosionEngine below produces
        /// the burst shown where a power-up is collected.
        /// </summary>
        ParticleEngine particleEngine;
        List<Texture2D> textures;
        ParticleEngine explosionEngine;
        List<Texture2D> explosionTextures;
        Texture2D smokePuff;

        /// <summary>
        /// Ring of 12 smoke puffs reused in turn; smokeIndex is the next puff to respawn and wraps
        /// back to 0 after 11.
        /// </summary>
        List<GameObject> smoke;
        int smokeIndex;

        /// <summary>
        /// Crash sprite, parked off screen until a hit moves it onto the ship and grows it.
        /// </summary>
        GameObject crash;
        Texture2D powerupTexture;

        Random random = new Random();
        /// <summary>
        /// crashed makes sure the rumble fade animation is started only once per crash; vibration
        /// is the rumble strength that animation lowers from 1 toward 0.
        /// </summary>
        bool crashed = false;
        float vibration = 1f;
        /// <summary>
        /// Indices 0–3 hold the common obstacle textures and 4–5 the rare ones; the floor and
        /// ceiling borders pick only from 0–2.
        /// </summary>
        List<Texture2D> asteroidTextures;

        Texture2D background1;
        Texture2D background2;
        Texture2D background3;
        Texture2D background4;
        /// <summary>
        /// Four parallax layers of two tiles each: bg is given bgSpeed, and bg2, bg3 and bg4 one
        /// half, one quarter and one sixth of it. bgColor tints every tile and turns red during a
        /// crash.
        /// </summary>
        GameObjectManager bg;
        GameObjectManager bg2;
        GameObjectManager bg3;
        GameObjectManager bg4;
        Color bgColor;
        float bgSpeed;

        GameObject shipObject;
        GameObjectManager ceiling;
        GameObjectManager floor;
        /// <summary>
        /// obstacles and powerups are fixed pools; each spawn reuses the object at the pool's index
        /// and then advances the index.
        /// </summary>
        GameObjectManager obstacles;
        GameObjectManager powerups;

        Vector2 scorePosition;
        Vector2 hiScorePosition;
        /// <summary>
        /// Per-level physics: thrust is subtracted from vertical velocity per input, gravity is
        /// added per update, and the two clamps cap upward and downward speed; speed sets how fast
        /// things approach.
        /// </summary>
        float thrust;
        float thrustClamp;
        float gravity;
        float gravityClamp;
        float speed;

        /// <summary>
        /// Static so other screens can read the result of the last run; LoadContent resets them to
        /// 0 at the start of each run.
        /// </summary>
        public static int score, powerup_count, powerup_multiplier;
        int hit_count;
        /// <summary>
        /// Counts gameplay updates since pregame ended and drives the obstacle spawn schedule.
        /// </summary>
        int tickTock = 0;
        /// <summary>
        /// hitwait times the crash sequence, countDown the next obstacle, countDown2 the next smoke
        /// puff and powerUpTimer the next power-up, all in seconds.
        /// </summary>
        public double hitwait, countDown, countDown2, powerUpTimer;

        SoundEffect engine;
        SoundEffectInstance engineSFX;
        SoundEffect explosion;
        SoundEffectInstance explosionSFX;
        SoundEffect powerup;
        SoundEffectInstance powerupSFX;
        /// <summary>
        /// Fractional score accumulator; score is this value rounded.
        /// </summary>
        float raw_score;
        /// <summary>
        /// True until the first Space/A press. Meanwhile the borders, smoke and background move and
        /// border collisions still count, but the ship, obstacles and power-ups stay frozen and no
        /// score accrues.
        /// </summary>
        bool pregame = true;

        Texture2D scoreBG;
        
        public Classic_Gameplay()
        {
            // Fades in over 1.5 s and out over 0.5 s; Draw darkens the back buffer while a
            // transition is in progress.
            TransitionOnTime = TimeSpan.FromSeconds(1.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        public override void LoadContent()
        {
            // Reuses the manager if one already exists, so loading again does not create a second
            // one.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            nevis72 = content.Load<SpriteFont>("Fonts/Nevis72");
            nevis24 = content.Load<SpriteFont>("Fonts/Nevis24");

            scoreBG = content.Load<Texture2D>("Images/retry_score_bg");

            background1 = content.Load<Texture2D>("Images/classic_bg_1");
            background2 = content.Load<Texture2D>("Images/classic_bg_2");
            background3 = content.Load<Texture2D>("Images/classic_bg_3");
            background4 = content.Load<Texture2D>("Images/classic_bg_4");

            smokePuff = content.Load<Texture2D>("Images/classic_smoke_new");

            asteroidTextures = new List<Texture2D>();
            asteroidTextures.Add(content.Load<Texture2D>("Images/classic_obstacle_1"));
            asteroidTextures.Add(content.Load<Texture2D>("Images/classic_obstacle_2"));
            asteroidTextures.Add(content.Load<Texture2D>("Images/classic_obstacle_3"));
            asteroidTextures.Add(content.Load<Texture2D>("Images/classic_obstacle_4"));
            asteroidTextures.Add(content.Load<Texture2D>("Images/classic_obstacle_5"));
            asteroidTextures.Add(content.Load<Texture2D>("Images/classic_obstacle_6"));

            textures = new List<Texture2D>();
            textures.Add(content.Load<Texture2D>("Images/fire/classic_fire_01"));
            textures.Add(content.Load<Texture2D>("Images/fire/classic_fire_02"));
            textures.Add(content.Load<Texture2D>("Images/fire/classic_fire_03"));
            textures.Add(content.Load<Texture2D>("Images/fire/classic_fire_04"));
            textures.Add(content.Load<Texture2D>("Images/fire/classic_fire_05"));
            textures.Add(content.Load<Texture2D>("Images/fire/classic_fire_06"));
            textures.Add(content.Load<Texture2D>("Images/fire/classic_fire_07"));
            textures.Add(content.Load<Texture2D>("Images/fire/classic_fire_08"));
            textures.Add(content.Load<Texture2D>("Images/fire/classic_fire_09"));
            textures.Add(content.Load<Texture2D>("Images/fire/classic_fire_10"));
            textures.Add(content.Load<Texture2D>("Images/fire/classic_fire_11"));
            textures.Add(content.Load<Texture2D>("Images/fire/classic_fire_12"));
            
            // The emitter position here is only a starting value; each gameplay update moves it to
            // a point behind the ship.
            particleEngine = new ParticleEngine(textures, new Vector2(400, 300));

            explosionTextures = new List<Texture2D>();
            explosionTextures.Add(content.Load<Texture2D>("Images/circle"));
            
            explosionEngine = new ParticleEngine(explosionTextures, new Vector2(400, 300));

            // The engines are told through their mode field which kind of effect to produce: the
            // exhaust trail or the power-up burst.
            particleEngine.mode = "rocket";
            explosionEngine.mode = "powerup";

            powerupTexture = content.Load<Texture2D>("Images/classic_powerup");

            bg = new GameObjectManager(2);
            bg2 = new GameObjectManager(2);
            bg3 = new GameObjectManager(2);
            bg4 = new GameObjectManager(2);
            bgColor = Color.White;
            bgSpeed = -1f;

            ceiling = new GameObjectManager(22);
            floor = new GameObjectManager(22);

            // The ship starts at (400, 450) with an upward velocity of 5, which gravity starts to
            // cancel once play begins.
            shipObject = new GameObject(content.Load<Texture2D>("Images/classic_ship_new"), new Vector2(400f, 450f), new Vector2(0, -5));

            // For levels 0–2 every constant scales with speed: thrust = speed/12, thrustClamp =
            // 0.6·speed, gravity = speed/30 and gravityClamp = 0.8·speed (level 0: 10/12 ≈ 0.8333,
            // 6, 0.333, 8). Levels 3 and 4 use the same ratios worked from 17.5 and 20 rather than
            // from their speeds of 20 and 25.
            if (GameSession.level == 0)
            {
                speed = 10f;
                thrust = 0.8333f;
                thrustClamp = 6f;
                gravity = 0.333f;
                gravityClamp = 8f;
            }
            else if (GameSession.level == 1)
            {
                speed = 12.5f;
                thrust = 1.041667f;
                thrustClamp = 7.5f;
                gravity = 0.41667f;
                gravityClamp = 10f;
            }
            else if (GameSession.level == 2)
            {
                speed = 15f;
                thrust = 1.25f;
                thrustClamp = 9f;
                gravity = 0.5f;
                gravityClamp = 12f;
            }
            else if (GameSession.level == 3)
            {
                speed = 20f;
                thrust = 1.45833f;
                thrustClamp = 10.5f;
                gravity = 0.5833f;
                gravityClamp = 14f;
            }
            else if (GameSession.level == 4)
            {
                speed = 25f;
                thrust = 1.667f;
                thrustClamp = 12f;
                gravity = 0.667f;
                gravityClamp = 16f;
            }
            else
            {
                // Any other level value falls back to the level 2 constants.
                speed = 15f;
                thrust = 1.25f;
                thrustClamp = 9f;
                gravity = 0.5f;
                gravityClamp = 12f;
            }

            // All 12 puffs share one texture; they stay at their default position until the smoke
            // timer in Update places them.
            smoke = new List<GameObject>(12);
            for (int a = 0; a < 12; a++)
            {
                GameObject s = new GameObject();
                s.sprite = smokePuff;
                smoke.Add(s);
            }
            smokeIndex = 0;

            // Starts at scale 0.15, the value the crash sequence in Update multiplies up from.
            crash = new GameObject(content.Load<Texture2D>("Images/classic_crash_new"), new Vector2(-1000, -1000), Vector2.Zero);
            crash.scale = 0.15f;
            crash.setCenter();

            hitwait = 0;
            hit_count = 0;
            // countDown 1.75 delays the first obstacle by 1.75 s of play, and powerUpTimer 1
            // delays the first power-up by 1 s. countDown2 is left at 0, so the first smoke puff
            // appears on the first update.
            countDown = 1.75;
            score = 0;
            powerup_count = 0;
            powerup_multiplier = 0;
            powerUpTimer = 1;

            // Lays 22 floor asteroids edge to edge at a·width, with Y between 605 and 680, and
            // puts a ceiling asteroid 710 above each (Y −105 to −30). Both get velocity −(speed +
            // 5), set only here, so later speed gains from power-ups do not change it.
            for (int a = 0; a < 22; a++)
            {
                Texture2D asteroidTexture = asteroidTextures[random.Next(0, 3)];
                GameObject asteroid = new GameObject(asteroidTexture, new Vector2(a * asteroidTexture.Width, 680f - ((float)random.NextDouble() * 75f)), new Vector2(-speed - 5f, 0));
                floor.objects.Add(asteroid);

                Texture2D asteroidTexture2 = asteroidTextures[random.Next(0, 3)];
                GameObject asteroid2 = new GameObject(asteroidTexture2, new Vector2(asteroid.position.X, asteroid.position.Y - 710f), new Vector2(-speed - 5f, 0));
                ceiling.objects.Add(asteroid2);
            }

            // Each layer has tiles at X 0 and 1280, so one covers the 1280-wide screen while the
            // other follows; Update jumps a tile to 1280 once it passes −1280.
            for (int a = 0; a < 2; a++)
            {
                GameObject b = new GameObject();
                b.position = new Vector2(a * 1280, 0f);
                b.velocity = new Vector2(bgSpeed, 0f);
                b.acceleration = Vector2.Zero;
                b.color = bgColor;
                bg.objects.Add(b);
            }

            for (int a = 0; a < 2; a++)
            {
                GameObject b = new GameObject();
                b.position = new Vector2(a * 1280, 0f);
                b.velocity = new Vector2(bgSpeed / 2, 0f);
                b.acceleration = Vector2.Zero;
                b.color = bgColor;
                bg2.objects.Add(b);
            }

            for (int a = 0; a < 2; a++)
            {
                GameObject b = new GameObject();
                b.position = new Vector2(a * 1280, 0f);
                b.velocity = new Vector2(bgSpeed / 4, 0f);
                b.acceleration = Vector2.Zero;
                b.color = bgColor;
                bg3.objects.Add(b);
            }

            for (int a = 0; a < 2; a++)
            {
                GameObject b = new GameObject();
                b.position = new Vector2(a * 1280, 0f);
                b.velocity = new Vector2(bgSpeed / 6, 0f);
                b.acceleration = Vector2.Zero;
                b.color = bgColor;
                bg4.objects.Add(b);
            }

            // Six obstacles parked at (−1000, −1000) with zero velocity, off screen and harmless
            // until a spawn moves one to the right edge.
            obstacles = new GameObjectManager(6);
            obstacles.objects.Add(new GameObject(asteroidTextures[0], new Vector2(-1000, -1000), Vector2.Zero));
            obstacles.objects.Add(new GameObject(asteroidTextures[0], new Vector2(-1000, -1000), Vector2.Zero));
            obstacles.objects.Add(new GameObject(asteroidTextures[0], new Vector2(-1000, -1000), Vector2.Zero));
            obstacles.objects.Add(new GameObject(asteroidTextures[0], new Vector2(-1000, -1000), Vector2.Zero));
            obstacles.objects.Add(new GameObject(asteroidTextures[0], new Vector2(-1000, -1000), Vector2.Zero));
            obstacles.objects.Add(new GameObject(asteroidTextures[0], new Vector2(-1000, -1000), Vector2.Zero));

            // Four power-ups parked off screen the same way; Update moves one to the right edge
            // and marks it alive when it spawns.
            powerups = new GameObjectManager(4);
            powerups.objects.Add(new GameObject(content.Load<Texture2D>("Images/classic_powerup"), new Vector2(-1000, -1000), Vector2.Zero));
            powerups.objects.Add(new GameObject(content.Load<Texture2D>("Images/classic_powerup"), new Vector2(-1000, -1000), Vector2.Zero));
            powerups.objects.Add(new GameObject(content.Load<Texture2D>("Images/classic_powerup"), new Vector2(-1000, -1000), Vector2.Zero));
            powerups.objects.Add(new GameObject(content.Load<Texture2D>("Images/classic_powerup"), new Vector2(-1000, -1000), Vector2.Zero));

            // The engine loop starts playing silently; HandleInput raises and lowers its volume
            // with thrust, and the crash sequence stops it.
            engine = content.Load<SoundEffect>("Audio/engine");
            engineSFX = engine.CreateInstance();
            engineSFX.IsLooped = true;
            engineSFX.Volume = 0.0f;
            engineSFX.Pitch = 0.0f;
            engineSFX.Play();

            explosion = content.Load<SoundEffect>("Audio/classic_explosion");
            explosionSFX = explosion.CreateInstance();
            explosionSFX.Volume = 0.75f;

            powerup = content.Load<SoundEffect>("Audio/classic_powerup");
            powerupSFX = powerup.CreateInstance();
            // Works out to a volume of 0.05.
            powerupSFX.Volume = 0.5f * 0.10f;

            // The score counter slides in from x = −300 to 80 over 2 units of the clock manager's
            // time, with decelerating easing; Apply writes each animated value into scorePosition,
            // which Draw reads every frame.
            scorePosition = new Vector2(-300, 135);
            Vector2FromToAnimation scoreAnimation = new Vector2FromToAnimation(Game1.clockManager);
            scoreAnimation.From = scorePosition;
            scoreAnimation.To = new Vector2(80, 135);
            scoreAnimation.Duration = 2;
            scoreAnimation.ProgressTransform = ProgressTransforms.Decelerate(8f);
            scoreAnimation.Apply = v => scorePosition = v;
            scoreAnimation.Start();

            hiScorePosition = new Vector2(-300, 110);
            Vector2FromToAnimation hiScoreAnimation = new Vector2FromToAnimation(Game1.clockManager);
            hiScoreAnimation.From = hiScorePosition;
            hiScoreAnimation.To = new Vector2(90, 110);
            hiScoreAnimation.Duration = 2;
            // The line that shows the power-up icon and speed slides in the same way, starting 0.1
            // later.
            hiScoreAnimation.BeginOffset = 0.1f;
            hiScoreAnimation.ProgressTransform = ProgressTransforms.Decelerate(8f);
            hiScoreAnimation.Apply = v => hiScorePosition = v;
            hiScoreAnimation.Start();

            //Stop the timer that is tracking elapsed time
            ScreenManager.Game.ResetElapsedTime();
        }

        public override void UnloadContent()
        {
            content.Unload();
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // Nothing advances while another screen such as the pause menu or retry screen is
            // active.
            if (IsActive == true)
            {
                float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;

                // Any collision recorded in an earlier update replaces normal play with the crash
                // sequence from here on.
                if (hit_count > 0)
                {
                    // The crashed flag keeps this fade from restarting on each crash update; it
                    // takes rumble from its current strength to 0 over 2 units of time.
                    if (!crashed)
                    {
                        FloatFromToAnimation vibrationAnimation = new FloatFromToAnimation(Game1.clockManager);
                        vibrationAnimation.From = vibration;
                        vibrationAnimation.To = 0.0f;
                        vibrationAnimation.Duration = 2;
                        vibrationAnimation.ProgressTransform = ProgressTransforms.Decelerate(8f);
                        vibrationAnimation.Apply = v => vibration = v;
                        vibrationAnimation.Start();
                        crashed = true;
                    }

                    // Rumble is reapplied each update with the current animated strength, so it
                    // dies away as the animation runs.
                    if (OptionsMenuScreen.vibration == true)
                        GamePad.SetVibration(ControllingPlayer.Value, vibration, vibration);

                    engineSFX.Stop();

                    //crash animation
                    hitwait = hitwait + gameTime.ElapsedGameTime.TotalSeconds;

                    // The crash sprite follows the ship, offset 25 to the right.
                    crash.position = this.shipObject.position + new Vector2(25.0f, 0.0f);

                    // Grows by 1.4× per update while at or below 0.75: 0.15 → 0.21 → 0.294 → 0.412
                    // → 0.576 → 0.807 after five updates. After that it grows only 0.1% per
                    // update, and the background is tinted red while it is still growing.
                    if (crash.scale <= 0.75f)
                    {
                        crash.scale *= 1.4f;
                        bgColor = Color.Red;
                    }
                    else
                    {
                        crash.scale *= 1.001f;
                    }

                    // After 0.75 s in the crash sequence, the score is passed to the current
                    // player's record and the retry screen is pushed; hitwait is reset, which
                    // restarts this timer.
                    if (hitwait > 0.75)
                    {
                        hitwait = 0.0;
                        GameSession.currentPlayer().processScores(score, ControllingPlayer.Value);
                        this.ScreenManager.AddScreen(new Classic_Retry(), ControllingPlayer);
                    }
                }
                else
                {
                    if (!pregame)
                    {
                        tickTock++;

                        //update the velocity of the ship
                        shipObject.velocity.Y = shipObject.velocity.Y + gravity;
                        // Caps upward speed at thrustClamp and falling speed at gravityClamp; at
                        // level 0 the vertical velocity stays between −6 and 8.
                        shipObject.velocity.Y = MathHelper.Clamp(shipObject.velocity.Y, -thrustClamp, gravityClamp);

                        // These checks run before shipObject.Update, so they correct where the
                        // last update left the ship. A ship past an edge is put back inside and
                        // its vertical velocity is reversed at a tenth of its size, giving a small
                        // bounce.
                        if (shipObject.position.Y + shipObject.sprite.Height > 720) //bottom boundary
                        {
                            shipObject.position.Y = (720 - shipObject.sprite.Height);
                            shipObject.velocity.Y *= -0.1f;
                        }
                        else if (shipObject.position.Y < 0) //top boundary
                        {
                            shipObject.position.Y = 0;
                            shipObject.velocity.Y *= -0.1f;
                        }

                        //update the position of the ship
                        shipObject.Update(gameTime);

                        //update particle engine
                        particleEngine.EmitterLocation = shipObject.position + new Vector2(10f, 28f);
                        // Exhaust particles only move during play, so the trail freezes in pregame
                        // and during a crash.
                        particleEngine.Update();

                        foreach (GameObject o in obstacles.objects)
                        {
                            // Each update with an overlap adds to hit_count; any nonzero count
                            // sends the next Update into the crash sequence.
                            if (o.collidesWith(shipObject))
                            {
                                hit_count++;
                                explosionSFX.Play();
                            }

                            o.Update(gameTime);
                        }

                        //spawn an obstacle every so often
                        countDown -= gameTime.ElapsedGameTime.TotalSeconds;
                        // Reuses the obstacle at obstacles.index. About 5% of spawns (NextDouble
                        // above 0.95) get texture 4 or 5, and the rest get 0–3, since Next
                        // excludes its upper bound.
                        if (countDown < 0.0)
                        {
                            if (random.NextDouble() > 0.95)
                                obstacles.objects[obstacles.index].sprite = asteroidTextures[random.Next(4, 6)];
                            else
                                obstacles.objects[obstacles.index].sprite = asteroidTextures[random.Next(0, 4)];

                            // Enters at the right edge with Y between 100 and 500.
                            obstacles.objects[obstacles.index].position = new Vector2(1280f, 500f - ((float)random.NextDouble() * 400f));
                            // Leftward speed is drawn from speed−5 up to speed−1. For speed 10
                            // that is Next(5, 10), giving 5 to 9. The int casts truncate, so a
                            // speed of 10.25 behaves as 10.
                            obstacles.objects[obstacles.index].velocity = new Vector2(-random.Next((int)speed - 5, (int)speed), 0);

                            // Delay to the next obstacle. Levels 0–1 step from 2.5 to 2.0, 1.25
                            // and 0.75 s once tickTock reaches 500, 1250 and 2000 updates; level 2
                            // steps from 1.5 to 1.0, 0.9 and 0.75 s at the same points; higher
                            // levels always wait 0.75 s.
                            if (GameSession.level <= 1)
                            {
                                if (tickTock < 500) countDown = 2.5;
                                else if (tickTock < 1250) countDown = 2.0;
                                else if (tickTock < 2000) countDown = 1.25;
                                else countDown = 0.75;
                            }
                            else if (GameSession.level <= 2)
                            {
                                if (tickTock < 500) countDown = 1.5;
                                else if (tickTock < 1250) countDown = 1.0;
                                else if (tickTock < 2000) countDown = 0.90f;
                                else countDown = 0.75;
                            }
                            else
                            {
                                countDown = 0.75;
                            }

                            // Wrapping the index means the oldest obstacle is reused; at the 0.75
                            // s rate each of the six comes back after 4.5 s.
                            obstacles.index++;
                            if (obstacles.index == obstacles.objects.Count())
                            {
                                obstacles.index = 0;
                            }
                        }

                        foreach (GameObject p in powerups.objects)
                        {
                            if (p.collidesWith(shipObject))
                            {
                                // Only a live power-up counts. Collecting one plays the sound,
                                // bursts 250 particles at its position, adds 0.25 to speed and
                                // hides it, so overlapping it on later updates does nothing.
                                if (p.alive == true)
                                {
                                    powerup_count++;
                                    powerupSFX.Play();
                                    explosionEngine.EmitterLocation = p.position;
                                    explosionEngine.startParticles(250);
                                    // The higher speed affects obstacles, power-ups and smoke
                                    // spawned later and the score rate, but not the floor, ceiling
                                    // or background, whose velocities are fixed at load.
                                    speed += .25f;
                                    p.alive = false;
                                }
                            }

                            p.Update(gameTime);
                        }
                        explosionEngine.Update();

                        //spawn a power ups every so often
                        powerUpTimer -= gameTime.ElapsedGameTime.TotalSeconds;
                        // Every 2.5 s after the first second of play, the next power-up is moved
                        // to the right edge at a Y between 100 and 500, moving left at speed − 5
                        // (5 at level 0), and made live again.
                        if (powerUpTimer < 0.0)
                        {
                            random.NextDouble();
                            powerups.objects[powerups.index].position = new Vector2(1280f, 500f - ((float)random.NextDouble() * 400f));
                            powerups.objects[powerups.index].velocity = new Vector2(-(speed-5f), 0);
                            powerups.objects[powerups.index].alive = true;
                            powerUpTimer = 2.5;

                            powerups.index++;
                            if (powerups.index == powerups.objects.Count())
                            {
                                powerups.index = 0;
                            }
                        }


                    }
                    // The borders move and collide in pregame too. An asteroid that passes X = −65
                    // jumps to 1280 with a new random Y (ceiling −80 to −15, floor 605 to 680) and
                    // skips its Update on that frame.
                    foreach (GameObject c in ceiling.objects)
                    {
                        if (c.collidesWith(shipObject))
                        {
                            hit_count++;
                            explosionSFX.Play();
                        }

                        if (c.position.X < -65)
                        {
                            c.position = new Vector2(1280, -15f - ((float)random.NextDouble() * 65f));
                        }
                        else
                        {
                            c.Update(gameTime);
                        }
                    }
                    foreach (GameObject c in floor.objects)
                    {
                        if (c.collidesWith(shipObject))
                        {
                            hit_count++;
                            explosionSFX.Play();
                        }

                        if (c.position.X < -65)
                        {
                            c.position = new Vector2(1280, 680f - ((float)random.NextDouble() * 75f));
                        }
                        else
                        {
                            c.Update(gameTime);
                        }
                    }

                    //spawn some smoke every so often
                    countDown2 -= gameTime.ElapsedGameTime.TotalSeconds;
                    // Every 0.05 s a puff is placed at the ship plus (5, 12), moving left at speed
                    // + 7 with scale 0.1. With 12 puffs, each is reused after about 0.6 s.
                    if (countDown2 < 0.0)
                    {
                        smoke[smokeIndex].position = this.shipObject.position + new Vector2(5.0f, 12.0f);
                        smoke[smokeIndex].velocity = new Vector2(-speed - 7, 0);
                        smoke[smokeIndex].acceleration = Vector2.Zero;
                        smoke[smokeIndex].color = Color.White;
                        smoke[smokeIndex].scale = 0.1f;

                        countDown2 = 0.05f;

                        smokeIndex++;
                    }

                    // Wraps the index after the twelfth puff so the next spawn reuses the first.
                    if (smokeIndex == 12)
                    {
                        smokeIndex = 0;
                    }

                    //update the phases of smoke
                    foreach (GameObject s in smoke)
                    {
                        s.Update(gameTime);
                        // Each puff grows by 0.02 per update, so older puffs are drawn larger.
                        s.scale += 0.02f;
                    }

                    //update the bg animations
                    foreach (GameObject g in bg.objects)
                    {
                        if (g.position.X < -1280)
                        {
                            g.position.X = 1280f;
                        }
                        else
                        {
                            g.Update(gameTime);
                        }
                    }
                    foreach (GameObject g in bg2.objects)
                    {
                        if (g.position.X < -1280)
                        {
                            g.position.X = 1280f;
                        }
                        else
                        {
                            g.Update(gameTime);
                        }
                    }
                    foreach (GameObject g in bg3.objects)
                    {
                        if (g.position.X < -1280)
                        {
                            g.position.X = 1280f;
                        }
                        else
                        {
                            g.Update(gameTime);
                        }
                    }

                    if (!pregame)
                    {
                        // Adds (speed/15)² per update: 1 at speed 15, about 0.444 at speed 10 and
                        // about 2.78 at speed 25. Faster levels and collected power-ups therefore
                        // score faster, and rounding the float total gives the displayed score.
                        raw_score += (speed / 15f)*(speed / 15f);
                        score = (int)Math.Round(raw_score);
                        powerup_multiplier = 100;
                    }
                }
            }
        }

        public override void HandleInput(InputState input)
        {
            // A null input state is rejected with an exception before anything is read from it.
            if (input == null)
                throw new ArgumentNullException("input");

            // Look up inputs for the active player profile.
            int playerIndex = (int)ControllingPlayer.Value;

            var keyboardState = input.CurrentKeyboardStates[playerIndex];
            var gamePadState = input.CurrentGamePadStates[playerIndex];

            // The game pauses either if the user presses the pause button, or if
            // they unplug the active gamepad. This requires us to keep track of
            // whether a gamepad was ever plugged in, because we don't want to pause
            // on PC if they are playing with a keyboard and have no gamepad at all!
            bool gamePadDisconnected = !gamePadState.IsConnected &&
                                       input.GamePadWasConnected[playerIndex];

            if (input.IsPauseGame(ControllingPlayer) || gamePadDisconnected)
            {
                this.ScreenManager.AddScreen(new PauseMenuScreen(), ControllingPlayer);
            }
            else
            {
                // The first press only ends pregame, so thrust begins on later updates while the
                // button is held. After a hit (hit_count above 0) pressing does nothing.
                if (keyboardState.IsKeyDown(Keys.Space) || gamePadState.IsButtonDown(Buttons.A))
                {
                    if (pregame)
                    {
                        pregame = false;
                    }
                    else if (hit_count <= 0)
                    {
                        // Thrust is subtracted once per input update; Update then adds gravity and
                        // clamps the result.
                        shipObject.velocity.Y -= thrust; //ThrustShip!
                        particleEngine.startParticles(3);

                        if (OptionsMenuScreen.vibration == true)
                            GamePad.SetVibration(ControllingPlayer.Value, .4f, .6f);

                        // Raises engine volume by 0.01 per input update while held, stopping at
                        // about 0.2.
                        float increment = 0.01f;
                        if (engineSFX.Volume <= .2f - increment)
                        {
                            engineSFX.Volume += increment;
                        }

                        // Tilts the ship slightly (−0.04 radians) while thrusting.
                        shipObject.rotation = -0.04f;
                    }
                }
                else
                {
                    // On release, volume falls by 0.01 per update until it is below 0.01. Rumble
                    // is cleared whether or not the vibration option is on, and the ship levels
                    // out.
                    float increment = 0.01f;
                    if (engineSFX.Volume >= increment)
                    {
                        engineSFX.Volume -= increment;
                    }

                    GamePad.SetVibration(ControllingPlayer.Value, 0f, 0f);

                    shipObject.rotation = 0f;
                }
            }
        }

        public override void Draw(GameTime gameTime)
        {
            // Clears to purple before the background layers are drawn over it.
            this.ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.Purple, 0, 0);

            SpriteBatch spriteBatch = this.ScreenManager.SpriteBatch;
            Viewport viewport = this.ScreenManager.GraphicsDevice.Viewport;
            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);

            //Draw in sync with damn SpriteBatch
            spriteBatch.Begin();

            //Draw bg layers
            foreach (GameObject g in bg4.objects)
            {
                spriteBatch.Draw(this.background1, g.position, null, new Color(this.bgColor.R, this.bgColor.G, this.bgColor.B, (byte)255), g.rotation, Vector2.Zero, 1f, SpriteEffects.None, 0f);
            }
            foreach (GameObject g in bg3.objects)
            {
                spriteBatch.Draw(this.background4, g.position, null, new Color(this.bgColor.R, this.bgColor.G, this.bgColor.B, (byte)255), g.rotation, Vector2.Zero, 1f, SpriteEffects.None, 0f);
            }
            foreach (GameObject g in bg2.objects)
            {
                spriteBatch.Draw(this.background3, g.position, null, new Color(this.bgColor.R, this.bgColor.G, this.bgColor.B, (byte)255), g.rotation, Vector2.Zero, 1f, SpriteEffects.None, 0f);
            }
            foreach (GameObject g in bg.objects)
            {
                spriteBatch.Draw(this.background2, g.position, null, new Color(this.bgColor.R, this.bgColor.G, this.bgColor.B, (byte)255), g.rotation, Vector2.Zero, 1f, SpriteEffects.None, 0f);
            }

            // Borders are drawn over the background, then smoke, the score display, exhaust, ship,
            // obstacles, power-ups, the start prompt, the crash sprite and the power-up burst,
            // each covering what came before.
            floor.Draw(spriteBatch);
            ceiling.Draw(spriteBatch);

            foreach (GameObject s in smoke)
            {
                spriteBatch.Draw(this.smokePuff, s.position, null, s.color, s.rotation, s.center, s.scale, SpriteEffects.None, 0f);
            }

            // The speed readout shows the power-up icon and speed/10: speed 15 shows "1.5", and
            // after one power-up 15.25 shows "1.525".
            spriteBatch.Draw(powerupTexture, hiScorePosition + new Vector2(0,2), null, Color.White, 0f, Vector2.Zero, 0.30f, SpriteEffects.None, 0f);
            float numSpeed = speed / 10f;
            TextObject numSpeedText = new TextObject(numSpeed.ToString(), nevis24, hiScorePosition + new Vector2(35, 0));
            numSpeedText.textColor = Color.White;
            numSpeedText.DrawWithStroke(spriteBatch, 1.0f, new Color(75, 75, 135));
            TextObject scoreCount = new TextObject(score.ToString(), nevis72, scorePosition);
            scoreCount.DrawWithStroke(spriteBatch, 2.0f, new Color(75, 75, 135));

            particleEngine.Draw(spriteBatch);
            spriteBatch.Draw(this.shipObject.sprite, this.shipObject.position, null, this.shipObject.color, this.shipObject.rotation, this.shipObject.center, 1f, SpriteEffects.None, 0f);

            foreach (GameObject o in obstacles.objects)
            {
                spriteBatch.Draw(o.sprite, o.position, null, o.color, o.rotation, o.center, o.scale, SpriteEffects.None, 0f);
            }

            foreach (GameObject p in powerups.objects)
            {
                // Collected power-ups stay in the pool but are not drawn until a later spawn makes
                // them live again.
                if (p.alive)
                    spriteBatch.Draw(p.sprite, p.position, null, p.color, p.rotation, p.center, p.scale, SpriteEffects.None, 0f);
            }

            if (pregame)
            {
                // The prompt's X follows scorePosition.X + 85, so it slides in together with the
                // score counter.
                spriteBatch.Draw(scoreBG, new Vector2(0, 293), Color.White);
                TextObject startText = new TextObject("PRESS A TO BEGIN", nevis72, new Vector2(scorePosition.X + 85, 300));
                startText.DrawWithStroke(spriteBatch, 2.0f, new Color(75, 75, 135));
            }

            // Parked off screen before a crash, so drawing it every frame only shows it once the
            // crash sequence has moved it.
            this.crash.Draw(spriteBatch);

            explosionEngine.Draw(spriteBatch);

            //End the spritebatch command set
            spriteBatch.End();

            // Fades the whole frame toward black while the screen is transitioning on or off.
            if (this.TransitionPosition > 0)
                this.ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
        }
    }
}
