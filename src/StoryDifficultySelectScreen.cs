/*
 * Offers story-mode difficulty choices as a MenuScreen. Each difficulty choice stores its level
 * number in GameSession and adds a ChapterSelectScreen, while BACK cancels the same way the cancel
 * input does.
 */
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace CALBERA
{
    class StoryDifficultySelectScreen : MenuScreen
    {
        public StoryDifficultySelectScreen()
            : base("")
        {
            // The number later passed to setLevel matches each entry's position, from EASY at 0 to
            // PERFECT at 4; this screen passes only that number to GameSession.
            MenuEntry zeroMenuEntry = new MenuEntry("EASY - INFINITE LIVES");
            MenuEntry oneMenuEntry = new MenuEntry("NOVICE - 50 LIVES");
            MenuEntry twoMenuEntry = new MenuEntry("REGULAR - 10 LIVES");
            MenuEntry threeMenuEntry = new MenuEntry("HARD - 1 LIFE");
            MenuEntry fourMenuEntry = new MenuEntry("PERFECT - 0 LIVES");

            MenuEntry backMenuEntry = new MenuEntry("BACK");

            zeroMenuEntry.Selected += ZeroSelected;
            oneMenuEntry.Selected += OneSelected;
            twoMenuEntry.Selected += TwoSelected;
            threeMenuEntry.Selected += ThreeSelected;
            fourMenuEntry.Selected += FourSelected;
            backMenuEntry.Selected += BackSelected;

            // The order added here sets both the display order and the selection index, matches
            // the level numbers, and puts BACK last at index 5.
            MenuEntries.Add(zeroMenuEntry);
            MenuEntries.Add(oneMenuEntry);
            MenuEntries.Add(twoMenuEntry);
            MenuEntries.Add(threeMenuEntry);
            MenuEntries.Add(fourMenuEntry);
            MenuEntries.Add(backMenuEntry);
        }


        /// <summary>
        /// The chapter screen is added on top, and this screen is not exited, so it remains
        /// underneath.
        /// </summary>
        void ZeroSelected(object sender, PlayerIndexEventArgs e)
        {
            GameSession.setLevel(0);
            ScreenManager.AddScreen(new ChapterSelectScreen(), e.PlayerIndex);
        }

        void OneSelected(object sender, PlayerIndexEventArgs e)
        {
            GameSession.setLevel(1);
            ScreenManager.AddScreen(new ChapterSelectScreen(), e.PlayerIndex);
        }

        void TwoSelected(object sender, PlayerIndexEventArgs e)
        {
            GameSession.setLevel(2);
            ScreenManager.AddScreen(new ChapterSelectScreen(), e.PlayerIndex);
        }

        void ThreeSelected(object sender, PlayerIndexEventArgs e)
        {
            GameSession.setLevel(3);
            ScreenManager.AddScreen(new ChapterSelectScreen(), e.PlayerIndex);
        }

        void FourSelected(object sender, PlayerIndexEventArgs e)
        {
            GameSession.setLevel(4);
            ScreenManager.AddScreen(new ChapterSelectScreen(), e.PlayerIndex);
        }

        /// <summary>
        /// Calls the inherited OnCancel, which exits this screen by default.
        /// </summary>
        void BackSelected(object sender, PlayerIndexEventArgs e)
        {
            OnCancel(e.PlayerIndex);
        }
    }
}
