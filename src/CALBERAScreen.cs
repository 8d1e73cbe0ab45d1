/*
 * Runs the startup splash: a centred logo over a parallax backdrop of four texture layers, where
 * each layer is a pair of 1280-wide tiles that scroll left and wrap around. LoadContent builds the
 * tiles into four GameObjectManager groups whose speeds are in the ratio 1 : 1/2 : 1/4 : 1/6.
 * Update moves the tiles and runs the countdown in count, and Draw paints the layers slowest
 * first. When the countdown passes zero, LoadingScreen.Load replaces this screen with the intro
 * pair.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace CALBERA
{
	/// <summary>
	/// Splash screen shown at startup: counts down two seconds over a four-layer scrolling
	/// backdrop, then loads the intro over the attract sequence (IntroBackgroundScreen).
	/// </summary>
	class CALBERAScreen : GameScreen
	{
		/// <summary>
		/// This screen has its own content manager, so UnloadContent releases exactly the assets
		/// this screen loaded.
		/// </summary>
		ContentManager content;
		SpriteFont nevis72;
		Texture2D background;
		Texture2D logo;
		/// <summary>
		/// Seconds left before the intro is loaded; it starts at 2 and falls only while the screen
		/// is active.
		/// </summary>
		double count;
		
		Texture2D background1;
		Texture2D background2;
		Texture2D background3;
		Texture2D background4;
		
		GameObjectManager bg;
		GameObjectManager bg2;
		GameObjectManager bg3;
		GameObjectManager bg4;
		
		Color bgColor;
		/// <summary>
		/// Horizontal velocity of the front layer; the other layers use fractions of it.
		/// </summary>
		float bgSpeed;
		
		public CALBERAScreen ()
		{
			TransitionOnTime = TimeSpan.FromSeconds(.5);
            TransitionOffTime = TimeSpan.FromSeconds(.5);
			
			count = 2;
		}
		
		public override void LoadContent ()
		{
			// The manager is created once, so a repeated LoadContent call reuses the same one.
			if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");
			
			nevis72 = content.Load<SpriteFont>("Fonts/Nevis72");
			
			background = content.Load<Texture2D>("Images/classic_bg2");
			logo = content.Load<Texture2D>("Images/calbera_logo");
			
			background1 = content.Load<Texture2D>("Images/classic_bg_1");
			background2 = content.Load<Texture2D>("Images/classic_bg_2");
			background3 = content.Load<Texture2D>("Images/classic_bg_3");
			background4 = content.Load<Texture2D>("Images/classic_bg_4");
			
			// There is one group per layer: bg is the front and fastest, and bg4 is the back and
			// slowest.
			bg = new GameObjectManager(2);
			bg2 = new GameObjectManager(2);
			bg3 = new GameObjectManager(2);
			bg4 = new GameObjectManager(2);
			
			bgColor = Color.White;
			bgSpeed = -.25f;
			
			// The tiles start at x = 0 and x = 1280, so together they cover two 1280-pixel widths
			// with no gap.
			for (int i = 0; i < 2; i++)
			{
				GameObject g1 = new GameObject();
				g1.position = new Vector2(i*1280.0f, 0.0f);
				g1.velocity = new Vector2(bgSpeed, 0.0f);
				g1.acceleration = Vector2.Zero;
				g1.color = bgColor;
				bg.objects.Add(g1);
			}
			
			for (int i = 0; i < 2; i++)
			{
				GameObject g2 = new GameObject();
				g2.position = new Vector2(i*1280.0f, 0.0f);
				// Layer speeds are bg -0.25, bg2 -0.125, bg3 -0.0625 and bg4 about -0.0417, so
				// layers further back drift more slowly.
				g2.velocity = new Vector2(bgSpeed/2, 0.0f);
				g2.acceleration = Vector2.Zero;
				g2.color = bgColor;
				bg2.objects.Add(g2);
			}
			
			for (int i = 0; i < 2; i++)
			{
				GameObject g3 = new GameObject();
				g3.position = new Vector2(i*1280.0f, 0.0f);
				g3.velocity = new Vector2(bgSpeed/4, 0.0f);
				g3.acceleration = Vector2.Zero;
				g3.color = bgColor;
				bg3.objects.Add(g3);
			}
			
			for (int i = 0; i < 2; i++)
			{
				GameObject g4 = new GameObject();
				g4.position = new Vector2(i*1280.0f, 0.0f);
				g4.velocity = new Vector2(bgSpeed/6, 0.0f);
				g4.acceleration = Vector2.Zero;
				g4.color = bgColor;
				bg4.objects.Add(g4);
			}
		}
		
		public override void UnloadContent ()
		{
			content.Unload();
		}
		
		public override void Update (GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
		{
			base.Update (gameTime, otherScreenHasFocus, coveredByOtherScreen);
			
			// The countdown and the scrolling both stop while the screen is not active, so time
			// spent covered or without focus does not count.
			if (IsActive)
			{
				count -= gameTime.ElapsedGameTime.TotalSeconds;
				if (count < 0.0)
				{
					// The third argument is the player slot, which PauseMenuScreen fills with
					// e.PlayerIndex; here it is null, so the intro is loaded with no controlling
					// player.
					LoadingScreen.Load(ScreenManager, false, null, new IntroBackgroundScreen(), new IntroScreen());	
				}
				
				foreach (GameObject g in bg.objects)
				{
					// Wrap-around: a tile that has moved past -1280 jumps to +1280 and skips
					// movement for that frame. For example, a tile at -1280.1 is set to 1280,
					// which is about one tile width to the right of its partner, now near 0.
					if (g.position.X < -1280.0f)
					{
						g.position.X = 1280.0f;
					}
					else
					{
						g.Update(gameTime);	
					}
				}
				
				foreach (GameObject g in bg2.objects)
				{
					if (g.position.X < -1280.0f)
					{
						g.position.X = 1280.0f;
					}
					else
					{
						g.Update(gameTime);	
					}
				}
				
				foreach (GameObject g in bg3.objects)
				{
					if (g.position.X < -1280.0f)
					{
						g.position.X = 1280.0f;
					}
					else
					{
						g.Update(gameTime);	
					}
				}

				foreach (GameObject g in bg4.objects)
				{
					if (g.position.X < -1280.0f)
					{
						g.position.X = 1280.0f;
					}
					else
					{
						g.Update(gameTime);
					}
				}
			}
		}
		
		/// <summary>
		/// Input is ignored, so the splash cannot be skipped and only the countdown ends it.
		/// </summary>
		public override void HandleInput (InputState input)
		{
		}
		
		public override void Draw (GameTime gameTime)
		{
			Viewport view = ScreenManager.GraphicsDevice.Viewport;
      		Vector2 viewSize= new Vector2(view.Width, view.Height);
       		
			ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.White, 0, 0);
			
			SpriteBatch batch = ScreenManager.SpriteBatch;
       	 	batch.Begin();
		
			// Layers are drawn back to front: bg4 with background1, bg3 with background4, bg2 with
			// background3, then bg with background2 on top. The slowest layer is therefore painted
			// first and covered by the faster ones.
			foreach (GameObject g in bg4.objects)
			{
				batch.Draw(background1, g.position, null, new Color(bgColor.R, bgColor.G, bgColor.B, (byte)255), g.rotation, Vector2.Zero, 1f, SpriteEffects.None, 0);
			}
			
			foreach (GameObject g in bg3.objects)
			{
				batch.Draw(background4, g.position, null, new Color(bgColor.R, bgColor.G, bgColor.B, (byte)255), g.rotation, Vector2.Zero, 1f, SpriteEffects.None, 0);
			}
			
			foreach (GameObject g in bg2.objects)
			{
				batch.Draw(background3, g.position, null, new Color(bgColor.R, bgColor.G, bgColor.B, (byte)255), g.rotation, Vector2.Zero, 1f, SpriteEffects.None, 0);	
			}
			
			foreach (GameObject g in bg.objects)
			{
				batch.Draw(background2, g.position, null, new Color(bgColor.R, bgColor.G, bgColor.B, (byte)255), g.rotation, Vector2.Zero, 1f, SpriteEffects.None, 0);	
			}
			
			// The logo is centred on the point (640, 360), the middle of a 1280 by 720 layout,
			// whatever the actual viewport size.
			batch.Draw(logo, new Vector2(640.0f-(logo.Width/2), 360.0f-(logo.Height/2)), Color.White);
			
       	 	batch.End();

			// While the screen is transitioning, the finished frame is faded toward black by 255
			// minus TransitionAlpha, over the half-second times set in the constructor.
			if (TransitionPosition > 0)
                ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
		}
	}
}
