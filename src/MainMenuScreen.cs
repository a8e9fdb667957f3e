/*
 * Builds and runs the game's main menu: it fills the entry list, switches the music cues from the
 * in-game track to the menu track, and sends each selection to a handler that pushes a new screen
 * onto ScreenManager. Highscores loading is asynchronous when no storage device is chosen yet: the
 * handler starts the Guide storage selector and sets a flag, and Update polls the shared
 * GameGlobals.storageResult until it completes, then loads the file and shows the table. New Game
 * goes through a chain of dialogue screens (tutorial question, intro, sign-in choice), each of
 * whose events calls the next step, ending at the difficulty screen once players[0].Name is set.
 * HandleInput records which gamepad took control in GameGlobals.controllingPlayer, moves the
 * selection with wrap-around, and cycles the player's faction, which drives the portraits and
 * names in those dialogues.
 */
#region Using Statements
using System;
using System.Xml.Serialization;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.GamerServices;
#endregion

namespace Old_Space
{
    /// <summary>
    /// The main menu screen is the first thing displayed when the game starts up.
    /// </summary>
    internal class MainMenuScreen : MenuScreen
    {
        #region Fields

        /// <summary>
        /// Kept as a field so Update can insert or remove this entry each frame as trial mode turns
        /// on or off.
        /// </summary>
        MenuEntry unlockGameMenuEntry;
        PlayerIndex controllingPlayer;
        /// <summary>
        /// True from the moment the storage selector is shown for highscores until Update sees the
        /// async result complete; it stops a second selector request while one is still pending.
        /// </summary>
        bool GameLoadHighscoresRequested;

        #endregion

        #region Initialization

        /// <summary>
        /// Constructor fills in the menu contents.
        /// </summary>
        public MainMenuScreen()
            : base("main menu")
        {
            // Create our menu entries.
            MenuEntry playGameMenuEntry = new MenuEntry("New Game");
            // The Load Game entry gets a handler below but is not added to MenuEntries, so it
            // never appears on screen.
            MenuEntry exitMenuEntry = new MenuEntry("Quit");
            MenuEntry loadGameMenuEntry = new MenuEntry("Load Game");
            MenuEntry optionsMenuEntry = new MenuEntry("Options");
            MenuEntry howToPlayGameMenuEntry = new MenuEntry("How to Play");
            MenuEntry highscoresMenuEntry = new MenuEntry("Highscores");
            MenuEntry creditsMenuEntry = new MenuEntry("Credits");
            unlockGameMenuEntry = new MenuEntry("Unlock Game");

            // Hook up menu event handlers.
            playGameMenuEntry.Selected += PlayGameMenuEntrySelected;
            exitMenuEntry.Selected += OnCancel;
            optionsMenuEntry.Selected += optionsMenuEntry_Selected;
            highscoresMenuEntry.Selected += highscoresMenuEntry_Selected;
            loadGameMenuEntry.Selected += loadGameMenuEntry_Selected;
            unlockGameMenuEntry.Selected += unlockGameMenuEntry_Selected;
            creditsMenuEntry.Selected += creditsMenuEntry_Selected;


            // Add entries to the menu.
            this.MenuEntries.Add(playGameMenuEntry);
            // Order of Add calls is the on-screen order; Update relies on Credits and Quit being
            // the last two entries when it re-inserts the unlock entry.
            this.MenuEntries.Add(highscoresMenuEntry);
            this.MenuEntries.Add(optionsMenuEntry);
            // Unlock Game is only offered in trial mode; Update keeps this in sync afterwards if
            // the mode changes while the menu is open.
            if (Guide.IsTrialMode)
            {
                menuEntries.Add(unlockGameMenuEntry);
            }
            this.MenuEntries.Add(creditsMenuEntry);
            this.MenuEntries.Add(exitMenuEntry);



            MusicManager.UpdateMusicVolume(GameGlobals.musicvolume);

            // Stop the main game track if it is still playing, so returning from a game does not
            // leave two tracks running.
            if ((GameGlobals.cueMusicMain != null) && GameGlobals.cueMusicMain.IsPlaying)
            { MusicManager.Stop(GameGlobals.cueMusicMain); }
            // Start the menu track only when there is no cue or it has stopped, so reopening the
            // menu does not restart a track already playing.
            if ((GameGlobals.cueMusicMenu == null) || (!GameGlobals.cueMusicMenu.IsPlaying))
            { GameGlobals.cueMusicMenu = MusicManager.PlayMusic(GameGlobals.musicMenu); }
            MusicManager.Update();

        }

