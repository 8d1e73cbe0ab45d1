/*
 * Plays an intro sound cue and moves to the press-start screen when the player selects the single
 * blank menu entry or cancels, stopping the cue first either way.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

namespace CALBERA
{
    class IntroScreen : MenuScreen
    {
        /// <summary>
        /// The field is static, so the cue is fetched once and every instance plays that same Cue.
        /// </summary>
        public static Cue cue = Game1.soundBank.GetCue("intro");

        /// <summary>
        /// Constructor.
        /// </summary>
        public IntroScreen()
            : base("")
        {
            // A blank entry gives the select input something to trigger, so selecting skips the
            // intro.
            MenuEntry noneMenuEntry = new MenuEntry("");
            noneMenuEntry.Selected += SkipMenuEntrySelected;
            MenuEntries.Add(noneMenuEntry);
            cue.Play();
        }

        /// <summary>
        /// Event handler for when the skip menu entry is selected.
        /// </summary>
        public void SkipMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Stops the cue as authored in its sound bank settings.
            cue.Stop(AudioStopOptions.AsAuthored);
            LoadingScreen.Load(ScreenManager, false, null, new BackgroundScreen(),
                                                           new PressStartScreen());
        }


        protected override void OnCancel(PlayerIndex playerIndex)
        {
            cue.Stop(AudioStopOptions.AsAuthored);
            LoadingScreen.Load(ScreenManager, false, null, new BackgroundScreen(),
                                                           new PressStartScreen());
        }

    }
}
