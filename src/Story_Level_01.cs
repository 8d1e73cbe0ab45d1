/*
 * Runs one timed side-scrolling stage in which a ship is held up by thrust against gravity and
 * must avoid scrolling rocks and spawned obstacles while collecting pickups. LoadContent picks the
 * art, soundtrack and stage length from GameSession.chapter, and the starting shield points in the
 * static powerup_count from GameSession.level. HandleInput turns Space or the A button into thrust
 * and ends the pregame pause. Update moves everything, tests collisions and runs the spawn timers,
 * and Draw paints the layers back to front. A hit while the shield has recharged costs one point;
 * going below zero plays a crash and reloads a fresh copy of this screen, and running the timer
 * out moves to the next chapter's Story_Intro.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using ZoomEngine.Animation;
 
namespace CALBERA
{
    class Story_Level_01 : GameScreen
    {
        #region Fields
 
        /// <summary>
        /// Created on the first LoadContent and emptied by UnloadContent, so every texture and
        /// sound loaded through it lives as long as this screen.
        /// </summary>
        ContentManager content;
        SpriteFont nevis72;
        SpriteFont nevis24;
        /// <summary>
        /// Fire trail behind the ship, in "rocket" mode with the twelve fire frames; HandleInput
        /// adds particles while thrusting and Update moves the emitter to the ship.
        /// </summary>
        ParticleEngine particleEngine;
        List<Texture2D> textures;
        /// <summary>
        /// Burst effect set to "powerup" mode, fired where a pickup is collected.
        /// </summary>
        ParticleEngine explosionEngine;
        List<Texture2D> explosionTextures;
        Texture2D smokePuff;
 
        /// <summary>
        /// Fixed ring of twelve smoke puffs that are reused in turn; smokeIndex is the next slot to
        /// overwrite, kept in 0..11.
        /// </summary>
        List<GameObject> smoke;
        int smokeIndex;
 
        /// <summary>
        /// Crash sprite, parked off screen at (-1000, -1000) until the crash branch of Update moves
        /// it onto the ship.
        /// </summary>
        GameObject crash;
 
        Texture2D powerupTexture;
        Texture2D bubbleShield;
        /// <summary>
        /// Alpha of the shield bubble: set to 255 on a hit, then lowered by 2 per frame of play, so
        /// it fades out in about 128 frames.
        /// </summary>
        int shieldAlpha = 0;
 
        /// <summary>
        /// Always six textures: floor and ceiling rocks pick only among the first three, because
        /// random.Next(0, 3) excludes 3, while obstacles pick among all six.
        /// </summary>
        List<Texture2D> asteroidTextures;
        Texture2D background1;
        Texture2D background2;
        Texture2D background3;
        Texture2D background4;
        Random random = new Random();
 
        /// <summary>
        /// Four parallax layers of two tiles each. bg moves at bgSpeed (-1), bg2 at half, bg3 at a
        /// quarter and bg4 at a sixth, so deeper layers drift slower.
        /// </summary>
        GameObjectManager bg;
        GameObjectManager bg2;
        GameObjectManager bg3;
        GameObjectManager bg4;
        /// <summary>
        /// Tint for all background layers; white at load and switched to red while the crash sprite
        /// is growing.
        /// </summary>
        Color bgColor;
        float bgSpeed;
 
        /// <summary>
        /// Makes sure the vibration fade animation is created only once per crash, not on every
        /// crash frame.
        /// </summary>
        bool crashed = false;
        /// <summary>
        /// Rumble strength during a crash, animated from 1 down to 0 over two seconds.
        /// </summary>
        float vibration = 1.0f;
 
        GameObject shipObject;
        GameObjectManager ceiling;
        GameObjectManager floor;
        GameObjectManager obstacles;
        GameObjectManager powerups;
 
        Vector2 scorePosition;
        Vector2 hiScorePosition;
        /// <summary>
        /// Per-frame velocity changes and limits: thrust subtracts 1.25, gravity adds 0.5, and
        /// Update clamps vertical speed to -9 upward and 12 downward.
        /// </summary>
        float thrust;
        float thrustClamp;
        float gravity;
        float gravityClamp;
        /// <summary>
        /// Base scroll speed of 15 from which the other speeds are derived: rocks move at -20,
        /// smoke at -22, pickups at -10 and obstacles at a random 10 to 14.
        /// </summary>
        float speed;
        /// <summary>
        /// Rounded value of raw_score, static so it keeps its last value after the screen has gone.
        /// </summary>
        public static int score;
        /// <summary>
        /// Works as the shield point count: hits subtract one, pickups add one, and a value below
        /// zero starts the crash sequence.
        /// </summary>
        public static int powerup_count;
        /// <summary>
        /// Set to 0 in LoadContent and to 100 on every frame of play.
        /// </summary>
        public static int powerup_multiplier;
 
        /// <summary>
        /// Thrust in HandleInput applies only while this is zero or less; LoadContent sets it to 0.
        /// </summary>
        int hit_count;
        /// <summary>
        /// Seconds spent in the crash sequence.
        /// </summary>
        public double hitwait;
        int tickTock = 0;
        /// <summary>
        /// Seconds until the next obstacle spawns: 1.75 for the first one, then 1.5 between each.
        /// </summary>
        public double countDown;
        /// <summary>
        /// Seconds until the next smoke puff. It starts at the default 0, so the first puff appears
        /// on the first update.
        /// </summary>
        public double countDown2;
        /// <summary>
        /// Seconds until the next pickup spawns: 1.0 for the first one, then 2.5 between each.
        /// </summary>
        public double powerUpTimer;
        /// <summary>
        /// Seconds since the last hit, held at exactly 2.0 once recharged; every collision test
        /// needs it to equal 2.0, which gives two seconds of immunity after a hit.
        /// </summary>
        double shieldTimer;
        /// <summary>
        /// Seconds left in the stage. It only counts down once pregame has ended, and the stage
        /// ends when it drops below zero.
        /// </summary>
        double levelTimer;
        /// <summary>
        /// Whole-second copy of the starting stage length, used as the denominator of the progress
        /// percentage.
        /// </summary>
        int levelTimerInit;
 
        /// <summary>
        /// True until the first Space or A press. While it is set, the ship, obstacles, pickups,
        /// timer and score stay frozen, but rocks, smoke and backgrounds still scroll.
        /// </summary>
        bool pregame = true;
        /// <summary>
        /// Makes the soundtrack start only once, on the first frame of play.
        /// </summary>
        bool playStarted = false;
 
        Cue soundtrack;
        Cue silence;
 
        SoundEffect engine;
        SoundEffectInstance engineSFX;
        SoundEffect explosion;
        SoundEffectInstance explosionSFX;
        SoundEffect powerup;
        SoundEffectInstance powerupSFX;
 
        Texture2D scoreBG;
        /// <summary>
        /// Unrounded score; a new screen instance starts it at 0, which is how a reload after a
        /// crash clears it.
        /// </summary>
        float raw_score;
        #endregion
        #region Initialization
 
        public Story_Level_01()
        {
            // Fades in over 1.5 seconds and out over 0.5 seconds through the screen manager's
            // transition handling.
            TransitionOnTime = TimeSpan.FromSeconds(1.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }
 
        /// <summary>
        /// Builds every object for a fresh run. A crash reloads by creating a new screen, so
        /// everything set here is also the reset state after a crash.
        /// </summary>
        public override void LoadContent()
        {
            // A ContentManager is only made if none exists, so a second load reuses the one
            // already created.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");
 
            nevis72 = content.Load<SpriteFont>("Fonts/Nevis72");
            nevis24 = content.Load<SpriteFont>("Fonts/Nevis24");
 
            scoreBG = content.Load<Texture2D>("Images/retry_score_bg");
            bubbleShield = content.Load<Texture2D>("Images/bubble_shield");
 
            // Chapter chooses the four background layers; chapter 0, 5 and any other value fall
            // through to the classic set.
            if (GameSession.chapter == 1)
            {
                background1 = content.Load<Texture2D>("Images/act2_bg");
                background2 = content.Load<Texture2D>("Images/act2_bg_2");
                background3 = content.Load<Texture2D>("Images/act2_bg_3");
                background4 = content.Load<Texture2D>("Images/act2_bg_4");
            }
            else if (GameSession.chapter == 2)
            {
                background1 = content.Load<Texture2D>("Images/act3_bg_1");
                background2 = content.Load<Texture2D>("Images/act3_bg_2");
                background3 = content.Load<Texture2D>("Images/act3_bg_3");
                background4 = content.Load<Texture2D>("Images/act3_bg_4");
            }
            else if (GameSession.chapter == 3)
            {
                background1 = content.Load<Texture2D>("Images/act2_bg");
                background2 = content.Load<Texture2D>("Images/act4_bg_2");
                background3 = content.Load<Texture2D>("Images/act4_bg_3");
                background4 = content.Load<Texture2D>("Images/act4_bg_4");
            }
            else if (GameSession.chapter == 4)
            {
                background1 = content.Load<Texture2D>("Images/act5_bg_1");
                background2 = content.Load<Texture2D>("Images/classic_bg_2");
                background3 = content.Load<Texture2D>("Images/classic_bg_3");
                background4 = content.Load<Texture2D>("Images/classic_bg_4");
            }
            else
            {
                background1 = content.Load<Texture2D>("Images/classic_bg_1");
                background2 = content.Load<Texture2D>("Images/classic_bg_2");
                background3 = content.Load<Texture2D>("Images/classic_bg_3");
                background4 = content.Load<Texture2D>("Images/classic_bg_4");
            }
 
            smokePuff = content.Load<Texture2D>("Images/classic_smoke_new");
 
            asteroidTextures = new List<Texture2D>();
 
 
            // Chapters 1 and 3 use the act3 obstacles, chapter 2 uses act2, and all others use the
            // classic set, which repeats two textures so the list still holds six.
            if (GameSession.chapter == 1 || GameSession.chapter == 3)
            {
                asteroidTextures.Add(content.Load<Texture2D>("Images/act3_obstacle_1"));
                asteroidTextures.Add(content.Load<Texture2D>("Images/act3_obstacle_2"));
                asteroidTextures.Add(content.Load<Texture2D>("Images/act3_obstacle_3"));
                asteroidTextures.Add(content.Load<Texture2D>("Images/act3_obstacle_4"));
                asteroidTextures.Add(content.Load<Texture2D>("Images/act3_obstacle_5"));
                asteroidTextures.Add(content.Load<Texture2D>("Images/act3_obstacle_6"));
            }
            else if (GameSession.chapter == 2)
            {
                asteroidTextures.Add(content.Load<Texture2D>("Images/act2_obstacle_1"));
                asteroidTextures.Add(content.Load<Texture2D>("Images/act2_obstacle_2"));
                asteroidTextures.Add(content.Load<Texture2D>("Images/act2_obstacle_3"));
                asteroidTextures.Add(content.Load<Texture2D>("Images/act2_obstacle_4"));
                asteroidTextures.Add(content.Load<Texture2D>("Images/act2_obstacle_5"));
                asteroidTextures.Add(content.Load<Texture2D>("Images/act2_obstacle_6"));
            }
            else
            {
                asteroidTextures.Add(content.Load<Texture2D>("Images/classic_obstacle_1"));
                asteroidTextures.Add(content.Load<Texture2D>("Images/classic_obstacle_2"));
                asteroidTextures.Add(content.Load<Texture2D>("Images/classic_obstacle_3"));
                asteroidTextures.Add(content.Load<Texture2D>("Images/classic_obstacle_4"));
                asteroidTextures.Add(content.Load<Texture2D>("Images/classic_obstacle_2"));
                asteroidTextures.Add(content.Load<Texture2D>("Images/classic_obstacle_3"));
            }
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
 
            // The emitter position here is only a starting value; Update moves it to the ship
            // every frame of play.
            particleEngine = new ParticleEngine(textures, new Vector2(400, 300));
 
            explosionTextures = new List<Texture2D>();
            explosionTextures.Add(content.Load<Texture2D>("Images/circle"));
            explosionEngine = new ParticleEngine(explosionTextures, new Vector2(400, 300));
 
            particleEngine.mode = "rocket";
            explosionEngine.mode = "powerup";
 
            powerupTexture = content.Load<Texture2D>("Images/classic_powerup");
 
            bg = new GameObjectManager(2);
            bg2 = new GameObjectManager(2);
            bg3 = new GameObjectManager(2);
            bg4 = new GameObjectManager(2);
            bgColor = Color.White;
            bgSpeed = -1;
 
            // Twenty-two rocks each for floor and ceiling, laid side by side across the screen by
            // the loop further down.
            ceiling = new GameObjectManager(22);
            floor = new GameObjectManager(22);
 
            // The ship is not moved during pregame, so its start velocity of -5 takes effect on
            // the first frame of play: gravity makes it -4.5 and the ship first lifts before
            // falling.
            shipObject = new GameObject(content.Load<Texture2D>("Images/classic_ship_new"), new Vector2(400, 450), new Vector2(0, -5));
 
            speed = 15f;
            thrust = 1.25f;
            thrustClamp = 9.0f;
            gravity = 0.50f;
            gravityClamp = 12.0f;
 
            smoke = new List<GameObject>(12);
 
            // Puffs get no position or velocity until Update emits them, so all twelve exist from
            // the start and are only recycled.
            for (int i = 0; i < 12; i++)
            {
                GameObject puff = new GameObject();
                puff.sprite = smokePuff;
                smoke.Add(puff);
            }
 
            smokeIndex = 0;
 
            crash = new GameObject(content.Load<Texture2D>("Images/classic_crash_new"), new Vector2(-1000, -1000), Vector2.Zero);
            crash.scale = 0.15f;
            crash.setCenter();
 
            // Per-run counters start over here. countDown gives a 1.75 second gap before the first
            // obstacle and shieldTimer starts recharged at 2.
            hitwait = 0;
            hit_count = 0;
            countDown = 1.75;
            score = 0;
            powerup_multiplier = 0;
            shieldTimer = 2;
            powerUpTimer = 1.0f;
 
            // Each floor rock sits at i times its texture width with Y from 605 to 680; its
            // ceiling partner is 710 higher, at Y from -105 to -30. Both move at -20 per update.
            for (int i = 0; i < 22; i++)
            {
                Texture2D T = asteroidTextures[random.Next(0, 3)];
                GameObject O = new GameObject(T, new Vector2(i * T.Width, 680 - ((float)random.NextDouble() * 75)), new Vector2(-speed - 5, 0));
                floor.objects.Add(O);
 
                Texture2D T2 = asteroidTextures[random.Next(0, 3)];
                GameObject OP = new GameObject(T2, new Vector2(O.position.X, O.position.Y - 710), new Vector2(-speed - 5, 0));
                ceiling.objects.Add(OP);
            }
 
            // Two tiles at x 0 and 1280 sit edge to edge, so one of them always covers the
            // 1280-wide view while they scroll and wrap.
            for (int i = 0; i < 2; i++)
            {
                GameObject tmp = new GameObject();
                tmp.position = new Vector2(i * 1280, 0);
                tmp.velocity = new Vector2(bgSpeed, 0);
                tmp.acceleration = Vector2.Zero;
                tmp.color = bgColor;
                bg.objects.Add(tmp);
            }
 
            for (int i = 0; i < 2; i++)
            {
                GameObject tmp = new GameObject();
                tmp.position = new Vector2(i * 1280, 0);
                tmp.velocity = new Vector2(bgSpeed / 2, 0);
                tmp.acceleration = Vector2.Zero;
                tmp.color = bgColor;
                bg2.objects.Add(tmp);
            }
 
            for (int i = 0; i < 2; i++)
            {
                GameObject tmp = new GameObject();
                tmp.position = new Vector2(i * 1280, 0);
                tmp.velocity = new Vector2(bgSpeed / 4, 0);
                tmp.acceleration = Vector2.Zero;
                tmp.color = bgColor;
                bg3.objects.Add(tmp);
            }
 
            for (int i = 0; i < 2; i++)
            {
                GameObject tmp = new GameObject();
                tmp.position = new Vector2(i * 1280, 0);
                tmp.velocity = new Vector2(bgSpeed / 6, 0);
                tmp.acceleration = Vector2.Zero;
                tmp.color = bgColor;
                bg4.objects.Add(tmp);
            }
 
            // Six obstacle slots parked off screen with zero velocity; Update reuses them in turn,
            // so at most six are ever in play.
            obstacles = new GameObjectManager(6);
            obstacles.objects.Add(new GameObject(asteroidTextures[0], new Vector2(-1000, -1000), Vector2.Zero));
            obstacles.objects.Add(new GameObject(asteroidTextures[0], new Vector2(-1000, -1000), Vector2.Zero));
            obstacles.objects.Add(new GameObject(asteroidTextures[0], new Vector2(-1000, -1000), Vector2.Zero));
            obstacles.objects.Add(new GameObject(asteroidTextures[0], new Vector2(-1000, -1000), Vector2.Zero));
            obstacles.objects.Add(new GameObject(asteroidTextures[0], new Vector2(-1000, -1000), Vector2.Zero));
            obstacles.objects.Add(new GameObject(asteroidTextures[0], new Vector2(-1000, -1000), Vector2.Zero));
 
            // Four pickup slots parked off screen, recycled in turn by Update like the obstacles.
            powerups = new GameObjectManager(4);
            powerups.objects.Add(new GameObject(content.Load<Texture2D>("Images/classic_powerup"), new Vector2(-1000, -1000), Vector2.Zero));
            powerups.objects.Add(new GameObject(content.Load<Texture2D>("Images/classic_powerup"), new Vector2(-1000, -1000), Vector2.Zero));
            powerups.objects.Add(new GameObject(content.Load<Texture2D>("Images/classic_powerup"), new Vector2(-1000, -1000), Vector2.Zero));
            powerups.objects.Add(new GameObject(content.Load<Texture2D>("Images/classic_powerup"), new Vector2(-1000, -1000), Vector2.Zero));
 
 
            // The engine loop starts at volume 0 and keeps running; HandleInput raises the volume
            // while thrusting and lowers it otherwise.
            engine = content.Load<SoundEffect>("Audio/engine");
            engineSFX = engine.CreateInstance();
            engineSFX.IsLooped = true;
            engineSFX.Volume = 0f;
            engineSFX.Pitch = 0f;
            engineSFX.Play();
 
            // Explosion plays on every hit; pickup sound plays on every collection.
            explosion = content.Load<SoundEffect>("Audio/classic_explosion");
            explosionSFX = explosion.CreateInstance();
            explosionSFX.Volume = 0.75f;
 
            powerup = content.Load<SoundEffect>("Audio/classic_powerup");
            powerupSFX = powerup.CreateInstance();
            powerupSFX.Volume = 0.05f;
 
            // The progress text slides in from x -300 to 80 over two seconds, slowing near the
            // end; the pickup counter follows the same path 0.1 seconds later.
            scorePosition = new Vector2(-300, 135);
            Vector2FromToAnimation scoreMover = new Vector2FromToAnimation(Game1.clockManager);
            scoreMover.From = scorePosition;
            scoreMover.To = new Vector2(80, 135);
            scoreMover.Duration = 2.0f;
            scoreMover.ProgressTransform = ProgressTransforms.Decelerate(8); //smooth the progress
            scoreMover.Apply = v => scorePosition = v; //apply the value back to the user because we cannot bind to property
            scoreMover.Start();
 
            hiScorePosition = new Vector2(-300, 110);
            Vector2FromToAnimation hiscoreMover = new Vector2FromToAnimation(Game1.clockManager);
            hiscoreMover.From = hiScorePosition;
            hiscoreMover.To = new Vector2(90, 110);
            hiscoreMover.Duration = 2.0f;
            hiscoreMover.BeginOffset = 0.10f;
            hiscoreMover.ProgressTransform = ProgressTransforms.Decelerate(8); //smooth the progress
            hiscoreMover.Apply = v => hiScorePosition = v; //apply the value back to the user because we cannot bind to property
            hiscoreMover.Start();
 
            silence = Game1.soundBank.GetCue("silence");
            silence.Play();
 
            // Chapter also picks the soundtrack and the stage length in seconds, for example 180
            // seconds for chapter 1.
            switch (GameSession.chapter)
            {
                case 0:
                    soundtrack = Game1.soundBank.GetCue("act1_body");
 
                    levelTimer = 100.0f;
                    break;
                case 1:
                    soundtrack = Game1.soundBank.GetCue("act2_body");
 
                    levelTimer = 180.0f;
                    break;
                case 2:
                    soundtrack = Game1.soundBank.GetCue("act3_body");
 
                    levelTimer = 208.0f;
                    break;
                case 3:
                    soundtrack = Game1.soundBank.GetCue("act4_body");
 
                    levelTimer = 134.0f;
                    break;
                case 4:
                    soundtrack = Game1.soundBank.GetCue("act5_body");
 
                    levelTimer = 123.0f;
                    break;
                default:
                    soundtrack = Game1.soundBank.GetCue("silence");
                    levelTimer = 150.0f;
                    break;
            }
 
            // Truncated to whole seconds for the progress percentage; every length set above is
            // already whole.
            levelTimerInit = (int)levelTimer;
 
            // Level sets the starting shield points. At level 0 hits and pickups never change the
            // count, so 99 stays fixed. Level 4 starts at 0 with no pickups, so one hit crashes.
            switch (GameSession.level)
            {
                case 0:
                    powerup_count = 99;
                    break;
                case 1:
                    powerup_count = 50;
                    break;
                case 2:
                    powerup_count = 10;
                    break;
                case 3:
                    powerup_count = 1;
                    break;
                case 4:
                    powerup_count = 0;
                    break;
                default:
                    powerup_count = 0;
                    break;
            }
 
            // once the load has finished, we use ResetElapsedTime to tell the game's
            // timing mechanism that we have just finished a very long frame, and that
            // it should not try to catch up.
            ScreenManager.Game.ResetElapsedTime();
        }
 
 
        /// <summary>
        /// Unload graphics content used by the game.
        /// </summary>
        public override void UnloadContent()
        {
            // Lets the cue stop the way it was authored, then releases everything loaded through
            // content.
            soundtrack.Stop(AudioStopOptions.AsAuthored);
            content.Unload();
        }
 
        #endregion
 
        #region Update and Draw

        /// <summary>
        /// Does nothing unless the screen is active. Each frame takes exactly one of three
        /// branches: stage finished, crash sequence, or normal play with the pregame sections
        /// inside it.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            if (IsActive)
            {
                float t = (float)gameTime.ElapsedGameTime.TotalSeconds;

                // Shield recharge: the timer climbs by frame time and is then clamped to exactly
                // 2.0, which the equality tests in the collision checks depend on. At 60 frames
                // per second, recharging takes about 120 frames.
                if (shieldTimer < 2.0f)
                {
                    shieldTimer += t;
                }

                if (shieldTimer >= 2.0f)
                {
                    shieldTimer = 2.0f;
                }
  
                // Stage finished: advance the chapter, wrapping from 6 back to 0 so chapters run 0
                // to 5, then show the next Story_Intro and close this screen.
                if (levelTimer < 0)
                {
                    engineSFX.Stop();
                    GameSession.chapter++;
                    if (GameSession.chapter == 6) GameSession.chapter = 0;
                    ScreenManager.AddScreen(new Story_Intro(), ControllingPlayer);
                    ExitScreen();
                }
                else
                {
                    // Crash branch, entered once shield points fall below zero; play updates stop
                    // here until the reload.
                    if (powerup_count < 0)
                    {
                        if (crashed == false)
                        {
 
                            // Fades the rumble from its current value to zero over two seconds;
                            // the lambda writes each step back into the vibration field.
                            FloatFromToAnimation vanim = new FloatFromToAnimation(Game1.clockManager);
                            vanim.From = vibration;
                            vanim.To = 0.0f;
                            vanim.Duration = 2.0f;
                            vanim.ProgressTransform = ProgressTransforms.Decelerate(8); //smooth the progress
                            vanim.Apply = v => vibration = v; //apply the value back to the user because we cannot bind to property
                            vanim.Start();
 
                            crashed = true;
                        }
 
                        // Rumble only when enabled in options, using the value being faded by the
                        // animation.
                        if (OptionsMenuScreen.vibration == true) GamePad.SetVibration(ControllingPlayer.Value, vibration, vibration);
                        engineSFX.Stop();
 
                        hitwait += gameTime.ElapsedGameTime.TotalSeconds;
                        // Keeps the crash sprite on the ship, offset 25 pixels to the right.
                        crash.position = shipObject.position + new Vector2(25, 0);
 
                        // Fast growth of 1.4 times per frame until past 0.75: from 0.15 it goes
                        // 0.21, 0.294, 0.41, 0.58, 0.81, so five frames. After that it grows 0.1
                        // percent per frame, and the background stays red.
                        if (crash.scale <= 0.75f)
                        {
                            crash.scale *= 1.4f;
                            bgColor = Color.Red;
                        }
                        else
                        {
                            crash.scale *= 1.001f;
                        }
 
                        // After about three quarters of a second of crash, a fresh copy of this
                        // screen is added and this one exits. That reloads the stage, with its
                        // timer, score and shield points reset by LoadContent.
                        if (hitwait > 0.75)
                        {
                            hitwait = 0;
                            ScreenManager.AddScreen(new Story_Level_01(), ControllingPlayer);
                            ExitScreen();
                        }
                    }
                    else
                    {

                        // Everything up to the matching close only runs once pregame has ended.
                        if (pregame == false)
                        {

                            tickTock++;

                            levelTimer -= t;

                            // Gravity first, then the clamp. With thrust held every frame the net
                            // change is 1.25 minus 0.5, or -0.75 per frame, until it hits the -9
                            // limit; falling speed stops at 12.
                            shipObject.velocity.Y += gravity;
                            shipObject.velocity.Y = MathHelper.Clamp(shipObject.velocity.Y, -thrustClamp, gravityClamp);

                            // Keeps the ship between y 0 and 720 minus its height. At either edge
                            // the velocity is reversed and cut to 10 percent, so a fall at 12
                            // bounces up at 1.2.
                            if (shipObject.position.Y + shipObject.sprite.Height > 720)
                            {
                                shipObject.position.Y = 720 - shipObject.sprite.Height;
                                shipObject.velocity.Y *= -0.10f;
                            }
                            else if (shipObject.position.Y < 0)
                            {
                                shipObject.position.Y = 0;
                                shipObject.velocity.Y *= -0.10f;
                            }

                            shipObject.Update(gameTime);

                            // The fire emitter follows the ship, offset to its exhaust.
                            particleEngine.EmitterLocation = shipObject.position + new Vector2(10, 28);
                            particleEngine.Update();

                            foreach (GameObject O in obstacles.objects)
                            {
                                // An obstacle hit counts only outside level 0 and only when the
                                // shield has fully recharged. It shows the bubble, restarts the
                                // recharge and costs one shield point.
                                if (O.collidesWith(shipObject) && GameSession.level != 0 && shieldTimer == 2.0f)
                                {
                                    shieldAlpha = 255;
                                    shieldTimer = 0f;
                                    powerup_count--;

                                    explosionSFX.Play();
                                }

                                O.Update(gameTime);
                            }

                            // When the countdown expires, the slot at obstacles.index is reused
                            // with a random texture from all six, Y from 100 to 500, and leftward
                            // speed random.Next(10, 15), which is 10 to 14.
                            countDown -= gameTime.ElapsedGameTime.TotalSeconds;
                            if (countDown < 0)
                            {
                                obstacles.objects[obstacles.index].sprite = asteroidTextures[random.Next(0, 6)];
                                obstacles.objects[obstacles.index].position = new Vector2(1280, 500 - (float)(random.NextDouble() * 400));
                                obstacles.objects[obstacles.index].velocity = new Vector2(-random.Next((int)speed - 5, (int)speed), 0);
                                countDown = 1.50;

                                obstacles.index++;

                                // Round-robin slot index, wrapped after the last of the six slots.
                                if (obstacles.index == obstacles.objects.Count())
                                {
                                    obstacles.index = 0;
                                }
                            }

                            // Level 4 never spawns, moves or collects pickups.
                            if (GameSession.level != 4)
                            {
                                foreach (GameObject O in powerups.objects)
                                {
                                    if (O.collidesWith(shipObject))
                                    {
                                        // The alive flag makes each pickup count once, even though
                                        // it overlaps the ship over several frames.
                                        if (O.alive == true)
                                        {
                                            // Level 0 keeps its count fixed, so collecting only
                                            // plays the effects there.
                                            if (GameSession.level != 0)
                                                powerup_count++;

                                            powerupSFX.Play();

                                            explosionEngine.EmitterLocation = O.position;
                                            explosionEngine.startParticles(250);

                                            O.alive = false;
                                        }

                                    }

                                    O.Update(gameTime);
                                }

                                explosionEngine.Update();

                                powerUpTimer -= gameTime.ElapsedGameTime.TotalSeconds;
                                // Every 2.5 seconds the next of the four slots is placed at the
                                // right edge with Y from 100 to 500, moving left at 10, and marked
                                // collectable again.
                                if (powerUpTimer < 0)
                                {
                                    powerups.objects[powerups.index].position = new Vector2(1280, 500 - (float)(random.NextDouble() * 400));
                                    powerups.objects[powerups.index].velocity = new Vector2(-(speed - 5), 0);
                                    powerups.objects[powerups.index].alive = true;

                                    powerUpTimer = 2.5;

                                    powerups.index++;

                                    if (powerups.index == powerups.objects.Count())
                                    {
                                        powerups.index = 0;
                                    }
                                }
                            }
                        }

                        // Rock loops run during pregame as well, so the walls scroll behind the
                        // start prompt; their hit rules match the obstacles.
                        foreach (GameObject O in ceiling.objects)
                        {
                            if (GameSession.level != 0)
                            {
                                if (O.collidesWith(shipObject) && shieldTimer == 2.0f)
                                {
                                    shieldAlpha = 255;
                                    shieldTimer = 0f;
                                    powerup_count--;
                                    explosionSFX.Play();
                                }
                            }

                            // A rock that has scrolled past x -65 jumps to the right edge with a
                            // new Y from -15 to -80 and is not moved that frame.
                            if (O.position.X < -65)
                            {
                                O.position = new Vector2(1280, -15 - ((float)random.NextDouble() * 65));
                            }
                            else
                            {
                                O.Update(gameTime);
                            }
                        }

                        foreach (GameObject O in floor.objects)
                        {
                            if (GameSession.level != 0)
                            {
                                if (O.collidesWith(shipObject) && shieldTimer == 2.0f)
                                {
                                    shieldAlpha = 255;
                                    shieldTimer = 0f;
                                    powerup_count--;
                                    explosionSFX.Play();
                                }
                            }

                            if (O.position.X < -65)
                            {
                                // Floor rocks re-enter at the right edge with a new Y from 605 to
                                // 680.
                                O.position = new Vector2(1280, 680 - ((float)random.NextDouble() * 75));
                            }
                            else
                            {
                                O.Update(gameTime);
                            }
                        }

                        // One puff every 0.05 seconds, also in pregame, placed at the ship and
                        // moving left at 22. With twelve slots, each puff lasts about 0.6 seconds
                        // before reuse.
                        countDown2 -= gameTime.ElapsedGameTime.TotalSeconds;
                        if (countDown2 < 0)
                        {
                            smoke[smokeIndex].position = shipObject.position + new Vector2(5, 12);
                            smoke[smokeIndex].velocity = new Vector2(-speed - 7, 0);
                            smoke[smokeIndex].acceleration = Vector2.Zero;
                            smoke[smokeIndex].color = Color.White;
                            smoke[smokeIndex].scale = 0.1f;

                            countDown2 = 0.05;
                            smokeIndex++;
                        }

                        // Checked after the increment, so the index written next frame stays
                        // within 0..11.
                        if (smokeIndex == 12)
                        {
                            smokeIndex = 0;
                        }

                        // Each puff moves, then grows by 0.02 of scale per frame from its starting
                        // 0.1.
                        foreach (GameObject O in smoke)
                        {
                            O.Update(gameTime);
                            O.scale += 0.02f;
                        }

                        // A tile that has gone more than a full width past the left edge jumps to
                        // x 1280 and skips its move that frame; the same wrap repeats for each
                        // layer.
                        foreach (GameObject O in bg.objects)
                        {
                            if (O.position.X < -1280)
                            {
                                O.position.X = 1280;
                                continue;
                            }
                            else
                            {
                                O.Update(gameTime);
                            }
                        }

                        foreach (GameObject O in bg2.objects)
                        {
                            if (O.position.X < -1280)
                            {
                                O.position.X = 1280;
                                continue;
                            }
                            else
                            {
                                O.Update(gameTime);
                            }
                        }

                        foreach (GameObject O in bg3.objects)
                        {
                            if (O.position.X < -1280)
                            {
                                O.position.X = 1280;
                                continue;
                            }
                            else
                            {
                                O.Update(gameTime);
                            }
                        }

                        foreach (GameObject O in bg4.objects)
                        {
                            if (O.position.X < -1280)
                            {
                                O.position.X = 1280;
                                continue;
                            }
                            else
                            {
                                O.Update(gameTime);
                            }
                        }

                        // Score grows by (speed / 15) squared per frame, which is exactly 1 at
                        // speed 15, so it counts frames of play.
                        if (pregame == false)
                        {
                            raw_score += (speed / 15) * (speed / 15);
                            score = (int)(Math.Round(raw_score));

                            powerup_multiplier = 100;

                            // Fades the shield bubble and keeps its alpha from going negative.
                            shieldAlpha -= 2;
                            if (shieldAlpha < 0) shieldAlpha = 0;

                            // Music starts with the first frame of play instead of at load; the
                            // silence cue plays until then.
                            if (playStarted == false)
                            {
                                soundtrack.Play();
                                playStarted = true;
                            }
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Lets the game respond to player input. Unlike the Update method,
        /// this will only be called when the gameplay screen is active.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            // Input is required; a null input throws instead of being ignored.
            if (input == null)
                throw new ArgumentNullException("input");
 
            // Look up inputs for the active player profile.
            int playerIndex = (int)ControllingPlayer.Value;
 
            KeyboardState keyboardState = input.CurrentKeyboardStates[playerIndex];
            GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];
 
            // A pad counts as disconnected only if one was connected before, so keyboard play
            // without any pad never pauses.
            bool gamePadDisconnected = !gamePadState.IsConnected &&
                                       input.GamePadWasConnected[playerIndex];
 
            // The game pauses either if the user presses the pause button, or if
            // they unplug the active gamepad. This requires us to keep track of
            // whether a gamepad was ever plugged in, because we don't want to pause
            // on PC if they are playing with a keyboard and have no gamepad at all!
            if (input.IsPauseGame(ControllingPlayer) || gamePadDisconnected)
            {
                ScreenManager.AddScreen(new PauseMenuScreen(), ControllingPlayer);
            }
            else
            {
                // Space and the A button act the same way.
                if (keyboardState.IsKeyDown(Keys.Space) ||
                    gamePadState.IsButtonDown(Buttons.A))
                {
                    // The first press only ends pregame; thrust starts on the next frame the
                    // button is still held.
                    if (pregame == true)
                    {
                        pregame = false;
                    }
                    else
                    {
                        // While held, each frame pushes the ship up by thrust, adds three fire
                        // particles and tilts the ship slightly.
                        if (hit_count <= 0)
                        {
                            shipObject.velocity.Y -= thrust;

                            particleEngine.startParticles(3);

                            if (OptionsMenuScreen.vibration == true)
                                GamePad.SetVibration(ControllingPlayer.Value, 0.4f, .60f);

                            float increment = 0.01f;

                            // The volume rises by 0.01 per frame and only while the result stays
                            // within about 0.2, so it takes roughly 20 frames of holding to reach
                            // full engine volume.
                            if (engineSFX.Volume <= 0.2f - increment)
                            {
                                engineSFX.Volume += increment;
                            }

                            shipObject.rotation = -0.04f;
                        }
                    }
                }
                else
                {
                    // When released, the engine fades by 0.01 per frame down toward 0, rumble
                    // stops and the ship levels out.
                    float increment = 0.01f;

                    if (engineSFX.Volume >= increment)
                    {
                        engineSFX.Volume -= increment;
                    }

                    GamePad.SetVibration(ControllingPlayer.Value, 0f, 0f);
                    shipObject.rotation = 0;
                }
            }
        }

        /// <summary>
        /// Draws the gameplay screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // Purple shows wherever no background tile covers the view.
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target,
                                               Color.Purple, 0, 0);
 
            SpriteBatch sB = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);
 
            sB.Begin();
 
            // Back to front: the slowest layer bg4 draws background1 first and the fastest layer
            // bg draws background2 last, each tinted by bgColor with alpha forced to 255.
            foreach (GameObject O in bg4.objects)
            {
                sB.Draw(background1, O.position, null, new Color(bgColor.R, bgColor.G, bgColor.B, (byte)255), O.rotation, Vector2.Zero, 1.0f, SpriteEffects.None, 0f);
            }
 
            foreach (GameObject O in bg3.objects)
            {
                sB.Draw(background4, O.position, null, new Color(bgColor.R, bgColor.G, bgColor.B, (byte)255), O.rotation, Vector2.Zero, 1.0f, SpriteEffects.None, 0f);
            }
 
            foreach (GameObject O in bg2.objects)
            {
                sB.Draw(background3, O.position, null, new Color(bgColor.R, bgColor.G, bgColor.B, (byte)255), O.rotation, Vector2.Zero, 1.0f, SpriteEffects.None, 0f);
            }
 
            foreach (GameObject O in bg.objects)
            {
                sB.Draw(background2, O.position, null, new Color(bgColor.R, bgColor.G, bgColor.B, (byte)255), O.rotation, Vector2.Zero, 1.0f, SpriteEffects.None, 0f);
            }
 
            // Rocks and smoke go over the backgrounds and under the HUD, ship and obstacles.
            floor.Draw(sB);
            ceiling.Draw(sB);
 
            foreach (GameObject O in smoke)
            {
                sB.Draw(smokePuff, O.position, null, O.color, O.rotation, O.center, O.scale, SpriteEffects.None, 0f);
            }
 
            // Pickup icon and shield count, drawn at the position the slide-in animation updates.
            sB.Draw(powerupTexture, hiScorePosition + new Vector2(0f, 2), null, Color.White, 0f, Vector2.Zero, 0.30f, SpriteEffects.None, 0f);
            float multiplier = speed / 10;
            TextObject powerupCountText = new TextObject(powerup_count.ToString(), nevis24, hiScorePosition + new Vector2(35, 0));
            powerupCountText.textColor = Color.White;
            powerupCountText.DrawWithStroke(sB, 0f, new Color(75, 75, 135));
 
            // Progress is the elapsed share of the stage; for example 90 of 180 seconds left gives
            // 100 minus 50, or 50 percent.
            int progress = (int)(100 - (Math.Round((levelTimer / levelTimerInit) * 100)));
 
            TextObject progressText = new TextObject(progress.ToString() + "%", nevis72, scorePosition);
            progressText.DrawWithStroke(sB, 0f, new Color(75, 75, 135));
 
            particleEngine.Draw(sB);
 
            // Ship drawn at scale 1 around its own center point with the tilt set by HandleInput.
            sB.Draw(shipObject.sprite, shipObject.position, null, shipObject.color, shipObject.rotation, shipObject.center, 1.0f, SpriteEffects.None, 0);
 
            // Obstacles are drawn every frame; parked slots sit off screen at (-1000, -1000) until
            // spawned.
            foreach (GameObject O in obstacles.objects)
            {
                sB.Draw(O.sprite, O.position, null, O.color, O.rotation, O.center, O.scale, SpriteEffects.None, 0);
            }
 
            // Collected pickups stay in their slot but are hidden until respawned.
            foreach (GameObject O in powerups.objects)
            {
                if (O.alive == true) sB.Draw(O.sprite, O.position, null, O.color, O.rotation, O.center, O.scale, SpriteEffects.None, 0);
            }
 
            // Centers the bubble on the ship by offsetting half of each sprite's size, with
            // integer halves; alpha 0 makes it invisible when no recent hit.
            sB.Draw(bubbleShield, shipObject.position + new Vector2((shipObject.sprite.Width / 2) - (bubbleShield.Width / 2), (shipObject.sprite.Height / 2) - (bubbleShield.Height / 2)), new Color((byte)255, (byte)255, (byte)255, (byte)shieldAlpha));
 
            // Before play starts, a banner and prompt cover the middle of the screen; the prompt
            // follows the sliding score position.
            if (pregame == true)
            {
                sB.Draw(scoreBG, new Vector2(0, 293), Color.White);
                TextObject startText = new TextObject("PRESS A TO BEGIN", nevis72, new Vector2(scorePosition.X + 85, 300));
                startText.DrawWithStroke(sB, 0f, new Color(75, 75, 135));
            }
 
            // Crash sprite and pickup bursts are drawn last so they appear above everything else.
            crash.Draw(sB);
            explosionEngine.Draw(sB);
 
            sB.End();
 
            // If the game is transitioning on or off, fade it out to black.
            if (TransitionPosition > 0)
                ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
        }
 
        #endregion
    }
}
