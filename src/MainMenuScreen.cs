/*
 * Builds the top-level menu and routes each choice to the next screen. The constructor uses
 * Game1.trialMode to choose the entry labels and to decide whether a purchase entry appears. It
 * then subscribes one handler per entry to its Selected event and adds the entries in display
 * order, leaving navigation and drawing to MenuScreen. Handlers either add a screen to
 * ScreenManager or go through LoadingScreen.Load. Cancelling, from the EXIT entry or the cancel
 * input, reaches the OnCancel override: in trial mode it adds a purchase screen, and otherwise it
 * asks for confirmation before exiting.
 */
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace CALBERA
{
    class MainMenuScreen : MenuScreen
    {
        /// <summary>
        /// Entry order in MenuEntries is both the on-screen order and the index range MenuScreen
        /// wraps over. The trial-only purchase entry therefore shifts every later entry down by
        /// one, giving seven entries in trial mode and six otherwise.
        /// </summary>
        public MainMenuScreen()
            : base("")
        {
            MenuEntry storyGameMenuEntry;
            MenuEntry playGameMenuEntry;

            if (Game1.trialMode)
            {
                storyGameMenuEntry = new MenuEntry("STORY MODE DEMO");
                playGameMenuEntry = new MenuEntry("ARCADE MODE DEMO");
            }
            else
            {
                storyGameMenuEntry = new MenuEntry("STORY MODE");
                playGameMenuEntry = new MenuEntry("ARCADE MODE");
            }


            // This entry is created and subscribed in both modes but added to the list only in
            // trial mode, so outside trial mode it is neither shown nor selectable.
            MenuEntry purchaseGameMenuEntry = new MenuEntry("PURCHASE FULL GAME");
            MenuEntry scoresMenuEntry = new MenuEntry("YOUR SCORES");
            MenuEntry creditsMenuEntry = new MenuEntry("CREDITS");

            MenuEntry optionsMenuEntry = new MenuEntry("OPTIONS");
            MenuEntry exitMenuEntry = new MenuEntry("EXIT");

            storyGameMenuEntry.Selected += StoryMenuEntrySelected;
            playGameMenuEntry.Selected += PlayMenuEntrySelected;
            scoresMenuEntry.Selected += ScoresMenuEntrySelected;
            creditsMenuEntry.Selected += CreditsMenuEntrySelected;
            optionsMenuEntry.Selected += OptionsMenuEntrySelected;
            // EXIT uses the inherited (sender, e) overload of OnCancel, which forwards to the
            // virtual OnCancel(PlayerIndex) overridden below, so choosing EXIT and pressing cancel
            // behave the same.
            exitMenuEntry.Selected += OnCancel;
            purchaseGameMenuEntry.Selected += PurchaseMenuEntrySelected;

            MenuEntries.Add(storyGameMenuEntry);
            MenuEntries.Add(playGameMenuEntry);

            if(Game1.trialMode)
                MenuEntries.Add(purchaseGameMenuEntry);
            
            MenuEntries.Add(scoresMenuEntry);
            MenuEntries.Add(optionsMenuEntry);
            MenuEntries.Add(creditsMenuEntry);
            MenuEntries.Add(exitMenuEntry);
        }

        void StoryMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Story mode is recorded in GameSession before the difficulty screen is added; the
            // arcade handler sets no mode here.
            GameSession.setMode("Story");

            ScreenManager.AddScreen(new StoryDifficultySelectScreen(), e.PlayerIndex);
        }
        void PlayMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new PlayerSelectScreen(), e.PlayerIndex);
        }

        void ScoresMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // In trial mode the scores screen is not loaded at all; a message box is added on top
            // of the menu instead.
            if (Game1.trialMode)
            {
                MessageBoxScreen messageBox = new MessageBoxScreen("Hi Scores Only Available With the Full Game", false);
                ScreenManager.AddScreen(messageBox, e.PlayerIndex);
            }
            else
            {
                LoadingScreen.Load(ScreenManager, true, e.PlayerIndex, new HiScoreScreen());
            }
        }

        void CreditsMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            LoadingScreen.Load(ScreenManager, true, e.PlayerIndex, new CreditsScreen());
        }

        void OptionsMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new OptionsMenuScreen(), e.PlayerIndex);
        }

        void PurchaseMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            this.ScreenManager.AddScreen(new PurchaseScreen(),e.PlayerIndex);
        }

        /// <summary>
        /// Overrides the base behaviour of exiting the screen, so cancelling on the main menu never
        /// just closes the menu; it always opens another screen first.
        /// </summary>
        protected override void OnCancel(PlayerIndex playerIndex)
        {
            if (Game1.trialMode)
            {
                ScreenManager.AddScreen(new PurchaseExitScreen(), playerIndex);
            }
            else
            {
                const string message = "Are you sure you want to surrender in defeat?";

                MessageBoxScreen confirmExitMessageBox = new MessageBoxScreen(message);

                // The game exits only through the Accepted handler, so it keeps running until this
                // box is accepted.
                confirmExitMessageBox.Accepted += ConfirmExitMessageBoxAccepted;

                ScreenManager.AddScreen(confirmExitMessageBox, playerIndex);
            }
        }

        /// <summary>
        /// Ends the game through the Game instance that owns ScreenManager.
        /// </summary>
        void ConfirmExitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.Game.Exit();
        }

        private void showMarketplace(object sender, PlayerIndexEventArgs e)
        { 
            // Passes the controller index from the event straight through to
            // Game1.showMarketplace.
            Game1.showMarketplace(e.PlayerIndex); 
        }
    }
}
