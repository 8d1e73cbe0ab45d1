/*
 * Shows a modal confirmation popup. The message, optionally followed by two usage lines, is
 * centered on a gradient panel over a darkened view of the screens beneath. Each call to
 * HandleInput checks menu select before menu cancel, raises the matching Accepted or Cancelled
 * event with the player who pressed, and then closes the screen. LoadContent must run before Draw,
 * because Draw uses the gradient texture that LoadContent loads.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace CALBERA
{
    /// <summary>
    /// A popup message box screen, used to display "are you sure?"
    /// confirmation messages.
    /// </summary>
    class MessageBoxScreen : GameScreen
    {
        #region Fields

        string message;
        Texture2D gradientTexture;

        #endregion

        #region Events

        public event EventHandler<PlayerIndexEventArgs> Accepted;
        public event EventHandler<PlayerIndexEventArgs> Cancelled;

        #endregion

        #region Initialization

        /// <summary>
        /// Constructor automatically includes the standard "A=ok, B=cancel"
        /// usage text prompt.
        /// </summary>
        public MessageBoxScreen(string message)
            : this(message, true)
        { }
        /// <summary>
        /// Constructor lets the caller specify whether to include the standard
        /// "A=ok, B=cancel" usage text prompt.
        /// </summary>
        public MessageBoxScreen(string message, bool includeUsageText)
        {
            // The usage lines become part of message itself, so MeasureString in Draw includes
            // them when sizing and centering the panel.
            if (includeUsageText)
                this.message = message + "\nA button to accept\nB button to cancel";
            else
                this.message = message;

            // Marks the screen as a popup for the screen manager, with 0.2 second fades in and
            // out.
            IsPopup = true;
            TransitionOnTime = TimeSpan.FromSeconds(0.2);
            TransitionOffTime = TimeSpan.FromSeconds(0.2);
        }
        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;
            // The texture is loaded through the game's shared content manager rather than a
            // screen-owned one, so there is no matching unload here.
            gradientTexture = content.Load<Texture2D>("Images/gradient");
        }

        #endregion

        #region Handle Input

        public override void HandleInput(InputState input)
        {
            PlayerIndex playerIndex;

            // The else if means at most one event fires per call, and select wins if both are
            // reported in the same frame. Each event is raised before ExitScreen, so handlers run
            // before the screen starts exiting.
            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                if (Accepted != null)
                    Accepted(this, new PlayerIndexEventArgs(playerIndex));

                ExitScreen();
            }
            else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                if (Cancelled != null)
                    Cancelled(this, new PlayerIndexEventArgs(playerIndex));

                ExitScreen();
            }
        }

        #endregion

        #region Draw

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;

            // Darkens what is behind by two thirds of the current transition alpha. Fully on, 255
            // * 2 / 3 gives 170.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);

            // Center the message text in the viewport.
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);
            Vector2 textSize = font.MeasureString(message);
            Vector2 textPosition = (viewportSize - textSize) / 2;

            // The panel extends 32 pixels beyond the text on the left and right and 16 above and
            // below. For text measuring 200 by 60, the panel becomes 264 by 92.
            Rectangle background = new Rectangle((int)textPosition.X - 32,
                                                    (int)textPosition.Y - 16,
                                                    (int)textSize.X + 64,
                                                    (int)textSize.Y + 32);

            // Fade the popup alpha during transitions.
            Color color = new Color((byte)25,
                                    (byte)25,
                                    (byte)25,
                                    TransitionAlpha);

            Color textColor = new Color((byte)255, (byte)255, (byte)255, TransitionAlpha);

            spriteBatch.Begin();
            spriteBatch.Draw(gradientTexture, background, color);
            spriteBatch.DrawString(font, message, textPosition, textColor);
            spriteBatch.End();
        }

        #endregion
    }
}
