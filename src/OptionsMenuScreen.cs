/*
 * Builds a two-entry menu: the first entry flips a static vibration flag and rewrites its own
 * label, and the second closes the menu through the base class's cancel handler.
 */
using Microsoft.Xna.Framework;

namespace CALBERA
{
    /// <summary>
    /// Options menu: a vibration switch, read by play before it rumbles the pad, and BACK.
    /// </summary>
    class OptionsMenuScreen : MenuScreen
    {
        /// <summary>
        /// Static, so the choice outlives this screen and is read wherever the flag is checked; it
        /// starts as true on each run.
        /// </summary>
        public static bool vibration = true;

        MenuEntry vibrationMenuEntry;

        public OptionsMenuScreen()
            : base("Options")
        {
            vibrationMenuEntry = new MenuEntry(string.Empty);
            SetMenuEntryText();
            MenuEntry backMenuEntry = new MenuEntry("BACK");

            vibrationMenuEntry.Selected += VibrationMenuEntrySelected;
            backMenuEntry.Selected += OnCancel;

            MenuEntries.Add(vibrationMenuEntry);
            MenuEntries.Add(backMenuEntry);
        }

        void SetMenuEntryText()
        {
            vibrationMenuEntry.Text = "VIBRATION: " + (vibration ? "ON" : "OFF");
        }

        void VibrationMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            vibration = !vibration;
            SetMenuEntryText();
        }
    }
}
