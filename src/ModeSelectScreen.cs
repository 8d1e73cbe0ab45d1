/*
 * Shows a menu of four game modes plus a back entry. Picking a mode plays a cue named after that
 * mode, records the mode name in GameSession, sets Game1.currentNumberOfPlayers to a value unique
 * to that mode, and hands the mode's intro screen to LoadingScreen. Choosing back takes the same
 * path as cancelling the menu.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace CALBERA
{
    class ModeSelectScreen : MenuScreen
    {
        /// <summary>
        /// An empty string is passed to the base MenuScreen as this menu's title.
        /// </summary>
        public ModeSelectScreen()
            : base("")
        {
            // Create our menu entries.
            MenuEntry classicMode = new MenuEntry("CLASSIC MODE");
            MenuEntry retroMode = new MenuEntry("RETRO MODE");
            MenuEntry rainbowMode = new MenuEntry("DOUBLE RAINBOW MODE");
            MenuEntry notebookMode = new MenuEntry("NOTEBOOK MODE");
            MenuEntry BackMenu = new MenuEntry("BACK");

            // Hook up menu event handlers.
            classicMode.Selected += ClassicSelected;
            retroMode.Selected += RetroSelected;
            rainbowMode.Selected += RainbowSelected;
            notebookMode.Selected += NotebookSelected;
            BackMenu.Selected += BackSelected;

            // Add entries to the menu.
            MenuEntries.Add(classicMode);
            MenuEntries.Add(retroMode);
            MenuEntries.Add(rainbowMode);
            MenuEntries.Add(notebookMode);
            MenuEntries.Add(BackMenu);
        }

        void ClassicSelected(object sender, PlayerIndexEventArgs e)
        {
            // Each cue name must exist in the sound bank loaded by Game1. A fresh cue is fetched
            // for every selection and then played.
            Cue cue = Game1.soundBank.GetCue("classic");
            cue.Play();

            GameSession.setMode("Classic");
            // Classic sets One, Retro sets Two, Double Rainbow sets Three and Notebook sets Four,
            // so this value follows the chosen mode.
            Game1.currentNumberOfPlayers = Game1.numPLayers.One;

            // The intro screen is loaded through LoadingScreen, with the selecting player's index
            // passed on as its controlling player.
            LoadingScreen.Load(ScreenManager, true, e.PlayerIndex, new Classic_Intro());
        }

        void RetroSelected(object sender, PlayerIndexEventArgs e)
        {

            Cue cue = Game1.soundBank.GetCue("retro");
            cue.Play();

            GameSession.setMode("Retro");
            Game1.currentNumberOfPlayers = Game1.numPLayers.Two;

            LoadingScreen.Load(ScreenManager, true, e.PlayerIndex, new Retro_Intro());
        }

        void RainbowSelected(object sender, PlayerIndexEventArgs e)
        {

            Cue cue = Game1.soundBank.GetCue("rainbow");
            cue.Play();

            GameSession.setMode("Double Rainbow");
            Game1.currentNumberOfPlayers = Game1.numPLayers.Three;

            LoadingScreen.Load(ScreenManager, true, e.PlayerIndex, new Rainbow_Intro());
        }

        void NotebookSelected(object sender, PlayerIndexEventArgs e)
        {
            Cue cue = Game1.soundBank.GetCue("notebook");
            cue.Play();

            GameSession.setMode("Notebook");
            Game1.currentNumberOfPlayers = Game1.numPLayers.Four;

            LoadingScreen.Load(ScreenManager, true, e.PlayerIndex, new Notebook_Intro());
        }

        void BackSelected(object sender, PlayerIndexEventArgs e)
        {
            // Reuses the base class's cancel handling, so Back and the cancel input behave the
            // same.
            OnCancel(e.PlayerIndex);
        }
    }



}
