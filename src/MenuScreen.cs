#region File Description
//-----------------------------------------------------------------------------
// MenuScreen.cs
//-----------------------------------------------------------------------------
#endregion

#region Using Statements
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;
#endregion

namespace Old_Space
{
    /// <summary>
    /// Base class for screens that contain a menu of options. The user can
    /// move up and down to select an entry, or cancel to back out of the screen.
    /// </summary>
    abstract class MenuScreen : GameScreen
    {
        #region Fields

        /// <summary>
        /// Entries of the current menu.
        /// </summary>
        protected IList<MenuEntry> MenuEntries
        {
            // Derived screens add their entries through this property; it returns the same list
            // that Draw and HandleInput use.
            get { return menuEntries; }
        }

        protected List<MenuEntry> menuEntries = new List<MenuEntry>();
        /// <summary>
        /// Index of the highlighted entry; HandleInput wraps it at both ends.
        /// </summary>
        protected int selectedEntry = 0;
        string menuTitle;

        /// <summary>
        /// These hold the right edge and bottom of the first button's rectangle, recomputed on
        /// every Draw, so they lag one frame behind any change in position.
        /// </summary>
        protected int xRightEdge;
        protected int yBottom;

        /// <summary>
        /// position is reset from this default at the start of each Draw, so the slide offsets
        /// never pile up from frame to frame.
        /// </summary>
        Vector2 positionTransitionDefault = new Vector2(GameGlobals.iScreenCenterX, 368);
        Vector2 position = new Vector2(GameGlobals.iScreenCenterX, 368);

        SpriteFont menuTitleFont;

        Texture2D texButtonOn, texButtonOff, texMenuTitleBar;

        #endregion
        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        public MenuScreen(string menuTitle)
        {
            this.menuTitle = menuTitle;

            // Both the slide in and the slide out take half a second.
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        public override void LoadContent()
        {
            // Fonts and textures are loaded through the game's shared content manager.
            ContentManager content = ScreenManager.Game.Content;

            menuTitleFont = content.Load<SpriteFont>("Content/menuTitleFont");

            texButtonOn = content.Load<Texture2D>("Content/Textures/Buttons/buttononmenu");
            texButtonOff = content.Load<Texture2D>("Content/Textures/Buttons/buttonoffmenu");
            texMenuTitleBar = content.Load<Texture2D>("Content/Textures/menutitlebar");
        }


        #endregion

        #region Handle Input

        /// <summary>
        /// Responds to user input, changing the selected entry and accepting
        /// or cancelling the menu.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            // Move to the previous menu entry?
            if (input.MenuUp)
            {
                MusicManager.Play(GameGlobals.soundUIWhistleNavigate);

                // Stepping up from the first entry wraps to the last; with three entries, index 0
                // becomes 2.
                selectedEntry--;

                if (selectedEntry < 0)
                    selectedEntry = menuEntries.Count - 1;
            }

            // Move to the next menu entry?
            if (input.MenuDown)
            {
                MusicManager.Play(GameGlobals.soundUIWhistleNavigate);

                selectedEntry++;

                // Stepping down from the last entry wraps back to index 0.
                if (selectedEntry >= menuEntries.Count)
                    selectedEntry = 0;
            }

            // Because of else-if, a select and a cancel in the same frame run only the select.
            if (input.MenuSelect)
            {
                MusicManager.Play(GameGlobals.soundUIClick);

                OnSelectEntry(selectedEntry);
            }
            else if (input.MenuCancel)
            {
                MusicManager.Play(GameGlobals.soundUIClick);

                OnCancel();
            }
        }


        /// <summary>
        /// Handler for when the user has chosen a menu entry.
        /// </summary>
        protected virtual void OnSelectEntry(int entryIndex)
        {
            // The entry is looked up by the selectedEntry field; HandleInput passes that same
            // value as entryIndex, so an override gets a matching index.
            menuEntries[selectedEntry].OnSelectEntry();
        }


        /// <summary>
        /// Handler for when the user has cancelled the menu.
        /// </summary>
        protected virtual void OnCancel()
        {
            // By default, cancelling closes this screen.
            ExitScreen();
        }



