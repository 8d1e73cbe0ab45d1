/*
 * Builds a menu where players pick how many people will play. Each player-count entry creates a
 * GameSession with that count, then pushes the difficulty screen for the player who made the
 * choice. BACK leaves through the menu's cancel handling. Entries appear in the order they are
 * added.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion

namespace CALBERA {
    class PlayerSelectScreen : MenuScreen {
        /// <summary>
        /// Passes an empty string as the menu title.
        /// </summary>
        public PlayerSelectScreen()
            : base("")
        {
            // Create our menu entries.
            MenuEntry one = new MenuEntry("1 PLAYER  - HI SCORE MODE");
            MenuEntry two = new MenuEntry("2 PLAYERS - 1 CONTROLLER");
            MenuEntry three = new MenuEntry("3 PLAYERS - 1 CONTROLLER");
            MenuEntry four = new MenuEntry("4 PLAYERS - 1 CONTROLLER");
            MenuEntry back = new MenuEntry("BACK");

            // Hook up menu event handlers.
            one.Selected += OneSelected;
            two.Selected += TwoSelected;
            three.Selected += ThreeSelected;
            four.Selected += FourSelected;
            back.Selected += BackSelected;

            // Add entries to the menu.
            MenuEntries.Add(one);
            // The order of these Add calls sets the order in which the entries are listed and
            // moved through.
            MenuEntries.Add(two);
            MenuEntries.Add(three);
            MenuEntries.Add(four);
            MenuEntries.Add(back);
        }
        
        private void OneSelected(object sender, PlayerIndexEventArgs e) {
            // The session is created before the difficulty screen is added, so it already exists
            // when that screen is built and shown.
            GameSession.createSession(1);
            // Adds the difficulty screen on top of this menu, with the selecting player as its
            // controlling player.
            this.ScreenManager.AddScreen(new DifficultySelectScreen(), e.PlayerIndex);
        }

        private void TwoSelected(object sender, PlayerIndexEventArgs e) {
            // Same steps as the one-player entry, with a count of 2.
            GameSession.createSession(2);
            this.ScreenManager.AddScreen(new DifficultySelectScreen(), e.PlayerIndex);
        }
        private void ThreeSelected(object sender, PlayerIndexEventArgs e) {
            GameSession.createSession(3);
            this.ScreenManager.AddScreen(new DifficultySelectScreen(), e.PlayerIndex);
        }
        private void FourSelected(object sender, PlayerIndexEventArgs e) {
            GameSession.createSession(4);
            this.ScreenManager.AddScreen(new DifficultySelectScreen(), e.PlayerIndex);
        }
        private void BackSelected(object sender, PlayerIndexEventArgs e) {
            // Hands off to the base menu's OnCancel with the selecting player's index.
            OnCancel(e.PlayerIndex);
        }
    }
}
