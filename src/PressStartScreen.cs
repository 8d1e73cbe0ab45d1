/*
 * Title screen with a single entry: selecting it resets the scores through Game1.initializeScores
 * and opens the main menu, while backing out shows a purchase screen in trial mode, or otherwise a
 * confirmation box that exits the game when accepted.
 */
using Microsoft.Xna.Framework;

namespace CALBERA
{
    class PressStartScreen : MenuScreen
    {
        public PressStartScreen()
            : base("")
        {

            MenuEntry startEntry = new MenuEntry("PRESS A TO START");
            startEntry.Selected += StartMenuEntrySelected;
            MenuEntries.Add(startEntry);

        }

        void StartMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            Game1.initializeScores();
            // The main menu is added for the controller that made the selection.
            ScreenManager.AddScreen(new MainMenuScreen(), e.PlayerIndex);
        }

        protected override void OnCancel(PlayerIndex playerIndex)
        {
            if (Game1.trialMode)
            {
                this.ScreenManager.AddScreen(new PurchaseExitScreen(), playerIndex);
            }
            else
            {


                MessageBoxScreen confirmExitMessageBox = new MessageBoxScreen("Are you sure you want to surrender in defeat so soon?");

                confirmExitMessageBox.Accepted += ConfirmExitMessageBoxAccepted;

                ScreenManager.AddScreen(confirmExitMessageBox, playerIndex);
            }
        }
        void ConfirmExitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.Game.Exit();
        }
    }
}