        private void creditsMenuEntry_Selected(object sender, EventArgs e)
        {
            ScreenManager.AddScreen(new CreditsScreen());
        }

        private void highscoresMenuEntry_Selected(object sender, EventArgs e)
        {
            // In trial mode the highscore table is shown without loading from storage, and a
            // message box is pushed on top of it; accepting that box runs the same handler as the
            // Unlock Game entry.
            if (Guide.IsTrialMode)
            {
                ScreenManager.AddScreen(new HighscoreScreen(-1));

                MessageBoxScreen scr = new MessageBoxScreen("Saving/Loading of Highscores is disabled in Trial Mode.\nWould you like to unlock the game?", true);
                scr.Accepted += unlockGameMenuEntry_Selected;
                ScreenManager.AddScreen(scr);
            }
            else if ((GameGlobals.storageDevice != null) && (GameGlobals.storageDevice.IsConnected))
            {
                LoadHighscores();
                ScreenManager.AddScreen(new HighscoreScreen(-1));
            }
            else if ((GameGlobals.storageDevice == null) || (!GameGlobals.storageDevice.IsConnected))
            {
                // A selector is only requested when none is pending and the Guide is not already
                // on screen; otherwise the press does nothing and the player must select again.
                if (!GameLoadHighscoresRequested)
                {
                    if (!Guide.IsVisible)
                    {
                        // No callback is passed; the IAsyncResult is stored globally and Update
                        // polls it and ends the call.
                        GameGlobals.storageResult = Guide.BeginShowStorageDeviceSelector(null, null);
                        GameLoadHighscoresRequested = true;
                    }
                }
            }
        }

