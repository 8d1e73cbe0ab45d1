/*
 * Sets up the game's shared services as static fields so screens can reach them: a 1280x720 back
 * buffer, the screen manager, gamer services, a clock manager, an XACT audio engine with its sound
 * and wave banks, and a highscore storage object. The constructor wires the storage events and
 * pushes the first screen. Each frame, Update refreshes the trial flag, advances the clock manager
 * and audio engine, and then lets the registered components update. Refusing storage shows a
 * message box whose cancel path asks for a device again. Static helpers let screens open the
 * marketplace and start loading scores.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using ZoomEngine.Animation;

using Highscores2;

namespace CALBERA
{
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        public static ScreenManager screenManager;
        public GamerServicesComponent GamerServices;
        public static ClockManager clockManager;

        public static AudioEngine engine;
        public static SoundBank soundBank;
        public static WaveBank waveBank;

        public static Storage st;
        public static bool trialMode;

        /// <summary>
        /// Values are zero-based, so a value's number is the player count minus one.
        /// </summary>
        public enum numPLayers
        {
            One = 0,
            Two = 1,
            Three = 2,
            Four = 3
        }

        public static numPLayers currentPlayer = numPLayers.One;
        /// <summary>
        /// ModeSelectScreen assigns this on each mode choice, a different value per mode.
        /// </summary>
        public static numPLayers currentNumberOfPlayers = numPLayers.One;


        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";

            GamerServices = new GamerServicesComponent(this);
            Components.Add(GamerServices);

            screenManager = new ScreenManager(this);
            Components.Add(screenManager);

            // Both banks take the engine in their constructors, so it must be created first.
            engine = new AudioEngine("Content\\Audio/VELDEDOR_Sound.xgs");
            soundBank = new SoundBank(engine, "Content\\Audio/Sound Bank.xsb");
            waveBank = new WaveBank(engine, "Content\\Audio/Wave Bank.xwb");

            trialMode = false;


            graphics.PreferredBackBufferHeight = 720;
            graphics.PreferredBackBufferWidth = 1280;


            // The clock manager is not added to Components, so it only advances through the
            // explicit call in Update.
            clockManager = new ClockManager(this);

            st = Storage.Attach(this, true);

            // Handlers are attached here, before initializeScores can start a load, so no storage
            // event is raised without a listener.
            st.LoadComplete += new EventHandler(st_LoadComplete);
            st.HighscoresChanged += new EventHandler(HighscoresChanged);
            st.NewHighscoreFound += new HighscoreEventHandler(st_NewHighscoreFound);
            st.SaveComplete += new EventHandler(st_SaveComplete);
            st.UserRefusedStorage += new EventHandler(st_UserRefusedStorage);

            screenManager.AddScreen(new CALBERAScreen(), null);
        }

        protected override void Update(GameTime gameTime)
        {
            // Re-read every frame, so the false set in the constructor only holds until the first
            // Update; PurchaseScreen reads this flag to leave once the game is bought.
            trialMode = Guide.IsTrialMode;

            // Drives time-based animations such as PurchaseScreen's slide-in; without this call
            // they would never progress.
            clockManager.Update(gameTime);

            engine.Update();

            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            graphics.GraphicsDevice.Clear(Color.Black);
            base.Draw(gameTime);
        }

        /// <summary>
        /// Accepting the message box leaves the game without storage, and cancelling calls
        /// ReselectStorage to prompt again.
        /// </summary>
        void st_UserRefusedStorage(object sender, EventArgs e)
        {
            MessageBoxScreen confirmQuitMessageBox = new MessageBoxScreen("Without a Storage Device Selected, No Scores Will Be Saved!");

            confirmQuitMessageBox.Accepted += ConfirmExitMessageBoxAccepted;
            confirmQuitMessageBox.Cancelled += ConfirmExitMessageBoxCancelled;

            screenManager.AddScreen(confirmQuitMessageBox, null);
        }

        void ConfirmExitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
        }

        void ConfirmExitMessageBoxCancelled(object sender, PlayerIndexEventArgs e)
        {
            st.ReselectStorage();
        }

        void nw_GamerLeft(object sender, GamerEventArgs e) { }

        void nw_GamerJoined(object sender, GamerEventArgs e) { }

        void nw_TryingConnection(object sender, EventArgs e) { }

        void nw_SessionEstablished(object sender, SessionEstablishedEventArgs e) { }

        void nw_SessionDisconnected(object sender, EventArgs e)
        {
            Network.Instance.ShareSomeHighscores();
        }

        void st_SaveComplete(object sender, EventArgs e)
        {

        }

        void st_NewHighscoreFound(object sender, HighscoreEventArgs e)
        {

        }

        void st_LoadComplete(object sender, EventArgs e)
        {

        }

        public void HighscoresChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// playerIndex must be non-null, since .Value is read unconditionally. The &amp;&amp;
        /// short-circuits, so isGold is only reached when a gamer is signed in at that index.
        /// </summary>
        public static void showMarketplace(PlayerIndex? playerIndex)
        {
            if (Gamer.SignedInGamers[playerIndex.Value] != null && isGold(playerIndex.Value))
            {
                Guide.ShowMarketplace(playerIndex.Value);
            }
            else
            {
                MessageBoxScreen confirmQuitMessageBox = new MessageBoxScreen("Requires a Gold Account for Purchase", false);

                screenManager.AddScreen(confirmQuitMessageBox, playerIndex);
            }
        }

        /// <summary>
        /// Dereferences the signed-in gamer directly, so the caller must already know someone is
        /// signed in at this index.
        /// </summary>
        public static bool isGold(PlayerIndex playerIndex)
        {
            return Gamer.SignedInGamers[playerIndex].Privileges.AllowPurchaseContent;
        }

        public static void initializeScores()
        {
            // When StartLoading reports false, the player is asked to pick a storage device again
            // instead of loading.
            if (!st.StartLoading())
            {
                st.ReselectStorage();
            }
        }
    }
}