        /// <summary>
        /// Helper overload makes it easy to use OnCancel as a MenuEntry event handler.
        /// </summary>
        protected void OnCancel(object sender, EventArgs e)
        {
            // This overload's signature matches EventHandler<EventArgs>, so it can be subscribed
            // straight to an entry's Selected event.
            OnCancel();
        }

        #endregion

        #region Update and Draw


        /// <summary>
        /// Updates the menu.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // Update each nested MenuEntry object.
            for (int i = 0; i < menuEntries.Count; i++)
            {
                // While the screen is not active, no entry counts as selected, so all of them fade
                // out.
                bool isSelected = IsActive && (i == selectedEntry);

                menuEntries[i].Update(this, isSelected, gameTime);
            }
        }



        /// <summary>
        /// Draws the menu.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            // Draw starts from the default centre (640, 368) each frame before applying this
            // frame's slide.
            position.X = positionTransitionDefault.X;
            position.Y = positionTransitionDefault.Y;

            // make the menu slide into place during transitions, using a
            // power curve to make things look more interesting (this makes
            // the movement slow down as it nears the end).
            float transitionOffset = (float)Math.Pow(TransitionPosition, 2);
            
            // Squaring the transition position slows the motion near the end; at 0.5 the offset is
            // 0.25, so buttons sit 64 pixels left while sliding in, or 128 pixels right while
            // sliding out.
            if (ScreenState == ScreenState.TransitionOn)
                position.X -= transitionOffset * 256;
            else
                position.X += transitionOffset * 512;

            spriteBatch.Begin();

            // This is the first button's rectangle, centred horizontally on position.X with its
            // top at position.Y; the loop below moves it down for each later entry.
            Rectangle rect = new Rectangle(
                (int)position.X - texButtonOn.Width / 2, (int)position.Y,
                texButtonOn.Width, texButtonOn.Height);

            xRightEdge = rect.X + rect.Width;
            yBottom = rect.Y + rect.Height;


            // The title is centred half a line plus 4 pixels above the first button's top.
            Vector2 positionTitle = new Vector2(GameGlobals.iScreenCenterX,
                (rect.Y - menuTitleFont.LineSpacing / 2 - 4));

            // The title slides farther than the buttons (512 against 256 in, 640 against 512 out),
            // so the two separate during transitions.
            if (ScreenState == ScreenState.TransitionOn)
                positionTitle.X -= transitionOffset * 512;
            else
                positionTitle.X += transitionOffset * 640;

            Rectangle titleRect = new Rectangle(
                (int)positionTitle.X - texMenuTitleBar.Width / 2, (int)positionTitle.Y - texMenuTitleBar.Height / 2,
                texMenuTitleBar.Width, texMenuTitleBar.Height);

            // The title bar is tinted with the first player's faction color.
            spriteBatch.Draw(texMenuTitleBar, titleRect, GameGlobals.players[0].playerFactionColor);
            GameGlobals.DrawCenteredText(spriteBatch, menuTitleFont, menuTitle, positionTitle, GameGlobals.colorTitleText);

            // Draw each menu entry in turn.
            for (int i = 0; i < menuEntries.Count; i++)
            {
                MenuEntry menuEntry = menuEntries[i];

                bool isSelected = IsActive && (i == selectedEntry);

                // The selected entry's button uses the "on" texture, and every other entry uses
                // the "off" texture.
                if (isSelected)
                {                    
                    spriteBatch.Draw(texButtonOn, rect, GameGlobals.players[0].playerFactionColor);
                }
                else
                {
                    spriteBatch.Draw(texButtonOff, rect, GameGlobals.players[0].playerFactionColor);
                }

                // The entry's text is centred vertically in its button, and position.X keeps this
                // frame's slide offset.
                position.Y = rect.Y + texButtonOn.Height / 2;
                menuEntry.Draw(this, position, isSelected, gameTime);

                // Buttons are stacked by the "off" texture's height plus a 4-pixel gap; this lines
                // up with the "on" texture only if both textures are the same height.
                rect.Y += texButtonOff.Height + 4;
            }

            // The batch ends only after all entries are drawn, because MenuEntry.Draw draws into
            // it without calling Begin or End.
            spriteBatch.End();
        }


        #endregion
    }
}