        /// <summary>
        /// Reads the highscore XML into the three global difficulty lists, or writes the current
        /// lists out as a new file when none exists yet. Nothing happens without a connected
        /// device, and any exception in opening, reading or writing only shows a message box,
        /// leaving the globals as they were.
        /// </summary>
        private void LoadHighscores()
        {
            try
            {
                // Checked again because Update calls this right after the selector ends, and the
                // player may have picked no device.
                if ((GameGlobals.storageDevice != null) && (GameGlobals.storageDevice.IsConnected))
                {
                    // Open a storage container.
                    using StorageContainer container = GameGlobals.storageDevice.OpenContainer(GameGlobals.GameName);

                    // Get the path of the save game.
                    string filename = Path.Combine(container.Path, GameGlobals.GameHighscoreName);

                    // Check to see whether the save exists.
                    if (File.Exists(filename))
                    {
                        // Open the file.
                        using (FileStream stream = File.Open(filename, FileMode.OpenOrCreate, FileAccess.Read))
                        {
                            XmlSerializer serializer = new XmlSerializer(typeof(Highscores));
                            Highscores highscores = new Highscores();
                            highscores = (Highscores)serializer.Deserialize(stream);

                            // A list replaces the global one only when it is present and holds at
                            // least one score, so a missing or empty list in the file keeps the
                            // defaults already in memory.
                            if ((highscores.easyhighscores != null) && (highscores.easyhighscores.Count > 0))
                            {
                                GameGlobals.lstEasyHighscores = highscores.easyhighscores;
                            }

                            if ((highscores.mediumhighscores != null) && (highscores.mediumhighscores.Count > 0))
                            {
                                GameGlobals.lstMediumHighscores = highscores.mediumhighscores;
                            }

                            if ((highscores.hardhighscores != null) && (highscores.hardhighscores.Count > 0))
                            {
                                GameGlobals.lstHardHighscores = highscores.hardhighscores;
                            }
                        }
                    }
                    else //Create the file
                    {
                        // First run on this device: the in-memory lists, defaults or scores
                        // already earned, are saved so later loads find a file.
                        Highscores highscores = new Highscores();
                        highscores.easyhighscores = GameGlobals.lstEasyHighscores;
                        highscores.mediumhighscores = GameGlobals.lstMediumHighscores;
                        highscores.hardhighscores = GameGlobals.lstHardHighscores;

                        // Create the file.
                        using (FileStream stream = File.Open(filename, FileMode.Create, FileAccess.Write))
                        {
                            XmlSerializer serializer = new XmlSerializer(typeof(Highscores));
                            serializer.Serialize(stream, highscores);
                            stream.Close();
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Passing false appears to show the box without the accept prompt text, unlike the
                // unlock prompt that passes true.
                MessageBoxScreen scr = new MessageBoxScreen("There was a problem Loading Highscores", false);
                ScreenManager.AddScreen(scr);
            }
        }

        /// <summary>
        /// Event handler for when the Unlock Game menu entry is selected.
        /// </summary>
        void unlockGameMenuEntry_Selected(object sender, EventArgs e)
        {            
            // Show the purchase offer.
            MessageBoxScreen confirmUnlockMessageBox = new MessageBoxScreen("You will need to sign into XBOX Live\nto purchase Old Space", false);
            // Accepting the notice opens the Live sign-in pane, after which the player can pick
            // Unlock Game again.
            confirmUnlockMessageBox.Accepted += ConfirmLoginToXBOXLiveMessageBoxAccepted;

            // The marketplace only opens when the controlling player is signed in and that profile
            // is on Live; a local-only profile or no profile gets the sign-in notice instead.
            if (GameGlobals.PlayerSignedIn(GameGlobals.controllingPlayer))
            {
                if (Gamer.SignedInGamers[GameGlobals.controllingPlayer].IsSignedInToLive)
                {
                    Guide.ShowMarketplace(GameGlobals.controllingPlayer);
                }
                else
                {
                    this.ScreenManager.AddScreen(confirmUnlockMessageBox);
                }
            }
            else
            {
                this.ScreenManager.AddScreen(confirmUnlockMessageBox);
            }
        }
        void ConfirmLoginToXBOXLiveMessageBoxAccepted(object sender, EventArgs e)
        {
            // Opens the sign-in pane with one panel, and true limits it to profiles that are
            // signed in to Live.
            Guide.ShowSignIn(1, true); 
        }

        /// <summary>
        /// Helper method determines whether the specified player index is currently signed in.
        /// </summary>
        private bool PlayerSignedIn(PlayerIndex player)
        {
            // Scans every signed-in gamer and stops at the first whose PlayerIndex matches; false
            // when nobody is signed in.
            bool tPlayerSignedIn = false;

            for (int i = 0; i < Gamer.SignedInGamers.Count; i++)
            {
                if (Gamer.SignedInGamers[i].PlayerIndex == player)
                {
                    tPlayerSignedIn = true;
                    break;
                }
            }

            return tPlayerSignedIn;
        }

        /// <summary>
        /// Event handler for when the Options menu entry is selected.
        /// </summary>
        void optionsMenuEntry_Selected(object sender, EventArgs e)
        {
            ScreenManager.AddScreen(new OptionsMenuScreen());
        }


        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // The screen is always reported to the base as uncovered, whatever screens sit on top
            // of it, so the base update treats it as uncovered even while dialogues or the Guide
            // are open.
            base.Update(gameTime, otherScreenHasFocus, false);
            MusicManager.Update();

            if (Guide.IsTrialMode)
            {
                if (!menuEntries.Contains(unlockGameMenuEntry))
                {
                    // Count - 2 puts the entry before the last two. With New Game, Highscores,
                    // Options, Credits, Quit the count is 5, so it goes in at index 3, just before
                    // Credits, matching the constructor's order.
                    menuEntries.Insert(menuEntries.Count - 2, unlockGameMenuEntry);
                }
            }
            else
            {
                if (menuEntries.Contains(unlockGameMenuEntry))
                {
                    menuEntries.Remove(unlockGameMenuEntry);
                }
            }

            // Completes the storage selector started from the Highscores entry: the flag is
            // cleared before loading so a failing load does not keep this branch firing every
            // frame.
            if (GameLoadHighscoresRequested && GameGlobals.storageResult.IsCompleted)
            {
                // May return null when the player backs out of the selector; LoadHighscores then
                // skips the file and the table still opens with the in-memory scores.
                GameGlobals.storageDevice = Guide.EndShowStorageDeviceSelector(GameGlobals.storageResult);
                GameLoadHighscoresRequested = false;
                LoadHighscores();
                ScreenManager.AddScreen(new HighscoreScreen(-1));
            }    
        }

        #endregion

        #region Handle Input

        /// <summary>
        /// Event handler for when the Play Game menu entry is selected.
        /// </summary>
        void PlayGameMenuEntrySelected(object sender, EventArgs e)
        {
            // A new game needs the controlling pad's player signed in; otherwise the sign-in pane
            // opens with one panel and any profile allowed.
            if (Gamer.SignedInGamers.Count == 0 || !PlayerSignedIn(GameGlobals.controllingPlayer))
            {
                Guide.ShowSignIn(1, false);
            }
            else
            {
                // Any exception while building the dialogue or reading the gamertag falls back to
                // opening the sign-in pane.
                try
                {
                    if (GameGlobals.ShowTutorial)
                    {
                        string faceName = "x Namow x";
                        Color nameColor = GameGlobals.colorCyprus;
                        Texture2D faceTexture = GameGlobals.texCyprusLeader;
                        // These defaults are what the dialogue uses if the faction matches none of
                        // the cases below.
                        string text = "Welcome to Old Space.\nI am the Cyprus Faction\nLeader.\nIs this your first time?";

                        // The portrait, name colour and greeting follow the faction chosen with
                        // the shoulder buttons in HandleInput.
                        switch (GameGlobals.players[0].playerFaction)
                        {
                            case GameEnums.FactionType.Cyprus:
                                faceName = "x " + GameGlobals.npcCyprusLeaderName + " x";
                                nameColor = GameGlobals.colorCyprus;
                                text = "Welcome to Old Space.\nI am the Cyprus Faction\nLeader.\n\nIs this your first time?";
                                faceTexture = GameGlobals.texCyprusLeader;
                                break;
                            case GameEnums.FactionType.Denali:
                                faceName = "x " + GameGlobals.npcDenaliLeaderName + " x";
                                nameColor = GameGlobals.colorDenali;
                                text = "Welcome to Old Space.\nI am the Denali Faction\nLeader.\n\nIs this your first time?";
                                faceTexture = GameGlobals.texDenaliLeader;
                                break;
                            case GameEnums.FactionType.Fiji:
                                faceName = "x " + GameGlobals.npcFijiLeaderName + " x";
                                nameColor = GameGlobals.colorFiji;
                                text = "Welcome to Old Space.\nI am the Fiji Faction\nLeader.\n\nIs this your first time?";
                                faceTexture = GameGlobals.texFijiLeader;
                                break;
                            case GameEnums.FactionType.Matterhorn:
                                faceName = "x " + GameGlobals.npcMatterhornLeaderName + " x";
                                nameColor = GameGlobals.colorMatterhorn;
                                text = "Welcome to Old Space.\nI am the Matterhorn\nFaction Leader.\n\nIs this your first time?";
                                faceTexture = GameGlobals.texMatterhornLeader;
                                break;
                        }

                        // The answer decides the route: Accepted shows the goal briefing,
                        // Cancelled turns the tutorial off and goes straight to naming the player.
                        DialogueScreen scrFirstTime = new DialogueScreen(faceName, nameColor, faceTexture, text, "Yes", "No I'm experienced");
                        scrFirstTime.Accepted += scrFirstTime_Accepted;
                        scrFirstTime.Cancelled += scrFirstTime_Cancelled;
                        ScreenManager.AddScreen(scrFirstTime);
                    }
                    else
                    {
                        // With the tutorial off, the signed-in gamertag becomes the player's name
                        // and difficulty selection opens directly.
                        GameGlobals.players[0].Name = Gamer.SignedInGamers[GameGlobals.controllingPlayer].Gamertag;
                        ScreenManager.AddScreen(new DifficultyScreen());
                    }
                }
                catch
                {
                    Guide.ShowSignIn(1, false);
                }
            }
        }

        void scrFirstTime_Cancelled(object sender, EventArgs e)
        {
            // Clearing the flag means later New Game selections skip the first-time question.
            GameGlobals.ShowTutorial = false;
            CheckForPlayerName();
        }

        /// <summary>
        /// Shows the goal briefing from the faction leader before naming the player; the text is
        /// the same for every faction, only the face, name and colour change.
        /// </summary>
        void scrFirstTime_Accepted(object sender, EventArgs e)
        {
            string faceName = "x Namow x";
            Color nameColor = GameGlobals.colorCyprus;
            Texture2D faceTexture = GameGlobals.texCyprusLeader;

            string text = "The goal is simple.\nSee how fast you\ncan complete the\nassigned missions and\ntake me into\nMakeout Nebula.";

            switch (GameGlobals.players[0].playerFaction)
            {
                case GameEnums.FactionType.Cyprus:
                    faceName = "x " + GameGlobals.npcCyprusLeaderName + " x";
                    nameColor = GameGlobals.colorCyprus;
                    faceTexture = GameGlobals.texCyprusLeader;
                    break;
                case GameEnums.FactionType.Denali:
                    faceName = "x " + GameGlobals.npcDenaliLeaderName + " x";
                    nameColor = GameGlobals.colorDenali;
                    faceTexture = GameGlobals.texDenaliLeader;
                    break;
                case GameEnums.FactionType.Fiji:
                    faceName = "x " + GameGlobals.npcFijiLeaderName + " x";
                    nameColor = GameGlobals.colorFiji;
                    faceTexture = GameGlobals.texFijiLeader;
                    break;
                case GameEnums.FactionType.Matterhorn:
                    faceName = "x " + GameGlobals.npcMatterhornLeaderName + " x";
                    nameColor = GameGlobals.colorMatterhorn;
                    faceTexture = GameGlobals.texMatterhornLeader;
                    break;
            }

            string[] strReply = { "Looking forward to it", "Ok", "Sounds good", "What are we waiting for?", "Lets do it", "I'm your man", "Can't wait" };
            // Next's upper bound is exclusive, so with 7 replies the index is 0 to 6 and every
            // reply can be picked.
            string buttonText = strReply[GameGlobals.randomGen.Next(0, strReply.Length)];

            DialogueScreen scrStarting = new DialogueScreen(faceName, nameColor, faceTexture, text, buttonText, "");
            scrStarting.Accepted += scrStarting_Accepted;
            // Both events go to the same handler, so either way of closing the briefing moves on
            // to naming the player.
            scrStarting.Cancelled += scrStarting_Accepted;
            ScreenManager.AddScreen(scrStarting);
        }

        void scrStarting_Accepted(object sender, EventArgs e)
        {
            CheckForPlayerName();
        }

        /// <summary>
        /// Sets players[0].Name and opens the difficulty screen when the controlling player is
        /// signed in; otherwise it asks whether to sign in or use a random faction pilot name.
        /// </summary>
        void CheckForPlayerName()
        {
            if (GameGlobals.PlayerSignedIn(GameGlobals.controllingPlayer))
            {
                // This is checked with GameGlobals.PlayerSignedIn rather than this class's private
                // helper, so the rule for signed-in comes from that global method.
                GameGlobals.players[0].Name = Gamer.SignedInGamers[GameGlobals.controllingPlayer].Gamertag;
                ScreenManager.AddScreen(new DifficultyScreen());
            }
            else
            {
                string faceName = "x Namow x";
                Color nameColor = GameGlobals.colorCyprus;
                Texture2D faceTexture = GameGlobals.texCyprusLeader;

                string text = "You are not signed in.\nDo you want to use\na Gamer Profile\nName or a random\nFaction Name?";

                switch (GameGlobals.players[0].playerFaction)
                {
                    case GameEnums.FactionType.Cyprus:
                        faceName = "x " + GameGlobals.npcCyprusLeaderName + " x";
                        nameColor = GameGlobals.colorCyprus;
                        faceTexture = GameGlobals.texCyprusLeader;
                        break;
                    case GameEnums.FactionType.Denali:
                        faceName = "x " + GameGlobals.npcDenaliLeaderName + " x";
                        nameColor = GameGlobals.colorDenali;
                        faceTexture = GameGlobals.texDenaliLeader;
                        break;
                    case GameEnums.FactionType.Fiji:
                        faceName = "x " + GameGlobals.npcFijiLeaderName + " x";
                        nameColor = GameGlobals.colorFiji;
                        faceTexture = GameGlobals.texFijiLeader;
                        break;
                    case GameEnums.FactionType.Matterhorn:
                        faceName = "x " + GameGlobals.npcMatterhornLeaderName + " x";
                        nameColor = GameGlobals.colorMatterhorn;
                        faceTexture = GameGlobals.texMatterhornLeader;
                        break;
                }

                DialogueScreen scrSignIn = new DialogueScreen(faceName, nameColor, faceTexture, text, "Sign In", "Random Name");
                scrSignIn.Accepted += scrSignIn_Accepted;
                scrSignIn.Cancelled += scrSignIn_Cancelled;
                ScreenManager.AddScreen(scrSignIn);
            }
        }

        void scrSignIn_Accepted(object sender, EventArgs e)
        {
            // After signing in, the player is not moved on automatically; the menu stays and New
            // Game has to be selected again.
            Guide.ShowSignIn(1, false);
        }

        void scrSignIn_Cancelled(object sender, EventArgs e)
        {
            // Picks a random pilot name from the array for the chosen faction; if the faction
            // matches no case, the name is left unchanged.
            switch (GameGlobals.players[0].playerFaction)
            {
                case GameEnums.FactionType.Cyprus:
                    GameGlobals.players[0].Name = GameGlobals.npcCyprusPilotNames[GameGlobals.randomGen.Next(0, GameGlobals.npcCyprusPilotNames.Length)];
                    break;
                case GameEnums.FactionType.Denali:
                    GameGlobals.players[0].Name = GameGlobals.npcDenaliPilotNames[GameGlobals.randomGen.Next(0, GameGlobals.npcDenaliPilotNames.Length)];
                    break;
                case GameEnums.FactionType.Fiji:
                    GameGlobals.players[0].Name = GameGlobals.npcFijiPilotNames[GameGlobals.randomGen.Next(0, GameGlobals.npcFijiPilotNames.Length)];
                    break;
                case GameEnums.FactionType.Matterhorn:
                    GameGlobals.players[0].Name = GameGlobals.npcMatterhornPilotNames[GameGlobals.randomGen.Next(0, GameGlobals.npcMatterhornPilotNames.Length)];
                    break;
            }

            ScreenManager.AddScreen(new DifficultyScreen());
        }

        void loadGameMenuEntry_Selected(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Event handler for when the Options menu entry is selected.
        /// </summary>
        void OptionsMenuEntrySelected(object sender, EventArgs e)
        {
            ScreenManager.AddScreen(new OptionsMenuScreen());
        }



        /// <summary>
        /// When the user cancels the main menu, ask if they want to exit the game.
        /// </summary>
        protected override void OnCancel()
        {
            // The exit is only carried out through the confirmation box; closing the box without
            // accepting keeps the menu.
            MessageBoxScreen scr = new MessageBoxScreen("Are you sure you want to exit the game?");
            scr.Accepted += ConfirmExitMessageBoxAccepted;
            ScreenManager.AddScreen(scr);
        }

        /// <summary>
        /// Event handler for when the user selects ok on the "are you sure
        /// you want to exit" message box.
        /// </summary>
        void ConfirmExitMessageBoxAccepted(object sender, EventArgs e)
        {
            ScreenManager.Game.Exit();
        }

        /// <summary>
        /// Handles this menu's input itself: it picks the controlling pad, moves the selection with
        /// wrap-around, selects or cancels, cycles the faction with the shoulder buttons or Alt
        /// keys, and opens the controls screen on Y.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            #region poll for device
            //Poll for the controlling gamepad
            for (int i = 0; i < InputState.MaxInputs; i++)
            {
                // A pad takes control on a fresh press of A or Start (down now, up last frame);
                // the lowest-numbered pad doing so in this frame wins because of the break.
                if (input.CurrentGamePadStates[i].IsConnected &&
                    ((input.CurrentGamePadStates[i].IsButtonDown(Buttons.A) &&
                        input.LastGamePadStates[i].IsButtonUp(Buttons.A))
                        ||
                        (input.CurrentGamePadStates[i].IsButtonDown(Buttons.Start)
                        && input.LastGamePadStates[i].IsButtonUp(Buttons.Start)))
                        )
                {
                    GameGlobals.controllingPlayer = (PlayerIndex)i;
                    break;
                }
            }


            #endregion poll for device

            // Up from the first entry wraps to the last. With 5 entries, index 0 minus 1 is -1,
            // which becomes 4.
            if (input.MenuUp)
            {
                MusicManager.Play(GameGlobals.soundUIWhistleNavigate);
                selectedEntry--;

                //Loop through the entire menu from top to bottom
                if (selectedEntry < 0)
                {
                    selectedEntry = menuEntries.Count - 1;
                }
            }

            if (input.MenuDown)
            {
                MusicManager.Play(GameGlobals.soundUIWhistleNavigate);
                selectedEntry++;

                //Loop through the entire menu from top to bottom
                if (selectedEntry >= menuEntries.Count)
                {
                    selectedEntry = 0;
                }
            }

            // Select is checked first, so a frame reporting both select and cancel only selects.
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

            if (input.IsNewButtonPress(Buttons.LeftShoulder) ||
                input.IsNewKeyPress(Keys.LeftAlt))
            {
                MusicManager.Play(GameGlobals.soundUIClick);
                MusicManager.Play(GameGlobals.soundUINavigate);
                // Stepping down from the first faction makes the value negative, which wraps to
                // Matterhorn.
                GameGlobals.players[0].playerFaction--;
                if ((int)GameGlobals.players[0].playerFaction < 0)
                {
                    GameGlobals.players[0].playerFaction = GameEnums.FactionType.Matterhorn;
                }
            }

            if (input.IsNewButtonPress(Buttons.RightShoulder) ||
                input.IsNewKeyPress(Keys.RightAlt))
            {
                MusicManager.Play(GameGlobals.soundUIClick);
                MusicManager.Play(GameGlobals.soundUINavigate);
                // Values above 3 wrap back to Cyprus, so the cycle covers indices 0 to 3 in both
                // directions.
                GameGlobals.players[0].playerFaction++;
                if ((int)GameGlobals.players[0].playerFaction > 3)
                {
                    GameGlobals.players[0].playerFaction = GameEnums.FactionType.Cyprus;
                }
            }

            if (input.IsNewButtonPress(Buttons.Y) || input.IsNewKeyPress(Keys.Y))
            {
                ScreenManager.AddScreen(new ControlsScreen());
            }
        }

        #endregion

    }
}
