/*
 * Shows a six-entry menu. The first five entries each store a level number from 0 to 4 with
 * GameSession.setLevel, then push a new ModeSelectScreen for the player who chose. The sixth entry
 * records no level and calls OnCancel instead.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace CALBERA
{
    class DifficultySelectScreen : MenuScreen
    {
        public DifficultySelectScreen()
            : base("")
        {
            MenuEntry tutorial = new MenuEntry("WAKE ME WHEN YOU'RE DONE");
            MenuEntry easy = new MenuEntry("EASY");
            MenuEntry normal = new MenuEntry("NORMAL");
            MenuEntry hard = new MenuEntry("HARD");
            MenuEntry manymissiles = new MenuEntry("NEVER TELL ME THE ODDS!");
            MenuEntry back = new MenuEntry("BACK");
            

            // Each handler maps its entry to a fixed level: the first entry to 0, rising by one
            // per entry to 4 for the fifth.
            tutorial.Selected += ZeroSelected;
            easy.Selected += OneSelected;
            normal.Selected += TwoSelected;
            hard.Selected += ThreeSelected;
            manymissiles.Selected += FourSelected;
            back.Selected += BackSelected;




            // Add order sets each entry's position in MenuEntries: level 0 comes first and BACK
            // comes last.
            MenuEntries.Add(tutorial);
            MenuEntries.Add(easy);
            MenuEntries.Add(normal);
            MenuEntries.Add(hard);
            MenuEntries.Add(manymissiles);
            MenuEntries.Add(back);
        }

        /// <summary>
        /// Every level handler stores the level before adding ModeSelectScreen, passing on the same
        /// player index that made the choice.
        /// </summary>
        private void ZeroSelected(object sender, PlayerIndexEventArgs e)
        {
            GameSession.setLevel(0);
            ScreenManager.AddScreen(new ModeSelectScreen(), e.PlayerIndex);
        }
        private void OneSelected(object sender, PlayerIndexEventArgs e)
        {
            GameSession.setLevel(1);
            ScreenManager.AddScreen(new ModeSelectScreen(), e.PlayerIndex);
        }
        private void TwoSelected(object sender, PlayerIndexEventArgs e)
        {
            GameSession.setLevel(2);
            ScreenManager.AddScreen(new ModeSelectScreen(), e.PlayerIndex);
        }
        private void ThreeSelected(object sender, PlayerIndexEventArgs e)
        {
            GameSession.setLevel(3);
            ScreenManager.AddScreen(new ModeSelectScreen(), e.PlayerIndex);
        }
        private void FourSelected(object sender, PlayerIndexEventArgs e)
        {
            GameSession.setLevel(4);
            ScreenManager.AddScreen(new ModeSelectScreen(), e.PlayerIndex);
        }

        /// <summary>
        /// BACK sets no level and hands the choosing player's index to the base class's OnCancel.
        /// </summary>
        private void BackSelected(object sender, PlayerIndexEventArgs e)
        {
            OnCancel(e.PlayerIndex);
        }
    }
}
