/*
 * Builds a chapter-selection menu whose entries each store a chapter number in GameSession and
 * then push an intro screen for it onto the screen manager, on top of this menu. Chapter 0 leads
 * to Classic_Intro2, and chapters 1 to 4 all lead to Story_Intro. The last entry leaves the menu
 * through the base cancel path.
 */
using Microsoft.Xna.Framework;

namespace CALBERA
{
    class ChapterSelectScreen : MenuScreen
    {
        /// <summary>
        /// Entries are added in display order, so each entry's list position matches the chapter
        /// number its handler stores, and BACK comes last.
        /// </summary>
        public ChapterSelectScreen ()
            : base("")
        {
            MenuEntry classic = new MenuEntry("THE FOUNTAINHEAD OF EXISTENCE");
            MenuEntry ch1 = new MenuEntry("THE DOORWAY TO THE GOD");
            MenuEntry ch2 = new MenuEntry("THE HEART OF THE ANTI-MATTER");
            MenuEntry ch3 = new MenuEntry("I COME IN PIECES");
            MenuEntry ch4 = new MenuEntry("OVER THE RAINBOW");
            MenuEntry back = new MenuEntry("BACK");
            classic.Selected += ZeroSelected;
            ch1.Selected += OneSelected;
            ch2.Selected += TwoSelected;
            ch3.Selected += ThreeSelected;
            ch4.Selected += FourSelected;
            back.Selected += BackSelected;
            MenuEntries.Add(classic);
            MenuEntries.Add(ch1);
            MenuEntries.Add(ch2);
            MenuEntries.Add(ch3);
            MenuEntries.Add(ch4);
            MenuEntries.Add(back);
        }

        void ZeroSelected(object sender, PlayerIndexEventArgs e)
        {
            // The chapter is stored before the intro screen is constructed and added, so it is
            // already set when that screen is created. The new screen is handed the player who
            // made the selection.
            GameSession.setChapter(0);
            this.ScreenManager.AddScreen(new Classic_Intro2(), e.PlayerIndex);
        }
        void OneSelected(object sender, PlayerIndexEventArgs e)
        {
            GameSession.setChapter(1);
            this.ScreenManager.AddScreen(new Story_Intro(), e.PlayerIndex);
        }
        void TwoSelected(object sender, PlayerIndexEventArgs e)
        {
            GameSession.setChapter(2);
            this.ScreenManager.AddScreen(new Story_Intro(), e.PlayerIndex);
        }
        void ThreeSelected(object sender, PlayerIndexEventArgs e)
        {
            GameSession.setChapter(3);
            this.ScreenManager.AddScreen(new Story_Intro(), e.PlayerIndex);
        }
        void FourSelected(object sender, PlayerIndexEventArgs e)
        {
            GameSession.setChapter(4);
            this.ScreenManager.AddScreen(new Story_Intro(), e.PlayerIndex);
        }
        void BackSelected(object sender, PlayerIndexEventArgs e)
        {
            OnCancel(e.PlayerIndex);
        }
    }
}
