/*
 * Shows the trial-exit purchase offer over four parallax background layers of tiles scrolling
 * left. LoadContent builds two 1280-wide tiles per layer and starts an animation that slides
 * continuePosition in from off-screen. While the screen is active, Update moves and wraps the
 * tiles and, once trial mode is off, hands over to the main menu through the loading screen.
 * HandleInput maps A/Space to the marketplace call and B/Enter to quitting the game. Draw paints
 * the layers back to front, then the instruction image on top.
 */
#region Using Statements
using System;
using ZoomEngine.Animation;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
#endregion

namespace CALBERA
{
    /// <summary>
    /// Screen shown when leaving the trial version. It offers to buy
    /// the full game or to exit, over scrolling background layers.
    /// </summary>
    internal class PurchaseExitScreen : GameScreen
    {
        #region Fields

        /// <summary>
        /// Created once in LoadContent and emptied as a whole in UnloadContent, so every asset
        /// below shares its lifetime.
        /// </summary>
        ContentManager content;
        SpriteFont nevis24;

		Texture2D background;
		Texture2D instructions;
		double count;

        
		Texture2D background1;
		Texture2D background2;
		Texture2D background3;
		Texture2D background4;

		/// <summary>
		/// Each manager holds two tiles side by side. The layers scroll at bgSpeed, bgSpeed/2, /4
		/// and /6, that is -0.25, -0.125, -0.0625 and about -0.042, so slower layers read as
		/// farther away.
		/// </summary>
		GameObjectManager bg;
		GameObjectManager bg2;
		GameObjectManager bg3;
		GameObjectManager bg4;

		Color bgColor;
		float bgSpeed;

		Texture2D scoreBG;

		Texture2D continueBG;
		/// <summary>
		/// Written only by the Apply callback of the slide-in animation. Its Y stays at viewport
		/// height minus 120, e.g. 600 on a 720-high viewport.
		/// </summary>
		Vector2 continuePosition;

        #endregion

        #region Initialization


        /// <summary>
        /// Constructor.
        /// </summary>
        public PurchaseExitScreen()
        {
            // Both fades last half a second. Draw darkens the screen while TransitionPosition is
            // above zero.
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
			count = .5;
        }


        /// <summary>
        /// Load graphics content for the game.
        /// </summary>
        public override void LoadContent()
        {
            // The null check keeps a repeated LoadContent from replacing the manager that already
            // owns loaded assets.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            nevis24 = content.Load<SpriteFont>("Fonts/Nevis24");
            background = content.Load<Texture2D>("Images/classic_bg2");
			instructions = content.Load<Texture2D>("Images/purchase_screen");
            
			background1 = content.Load<Texture2D>("Images/classic_bg_1");
			background2 = content.Load<Texture2D>("Images/classic_bg_2");
			background3 = content.Load<Texture2D>("Images/classic_bg_3");
			background4 = content.Load<Texture2D>("Images/classic_bg_4");
			continueBG = content.Load<Texture2D>("Images/purchase_button");
			scoreBG = content.Load<Texture2D>("Images/retry_score_bg");

				// Each layer gets tiles at X = 0 and X = 1280, so the second tile starts right
				// where the first ends and the row has no gap as it scrolls.
				bg = new GameObjectManager(2);
				bg2 = new GameObjectManager(2);
				bg3 = new GameObjectManager(2);
				bg4 = new GameObjectManager(2);
				bgColor = Color.White;
				bgSpeed = -.25f;
				for (int i = 0; i < 2; i++)
				{
					GameObject tmpObject = new GameObject();
					tmpObject.position = new Vector2(i * 1280, 0f);
					tmpObject.velocity = new Vector2(bgSpeed, 0f);
					tmpObject.acceleration = Vector2.Zero;
					tmpObject.color = bgColor;
					bg.objects.Add(tmpObject);
				}

				for (int i = 0; i < 2; i++)
				{
					GameObject tmpObject = new GameObject();
					tmpObject.position = new Vector2(i * 1280, 0f);
					tmpObject.velocity = new Vector2(bgSpeed/2, 0f);
					tmpObject.acceleration = Vector2.Zero;
					tmpObject.color = bgColor;
					bg2.objects.Add(tmpObject);
				}

				for (int i = 0; i < 2; i++)
				{
					GameObject tmpObject = new GameObject();
					tmpObject.position = new Vector2(i * 1280, 0f);
					tmpObject.velocity = new Vector2(bgSpeed/4, 0f);
					tmpObject.acceleration = Vector2.Zero;
					tmpObject.color = bgColor;
					bg3.objects.Add(tmpObject);
				}

				for (int i = 0; i < 2; i++)
				{
					GameObject tmpObject = new GameObject();
					tmpObject.position = new Vector2(i * 1280, 0f);
					tmpObject.velocity = new Vector2(bgSpeed/6, 0f);
					tmpObject.acceleration = Vector2.Zero;
					tmpObject.color = bgColor;
					bg4.objects.Add(tmpObject);
				}

			Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
			Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);

			continuePosition = new Vector2(-1280, viewport.Height - 120);

