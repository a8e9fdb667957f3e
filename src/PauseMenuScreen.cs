#region File Description
//-----------------------------------------------------------------------------
// PauseMenuScreen.cs
//-----------------------------------------------------------------------------
#endregion

#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace Old_Space
{
    /// <summary>
    /// The pause menu comes up over the top of the game,
    /// giving the player options to resume or quit.
    /// </summary>
    class PauseMenuScreen : MenuScreen
    {
        #region Initialization


        /// <summary>
        /// Constructor.
        /// </summary>
        public PauseMenuScreen()
            : base("pause")
        {


            // Create our menu entries.
            MenuEntry optionsMenuEntry = new MenuEntry("Options");
            // Entries are created here, but the order they are added below sets the order they
            // appear in.
            MenuEntry resumeGameMenuEntry = new MenuEntry("Resume");
            MenuEntry quitGameMenuEntry = new MenuEntry("Quit to Menu");


            // As a popup, this screen is drawn over the game rather than replacing it.
            IsPopup = true;

            // Hook up menu event handlers.
            resumeGameMenuEntry.Selected += OnCancel;
            // Resume uses the OnCancel handler, so choosing it does the same as pressing cancel
            // and closes the pause screen.
            optionsMenuEntry.Selected += optionsMenuEntry_Selected;
            // Quit does not leave at once; its handler first asks for confirmation.
            quitGameMenuEntry.Selected += quitMenuEntry_Selected;


            // Add entries to the menu.
            MenuEntries.Add(resumeGameMenuEntry);
            MenuEntries.Add(optionsMenuEntry);
            MenuEntries.Add(quitGameMenuEntry);

        }


        #endregion

        #region Handle Input



        /// <summary>
        /// Event handler for when the Quit Game menu entry is selected.
        /// </summary>
        void quitMenuEntry_Selected(object sender, EventArgs e)
        {
            MessageBoxScreen confirmQuitMessageBox = new MessageBoxScreen("Are you sure you want to quit the game?");
            // Leaving happens only when the message box's Accepted event fires; declining just
            // leaves the pause menu open.
            confirmQuitMessageBox.Accepted += ConfirmQuitMessageBoxAccepted;

            // The message box is added as its own screen, and the pause screen is not exited here.
            ScreenManager.AddScreen(confirmQuitMessageBox);
        }


        /// <summary>
        /// Event handler for when the user selects ok on the "are you sure
        /// you want to quit" message box. This uses the loading screen to
        /// transition from the game back to the main menu screen.
        /// </summary>
        void ConfirmQuitMessageBoxAccepted(object sender, EventArgs e)
        {
            // New background and main menu screens are created on every quit, so nothing from the
            // previous menu instances carries over.
            LoadingScreen.Load(ScreenManager, false, new GameScreen[] { new BackgroundScreen(), new MainMenuScreen()});
        }

        void optionsMenuEntry_Selected(object sender, EventArgs e)
        {
            // A new options screen is added each time the entry is chosen, and the pause screen is
            // not exited.
            ScreenManager.AddScreen(new OptionsMenuScreen());
        }
        #endregion

        #region Draw


        /// <summary>
        /// Draws the pause menu screen by chaining to the base MenuScreen.Draw.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {

            // The pause menu adds nothing of its own to the drawing; the title, buttons and
            // entries all come from MenuScreen.Draw.
            base.Draw(gameTime);
        }


        #endregion
    }
}
