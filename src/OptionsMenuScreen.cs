/*
 * Builds a popup options menu with How to Play, audio settings, a manual weapon toggle, a
 * vibration toggle and Back. Vibration flips GameGlobals.VibrateController immediately. The manual
 * weapon choice opens a DialogueScreen voiced by the player's faction leader and flips
 * GameGlobals.NoProtection only when that dialogue is accepted. Entry labels are written from the
 * current globals at construction and rewritten by the handlers, so they track the globals as long
 * as only this screen changes them.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace Old_Space
{
    class OptionsMenuScreen : MenuScreen
    {
        MenuEntry protectionMenuEntry;
        MenuEntry vibrationMenuEntry;

        public OptionsMenuScreen()
            : base("options")
        {
            MenuEntry controlsMenuEntry = new MenuEntry("Controls");
            MenuEntry optionsMenuEntry = new MenuEntry("Audio Settings");
            MenuEntry aboutMenuEntry = new MenuEntry("How to Play");
            MenuEntry back = new MenuEntry("Back");
            protectionMenuEntry = new MenuEntry("Manual Weapon (on)");
            vibrationMenuEntry = new MenuEntry("Vibration (on)");

            // As a popup, the screens beneath stay visible and Draw dims them.
            IsPopup = true;

            // The label reads "on" when NoProtection is true, matching the manual firing branch in
            // Ship.Update that aims from fireX and fireY.
            if (GameGlobals.NoProtection)
                protectionMenuEntry = new MenuEntry("Manual Weapon (on)");
            else
                protectionMenuEntry = new MenuEntry("Manual Weapon (off)");

            if (GameGlobals.VibrateController)
                vibrationMenuEntry = new MenuEntry("Vibration (on)");
            else
                vibrationMenuEntry = new MenuEntry("Vibration (off)");

            back.Selected += OnCancel;
            controlsMenuEntry.Selected += controlsMenuEntry_Selected;
            optionsMenuEntry.Selected += optionsMenuEntry_Selected;
            aboutMenuEntry.Selected += aboutMenuEntry_Selected;
            protectionMenuEntry.Selected += protectionMenuEntry_Selected;
            vibrationMenuEntry.Selected += vibrationMenuEntry_Selected;

            MenuEntries.Add(aboutMenuEntry);
            MenuEntries.Add(optionsMenuEntry);
            menuEntries.Add(protectionMenuEntry);
            menuEntries.Add(vibrationMenuEntry);
            MenuEntries.Add(back);
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            // Passing false for coveredByOtherScreen keeps the base menu from treating itself as
            // covered when a dialogue or subscreen opens over it.
            base.Update(gameTime, otherScreenHasFocus, false);
        }

        #region Event Handlers

        /// <summary>
        /// Changes the setting and its label together without confirmation; the label always names
        /// the new state.
        /// </summary>
        void vibrationMenuEntry_Selected(object sender, EventArgs e)
        {
            if (GameGlobals.VibrateController)
            {
                vibrationMenuEntry.Text = "Vibration (off)";
                GameGlobals.VibrateController = false;
            }
            else
            {
                vibrationMenuEntry.Text = "Vibration (on)";
                GameGlobals.VibrateController = true;
            }
        }

        /// <summary>
        /// Asks before switching weapon mode; the body text describes the mode the player would
        /// switch to. The leader name, color and portrait come from player 0's faction. If the
        /// faction matches no case, the fixed title with the Cyprus color and portrait is kept.
        /// </summary>
        void protectionMenuEntry_Selected(object sender, EventArgs e)
        {
            string sTitle = "x Namow x";
            Color titleColor = GameGlobals.colorCyprus;
            String sBody = "";
            if (GameGlobals.NoProtection)
            {
                sBody = "You want me to\n" +
                        "handle your weapon?\n" +
                        "Shots will only hit\n" +
                        "what is targeted.";
            }
            else
            {
                sBody = "Fire your weapon using\n" +
                        "the right thumbstick.\n" +
                        "Shots will hit anything\n" +
                        "in their way.\n" +
                        "You want to handle\n" +
                        "your weapon?";
            }

            Texture2D picture = GameGlobals.texCyprusLeader;

            switch (GameGlobals.players[0].playerFaction)
            {
                case GameEnums.FactionType.Cyprus:
                    sTitle = "x " + GameGlobals.npcCyprusLeaderName + " x";
                    titleColor = GameGlobals.colorCyprus;
                    picture = GameGlobals.texCyprusLeader;
                    break;
                case GameEnums.FactionType.Denali:
                    sTitle = "x " + GameGlobals.npcDenaliLeaderName + " x";
                    titleColor = GameGlobals.colorDenali;
                    picture = GameGlobals.texDenaliLeader;
                    break;
                case GameEnums.FactionType.Fiji:
                    sTitle = "x " + GameGlobals.npcFijiLeaderName + " x";
                    titleColor = GameGlobals.colorFiji;
                    picture = GameGlobals.texFijiLeader;
                    break;
                case GameEnums.FactionType.Matterhorn:
                    sTitle = "x " + GameGlobals.npcMatterhornLeaderName + " x";
                    titleColor = GameGlobals.colorMatterhorn;
                    picture = GameGlobals.texMatterhornLeader;
                    break;
            }

            string[] accepts = new string[] { "Yes", "Yep" };
            string[] refusals = new string[] { "Nah", "No", "Nope" };
            // Random.Next's upper bound is exclusive, so with 2 accepts and 3 refusals every word
            // can be picked.
            string accept = accepts[GameGlobals.randomGen.Next(0, accepts.Length)];
            string refuse = refusals[GameGlobals.randomGen.Next(0, refusals.Length)];

            DialogueScreen changeProtection = new DialogueScreen(sTitle, titleColor,
                picture, sBody,accept, refuse);

            // Only Accepted changes state; the cancelled handler is empty, so refusing leaves
            // NoProtection and the label as they were.
            changeProtection.Accepted += scrChangeProtection_Accepted;
            changeProtection.Cancelled += scrChangeProtection_Cancelled;

            this.ScreenManager.AddScreen(changeProtection);
        }

        void scrChangeProtection_Accepted(object sender, EventArgs e)
        {
            // Toggles rather than sets, so it relies on NoProtection not having changed since the
            // dialogue opened; the label is then rewritten from the new value.
            GameGlobals.NoProtection = !GameGlobals.NoProtection;
            if (GameGlobals.NoProtection)
            {
                protectionMenuEntry.Text = "Manual Weapon (on)";
            }
            else
            {
                protectionMenuEntry.Text = "Manual Weapon (off)";
            }
        }

        void scrChangeProtection_Cancelled(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Opens the same ControlsScreen as the controls handler.
        /// </summary>
        void aboutMenuEntry_Selected(object sender, EventArgs e)
        {
            ControlsScreen scrAbout = new ControlsScreen();
            this.ScreenManager.AddScreen(scrAbout);
        }

        void optionsMenuEntry_Selected(object sender, EventArgs e)
        {
            // Passes this menu's xRightEdge and yBottom, inherited from MenuScreen, to the audio
            // settings screen.
            OptionsScreen scrOptions = new OptionsScreen(xRightEdge, yBottom);
            this.ScreenManager.AddScreen(scrOptions);
        }

        void controlsMenuEntry_Selected(object sender, EventArgs e)
        {
            ControlsScreen scrControls = new ControlsScreen();
            this.ScreenManager.AddScreen(scrControls);
        }

        #endregion

        /// <summary>
        /// Dims everything drawn beneath by two thirds of the transition alpha, e.g. 170 when
        /// TransitionAlpha is 255, before the base menu draws on top.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // Darken down any other screens that were drawn beneath the popup.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);

            base.Draw(gameTime);
        }
    }
}
