#region File Description
//-----------------------------------------------------------------------------
// MenuEntry.cs
//-----------------------------------------------------------------------------
#endregion

#region Using Statements
using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Media;
#endregion

namespace Old_Space
{
    /// <summary>
    /// Helper class represents a single entry in a MenuScreen. By default this
    /// just draws the entry text string, but it can be customized to display menu
    /// entries in different ways. This also provides an event that will be raised
    /// when the menu entry is selected.
    /// </summary>
    class MenuEntry
    {
        /// <summary>
        /// The text rendered for this entry.
        /// </summary>
        string text;
        /// <summary>
        /// Setting this only changes the string that Draw renders; GetHeight does not depend on it,
        /// so a longer or shorter text never changes the space the entry takes.
        /// </summary>
        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        /// <summary>
        /// Tracks a fading selection effect on the entry.
        ///
        /// The entries transition out of the selection effect when they are deselected.
        /// </summary>
        float selectionFade;

        /// <summary>
        /// Event raised when the menu entry is selected.
        /// </summary>
        public event EventHandler<EventArgs> Selected;

        /// <summary>
        /// Method for raising the Selected event.
        /// </summary>
        protected internal virtual void OnSelectEntry()
        {
            // With no subscribers, selecting the entry does nothing, and the null check keeps the
            // call from throwing.
            if (Selected != null)
                Selected(this, EventArgs.Empty);
        }

        /// <summary>
        /// Constructs a new menu entry with the specified text.
        /// </summary>
        public MenuEntry(string text)
        {
            this.text = text;
        }



        /// <summary>
        /// Updates the menu entry.
        /// </summary>
        public virtual void Update(MenuScreen screen, bool isSelected,
                                               GameTime gameTime)
        {
            // The fade moves 4 units per second, so going from 0 to 1 takes a quarter of a second;
            // at 60 frames per second each step is about 0.0167 * 4 ≈ 0.067, or about 15 frames.
            float fadeSpeed = (float)gameTime.ElapsedGameTime.TotalSeconds * 4;

            // Clamping keeps selectionFade within 0 to 1, however long an entry stays selected or
            // unselected.
            if (isSelected)
                selectionFade = Math.Min(selectionFade + fadeSpeed, 1f);
            else
                selectionFade = Math.Max(selectionFade - fadeSpeed, 0f);
        }



        /// <summary>
        /// Draws the menu entry. This can be overridden to customize the appearance.
        /// </summary>
        public virtual void Draw(MenuScreen screen, Vector2 position,
                                 bool isSelected, GameTime gameTime)
        {
            // Draw the selected entry in the selected color, otherwise in the menu color.
            Color color = isSelected ? GameGlobals.colorSelectedMenuText : GameGlobals.colorMenuText;

            // Modify the alpha to fade text out during transitions.
            color = new Color(color.R, color.G, color.B, screen.TransitionAlpha);

            // Draw text, centered on the middle of each line.
            ScreenManager screenManager = screen.ScreenManager;
            // Draw never calls Begin or End, so the caller must already have begun this batch;
            // MenuScreen.Draw begins it before it draws the entries.
            SpriteBatch spriteBatch = screenManager.SpriteBatch;
            SpriteFont font = screenManager.Font;

            // The position is the centre of the text line, not its top-left corner, because the
            // text is centred on it.
            GameGlobals.DrawCenteredText(spriteBatch, font, text, position, color);
        }

        /// <summary>
        /// Queries how much space this menu entry requires.
        /// </summary>
        public virtual int GetHeight(MenuScreen screen)
        {
            // The height is the font's line spacing, whatever the text; MenuScreen.Draw spaces
            // buttons by texture height plus 4, not by this value.
            return screen.ScreenManager.Font.LineSpacing;
        }
    }
}
