/*
 * Implements the in-game pause popup. It is a menu with Resume, which reuses the base menu's
 * OnCancel handler, and Quit, which opens a confirmation box; that box's Accepted event loads the
 * background and main menu screens. Draw darkens the screens beneath the popup before the menu
 * itself is drawn.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

namespace CALBERA
{
	class PauseMenuScreen : MenuScreen
	{
		public PauseMenuScreen() : base("Paused")
        {
            IsPopup = true;

            MenuEntry resumeGameMenuEntry = new MenuEntry("Resume Game");
            MenuEntry quitGameMenuEntry = new MenuEntry("Quit Game");

            // Resume is wired to OnCancel, so choosing it behaves exactly like cancelling out of
            // the menu.
            resumeGameMenuEntry.Selected += OnCancel;
            quitGameMenuEntry.Selected += QuitGameMenuEntrySelected;

            MenuEntries.Add(resumeGameMenuEntry);
            MenuEntries.Add(quitGameMenuEntry);
        }

        /// <summary>
        /// Event handler for when the Quit Game menu entry is selected.
        /// </summary>
        void QuitGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            MessageBoxScreen confirmQuitMessageBox = new MessageBoxScreen("Are you sure you want to quit this game?");

            // Quitting happens only when the box is accepted; declining leaves the pause menu in
            // place.
            confirmQuitMessageBox.Accepted += ConfirmQuitMessageBoxAccepted;

            ScreenManager.AddScreen(confirmQuitMessageBox, ControllingPlayer);
        }

        void RestartGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            LoadingScreen.Load(ScreenManager, true, e.PlayerIndex, new Classic_Gameplay());
        }
        
        void ConfirmQuitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            // A confirmed quit leaves gameplay by loading the background and main menu with a null
            // player slot.
            LoadingScreen.Load(ScreenManager, false, null, new BackgroundScreen(), new MainMenuScreen());
        }
        
        public override void Draw(GameTime gameTime)
        {
            // Darken down any other screens that were drawn beneath the popup.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);

            // The fade runs before base.Draw, so only the screens underneath are darkened and the
            // menu is not. When fully on, a TransitionAlpha of 255 gives 255 * 2 / 3 = 170 in
            // integer arithmetic.
            base.Draw(gameTime);
        }
	}
}
