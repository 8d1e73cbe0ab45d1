/*
 * Shows the player's best scores for four game modes, one board at a time, over the same layered
 * backdrop as the splash screen. LoadContent reads five scores per mode from Storage.Instance into
 * four arrays, keyed by gamertag or by the name "Guest". HandleInput steps scoresIndex through the
 * boards, and Draw picks the board image and score array by that index. The count field
 * rate-limits input, and Start or Enter returns to the main menu.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Highscores2;

namespace CALBERA
{
	class StatsScreen : GameScreen
	{
		ContentManager content;
		
		SpriteFont nevisLabel;
		SpriteFont nevis24;
		SpriteFont nevis44;
		
		Texture2D scoreInstructions;
		
		Texture2D classicBoard;
		Texture2D retroBoard;
		Texture2D rainbowBoard;
		Texture2D notebookBoard;
		
		/// <summary>
		/// Each array holds five entries per mode; index i matches the mode name plus i used as the
		/// storage key, and a missing entry reads as 0.
		/// </summary>
		int[] classicScores;
		int[] retroScores;
		int[] rainbowScores;
		int[] notebookScores;
		/// <summary>
		/// Selects the board shown: 0 Classic, 1 Retro, 2 Double Rainbow, 3 Notebook; it always
		/// stays in the range 0 to 3.
		/// </summary>
		int scoresIndex;
		
		/// <summary>
		/// Input lockout in seconds: input is ignored until this falls below zero, and each page
		/// flip resets it to 0.5.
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
		float bgSpeed;
		
		public StatsScreen ()
		{
			TransitionOnTime = TimeSpan.FromSeconds(.5);
            TransitionOffTime = TimeSpan.FromSeconds(.5);
			
			// Starting at 0.5 means a button still held when the screen opens is not acted on for
			// the first half second.
			count = .5;
			scoresIndex = 0;
		}
		
		public override void LoadContent ()
		{
			if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");
			
			nevisLabel = content.Load<SpriteFont>("Fonts/NevisLabel");
			nevis24 = content.Load<SpriteFont>("Fonts/Nevis24");
			nevis44 = content.Load<SpriteFont>("Fonts/Nevis44");
			
			scoreInstructions = content.Load<Texture2D>("Images/scores_instructions");
			
			classicBoard = content.Load<Texture2D>("Images/scores_classic");
			retroBoard = content.Load<Texture2D>("Images/scores_retro");
			rainbowBoard = content.Load<Texture2D>("Images/scores_rainbow");
			notebookBoard = content.Load<Texture2D>("Images/scores_notebook");
			
			background1 = content.Load<Texture2D>("Images/classic_bg_1");
			background2 = content.Load<Texture2D>("Images/classic_bg_2");
			background3 = content.Load<Texture2D>("Images/classic_bg_3");
			background4 = content.Load<Texture2D>("Images/classic_bg_4");
			
			bg = new GameObjectManager(2);
			bg2 = new GameObjectManager(2);
			bg3 = new GameObjectManager(2);
			bg4 = new GameObjectManager(2);
			
			bgColor = Color.White;
			bgSpeed = -.25f;
			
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
			
			// Draw reads these arrays, so LoadContent must run before the first Draw.
			classicScores = new int[5];
			retroScores = new int[5];
			rainbowScores = new int[5];
			notebookScores = new int[5];
			
			string name = "";
			// ControllingPlayer.Value throws if the screen was added without a controlling player,
			// so this screen must be opened with one. An empty sign-in slot falls back to the name
			// Guest.
			if (Gamer.SignedInGamers[ControllingPlayer.Value] == null)
			{
				name = "Guest";		
			}
			else
			{
				name = Gamer.SignedInGamers[ControllingPlayer.Value].Gamertag;
			}
			
			for (int i = 0; i < 5; i++)
			{
				// Keys are the mode name with the index appended, Classic0 through Classic4. The
				// first result's Score is used when any result comes back, otherwise 0.
				Highscore[] s = Storage.Instance.QueryHighscores(name, "Classic" + i, null, null, 1);	
				int score = 0;
				if (s.Length > 0)
					score = s.First().Score;
				classicScores[i] = score;
			}
			
			for (int i = 0; i < 5; i++)
			{
				Highscore[] s = Storage.Instance.QueryHighscores(name, "Retro" + i, null, null, 1);	
				int score = 0;
				if (s.Length > 0)
					score = s.First().Score;
				retroScores[i] = score;
			}
			
			for (int i = 0; i < 5; i++)
			{
				// This board's keys use the full mode name, for example Double Rainbow0 to Double
				// Rainbow4.
				Highscore[] s = Storage.Instance.QueryHighscores(name, "Double Rainbow" + i, null, null, 1);	
				int score = 0;
				if (s.Length > 0)
					score = s.First().Score;
				rainbowScores[i] = score;
			}
			
			for (int i = 0; i < 5; i++)
			{
				Highscore[] s = Storage.Instance.QueryHighscores(name, "Notebook" + i, null, null, 1);	
				int score = 0;
				if (s.Length > 0)
					score = s.First().Score;
				notebookScores[i] = score;
			}
		}
		
		public override void UnloadContent ()
		{
			content.Unload();	
		}
		
		public override void Update (GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
		{
			base.Update (gameTime, otherScreenHasFocus, coveredByOtherScreen);
			
			if (IsActive)
			{
				// count keeps falling below zero while nothing is pressed; only a page flip resets
				// it.
				count -= gameTime.ElapsedGameTime.TotalSeconds;
				foreach (GameObject g in bg.objects)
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
			}
		}
		
		public override void HandleInput (InputState input)
		{
			if (input == null)
				throw new ArgumentNullException("input");
			
            // Look up inputs for the active player profile.
            int playerIndex = (int)ControllingPlayer.Value;

            // Keyboard and gamepad state are read from the controlling player's slot only.
            KeyboardState keyboardState = input.CurrentKeyboardStates[playerIndex];
            GamePadState gamePadState= input.CurrentGamePadStates[playerIndex];

            bool gamePadDisconnected = !gamePadState.IsConnected && input.GamePadWasConnected[playerIndex];
			
			// Both actions wait on count, so holding A or Space flips at most once per half
			// second. Held continuously from count = 0.5, the board changes at about 0.5 s, 1.0 s
			// and 1.5 s, once every 30 frames at 60 frames per second.
			if (count < 0.0)
			{
				if (gamePadState.IsButtonDown(Buttons.A) || keyboardState.IsKeyDown(Keys.Space))
				{		
					// A fresh select cue is fetched from the shared sound bank and played on every
					// flip.
					Cue soundA = Game1.soundBank.GetCue("select");
					soundA.Play();
					
					// The index cycles 0, 1, 2, 3 and then back to 0.
					scoresIndex++;
					if (scoresIndex > 3)
						scoresIndex = 0;
					
					count = .5;
				}
				if (gamePadState.IsButtonDown(Buttons.Start) || keyboardState.IsKeyDown(Keys.Enter))
				{
					// Start or Enter leaves with a null player slot. If A and Start are both down
					// in the same frame, the board flips first and the menu still loads.
					LoadingScreen.Load(ScreenManager, false, null, new BackgroundScreen(), new MainMenuScreen());
				}
			}
		}
		
		public override void Draw (GameTime gameTime)
		{
			Viewport view = ScreenManager.GraphicsDevice.Viewport;
      		Vector2 viewSize= new Vector2(view.Width, view.Height);
       		
			ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.White, 0, 0);
			
			SpriteBatch batch = ScreenManager.SpriteBatch;
       	 	batch.Begin();
			
			// The backdrop layers are painted back to front, in the same texture order as the
			// splash screen.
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
			
			// Only the board for scoresIndex is drawn, and its matching array supplies the five
			// numbers.
			switch (scoresIndex)
			{
				case 0:
					batch.Draw(classicBoard, Vector2.Zero, Color.White);
					for (int i = 0; i < 5; ++i)
				    {
						// Scores are listed at x = 790, with rows 50 pixels apart starting at y =
						// 325: indices 0 to 4 land at 325, 375, 425, 475 and 525.
						batch.DrawString(nevis24, classicScores[i].ToString(), new Vector2(790, 325+(i*50)), Color.White);
					}
					break;
				case 1:
					batch.Draw(retroBoard, Vector2.Zero, Color.White);
					for (int i = 0; i < 5; ++i)
				    {
						batch.DrawString(nevis24, retroScores[i].ToString(), new Vector2(790, 325+(i*50)), Color.White);	
					}
					break;
				case 2:
					batch.Draw(rainbowBoard, Vector2.Zero, Color.White);
					for (int i = 0; i < 5; ++i)
				    {
						batch.DrawString(nevis24, rainbowScores[i].ToString(), new Vector2(790, 325+(i*50)), Color.White);
					}
					break;
				case 3:
					batch.Draw(notebookBoard, Vector2.Zero, Color.White);
					for (int i = 0; i < 5; ++i)
				    {
						batch.DrawString(nevis24, notebookScores[i].ToString(), new Vector2(790, 325+(i*50)), Color.White);
					}
					break;
			}
			
			// The instructions image is drawn last at the origin, so it sits above the board and
			// the scores.
			batch.Draw(scoreInstructions, Vector2.Zero, Color.White);
			
       	 	batch.End();

			// While the screen is transitioning, the frame is faded toward black by 255 minus
			// TransitionAlpha, over the half-second times set in the constructor.
			if (TransitionPosition > 0)
                ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
		}
	}
}
