/*
 * Base for the game's vertical text menus. Subclasses fill MenuEntries in their constructors, and
 * this class moves a selection index over those entries, forwards select and cancel input, and
 * positions and draws them. HandleInput moves selectedEntry with wrap-around, playing a sound cue
 * on each move, then dispatches either select or cancel for the frame. Update and Draw treat an
 * entry as selected only when it matches the index and the screen is active, so a covered menu
 * shows no highlight. Cancel defaults to closing the screen, and subclasses override OnCancel to
 * change that.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace CALBERA
{
    abstract class MenuScreen : GameScreen
    {
        string menuTitle;

        /// <summary>
        /// Exposed as IList so subclasses can add entries; the order they are added is both the
        /// drawing order and the index order used by selectedEntry.
        /// </summary>
        protected IList<MenuEntry> MenuEntries
        {
            get { return menuEntries; }
        }

        List<MenuEntry> menuEntries = new List<MenuEntry>();

        /// <summary>
        /// Index into menuEntries, kept within 0 to Count-1 by the wrapping in HandleInput.
        /// </summary>
        int selectedEntry = 0;

        public MenuScreen(string menuTitle)
        {
            this.menuTitle = menuTitle;

            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        public override void HandleInput(InputState input)
        {
            // Moving up from index 0 wraps to the last entry; with 6 entries, 0 becomes 5, and
            // moving down from 5 wraps back to 0. The cue plays on every move, including a wrap.
            if (input.IsMenuUp(ControllingPlayer))
            {
                selectedEntry--;

                Cue select = Game1.soundBank.GetCue("select");
                select.Play();

                if (selectedEntry < 0)
                    selectedEntry = menuEntries.Count - 1;
            }

            if (input.IsMenuDown(ControllingPlayer))
            {
                selectedEntry++;

                Cue select = Game1.soundBank.GetCue("select");
                select.Play();

                if (selectedEntry >= menuEntries.Count)
                    selectedEntry = 0;
            }

            PlayerIndex playerIndex;
            // Select is checked first, so if select and cancel both register in the same frame,
            // only select is acted on.
            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                OnSelectEntry(selectedEntry, playerIndex);
            }
            else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                OnCancel(playerIndex);
            }
        }

        protected virtual void OnSelectEntry(int entryIndex, PlayerIndex playerIndex)
        {
            menuEntries[entryIndex].OnSelectEntry(playerIndex);
        }

        protected virtual void OnCancel(PlayerIndex playerIndex)
        {
            ExitScreen();
        }

        /// <summary>
        /// Matches the event handler signature so a MenuEntry's Selected event can be wired
        /// directly to cancelling, as the main menu's EXIT entry does.
        /// </summary>
        protected void OnCancel(object sender, PlayerIndexEventArgs e)
        {
            OnCancel(e.PlayerIndex);
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            for (int i = 0; i < menuEntries.Count; i++)
            {
                // IsActive gates the highlight, so no entry shows as selected while another screen
                // has focus.
                bool isSelected = IsActive && (i == selectedEntry);

                menuEntries[i].Update(this, isSelected, gameTime);
            }
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;

            // Entries start at (640, 440) and stack downward from there.
            Vector2 position = new Vector2(640f, 440f);

            // Squaring TransitionPosition eases the slide. Halfway through (0.5) the offset is
            // 0.25, which is 64 pixels to the left while transitioning on, or 128 pixels to the
            // right in any other state.
            float transitionOffset = (float)Math.Pow(TransitionPosition, 2);

            if (ScreenState == ScreenState.TransitionOn)
                position.X -= transitionOffset * 256;
            else
                position.X += transitionOffset * 512;

            spriteBatch.Begin();

            for (int i = 0; i < menuEntries.Count; i++)
            {
                MenuEntry menuEntry = menuEntries[i];

                bool isSelected = IsActive && (i == selectedEntry);

                menuEntry.Draw(this, position, isSelected, gameTime);
                
                // Each entry advances Y by its own height, so entries of different heights still
                // stack without overlapping.
                position.Y += menuEntry.GetHeight(this);
            }

            spriteBatch.End();
        }
    }
}