			// Moves continuePosition from X = -1280 to X = 0 over a Duration of 1, slowing toward
			// the end through the Decelerate transform. Y does not change.
			var animation = new Vector2FromToAnimation(Game1.clockManager)
			{
				From = continuePosition,
				To = new Vector2(0, continuePosition.Y),
				Duration = 1,
				ProgressTransform =
					ProgressTransforms.Decelerate(8),
				Apply = x => continuePosition = x
			};
			
			animation.Start();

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
            content.Unload();
        }


        #endregion

        #region Update and Draw

        /// <summary>
        /// Updates the state of the screen. This method checks the GameScreen.IsActive
        /// property, so the screen will stop updating when another screen is active,
        /// or if you tab away to a different application.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            if (IsActive)
            {

				// The timer runs down only while the screen is active.
				count -= gameTime.ElapsedGameTime.TotalSeconds;

				// Runs on every active update. Once the game leaves trial mode, the screen loads
				// the background and main menu in its place.
				if (!Game1.trialMode)
				{
					LoadingScreen.Load(ScreenManager, false, null, new BackgroundScreen(), new MainMenuScreen());
				}
				
				foreach (GameObject g in bg.objects)
				{
					// When a tile has moved more than a full width past the left edge, it jumps to
					// X = 1280 and skips its movement for that frame. The two tiles of a layer
					// take turns this way.
					if (g.position.X < -1280)
					{
						g.position.X = 1280;
						continue;
					}
					g.Update(gameTime);
				}
				foreach (GameObject g in bg2.objects)
				{
					if (g.position.X < -1280)
					{
						g.position.X = 1280;
						continue;
					}
					g.Update(gameTime);
				}
				foreach (GameObject g in bg3.objects)
				{
					if (g.position.X < -1280)
					{
						g.position.X = 1280;
						continue;
					}
					g.Update(gameTime);
				}
            }
        }


        /// <summary>
        /// Lets the game respond to player input. Unlike the Update method,
        /// this will only be called when the screen is active.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            // Look up inputs for the active player profile.
            int playerIndex = (int)ControllingPlayer.Value;

            // ControllingPlayer.Value throws if no controlling player is set, so this screen must
            // be added with one.
            KeyboardState keyboardState = input.CurrentKeyboardStates[playerIndex];
            GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];

            bool gamePadDisconnected = !gamePadState.IsConnected &&
                                       input.GamePadWasConnected[playerIndex];
			
			Vector2 movement = Vector2.Zero;
            
			// Turns off vibration on the first gamepad on every input pass.
			GamePad.SetVibration(PlayerIndex.One, 0.0f, 0.0f);

            // IsButtonDown tests the held state, not a new press, so the marketplace call runs on
            // every pass while A or Space stays down.
            if (gamePadState.IsButtonDown(Buttons.A) || keyboardState.IsKeyDown(Keys.Space))
            {
				Game1.showMarketplace(ControllingPlayer);
            }

            // This test does not depend on the one above, so holding both buttons in one pass
            // calls the marketplace and then exits.
            if (gamePadState.IsButtonDown(Buttons.B) || keyboardState.IsKeyDown(Keys.Enter))
            {
                ScreenManager.Game.Exit();
            }

        }


        /// <summary>
        /// Draws the purchase screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
			Viewport viewport = this.ScreenManager.GraphicsDevice.Viewport;
			Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);

			// Clears only the colour target, to white. Depth and stencil are left alone.
			ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.White, 0, 0);

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

			// Sprites draw in call order, so each layer below covers the one drawn before it. The
			// farthest layer (bg4, background1) comes first.
			spriteBatch.Begin();

			foreach(GameObject g in bg4.objects)
				spriteBatch.Draw(background1, g.position, null, new Color(bgColor.R, bgColor.G, bgColor.B, (byte)(255)), g.rotation, Vector2.Zero, 1f, SpriteEffects.None, 0f);
			foreach(GameObject g in bg3.objects)
				spriteBatch.Draw(background4, g.position, null, new Color(bgColor.R, bgColor.G, bgColor.B, (byte)(255)), g.rotation, Vector2.Zero, 1f, SpriteEffects.None, 0f);
			foreach(GameObject g in bg2.objects)
				spriteBatch.Draw(background3, g.position, null, new Color(bgColor.R, bgColor.G, bgColor.B, (byte)(255)), g.rotation, Vector2.Zero, 1f, SpriteEffects.None, 0f);
			foreach(GameObject g in bg.objects)
				spriteBatch.Draw(background2, g.position, null, new Color(bgColor.R, bgColor.G, bgColor.B, (byte)(255)), g.rotation, Vector2.Zero, 1f, SpriteEffects.None, 0f);

			// Drawn last at the origin, so the instruction image lies over all background layers.
			spriteBatch.Draw(instructions, Vector2.Zero, Color.White);
			
			spriteBatch.End();

			// The back buffer is faded by 255 minus TransitionAlpha, but only during a transition.
			if(TransitionPosition > 0)
				ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);

		}

		#endregion


		public void GameOver()
		{
		}
	}
}
