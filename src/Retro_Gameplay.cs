/*
 * A side-scrolling flying game screen in which a ship is steered vertically between scrolling rock
 * walls while obstacles and powerups arrive from the right. LoadContent sets the level's physics
 * from GameSession.level and fills fixed pools of reusable objects: 22 floor and 22 ceiling rocks,
 * six obstacles, four powerups, twelve smoke puffs and four two-tile background layers.
 * HandleInput ends the pregame state on the first Space/A press and afterwards applies thrust
 * while it is held. Update applies gravity, recycles pooled objects on countdown timers, counts
 * collisions in hit_count and accumulates score. Once hit_count is positive, Update plays a crash
 * sequence, then submits the score and adds the retry screen.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using ZoomEngine.Animation;
#endregion

namespace CALBERA
{
	/// <summary>
	/// Gameplay screen; every pool and timer it uses is rebuilt in LoadContent, so each load starts
	/// a fresh run.
	/// </summary>
	class Retro_Gameplay : GameScreen
	{
		private ContentManager content;

		/// <summary>
		/// Large font for the score and the pregame prompt.
		/// </summary>
		private SpriteFont nevis72;
		/// <summary>
		/// Small font for the speed readout next to the powerup icon.
		/// </summary>
		private SpriteFont nevis24;

		/// <summary>
		/// Exhaust particles: each held-thrust input starts 3 particles, and Update moves the
		/// emitter to the ship every frame.
		/// </summary>
		private ParticleEngine particleEngine;
		private List<Texture2D> textures;

		/// <summary>
		/// Powerup burst: 250 particles start at the collected powerup's position.
		/// </summary>
		private ParticleEngine explosionEngine;
		private List<Texture2D> explosionTextures;

		private Texture2D smokePuff;
		/// <summary>
		/// Ring buffer of 12 smoke puffs; smokeIndex is the next slot to overwrite.
		/// </summary>
		private List<GameObject> smoke;
		private int smokeIndex;

		/// <summary>
		/// Parked at (-1000, -1000) until a hit; from then on it follows the ship and grows.
		/// </summary>
		private GameObject crash;

		private Texture2D powerupTexture;
		private List<Texture2D> asteroidTextures;
		private Texture2D background1, background2, background3, background4;
		/// <summary>
		/// Parallax layers of two tiles each; Update scrolls and wraps bg, bg2 and bg3, while Draw
		/// renders all four.
		/// </summary>
		private GameObjectManager bg, bg2, bg3, bg4;
		/// <summary>
		/// Starts white and becomes red during the crash; Draw uses it only to tint the bg4 layer.
		/// </summary>
		private Color  bgColor;
		private float bgSpeed;

		GameObject shipObject;
		GameObjectManager ceiling, floor, obstacles, powerups;
		Vector2 scorePosition, hiScorePosition;

		/// <summary>
		/// thrust is subtracted from the vertical velocity on each held input and gravity is added
		/// on each update; the velocity is then clamped to [-thrustClamp, gravityClamp]. speed
		/// drives obstacle, powerup, smoke and score rates.
		/// </summary>
		float thrust, thrustClamp, gravity, gravityClamp, speed;

		/// <summary>
		/// Public statics, reset to zero in LoadContent; score is what gets submitted when the
		/// crash sequence ends.
		/// </summary>
		public static int score, finalScore, powerup_count, powerup_multiplier;

		/// <summary>
		/// Any collision increments this; while it is positive, Update runs the crash branch and
		/// HandleInput ignores thrust.
		/// </summary>
		int hit_count = 0;

		/// <summary>
		/// hitwait counts seconds since the crash; countDown, countDown2 and powerUpTimer are the
		/// obstacle, smoke and powerup spawn timers, in seconds.
		/// </summary>
		public double hitwait, countDown, countDown2, powerUpTimer;
		Random random = new Random();
		/// <summary>
		/// Ensures the vibration fade animation is started only once per crash.
		/// </summary>
		bool crashed = false;

        /// <summary>
        /// Rumble strength during the crash, animated from 1 down to 0.
        /// </summary>
        float vibration = 1f;
		/// <summary>
		/// Until the first Space/A press, gravity, obstacles, powerups and scoring are skipped, but
		/// the walls, smoke and backgrounds keep scrolling.
		/// </summary>
		private bool pregame = true;
		private SoundEffect engine, explosion, powerup;
		private SoundEffectInstance engineSFX, explosionSFX, powerupSFX;

		Texture2D scoreBG;
		/// <summary>
		/// Counts updates after pregame ends; it selects the obstacle spawn interval.
		/// </summary>
		int tickTock;
		/// <summary>
		/// Fractional score accumulator; score is its rounded value.
		/// </summary>
		float raw_score;

		/// <summary>
		/// Sets the screen's fade-in and fade-out durations.
		/// </summary>
		public Retro_Gameplay()
		{
			TransitionOnTime = TimeSpan.FromSeconds(1.5);
			TransitionOffTime = TimeSpan.FromSeconds(0.5);
		}

		public override void LoadContent()
		{
			// Creates the ContentManager once, so a reload reuses it.
			if (content == null)
				content = new ContentManager(ScreenManager.Game.Services, "Content");

			nevis72 = content.Load<SpriteFont>("Fonts/Nevis72");
			nevis24 = content.Load<SpriteFont>("Fonts/Nevis24");
			scoreBG = content.Load<Texture2D>("Images/retry_score_bg");
			background1 = content.Load<Texture2D>("Images/retro_bg");
			background2 = content.Load<Texture2D>("Images/retro_bg_2");
			background3 = content.Load<Texture2D>("Images/retro_bg_3");
			background4 = content.Load<Texture2D>("Images/retro_bg_4");
			smokePuff = content.Load<Texture2D>("Images/retro_smoke");

			// Indices 0 to 5. The walls use 0 to 2 (the upper bound of Random.Next is exclusive).
			// Obstacles usually use 0 to 3 and, 5% of the time, 4 or 5.
			asteroidTextures = new List<Texture2D>();

			asteroidTextures.Add(content.Load<Texture2D>("Images/retro_obstacle_1"));
			asteroidTextures.Add(content.Load<Texture2D>("Images/retro_obstacle_2"));
			asteroidTextures.Add(content.Load<Texture2D>("Images/retro_obstacle_3"));
			asteroidTextures.Add(content.Load<Texture2D>("Images/retro_obstacle_4"));
			asteroidTextures.Add(content.Load<Texture2D>("Images/retro_obstacle_5"));
			asteroidTextures.Add(content.Load<Texture2D>("Images/retro_obstacle_6"));
			
			#region particles
			textures = new List<Texture2D>();
			textures.Add(content.Load<Texture2D>("Images/retro_obstacle_1"));
			// The starting emitter position is replaced each update by the ship's position.
			particleEngine = new ParticleEngine(textures, new Vector2(400, 300));

			//Explosion
			explosionTextures = new List<Texture2D>();
			explosionTextures.Add(content.Load<Texture2D>("Images/circle"));
			explosionEngine = new ParticleEngine(explosionTextures, new Vector2(400, 300));

			// The mode strings select each engine's particle behaviour.
			particleEngine.mode = "rocket";
			explosionEngine.mode = "powerup";
			#endregion
			powerupTexture = content.Load<Texture2D>("Images/retro_powerup");
			// Each layer holds two tiles placed 1280 apart, so together they cover the screen
			// while scrolling.
			bg = new GameObjectManager(2);
			bg2 = new GameObjectManager(2);
			bg3 = new GameObjectManager(2);
			bg4 = new GameObjectManager(2);
			bgColor = Color.White;
			bgSpeed = -1;

			// 22 pieces per wall, laid side by side at startup.
			ceiling = new GameObjectManager(22);
			floor = new GameObjectManager(22);

			// Ship starts at (400, 450) with an upward velocity of 5.
			shipObject = new GameObject(
				content.Load<Texture2D>("Images/retro_ship"),
				new Vector2(400, 450),
				new Vector2(0, -5));
			// Per-level physics; in every case thrust is 2.5 times gravity (level 2: 75/60 = 1.25
			// against 30/60 = 0.5), and unknown levels reuse level 2's values.
			switch (GameSession.level)
			{
				case 0:
					#region level one
					speed = 10;
					thrust = 0.8333f;
					thrustClamp = 6;
					gravity = 0.333f;
					gravityClamp = 8;
					#endregion
					break;
				case 1:
					#region level two
					speed = 12.5f;
					thrust = 1.041667f;
					thrustClamp = 7.5f;
					gravity = 0.41667f;
					gravityClamp = 10;
					#endregion
					break;
				case 2:
					#region level three
					speed = 15;
					thrust = 75f/60f;
					thrustClamp = 9f;
					gravity = 30f/60f;
					gravityClamp = 12;
					#endregion
					break;
				case 3:
					#region level four
					speed = 20;
					thrust = 1.45833f;
					thrustClamp = 10.5f;
					gravity = 0.5833f;
					gravityClamp = 14;
					#endregion
					break;
				case 4:
					#region level five
					speed = 25;
					thrust = 1.667f;
					thrustClamp = 12f;
					gravity = 0.667f;
					gravityClamp = 16;
					#endregion
					break;
				default:
					#region defualt
					speed = 15;
					thrust = 75f/60f;
					thrustClamp = 9f;
					gravity =30f/60f;
					gravityClamp = 12;
					#endregion
					break;
			}

			// Fixed pool of 12 puffs that are repositioned, never reallocated.
			smoke = new List<GameObject>(12);

			for (int i = 0; i < 12; i++)
			{
				GameObject gObj = new GameObject();
				gObj.sprite = smokePuff;
				smoke.Add(gObj);
			}
			smokeIndex = 0;

			crash = new GameObject(
				content.Load<Texture2D>("Images/retro_crash"),
				new Vector2(-1000, -1000),
				Vector2.Zero);
			crash.scale = 0.15f;
			crash.setCenter();

			hitwait = 0;
			hit_count = 0;
			// First obstacle spawns 1.75 seconds after pregame ends.
			countDown = 1.75;
			score = 0;
			finalScore = 0;
			powerup_count = 0;
			powerup_multiplier = 0;
			powerUpTimer = 1;

			// Floor rock i sits at x = i * its texture width, with y between 605 and 680; its
			// ceiling partner shares that x, 710 higher (y between -105 and -30). Both move at
			// -speed - 5, e.g. -15 on level 0. This velocity is set only here, so later powerup
			// speed-ups do not change it.
			for (int i = 0; i < 22; i++)
			{
				Texture2D t = asteroidTextures[random.Next(0, 3)];
				GameObject g = new GameObject(
					t,
					new Vector2(i * t.Width, 680 - ((float)random.NextDouble() * 75f)),
					new Vector2(-speed - 5, 0));
				floor.objects.Add(g);

				t = asteroidTextures[random.Next(0, 3)];
				g = new GameObject(
					t,
					new Vector2(g.position.X, g.position.Y - 710),
					new Vector2(-speed - 5, 0));
				ceiling.objects.Add(g);
			}
			// Farthest-moving layer moves at bgSpeed; the next layers use half, a quarter and a
			// sixth of it.
			for (int i = 0; i < 2; i++)
			{
				GameObject g = new GameObject();
				g.position = new Vector2(i * 1280, 0);
				g.velocity = new Vector2(bgSpeed, 0);
				g.acceleration = Vector2.Zero;
				g.color = bgColor;
				bg.objects.Add(g);
			}
			for (int i = 0; i < 2; i++)
			{
				GameObject g = new GameObject();
				g.position = new Vector2(i * 1280, 0);
				g.velocity = new Vector2(bgSpeed / 2, 0);
				g.acceleration = Vector2.Zero;
				g.color = bgColor;
				bg2.objects.Add(g);
			}
			for (int i = 0; i < 2; i++)
			{
				GameObject g = new GameObject();
				g.position = new Vector2(i * 1280, 0);
				g.velocity = new Vector2(bgSpeed / 4, 0);
				g.acceleration = Vector2.Zero;
				g.color = bgColor;
				bg3.objects.Add(g);
			}
			for (int i = 0; i < 2; i++)
			{
				GameObject g = new GameObject();
				g.position = new Vector2(i * 1280, 0);
				g.velocity = new Vector2(bgSpeed / 6, 0);
				g.acceleration = Vector2.Zero;
				g.color = bgColor;
				bg4.objects.Add(g);
			}
			// Six obstacles parked off-screen with zero velocity until the spawn timer assigns
			// them in round-robin order.
			obstacles = new GameObjectManager(6);
			obstacles.objects.Add(new GameObject(asteroidTextures[0], new Vector2(-1000, -1000), Vector2.Zero));
			obstacles.objects.Add(new GameObject(asteroidTextures[0], new Vector2(-1000, -1000), Vector2.Zero));
			obstacles.objects.Add(new GameObject(asteroidTextures[0], new Vector2(-1000, -1000), Vector2.Zero));
			obstacles.objects.Add(new GameObject(asteroidTextures[0], new Vector2(-1000, -1000), Vector2.Zero));
			obstacles.objects.Add(new GameObject(asteroidTextures[0], new Vector2(-1000, -1000), Vector2.Zero));
			obstacles.objects.Add(new GameObject(asteroidTextures[0], new Vector2(-1000, -1000), Vector2.Zero));
			// Four powerups, likewise parked and cycled round-robin; only those marked alive are
			// drawn or collected.
			powerups = new GameObjectManager(4);
			powerups.objects.Add(new GameObject(
				content.Load<Texture2D>("Images/retro_powerup"),
				new Vector2(-1000, -1000),
				Vector2.Zero));
			powerups.objects.Add(new GameObject(
				content.Load<Texture2D>("Images/retro_powerup"),
				new Vector2(-1000, -1000),
				Vector2.Zero));
			powerups.objects.Add(new GameObject(
				content.Load<Texture2D>("Images/retro_powerup"),
				new Vector2(-1000, -1000),
				Vector2.Zero));
			powerups.objects.Add(new GameObject(
				content.Load<Texture2D>("Images/retro_powerup"),
				new Vector2(-1000, -1000),
				Vector2.Zero));

			// The engine loop starts silent; HandleInput raises its volume in 0.01 steps up to
			// about 0.1 and lowers it again.
			engine = content.Load<SoundEffect>("Audio/retro_engine");
			engineSFX = engine.CreateInstance();
			engineSFX.IsLooped = true;
			engineSFX.Volume = 0f;
			engineSFX.Pitch = 0f;
			engineSFX.Play();

			explosion = content.Load<SoundEffect>("Audio/retro_explosion_2");
			explosionSFX = explosion.CreateInstance();
			explosionSFX.Volume = 0.35f;

			powerup = content.Load<SoundEffect>("Audio/retro_powerup");
			powerupSFX = powerup.CreateInstance();
			powerupSFX.Volume = 0.1f;

            // The score label slides in from x = -300 to x = 80 over 2 seconds, decelerating; the
            // Apply lambda writes the field on each clock tick.
            scorePosition = new Vector2(-300, 135);
            var animation = new Vector2FromToAnimation(Game1.clockManager)
                            {
                                From = scorePosition,
                                To = new Vector2(80, 135),
                                Duration = 2,
                                ProgressTransform = ProgressTransforms.Decelerate(8f),
                                Apply = v => scorePosition = v,
                            };
            animation.Start();

            hiScorePosition = new Vector2(-300, 110);
            // Same slide for the speed readout, starting 0.1 seconds later.
            var animation2 = new Vector2FromToAnimation(Game1.clockManager)
                             {
                                 From = hiScorePosition,
                                 To = new Vector2(90, 110),
                                 Duration = 2,
                                 BeginOffset = 0.1f,
                                 ProgressTransform = ProgressTransforms.Decelerate(8f),
                                 Apply = v => hiScorePosition = v,
                             };
            animation2.Start();

			// once the load has finished, we use ResetElapsedTime to tell the game's
			// timing mechanism that we have just finished a very long frame, and that
			// it should not try to catch up.
			ScreenManager.Game.ResetElapsedTime();
		}

		/// <summary>
		/// Releases everything loaded through this screen's ContentManager.
		/// </summary>
		public override void UnloadContent()
		{
			content.Unload();
		}

		public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
		{
			base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

			if (IsActive)
			{
				float deltaTime = (float)gameTime.ElapsedGameTime.TotalSeconds;

				// Crash branch: it replaces all movement, spawning and scoring for the rest of the
				// run.
				if (hit_count > 0)
				{
					if (!crashed)
					{
                        // Fades the rumble from its current strength to 0 over 2 seconds.
                        var animation = new FloatFromToAnimation(Game1.clockManager)
                                        {
                                            From = vibration,
                                            To = 0f,
                                            Duration = 2,
                                            ProgressTransform = ProgressTransforms.Decelerate(8f),
                                            Apply = v => vibration = v,
                                        };
                        animation.Start();
						crashed = true;
					}
					if (OptionsMenuScreen.vibration)
						GamePad.SetVibration(ControllingPlayer.Value, vibration, vibration);
					// Called every frame of the crash so the engine loop stays silent.
					engineSFX.Stop();

					hitwait += gameTime.ElapsedGameTime.TotalSeconds;

					crash.position = shipObject.position + new Vector2(25, 0);
					// From 0.15 the scale is multiplied by 1.4 on each update: 0.21, 0.294, 0.41,
					// 0.58, 0.81. After those five steps it passes 0.75 and then grows only by
					// 0.1% per update.
					if (crash.scale <= 0.75)
					{
						crash.scale *= 1.4f;
						bgColor = Color.Red;
					}
					else
					{
						crash.scale *= 1.001f;
					}
					// After 0.75 seconds of crash time, the score goes to the current player and
					// the retry screen is pushed; hitwait is then zeroed.
					if (hitwait > 0.75)
					{
						hitwait = 0;
						GameSession.currentPlayer().processScores(score, ControllingPlayer.Value);
						ScreenManager.AddScreen(new Retro_Retry(), ControllingPlayer);
					}
				}
				else
				{
					if (!pregame)
					{
						tickTock++;
						// Gravity is added and then clamped; on level 0, for example, the vertical
						// velocity stays within [-6, 8].
						shipObject.velocity.Y += gravity;
						shipObject.velocity.Y =
							MathHelper.Clamp(shipObject.velocity.Y, -thrustClamp, gravityClamp);
						// Keeps the ship inside the 720-pixel-high field; hitting an edge reverses
						// and damps the velocity, so 8 becomes -0.8.
						if (shipObject.position.Y + shipObject.sprite.Height > 720)
						{
							shipObject.position.Y = 720 - shipObject.sprite.Height;
							shipObject.velocity.Y = shipObject.velocity.Y * -0.1f;
						}
						else if (shipObject.position.Y < 0)
						{
							shipObject.position.Y = 0;
							shipObject.velocity.Y = shipObject.velocity.Y * -0.1f;
						}
						shipObject.Update(gameTime);

						particleEngine.EmitterLocation = shipObject.position + new Vector2(10, 28);
						particleEngine.Update();

						// Every overlapping obstacle adds a hit, so one frame can add several;
						// obstacles also bounce vertically between y = 100 and y = 500.
						foreach (GameObject g in obstacles.objects)
						{
							if (g.collidesWith(shipObject))
							{
								hit_count++;
								explosionSFX.Play();
							}
							if (g.position.Y < 100)
							{
								g.velocity.Y = g.velocity.Y * -1;
							}
							else if (g.position.Y > 500)
							{
								g.velocity.Y = g.velocity.Y * -1;
							}
							g.Update(gameTime);
						}

						countDown -= gameTime.ElapsedGameTime.TotalSeconds;
						if (countDown < 0)
						{
							// Reuses the next pooled obstacle, picking a rare texture (4 or 5)
							// with 5% probability.
							if (random.NextDouble() > 0.95)
							{
								obstacles.objects[obstacles.index].sprite = asteroidTextures[random.Next(4, 6)];
							}
							else
							{
								obstacles.objects[obstacles.index].sprite = asteroidTextures[random.Next(0, 4)];
							}

							// Chooses the vertical drift direction at random, giving a vertical
							// velocity of +2 or -2.
							int y = 0;
							if (random.NextDouble() > 0.5) y = -1;
							else y = 1;
							// Spawns at the right edge (x = 1280) with y between 100 and 500.
							obstacles.objects[obstacles.index].position =
								new Vector2(1280, 500 - ((float)random.NextDouble() * 400));
							obstacles.objects[obstacles.index].velocity = new Vector2(-speed, 2 * y);

							// The next interval shrinks as tickTock grows; on level 0 or 1 it is 2
							// seconds at tickTock 600, on level 2 it is 1 second, and on level 3
							// and above it is always 0.75 seconds.
							if (GameSession.level <= 1)
							{
								if (tickTock < 500) countDown = 2.5f;
								else if (tickTock < 1250) countDown = 2f;
								else if (tickTock < 2000) countDown = 1.25f;
								else countDown = 0.75f;
							}
							else if (GameSession.level <= 2)
							{
								if (tickTock < 500) countDown = 1.5f;
								else if (tickTock < 1250) countDown = 1f;
								else if (tickTock < 2000) countDown = 0.9f;
								else countDown = 0.75f;
							}
							else
							{
								countDown = 0.75f;
							}
							// Wraps so the oldest obstacle is the one reused.
							obstacles.index++;
							if (obstacles.index == obstacles.objects.Count())
							{
								obstacles.index = 0;
							}
						}

						foreach (GameObject pu in powerups.objects)
						{
							if (pu.collidesWith(shipObject))
							{
								// The alive check makes each powerup count once even though it
								// keeps overlapping the ship for several frames.
								if (pu.alive)
								{
									powerup_count++;
									powerupSFX.Play();
									explosionEngine.EmitterLocation = pu.position;
									explosionEngine.startParticles(250);
									// A higher speed affects only later spawns, the smoke and the
									// score rate, not the walls.
									speed += 0.25f;
									pu.alive = false;
								}
							}
							pu.Update(gameTime);
						}
						explosionEngine.Update();

						powerUpTimer -= gameTime.ElapsedGameTime.TotalSeconds;
						if (powerUpTimer < 0)
						{
							if (random.NextDouble() > 0.95)
							{
							}
							else
							{
							}
							// Spawns a powerup every 2.5 seconds at x = 1280, moving at -(speed -
							// 5), slower than the obstacles.
							powerups.objects[powerups.index].position =
								new Vector2(1280, 500 - ((float)random.NextDouble() * 400));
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
					// Wall pieces that pass x = -65 jump back to x = 1280 at a new random height
					// instead of moving that frame.
					foreach (GameObject c in ceiling.objects)
					{
						if (c.collidesWith(shipObject))
						{
							hit_count++;
							explosionSFX.Play();
						}
						if (c.position.X < -65)
						{
							c.position = new Vector2(1280, -15 - ((float)random.NextDouble() * 65));
						}
						else
						{
							c.Update(gameTime);
						}
					}
					foreach (GameObject f in floor.objects)
					{
						if (f.collidesWith(shipObject))
						{
							hit_count++;
							explosionSFX.Play();
						}
						if (f.position.X < -65)
						{
							// Floor pieces reappear with y between 605 and 680.
							f.position = new Vector2(1280, 680 - ((float)random.NextDouble() * 75));
						}
						else
						{
							f.Update(gameTime);
						}
					}

					// A puff is emitted every 0.05 seconds, so each of the 12 slots lives about
					// 0.6 seconds before reuse. Each puff starts at scale 0.1 and grows by 0.02
					// per update.
					countDown2 -= gameTime.ElapsedGameTime.TotalSeconds;
					if (countDown2 < 0)
					{
						smoke[smokeIndex].position = shipObject.position + new Vector2(5, 12);
						smoke[smokeIndex].velocity = new Vector2(-speed - 7, 0);
						smoke[smokeIndex].acceleration = Vector2.Zero;
						smoke[smokeIndex].color = Color.White;
						smoke[smokeIndex].scale = 0.1f;
						countDown2 = 0.05f;
						smokeIndex++;
					}
					// Wraps after the increment, so the index is always 0 to 11 when used above.
					if (smokeIndex == 12)
					{
						smokeIndex = 0;
					}
					foreach (GameObject s in smoke)
					{
						s.Update(gameTime);
						s.scale += 0.02f;
					}
					// A tile that passes x = -1280 jumps to x = 1280, behind its partner.
					foreach (GameObject g in bg.objects)
					{
						if (g.position.X < -1280)
						{
							g.position.X = 1280;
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
							g.position.X = 1280;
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
							g.position.X = 1280;
						}
						else
						{
							g.Update(gameTime);
						}
					}

					if (!pregame)
					{
						// Per update the score grows by (speed/15)²: about 0.44 at speed 10, 1 at
						// speed 15 and 2.78 at speed 25.
						raw_score += (speed / 15f) * (speed / 15f);
						score = (int)Math.Round(raw_score);
						powerup_multiplier = 100;
					}
				}
			}
		}

		// input stuff
		public override void HandleInput(InputState input)
		{
			// A null input is rejected before any state lookup.
			if (input == null)
				throw new ArgumentNullException("input");

			// Look up inputs for the active player profile.

			int playerIndex = (int)ControllingPlayer.Value;

			// Reads only the controlling player's keyboard and gamepad.
			KeyboardState keyboardState = input.CurrentKeyboardStates[playerIndex];
			GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];

			// disconnect
			bool gamePadDisconnected = !gamePadState.IsConnected &&
			 input.GamePadWasConnected[playerIndex];

			// Pauses on the pause input, or when this player's gamepad has just disconnected.
			if (input.IsPauseGame(ControllingPlayer) || gamePadDisconnected)
			{

				ScreenManager.AddScreen(new PauseMenuScreen(), ControllingPlayer);
			}
			else
			{
				// Otherwise move the player position.
				if(keyboardState.IsKeyDown(Keys.Space) || gamePadState.IsButtonDown(Buttons.A))
				{
					// The first press only ends pregame; thrust starts on the next input that
					// finds it held.
					if (pregame)pregame = false;
					else
					{
						// No thrust after a hit.
						if(hit_count <= 0)
						{
							// Update clamps the result to -thrustClamp.
							shipObject.velocity.Y -= thrust;
							particleEngine.startParticles(3);
							if (OptionsMenuScreen.vibration)
								GamePad.SetVibration(ControllingPlayer.Value, 0.4f, 0.6f);
							float volume = .01f;
							// Fades the engine in by 0.01 per input up to 0.1.
							if (engineSFX.Volume <= 0.1f - volume)
							{
								engineSFX.Volume += volume;
							}
							// Tilts the ship nose-up while thrusting.
							shipObject.rotation = -0.04f;
						}
					}
				}
				else
				{
					// On release the engine fades out, the rumble stops regardless of the options
					// setting, and the ship levels out.
					float volume = 0.01f;
					if (engineSFX.Volume >= volume)
					{
						engineSFX.Volume -= volume;
					}
					GamePad.SetVibration(ControllingPlayer.Value, 0, 0);
					shipObject.rotation = 0;
				}
			}
		}

		public override void Draw(GameTime gameTime)
		{
			// Clears to purple before the layers are drawn back to front.
			ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.Purple, 0, 0);
			SpriteBatch batch = ScreenManager.SpriteBatch;
			Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
			Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);

            batch.Begin();

            // Layer textures do not match the manager names: bg4 draws background1 tinted by
            // bgColor (red after a crash), bg3 draws background4, bg2 draws background3 and bg
            // draws background2.
            foreach (GameObject g in bg4.objects)
            {
                batch.Draw(
                    background1,
                    g.position,
                    null,
                    new Color(bgColor.R, bgColor.G, bgColor.B, (byte)255),
                    g.rotation,
                    Vector2.Zero,
                    1,
                    SpriteEffects.None,
                    0);
            }
            foreach (GameObject g in bg3.objects)
            {
                batch.Draw(
                    background4,
                    g.position,
                    null,
                    Color.GreenYellow,
                    g.rotation,
                    Vector2.Zero,
                    1,
                    SpriteEffects.None,
                    0);
            }
            foreach (GameObject g in bg2.objects)
            {
                batch.Draw(
                    background3,
                    g.position,
                    null,
                    Color.GreenYellow,
                    g.rotation,
                    Vector2.Zero,
                    1,
                    SpriteEffects.None,
                    0);
            }
            foreach (GameObject g in bg.objects)
            {
                batch.Draw(
                    background2,
                    g.position,
                    null,
                    Color.GreenYellow,
                    g.rotation,
                    Vector2.Zero,
                    1,
                    SpriteEffects.None,
                    0);
            }

            // Walls are drawn over the backgrounds and under the smoke and ship.
            floor.Draw(batch);
            ceiling.Draw(batch);

            foreach (GameObject g in smoke)
            {
                batch.Draw(
                    smokePuff,
                    g.position,
                    null,
                    g.color,
                    g.rotation,
                    g.center,
                    g.scale,
                    SpriteEffects.None,
                    0);
            }

            // Powerup icon and speed readout; speed/10 shows 1 at speed 10 and 1.25 at speed 12.5.
            batch.Draw(powerupTexture, hiScorePosition + new Vector2(0, 2), null, Color.White, 0, Vector2.Zero, 0.30f, SpriteEffects.None, 0);

            float numSpeed = speed / 10;
            TextObject numSpeedText = new TextObject(numSpeed.ToString(), nevis24, hiScorePosition + new Vector2(35, 0));
            numSpeedText.textColor = Color.White;
            numSpeedText.DrawWithStroke(batch, 1f, Color.Green);

            TextObject scoreText = new TextObject(score.ToString(), nevis72, scorePosition);
            scoreText.DrawWithStroke(batch, 2f, Color.Green);

            // Exhaust is drawn before the ship so the ship covers it.
            particleEngine.Draw(batch);

            batch.Draw(
                shipObject.sprite,
                shipObject.position,
                null,
                shipObject.color,
                shipObject.rotation,
                shipObject.center,
                1,
                SpriteEffects.None,
                0);

            // All obstacles are drawn, including parked ones, which sit off-screen.
            foreach (GameObject g in obstacles.objects)
            {
                batch.Draw(
                    g.sprite,
                    g.position,
                    null,
                    g.color,
                    g.rotation,
                    g.center,
                    g.scale,
                    SpriteEffects.None,
                    0);
            }

            foreach (GameObject pu in powerups.objects)
            {
                // Collected powerups stay hidden until they are respawned.
                if(pu.alive)batch.Draw(
                        pu.sprite,
                        pu.position,
                        null,
                        Color.White,
                        pu.rotation,
                        pu.center,
                        pu.scale,
                        SpriteEffects.None,
                        0);
            }

            crash.Draw(batch);

            // The prompt's x follows the score slide-in animation, so it enters together with the
            // score.
            if (pregame)
            {
                batch.Draw(scoreBG, new Vector2(0, 293), Color.White);
             
                TextObject pressA = new TextObject("PRESS A TO BEGIN", nevis72, new Vector2(scorePosition.X + 85, 300));
                pressA.DrawWithStroke(batch, 2f, Color.Green);
            }
            // The powerup burst is drawn last, over everything else.
            explosionEngine.Draw(batch);
            batch.End();

            // If the game is transitioning on or off, fade it out to black.
            if (TransitionPosition > 0)
                ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
		}

	}
}
