/*
 * Runs one side-scrolling flight round: the ship falls under gravity, rises while Space or the A
 * button is held, and must avoid scrolling floor and ceiling rocks and obstacles that spawn at the
 * right edge, while collecting power-ups that raise the scroll speed. LoadContent builds every
 * pooled object and picks physics by GameSession.level. HandleInput changes the ship's vertical
 * velocity and the engine volume, and Update moves, spawns, detects collisions and scores. Draw
 * paints the layers back to front. A positive hit_count switches Update to the crash branch, which
 * after 0.75 seconds hands the score to the current player and opens the retry screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using ZoomEngine.Animation;
 
namespace CALBERA
{
	/// <summary>
	/// Screen that owns the round's state; the static scoring fields are zeroed in LoadContent and
	/// are shared by all instances.
	/// </summary>
	internal class Notebook_Gameplay : GameScreen
    {
        #region Fields
        /// <summary>
        /// Created on the first LoadContent only while still null, so every asset loaded through it
        /// is released together in UnloadContent.
        /// </summary>
        ContentManager content;
		
		/// <summary>
		/// The large font draws the running score and the pregame prompt; nevis24 draws the speed
		/// readout.
		/// </summary>
		SpriteFont nevis72;
        SpriteFont nevis24;

        //particle engine
        ParticleEngine particleEngine;
        /// <summary>
        /// Eight fire frames for particleEngine, whose emitter follows the ship's tail and which
        /// only starts particles while thrust is applied.
        /// </summary>
        List<Texture2D> textures;

        //particle engine
        ParticleEngine explosionEngine;
        /// <summary>
        /// Single texture for explosionEngine's burst where a power-up is collected.
        /// </summary>
        List<Texture2D> explosionTextures;

        //smoke 
		Texture2D smokePuff;
		/// <summary>
		/// Fixed ring of 12 smoke puffs; smokeIndex is the next one to recycle, so old puffs are
		/// moved instead of new objects being created.
		/// </summary>
		List<GameObject> smoke;
		int smokeIndex;
		/// <summary>
		/// Parked at (-1000, -1000), off screen, until a collision; the crash branch of Update then
		/// pins it beside the ship and grows it.
		/// </summary>
		GameObject crash;

        //power-ups
		Texture2D powerupTexture;

        //spawning
		Random random = new Random();
		
        //asteroids
		List<Texture2D> asteroidTextures;
		
        //background textures
		Texture2D background1;
        Texture2D background2;
        Texture2D background3;
        Texture2D background4;

        //backgrounds
		GameObjectManager bg, bg2, bg3, bg4;		//layers of backgrounds
        /// <summary>
        /// Draw reads this only for the farthest layer (bg4 drawn with background1); the crash
        /// branch sets it to red, tinting that layer.
        /// </summary>
        Color bgColor;
		/// <summary>
		/// Base parallax velocity: bg, bg2, bg3 and bg4 get 1, 1/2, 1/4 and 1/6 of it.
		/// </summary>
		float bgSpeed;

        //game objects
		GameObject shipObject;
		/// <summary>
		/// Floor and ceiling each hold 22 rock pieces; a piece that passes x = -65 is moved back to
		/// x = 1280 at a new random height.
		/// </summary>
		GameObjectManager ceiling;
		GameObjectManager floor;
		/// <summary>
		/// Six obstacles and four power-ups are pooled; each manager's index is the next slot to
		/// respawn and wraps to 0 after the last.
		/// </summary>
		GameObjectManager obstacles;
		GameObjectManager powerups;

        //positions
		Vector2 scorePosition;
        /// <summary>
        /// Anchors the power-up icon and the speed readout in Draw; it slides in from the left by
        /// an animation started in LoadContent.
        /// </summary>
        Vector2 hiScorePosition;

        //physics
		float thrust;
		/// <summary>
		/// Upward speed limit: Update clamps vertical velocity to the range -thrustClamp to
		/// gravityClamp.
		/// </summary>
		float thrustClamp;
		float gravity;
		float gravityClamp;
		/// <summary>
		/// Scroll speed: sets the velocities of spawned obstacles, power-ups and smoke, the
		/// per-update score gain and the readout; each collected power-up adds 0.25.
		/// </summary>
		float speed;

        //scoring
		public static int score;
		/// <summary>
		/// Static, so shared by every instance; LoadContent zeroes them when a round loads.
		/// </summary>
		public static int finalScore;
		public static int powerup_count;
		public static int powerup_multiplier;

        //game timers
		int hit_count = 0;
		/// <summary>
		/// Seconds spent in the crash branch; past 0.75 the score is processed and the retry screen
		/// is added.
		/// </summary>
		public double hitwait;
		/// <summary>
		/// Seconds until the next obstacle; the first comes 1.75 s after pregame ends, later gaps
		/// depend on level and tickTock.
		/// </summary>
		public double countDown;
		/// <summary>
		/// Smoke timer; it starts at 0, so the first puff appears on the first active update.
		/// </summary>
		public double countDown2;
		/// <summary>
		/// Seconds until the next power-up: 1 s at first, then every 2.5 s.
		/// </summary>
		public double powerUpTimer;

        //sfx
		SoundEffect	engine;
		SoundEffect explosion;
		SoundEffect powerup;
		SoundEffectInstance	engineSFX;
		SoundEffectInstance	explosionSFX;
		SoundEffectInstance	powerupSFX;

        //effects
		bool crashed = false;
        /// <summary>
        /// Gamepad rumble strength during a crash, animated from 1 down to 0 over 2 s once the
        /// crash begins.
        /// </summary>
        float vibration = 1f;

        //-------------------------
        // notebook sepecific
        //-------------------------
        float raw_score;
        /// <summary>
        /// Counts flying updates after pregame ends; its 500, 1250 and 2000 thresholds shorten
        /// obstacle gaps on levels 2 and below.
        /// </summary>
        int tickTock;

        /// <summary>
        /// True until the first Space or A press; while set, ship physics, spawning and scoring are
        /// skipped, but floor, ceiling, smoke and backgrounds still move and can still collide.
        /// </summary>
        bool pregame = true;
		#endregion

        #region Initialization
		
		/// <summary>
		/// 1.5 s fade in and 0.5 s fade out; Draw darkens the back buffer while a transition is in
		/// progress.
		/// </summary>
		public Notebook_Gameplay()
		{
	        TransitionOnTime = TimeSpan.FromSeconds(1.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
		}

        /// <summary>
        /// Loads assets, picks physics for GameSession.level, builds the object pools at off-screen
        /// rest positions, starts the looping engine sound at zero volume and launches the HUD
        /// slide-in animations; Update and Draw rely on everything created here.
        /// </summary>
        public override void LoadContent()
        {
            // Reuses the manager if LoadContent runs again, so all loads stay tracked by one
            // manager.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

			nevis72 = content.Load<SpriteFont>("Fonts/Nevis72");
            nevis24 = content.Load<SpriteFont>("Fonts/Nevis24");

            //load backgrounds
            background1 = content.Load<Texture2D>("Images/notebook_bg");
            background2 = content.Load<Texture2D>("Images/classic_bg_2");
            background3 = content.Load<Texture2D>("Images/classic_bg_3");
            background4 = content.Load<Texture2D>("Images/classic_bg_4");

            //load assets
            smokePuff = content.Load<Texture2D>("Images/classic_smoke_new");
            // Floor and ceiling pieces pick from these with random.Next(0,3), which yields indices
            // 0 to 2, while spawned obstacles use Next(0,4) and can get all four.
            asteroidTextures = new List<Texture2D>()
			{
				content.Load<Texture2D>("Images/notebook_obstacle_1"),
				content.Load<Texture2D>("Images/notebook_obstacle_2"),
				content.Load<Texture2D>("Images/notebook_obstacle_3"),
				content.Load<Texture2D>("Images/notebook_obstacle_4"),
			};

            //particle engine
            textures = new List<Texture2D>()
            {
                content.Load<Texture2D>("Images/fire/notebook_fire_01"),
                content.Load<Texture2D>("Images/fire/notebook_fire_02"),
                content.Load<Texture2D>("Images/fire/notebook_fire_03"),
                content.Load<Texture2D>("Images/fire/notebook_fire_04"),
                content.Load<Texture2D>("Images/fire/notebook_fire_05"),
                content.Load<Texture2D>("Images/fire/notebook_fire_06"),
                content.Load<Texture2D>("Images/fire/notebook_fire_07"),
                content.Load<Texture2D>("Images/fire/notebook_fire_08"),

            };

            //particle engine
            particleEngine = new ParticleEngine(textures, new Vector2(400, 300));

            //particle engine
            explosionTextures = new List<Texture2D>()
            {
                content.Load<Texture2D>("Images/circle")
            };

            //particle engine
            explosionEngine = new ParticleEngine(explosionTextures, new Vector2(400, 300));

            //modes
            particleEngine.mode = "rocket";
            // explosionEngine fires only from the power-up pickup in Update.
            explosionEngine.mode = "powerup";

            powerupTexture = content.Load<Texture2D>("Images/notebook_powerup");

			// Each background layer has two tiles 1280 apart, so one can wrap behind the other for
			// continuous scrolling.
			bg = new GameObjectManager(2);
			bg2 = new GameObjectManager(2);
			bg3 = new GameObjectManager(2);
            bg4 = new GameObjectManager(2);
            bgColor = Color.White;
            bgSpeed = -1f; 			
			
			// 22 pieces each, matching the loop below that fills floor and ceiling.
			ceiling = new GameObjectManager(22);
			
			floor = new GameObjectManager(22);			
			
			// The ship starts at (400, 450) with velocity (0, -5) but stays put until pregame
			// ends, because only then does Update call shipObject.Update.
			shipObject = new GameObject(content.Load<Texture2D>("Images/notebook_ship"), new Vector2(400, 450), new Vector2(0, -5));
			
			// Thrust, gravity and both clamps scale together: level n multiplies level 0's values
			// by 1 + 0.25n, e.g. level 2 gives thrust 0.8333 × 1.5 = 1.25 and gravityClamp 8 × 1.5
			// = 12. Speed follows the same factor up to level 2 but is 20 and 25 at levels 3 and
			// 4. Any other level number falls to the else branch, which repeats level 2.
			if(GameSession.level == 0)
			{
				speed = 10f;
				thrust = 0.8333f;
				thrustClamp = 6;
				gravity = 0.333f;
				gravityClamp = 8;
			}
			else if(GameSession.level == 1)
			{
				speed = 12.5f;
				thrust = 1.041667f;
				thrustClamp = 7.5f;
				gravity = 0.41667f;
				gravityClamp = 10;
			}
			else if(GameSession.level == 2)
			{
				speed = 15f;
				thrust = 90/72f;
				thrustClamp = 9f;
				gravity = 36/72f;
				gravityClamp = 12;
			}
			else if(GameSession.level == 3)
			{
				speed = 20;
				thrust = 1.45833f;
				thrustClamp = 10.5f;
				gravity = 0.5833f;
				gravityClamp = 14;
			}
			else if(GameSession.level == 4)
			{
				speed = 25;
				thrust = 1.667f;
				thrustClamp = 12;
				gravity = 0.667f;
				gravityClamp = 16;
			}
			else
			{
				speed = 15f;
				thrust = 90/72f;
				thrustClamp = 9;
				gravity = 36/72f;
				gravityClamp = 12;
			}
			
			// Puffs share the smoke texture; their position, velocity, colour and scale are set
			// each time one is recycled in Update.
			smoke = new List<GameObject>(12);
			for(int i = 0; i < 12; i++)
			{
				GameObject temp = new GameObject();
				temp.sprite = smokePuff;
				smoke.Add(temp);
			}
			smokeIndex = 0;
			
			// Scale 0.15 is the starting size the crash branch multiplies up.
			crash = new GameObject(content.Load<Texture2D>("Images/notebook_crash"), new Vector2(-1000, -1000), Vector2.Zero);
			crash.scale = 0.15f;
			crash.setCenter();
			hitwait = 0;
						
			// Round counters and the static scoring fields are reset so a replayed round starts
			// from zero.
			hit_count = 0;
			countDown = 1.75f;
			score = 0;
			finalScore = 0;
			powerup_count = 0;
			powerup_multiplier = 0;
			powerUpTimer = 1f;
			
			// Piece i sits at x = i × the width of its floor texture; floor y = 680 − r × 75 (605
			// to 680) and the ceiling piece is 710 higher (−105 to −30). Both move at −(speed +
			// 5), e.g. −15 at level 0. Floor and ceiling velocities are set only here, so later
			// power-up speed gains do not change them.
			for(int i = 0; i < 22; i++)
			{
				Texture2D temp = asteroidTextures[random.Next(0,3)];				
				GameObject obj = new GameObject(temp, new Vector2(i*temp.Width, 680 - (((float)random.NextDouble()) * 75)), new Vector2(-speed - 5, 0));

				floor.objects.Add(obj);
				
				temp = asteroidTextures[random.Next(0,3)];
				// The ceiling piece reuses the floor piece's x, so both strips share the same
				// column spacing.
				GameObject obj2 = new GameObject(temp, new Vector2(obj.position.X, obj.position.Y - 710), new Vector2(-speed - 5, 0));
				
				ceiling.objects.Add(obj2);
			}
			
			// All four layers start with tiles at x = 0 and x = 1280; bg moves at −1, bg2 at −1/2,
			// bg3 at −1/4 and bg4 at −1/6.
			for(int i = 0; i < 2; i++)
			{
				GameObject tempBg;
				tempBg = new GameObject();
				tempBg.position = new Vector2(i*1280, 0);
				tempBg.velocity = new Vector2(bgSpeed, 0);
				tempBg.acceleration = Vector2.Zero;
                tempBg.color = bgColor;
				
				bg.objects.Add(tempBg);
			}
			
			for(int i = 0; i < 2; i++)
			{
				GameObject tempBg;
				tempBg = new GameObject();
				tempBg.position = new Vector2(i*1280, 0);
				tempBg.velocity = new Vector2(bgSpeed/2, 0);
				tempBg.acceleration = Vector2.Zero;
                tempBg.color = bgColor;
				
				bg2.objects.Add(tempBg);
			}
			
			for(int i = 0; i < 2; i++)
			{
				GameObject tempBg;
				tempBg = new GameObject();
				tempBg.position = new Vector2(i*1280, 0);
				tempBg.velocity = new Vector2(bgSpeed/4, 0);
				tempBg.acceleration = Vector2.Zero;
                tempBg.color = bgColor;
				
				bg3.objects.Add(tempBg);
			}

            for(int i = 0; i < 2; i++)
			{
				GameObject tempBg;
				tempBg = new GameObject();
				tempBg.position = new Vector2(i*1280, 0);
				tempBg.velocity = new Vector2(bgSpeed/6, 0);
				tempBg.acceleration = Vector2.Zero;
                tempBg.color = bgColor;
				
				bg4.objects.Add(tempBg);
			}

			// Obstacles start parked off screen with no velocity; Update moves one to the right
			// edge each time countDown expires.
			obstacles = new GameObjectManager(6);
			obstacles.objects.Add(new GameObject(asteroidTextures[0], new Vector2(-1000, -1000), Vector2.Zero));
			obstacles.objects.Add(new GameObject(asteroidTextures[0], new Vector2(-1000, -1000), Vector2.Zero));
			obstacles.objects.Add(new GameObject(asteroidTextures[0], new Vector2(-1000, -1000), Vector2.Zero));
			obstacles.objects.Add(new GameObject(asteroidTextures[0], new Vector2(-1000, -1000), Vector2.Zero));
			obstacles.objects.Add(new GameObject(asteroidTextures[0], new Vector2(-1000, -1000), Vector2.Zero));
			obstacles.objects.Add(new GameObject(asteroidTextures[0], new Vector2(-1000, -1000), Vector2.Zero));
					
			// Power-ups are pooled the same way; their alive flag, set on spawn and cleared on
			// pickup, controls drawing and collection.
			powerups = new GameObjectManager(4);
			powerups.objects.Add(new GameObject(content.Load<Texture2D>("Images/notebook_powerup"), new Vector2(-1000, -1000), Vector2.Zero));
			powerups.objects.Add(new GameObject(content.Load<Texture2D>("Images/notebook_powerup"), new Vector2(-1000, -1000), Vector2.Zero));
			powerups.objects.Add(new GameObject(content.Load<Texture2D>("Images/notebook_powerup"), new Vector2(-1000, -1000), Vector2.Zero));
			powerups.objects.Add(new GameObject(content.Load<Texture2D>("Images/notebook_powerup"), new Vector2(-1000, -1000), Vector2.Zero));
			
			// The looping engine plays from the start at volume 0; HandleInput raises the volume
			// while thrusting and lowers it on release, and the crash branch stops it.
			engine = content.Load<SoundEffect>("Audio/notebook_engine");
			engineSFX = engine.CreateInstance();
			engineSFX.IsLooped = true;
            engineSFX.Volume = 0f;
			engineSFX.Pitch = 0f;			
			engineSFX.Play();
			
			explosion = content.Load<SoundEffect>("Audio/notebook_explosion");
			explosionSFX = explosion.CreateInstance();
			explosionSFX.Volume = .45f;
			
			powerup = content.Load<SoundEffect>("Audio/notebook_powerup");
			powerupSFX = powerup.CreateInstance();
			powerupSFX.Volume = .25f;


			// scorePosition eases from x = −300 to 80 over 2 s on a decelerating curve, Apply
			// writing each value back into the field Draw reads; anim2 does the same for the speed
			// readout, starting 0.1 s later.
			scorePosition = new Vector2(-300, 135);
			var anim = new Vector2FromToAnimation(Game1.clockManager) {
				From = scorePosition,
                To = new Vector2(80, 135),
                Duration = 2.0,
                ProgressTransform = ProgressTransforms.Decelerate(8),
                Apply = v => scorePosition = v,
			};
			anim.Start();

            hiScorePosition = new Vector2(-300, 110);
            var anim2 = new Vector2FromToAnimation(Game1.clockManager)
            {
                From = hiScorePosition,
                To = new Vector2(90, 110),
                Duration = 2.0,
                BeginOffset = 0.1f,
                ProgressTransform = ProgressTransforms.Decelerate(8),
                Apply = v => hiScorePosition = v,
            };
            anim2.Start();

			// Discards the time spent loading, so the first Update does not receive one long
			// elapsed interval that would drain the timers at once.
			ScreenManager.Game.ResetElapsedTime();
		}

        /// <summary>
        /// Releases every asset loaded through content, textures, fonts and sounds alike.
        /// </summary>
        public override void UnloadContent()
        {			
			content.Unload();
        }
		
		#endregion
		
		#region Update
 
        /// <summary>
        /// Gameplay runs only while the screen is active. In flight the order is ship physics and
        /// obstacle hits, spawning, power-ups, floor and ceiling hits, smoke, backgrounds and
        /// finally scoring, so a hit found in an update still scores that update and switches to
        /// the crash branch from the next.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // Called outside the IsActive check, so screen transitions keep advancing while
            // gameplay is frozen.
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            if (IsActive)
            {
                var seconds = (float)gameTime.ElapsedGameTime.TotalSeconds;

                //=== ship is hit ===========================================
                if (hit_count > 0)
                {
                    // crashed is still false only on the first crash update, so the rumble fade
                    // starts once instead of every update.
                    if (!crashed)
                    {
                        var anim = new FloatFromToAnimation(Game1.clockManager)
                        {
                            From = vibration,
                            To = 0f,
                            Duration = 2.0,
                            ProgressTransform = ProgressTransforms.Decelerate(8),
                            Apply = v => vibration = v,
                        };
                        anim.Start();
                    }

                    //XNA vibration method
                    if (OptionsMenuScreen.vibration)
                        GamePad.SetVibration(ControllingPlayer.Value, vibration, vibration);
                    
                    // The engine stays stopped for the rest of the round.
                    engineSFX.Stop(); //stop engine

                    crashed = true; //flag crashed condition

                    // The crash sequence lasts 0.75 s of game time before the score is handed off.
                    hitwait += gameTime.ElapsedGameTime.TotalSeconds; //timer for crash

                    //draw crash object at ship position
                    crash.position = shipObject.position + new Vector2(25, 0);

                    //crash size increase behavior
                    if (crash.scale <= .75f)
                    {
                        // Fast growth, then near-still: from 0.15, five steps of ×1.4 give 0.21,
                        // 0.294, 0.412, 0.576 and 0.807; past 0.75 it grows only 0.1% per update.
                        crash.scale *= 1.4f;
                        // Red tints the far background layer from the first crash update.
                        bgColor = Color.Red;
                    }
                    else
                    {
                        crash.scale *= 1.001f;
                    }

                    //timer for crash
                    if (hitwait > .75)
                    {
                        // Restarting hitwait means this block cannot run again until another 0.75
                        // s have passed.
                        hitwait = 0;

                        // The score goes to the current player's processScores before the retry
                        // screen is pushed on top.
                        GameSession.currentPlayer().processScores(score, ControllingPlayer.Value);

                        //go to GameoverScreen
                        ScreenManager.AddScreen(new Notebook_Retry(), ControllingPlayer);
                    }
                }

                //=== ship is alive ==========================================
                else
                {
                    if (!pregame)
                    {
                        // One tick per flying update, not per second. Gravity is then added each
                        // update and clamped: at level 0 a ship at rest reaches the fall cap of 8
                        // after about 24 updates (24 × 0.333 ≈ 8).
                        tickTock++;

                        //---------------
                        // physics
                        //---------------
                        shipObject.velocity.Y += gravity;

                        //clamp
                        shipObject.velocity.Y = MathHelper.Clamp(shipObject.velocity.Y, -thrustClamp, gravityClamp);

                        //stops from moving off screen floor
                        if (shipObject.position.Y + shipObject.sprite.Height > 720)
                        {
                            // A ship whose bottom passes y = 720 is set back on the edge and its
                            // velocity reversed at 10%, so falling at 8 becomes −0.8 upward.
                            shipObject.position.Y = 720 - shipObject.sprite.Height;
                            shipObject.velocity.Y *= -.1f;
                        }

                        //stops from moving off screen ceiling
                        else if (shipObject.position.Y < 0)
                        {
                            // The top edge works the same way, turning −9 into +0.9.
                            shipObject.position.Y = 0;
                            shipObject.velocity.Y *= -.1f;
                        }

                        //update ship object
                        shipObject.Update(gameTime);


                        //particle engine stuff
                        particleEngine.EmitterLocation = shipObject.position + new Vector2(10, 28);
                        // The emitter tracks the ship at offset (10, 28); particles only start
                        // when HandleInput calls startParticles.
                        particleEngine.Update();


                        //obstacle behavior
                        foreach (GameObject obs in obstacles.objects)
                        {
                            // Touching any obstacle increments hit_count; several overlaps in one
                            // update add several hits, but only hit_count > 0 is tested.
                            if (obs.collidesWith(shipObject))
                            {
                                //flag ship hit condition
                                hit_count++;
                                explosionSFX.Play();
                            }

                            //updates the sprites moving across the screen
                            obs.Update(gameTime);
                        }

                        countDown -= gameTime.ElapsedGameTime.TotalSeconds;
                        if (countDown < 0)
                        {
                            //spawns in with different sprites most of the time
                            if (random.NextDouble() <= .95)
                            {
                                // With probability 0.95 the slot gets a random one of the four
                                // textures; otherwise it keeps its previous texture.
                                obstacles.objects[obstacles.index].sprite = asteroidTextures[random.Next(0, 4)];
                            }
                            
                            //spawn in obstacle
                            obstacles.objects[obstacles.index].position = new Vector2(1280, 500 - ((float)random.NextDouble()) * 400);
                            // y = 500 − r × 400 lies between just above 100 and 500. Speed is a
                            // random integer from speed − 5 up to speed − 1: at level 0 that is 5
                            // to 9, and the casts drop fractional gains, so speed 10.75 still
                            // gives 5 to 9.
                            obstacles.objects[obstacles.index].velocity = new Vector2(-random.Next((int)speed - 5, (int)speed), 0);

                            //level spawn rate behavior
                            if (GameSession.level <= 1)
                            {
                                // Levels 1 and below: gaps of 2.5, 2, 1.25, then 0.75 s as
                                // tickTock passes 500, 1250 and 2000; e.g. tickTock 800 gives 2 s.
                                if (tickTock < 500) countDown = 2.5f;
                                else if (tickTock < 1250) countDown = 2;
                                else if (tickTock < 2000) countDown = 1.25f;
                                else countDown = .75f;
                            }
                            else if (GameSession.level <= 2)
                            {
                                // Level 2 uses shorter gaps of 1.5, 1, 0.9, then 0.75 s; levels 3
                                // and above stay at 0.75 s.
                                if (tickTock < 500) countDown = 1.5f;
                                else if (tickTock < 1250) countDown = 1;
                                else if (tickTock < 2000) countDown = .9f;
                                else countDown = .75f;
                            }
                            else
                            {
                                countDown = .75f;
                            }


                            // After slot 5 the next spawn reuses slot 0, so at most six obstacles
                            // exist at once.
                            obstacles.index++;
                            //wrap spawn index
                            if (obstacles.index == obstacles.objects.Count())
                            {
                                obstacles.index = 0;
                            }
                        }

                        //powerup behavior
                        foreach (GameObject pup in powerups.objects)
                        {
                            // A collected power-up keeps moving and overlapping the ship, so the
                            // alive check makes each pickup count once.
                            if (pup.collidesWith(shipObject))
                            {
                                //check alive status
                                if (pup.alive)
                                {
                                    // Each pickup adds 0.25 to speed, raising later spawn
                                    // velocities and the score rate: at speed 15 an update adds 1
                                    // point, at 15.25 about 1.034.
                                    powerup_count++;
                                    powerupSFX.Play();
                                    explosionEngine.EmitterLocation = pup.position;
                                    // Burst of 250 particles at the pickup point.
                                    explosionEngine.startParticles(250);

                                    //increase speed of the game a bit for each power up gathered
                                    speed += .25f;
                                    pup.alive = false;
                                }
                            }
                            //update powerup object
                            pup.Update(gameTime);
                        }

                        //update engine for powerups
                        explosionEngine.Update();

                        powerUpTimer -= gameTime.ElapsedGameTime.TotalSeconds;
                        if (powerUpTimer < 0)
                        {
                            //spawn in powerup
                            powerups.objects[powerups.index].position = new Vector2(1280, 500 - ((float)random.NextDouble()) * 400);
                            // Power-ups spawn at x = 1280 and y 100 to 500 like obstacles, moving
                            // at −(speed − 5), e.g. −5 at level 0; alive makes them visible and
                            // collectable.
                            powerups.objects[powerups.index].velocity = new Vector2(-(speed - 5), 0);
                            powerups.objects[powerups.index].alive = true;

                            powerUpTimer = 2.5f;

                            powerups.index++;
                            //wrap spawn index
                            if (powerups.index == powerups.objects.Count())
                            {
                                powerups.index = 0;
                            }
                        }
                    }

                    //ceiling behavior
                    foreach (GameObject ceil in ceiling.objects)
                    {
                        // Floor and ceiling collisions are checked even during pregame.
                        if (ceil.collidesWith(shipObject))
                        {
                            hit_count++;
                            explosionSFX.Play();
                        }

                        //wrap screens back around offscreen
                        if (ceil.position.X < -65)
                        {
                            // A ceiling piece past x = −65 jumps to x = 1280 with y from −80 to
                            // −15 and skips its Update that pass.
                            ceil.position = new Vector2(1280, -15 - ((float)random.NextDouble()) * 65);
                        }
                        else
                        {
                            ceil.Update(gameTime);
                        }
                    }

                    foreach (GameObject flr in floor.objects)
                    {
                        if (flr.collidesWith(shipObject))
                        {
                            hit_count++;
                            explosionSFX.Play();
                        }

                        //wrap screens back around offscreen
                        if (flr.position.X < -65)
                        {
                            // Floor pieces return to y between 605 and 680, the same band used at
                            // load.
                            flr.position = new Vector2(1280, 680 - ((float)random.NextDouble()) * 75);
                        }
                        else
                        {
                            flr.Update(gameTime);
                        }
                    }

                    countDown2 -= gameTime.ElapsedGameTime.TotalSeconds;
                    // Every 0.05 s a puff is emitted at offset (5, 12) from the ship position,
                    // moving at −(speed + 7) with its scale reset to 0.1.
                    if (countDown2 < 0)
                    {
                        //spawn smoke from tip of ship
                        smoke[smokeIndex].position = shipObject.position + new Vector2(5, 12);
                        smoke[smokeIndex].velocity = new Vector2(-speed - 7, 0);
                        smoke[smokeIndex].acceleration = Vector2.Zero;
                        smoke[smokeIndex].color = Color.White;
                        smoke[smokeIndex].scale = .1f;

                        //reset timer to spawn smoke			
                        countDown2 = .05f;
                        smokeIndex++;
                    }

                    // smokeIndex wraps after 12, so each puff is reused after 12 emissions, about
                    // 0.6 s.
                    if (smokeIndex == 12)
                    {
                        smokeIndex = 0;
                    }

                    foreach (GameObject temp in smoke)
                    {
                        temp.Update(gameTime);
                        // Puffs grow 0.02 per update, e.g. from 0.1 to 0.3 after 10 updates.
                        temp.scale += .02f;
                    }

                    //=== background behavior ================================	
                    foreach (GameObject temp in bg.objects)
                    {
                        //wrap screens back around offscreen
                        if (temp.position.X < -1280)
                        {
                            // A tile past x = −1280 is fully off screen and jumps to 1280, just
                            // right of the other tile, which is then near 0.
                            temp.position.X = 1280;
                        }
                        else
                        {
                            // Only bg, bg2 and bg3 are moved here.
                            temp.Update(gameTime);
                        }
                    }


                    //=== background behavior ================================	
                    foreach (GameObject temp in bg2.objects)
                    {
                        //wrap screens back around offscreen
                        if (temp.position.X < -1280)
                        {
                            temp.position.X = 1280;
                        }
                        else
                        {
                            temp.Update(gameTime);
                        }
                    }

                    //=== background behavior ================================	
                    foreach (GameObject temp in bg3.objects)
                    {
                        //wrap screens back around offscreen
                        if (temp.position.X < -1280)
                        {
                            temp.position.X = 1280;
                        }
                        else
                        {
                            temp.Update(gameTime);
                        }
                    }

                    // Each update adds (speed/15)²: level 2 (speed 15) adds 1, level 0 (speed 10)
                    // adds 0.444 and level 4 (speed 25) about 2.78; raw_score keeps the fraction
                    // and score is its rounded value.
                    if (!pregame)
                    {
                        //--------------------
                        // scoring system
                        //--------------------
                        raw_score += (speed / 15) * (speed / 15);
                        score = (int)Math.Round(raw_score);
                        // Set to 100 on every scoring update.
                        powerup_multiplier = 100;
                    }
                }
            }
        }

		#endregion

		#region Handle Input

        /// <summary>
        /// Responds to user input.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            // Null input throws; the keyboard and gamepad states are then read for the controlling
            // player's index.
            if (input == null)
                throw new ArgumentNullException("input");

            // Look up inputs for the active player profile.
            int playerIndex = (int)ControllingPlayer.Value;

            var keyboardState = input.CurrentKeyboardStates[playerIndex];
			var gamePadState = input.CurrentGamePadStates[playerIndex];

            // The game pauses either if the user presses the pause button, or if
            // they unplug the active gamepad.

            bool gamePadDisconnected = !gamePadState.IsConnected &&
                                       input.GamePadWasConnected[playerIndex];

            // Pause when requested or when a previously connected pad is unplugged; no other input
            // is handled in that call.
            if (input.IsPauseGame(ControllingPlayer) || gamePadDisconnected)
            {
                ScreenManager.AddScreen(new PauseMenuScreen(), ControllingPlayer);
            }
            else
            {
                if (keyboardState.IsKeyDown(Keys.Space) ||
                    gamePadState.IsButtonDown(Buttons.A))
                {
                    // The first press only clears pregame; thrust begins on later calls while the
                    // key or button is held.
                    if (pregame)
                    {
                        pregame = false;
                    }
                    else
                    {
                        //--------------
                        // THRUSTER
                        //--------------
                        if (hit_count <= 0)
                        {
                            // Each call while held subtracts thrust, limited to thrustClamp upward
                            // once Update clamps it; input is ignored after a hit.
                            shipObject.velocity.Y -= thrust;

                            particleEngine.startParticles(3);

                            //VIBRATION TO GAMEPAD
                            if (OptionsMenuScreen.vibration)
                                GamePad.SetVibration(ControllingPlayer.Value, 0.4f, 0.6f);

                            //engine behaviors
                            var engineSpeed = .01f;
                            // Volume climbs 0.01 per call and stops near 0.2, since it may only
                            // rise while at or below 0.19.
                            if (engineSFX.Volume <= .2f - engineSpeed)
                            {
                                engineSFX.Volume += engineSpeed;
                            }

                            // Slight nose-up tilt of −0.04 radians while thrusting; release resets
                            // it to 0.
                            shipObject.rotation = -.04f;
                        }
                    }
                }
                else
                {
                    //engine behaviors
                    var engineSpeed = .1f;
                    // On release volume falls 0.1 per call while at least 0.1 remains, so from 0.2
                    // it fades in about two calls; rumble is cleared regardless of the vibration
                    // option.
                    if (engineSFX.Volume >= engineSpeed)
                    {
                        engineSFX.Volume -= engineSpeed;
                    }

                    //VIBRATION TO GAMEPAD
                    GamePad.SetVibration(ControllingPlayer.Value, 0.0f, 0.0f);

                    shipObject.rotation = 0;
                }
            }
        }

		#endregion

        #region Draw

        /// <summary>
        /// Draws the gameplay screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // Purple shows only where no background tile covers.
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.Purple, 0, 0);
    
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);

			// Default Begin draws in call order, so the sequence below is the layering:
			// backgrounds, floor and ceiling, smoke, HUD, fire, ship, obstacles, power-ups, crash,
			// prompt, pickup burst.
			spriteBatch.Begin();
			
			// bg4's tiles show background1 in bgColor at full alpha; the nearer layers use
			// background4, background3 and background2 in DimGray.
			foreach (GameObject thisBg in bg4.objects)
			spriteBatch.Draw(background1, thisBg.position, null, new Color(bgColor.R, bgColor.G, bgColor.B, (byte)255), thisBg.rotation, Vector2.Zero, 1, SpriteEffects.None, 0);
				
			foreach (GameObject thisBg in bg3.objects)
			    spriteBatch.Draw(background4, thisBg.position, null, Color.DimGray, thisBg.rotation, Vector2.Zero, 1, SpriteEffects.None, 0);
				
			foreach (GameObject thisBg in bg2.objects)
			spriteBatch.Draw(background3, thisBg.position, null, Color.DimGray, thisBg.rotation, Vector2.Zero, 1, SpriteEffects.None, 0);
				
			foreach (GameObject thisBg in bg.objects)
			spriteBatch.Draw(background2, thisBg.position, null, Color.DimGray, thisBg.rotation, Vector2.Zero, 1, SpriteEffects.None, 0);
			
			floor.Draw(spriteBatch);
			
			ceiling.Draw(spriteBatch);

			foreach (GameObject temp in smoke)
			    spriteBatch.Draw(smokePuff, temp.position, null, temp.color, temp.rotation, temp.center, temp.scale, SpriteEffects.None, 0);
			
			// Power-up icon at 30% scale beside the speed readout.
			spriteBatch.Draw(powerupTexture, hiScorePosition + new Vector2(0, 2), null, Color.White, 0, Vector2.Zero, .3f, SpriteEffects.None, 0);

            // The readout is speed/10: 10 shows 1 and 15.5 shows 1.55.
            var numSpeed = speed / 10;
            var numSpeedText = new TextObject(numSpeed.ToString(), nevis24, hiScorePosition + new Vector2(35, 0));
            numSpeedText.textColor = new Color(50, 50, 50);
            numSpeedText.DrawWithStroke(spriteBatch, 0, new Color(75, 75, 135));
 
			var scoreText = new TextObject(score.ToString(), nevis72, scorePosition);
			scoreText.textColor = new Color(50, 50, 50);
            scoreText.DrawWithStroke(spriteBatch, 0, new Color(75, 75, 135));
			
			particleEngine.Draw(spriteBatch);
			
			spriteBatch.Draw(shipObject.sprite, shipObject.position, null, shipObject.color, shipObject.rotation, shipObject.center, 1f, SpriteEffects.None, 0);
			
			foreach (GameObject obs in obstacles.objects)
			spriteBatch.Draw(obs.sprite, obs.position, null, obs.color, obs.rotation, obs.center, obs.scale, SpriteEffects.None, 0);
				
			foreach (GameObject pup in powerups.objects)
			{
				if (pup.alive)
				spriteBatch.Draw(pup.sprite, pup.position, null, pup.color, pup.rotation, pup.center, pup.scale, SpriteEffects.None, 0);
			}
			
			crash.Draw(spriteBatch);

			if (pregame)
			{
                // The prompt's x follows scorePosition, so it slides in with the score.
                var tipText = new TextObject("PRESS A TO BEGIN", nevis72, new Vector2(scorePosition.X + 85, 300));
                tipText.textColor = new Color(50, 50, 50);
                tipText.DrawWithStroke(spriteBatch, 0, new Color(75, 75, 135));
			}

            //powerups
            explosionEngine.Draw(spriteBatch);
                        

    	    spriteBatch.End();
    
            // If the game is transitioning between screens, this darkens it.
            if (TransitionPosition > 0)
                ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
        }

		#endregion
    }
}
