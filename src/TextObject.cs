/*
 * Holds a string with its font, position and colors, and draws it plain, word-wrapped or outlined
 * by eight offset copies. The wrap methods build a new string by greedy line filling. The
 * paragraph methods pass that string straight to SpriteBatch.DrawString. As with any SpriteBatch
 * drawing, the draw methods must be called between the caller's Begin and End.
 */
using System;
using System.Linq;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
namespace CALBERA
{
    class TextObject
    {
        public string text;
        /// <summary>
        /// Half the measured width and half the line spacing, taken once in the constructor from
        /// the starting text. Assigning text later does not recompute it.
        /// </summary>
        public Vector2 center;
        public Vector2 position;
        public float scale;
        public SpriteEffects spriteEffects;
        public SpriteFont font;
        public Color textColor;
        public Color shadowColor;
        public float shadowDepth;

        public TextObject(string text, SpriteFont font, Vector2 position)
        {
            
            this.text = text;
            this.font = font;
            this.position = position;
            // Example: text measuring 120 wide with a line spacing of 30 gives center (60, 15).
            this.center = new Vector2(font.MeasureString(text).X / 2, font.LineSpacing / 2);
            this.textColor =  Color.White;
            this.shadowColor = Color.Black;
            this.shadowDepth = 1;
            this.scale = 1;
            this.spriteEffects = SpriteEffects.None;
        }

        #region Multiline Code
        /// <summary>
        /// Splits on single spaces and fills lines greedily. A word stays on the current line when
        /// the line is empty or the line plus the word is still narrower than maxLineWidth;
        /// otherwise it starts a new line after a newline. The first word on a line is always kept,
        /// even if it is wider than maxLineWidth. Every word is followed by a space, so the result
        /// ends with one.
        /// </summary>
        public string WrapText(SpriteFont spriteFont, string text, float maxLineWidth)    
        {
             string[] words = text.Split(' ');
                StringBuilder sb = new StringBuilder();
                float lineWidth = 0f;
                float spaceWidth = spriteFont.MeasureString(" ").X;

                foreach (string word in words)
                {
                    Vector2 size = spriteFont.MeasureString(word);

                    // The test counts the word but not its trailing space, while lineWidth adds
                    // both. Example with maxLineWidth 100, a 10-wide space and words 40, 30 and 50
                    // wide: lineWidth goes to 50, then 80 < 100 gives 90, then 90 + 50 = 140
                    // fails, so the third word starts a new line at 60.
                    if (lineWidth == 0 || lineWidth + size.X < maxLineWidth)
                    {
                        sb.Append(word + " ");
                        lineWidth += size.X + spaceWidth;
                    }
                    else
                    {
                        sb.Append("\n" + word + " ");
                        lineWidth = size.X + spaceWidth;
                    }
                }

                return sb.ToString();
            }
        
            public void DrawParagraph(SpriteBatch spriteBatch, float maxLineWidth)
            {
            // Draws the wrapped string and leaves text as it was, so every call wraps the same text.
            spriteBatch.DrawString(this.font, WrapText(this.font, this.text, maxLineWidth), this.position, this.textColor);
            }

            /// <summary>
            /// Runs the same loop with the same newline rule as WrapText, so both return identical
            /// strings for the same arguments.
            /// </summary>
            public string WrapTextCentered(SpriteFont spriteFont, string text, float maxLineWidth)    
            {
                    string[] words = text.Split(' ');
                    StringBuilder sb = new StringBuilder();
                    float lineWidth = 0f;
                    float spaceWidth = spriteFont.MeasureString(" ").X;

                    foreach (string word in words)
                    {
                        Vector2 size = spriteFont.MeasureString(word);

                        if (lineWidth == 0 || lineWidth + size.X < maxLineWidth)
                        {
                            sb.Append(word + " ");
                            lineWidth += size.X + spaceWidth;
                        }
                        else
                        {
                            sb.Append("\n" + word + " ");
                            lineWidth = size.X + spaceWidth;
                        }
                    }

                    return sb.ToString();
            }

