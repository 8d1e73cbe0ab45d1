using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
namespace CALBERA
{
    /// <summary>
    /// A menu line whose selected look fades in and pulses, drawn over a one-pixel outline.
    /// </summary>
    class MenuEntry
    {
        public string Text
        {
            get { return text; }
            set { text = value; }
        }
        string text;
        float selectionFade; // When the menu selection changes, entries gradually fade between
        // their selected and deselected appearance, rather than instantly popping
        // to the new state.
        public event EventHandler<PlayerIndexEventArgs> Selected;

        protected internal virtual void OnSelectEntry(PlayerIndex playerIndex)
        {
            if (Selected != null)
                Selected(this, new PlayerIndexEventArgs(playerIndex));
        }

        public MenuEntry(string text)
        {
            this.text = text;
        }
        #region Update and Draw

        /// <summary>
        /// Updates the menu entry.
        /// </summary>
        public virtual void Update(MenuScreen screen, bool isSelected, GameTime gameTime)
        {
            // When the menu selection changes, entries gradually fade between
            // their selected and deselected appearance, rather than instantly
            // popping to the new state.
            float fadeSpeed = (float)gameTime.ElapsedGameTime.TotalSeconds * 4;

            // At 4 units per second a full fade either way takes a quarter second; selectionFade
            // stays within 0 to 1.
            if (isSelected)
                selectionFade = Math.Min(selectionFade + fadeSpeed, 1);
            else
                selectionFade = Math.Max(selectionFade - fadeSpeed, 0);
        }

        /// <summary>
        /// Draws the menu entry. This can be overridden to customize the appearance.
        /// </summary>
        public virtual void Draw(MenuScreen screen, Vector2 position,
                                    bool isSelected, GameTime gameTime)
        {
            // Draw the selected entry in white, otherwise near black.
            Color color = isSelected ? Color.White : new Color((byte)10, (byte)10, (byte)10, screen.TransitionAlpha);

            double time = gameTime.TotalGameTime.TotalSeconds;

            // pulsate runs from 0 to 2 with a period of about 1.05 seconds (2π / 6). Scale
            // therefore swings between 1 and 1.1 at full selection and stays 1 when deselected.
            float pulsate = (float)Math.Sin(time * 6) + 1;

            float scale = 1 + pulsate * 0.05f * selectionFade;

            // Modify the alpha to fade text out during transitions.
            color = new Color(color.R, color.G, color.B, screen.TransitionAlpha);

            // Draw text, centered on the middle of each line.
            ScreenManager screenManager = screen.ScreenManager;
            Microsoft.Xna.Framework.Graphics.SpriteBatch spriteBatch = screenManager.SpriteBatch;
            Microsoft.Xna.Framework.Graphics.SpriteFont font = screenManager.Font;
            // The origin is the text centre, so position marks the middle of the line and scaling
            // grows the text evenly around it.
            Vector2 origin = new Vector2(font.MeasureString(text).X / 2, font.LineSpacing / 2);
            if (color == new Color(0, 0, 0, 50))
                spriteBatch.DrawString(font, text, position, new Color((byte)0, (byte)0, (byte)0, screen.TransitionAlpha), 0, origin, scale, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 0);
            // Eight copies offset one pixel in every direction form the outline. They are drawn
            // first, so the main text drawn last covers their centre.
            spriteBatch.DrawString(font, text, position + new Vector2(1, -1), new Color((byte)75, (byte)75, (byte)135, screen.TransitionAlpha), 0, origin, scale, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 0);
            spriteBatch.DrawString(font, text, position + new Vector2(1, 0), new Color((byte)75, (byte)75, (byte)135, screen.TransitionAlpha), 0, origin, scale, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 0);
            spriteBatch.DrawString(font, text, position + new Vector2(1, 1), new Color((byte)75, (byte)75, (byte)135, screen.TransitionAlpha), 0, origin, scale, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 0);
            spriteBatch.DrawString(font, text, position + new Vector2(0, 1), new Color((byte)75, (byte)75, (byte)135, screen.TransitionAlpha), 0, origin, scale, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 0);
            spriteBatch.DrawString(font, text, position + new Vector2(-1, 1), new Color((byte)75, (byte)75, (byte)135, screen.TransitionAlpha), 0, origin, scale, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 0);
            spriteBatch.DrawString(font, text, position + new Vector2(-1, 0), new Color((byte)75, (byte)75, (byte)135, screen.TransitionAlpha), 0, origin, scale, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 0);
            spriteBatch.DrawString(font, text, position + new Vector2(-1, -1), new Color((byte)75, (byte)75, (byte)135, screen.TransitionAlpha), 0, origin, scale, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 0);
            spriteBatch.DrawString(font, text, position + new Vector2(0, -1), new Color((byte)75, (byte)75, (byte)135, screen.TransitionAlpha), 0, origin, scale, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 0);

            spriteBatch.DrawString(font, text, position, color, 0, origin, scale, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 0);
        }

        /// <summary>
        /// Queries how much space this menu entry requires.
        /// </summary>
        public virtual int GetHeight(MenuScreen screen)
        {
            // Height ignores the pulsing scale, which can draw the text up to 10% taller.
            return screen.ScreenManager.Font.LineSpacing;
        }
        #endregion
    }
}