            /// <summary>
            /// Uses the shadowDepth and shadowColor arguments, which hide the fields of the same
            /// names. A nonzero depth draws the text eight times, shifted by the depth toward each
            /// side and corner, going round from right to upper right. Example: position (100, 50)
            /// and depth 2 gives copies at (102, 50), (102, 52), (100, 52) and so on through (102,
            /// 48).
            /// </summary>
            public void DrawWithStroke(SpriteBatch spriteBatch, float shadowDepth, Color shadowColor)
            {
                // A depth of exactly zero draws one copy in textColor with no outline.
                if (shadowDepth == 0)
                {
                    spriteBatch.DrawString(this.font, this.text, this.position, this.textColor);
                }
                else
                {
                    Vector2 shadowTextPos;
                
                    shadowTextPos = new Vector2(this.position.X + shadowDepth, this.position.Y);
                    spriteBatch.DrawString(this.font, this.text, shadowTextPos, shadowColor);
                
                    shadowTextPos = new Vector2(this.position.X + shadowDepth, this.position.Y + shadowDepth);
                    spriteBatch.DrawString(this.font, this.text, shadowTextPos, shadowColor);
                
                    shadowTextPos = new Vector2(this.position.X, this.position.Y + shadowDepth);
                    spriteBatch.DrawString(this.font, this.text, shadowTextPos, shadowColor);
                
                    shadowTextPos = new Vector2(this.position.X - shadowDepth, this.position.Y + shadowDepth);
                    spriteBatch.DrawString(this.font, this.text, shadowTextPos, shadowColor);
                
                    shadowTextPos = new Vector2(this.position.X - shadowDepth, this.position.Y);
                    spriteBatch.DrawString(this.font, this.text, shadowTextPos, shadowColor);
                
                    shadowTextPos = new Vector2(this.position.X - shadowDepth, this.position.Y - shadowDepth);
                    spriteBatch.DrawString(this.font, this.text, shadowTextPos, shadowColor);
                
                    shadowTextPos = new Vector2(this.position.X, this.position.Y - shadowDepth);
                    spriteBatch.DrawString(this.font, this.text, shadowTextPos, shadowColor);
                
                    shadowTextPos = new Vector2(this.position.X + shadowDepth, this.position.Y - shadowDepth);
                    spriteBatch.DrawString(this.font, this.text, shadowTextPos, shadowColor);

                    // Drawn last so the main text sits on top of the eight outline copies.
                    spriteBatch.DrawString(this.font, this.text, this.position, this.textColor);
                }
            }
            #endregion

            #region Multiline Code with double linespacing
            /// <summary>
            /// Same greedy fill as WrapText, but breaks with two newlines, so a blank line
            /// separates wrapped lines. lineWidth resets the same way, so line contents match
            /// WrapText's.
            /// </summary>
            public string WrapText2(SpriteFont spriteFont, string text, float maxLineWidth)    
            {
             string[] words = text.Split(' ');
                StringBuilder sb = new StringBuilder();
                float lineWidth = 0f;
                float spaceWidth = spriteFont.MeasureString(" ").X;

                foreach (string word in words)
                {
                    Vector2 size = spriteFont.MeasureString(word);

                    if (lineWidth == 0 || lineWidth + size.X < maxLineWidth)
                    {
                        sb.Append(word + " ");
                        lineWidth += size.X + spaceWidth;
                    }
                    else
                    {
                        sb.Append("\n\n" + word + " ");
                        lineWidth = size.X + spaceWidth;
                    }
                }

                return sb.ToString();
            }

            public void DrawParagraph2(SpriteBatch spriteBatch, float maxLineWidth)
            {
            // Like DrawParagraph, this leaves text as it was.
            spriteBatch.DrawString(this.font, WrapText2(this.font, this.text, maxLineWidth), this.position, this.textColor);
            }

            #endregion
    }
}
