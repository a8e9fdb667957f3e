/*
 * Shows the saved best results for Easy, Medium and Hard as a popup with one tab per difficulty,
 * reading them straight from the GameGlobals lists on every draw. The constructor records which
 * rank was just earned and opens on the current difficulty's tab. LoadContent must run before Draw
 * because it fixes every layout position around the centered background. HandleInput closes the
 * screen or cycles the tab index that Draw uses to pick a list. LoadHighscores either fills those
 * global lists from the highscore file in the storage container or, when no file exists, writes
 * the current lists to a new one.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.Storage;

namespace Old_Space
{
    /// <summary>
    /// A popup screen that lists the highscores of each difficulty on tabs.
    /// </summary>
    class HighscoreScreen : GameScreen
    {
        #region Fields

        SpriteFont fontSmall;
        SpriteFont fontTitle;
        Texture2D bgTexture;
        Texture2D texTab;
        string title;

        Rectangle bgRect;
        Vector2 startNamePos;
        Vector2 startScorePos;

        /// <summary>
        /// Rank of the newly earned score, or -1 when no row should be highlighted; Draw compares
        /// it with each row index.
        /// </summary>
        int selectedIndex = 0;
        /// <summary>
        /// Shown tab: 0 Easy, 1 Medium, 2 Hard; HandleInput keeps it within 0-2 by wrapping.
        /// </summary>
        int selectedTabIndex = 0;

        /// <summary>
        /// Top-left of the background texture; the tabs, columns, shoulder icons and Close button
        /// are all offset from it.
        /// </summary>
        Vector2 posBackground;
        Vector2 posEasyTab;
        Vector2 posEasyTabText;
        Vector2 posMediumTab;
        Vector2 posMediumTabText;
        Vector2 posHardTab;
        Vector2 posHardTabText;

        Vector2 posHighscoreText;
        Vector2 posHighscorListNameStart;
        Vector2 posHighscoreListXPStart;
        Vector2 posHighscoreListScoreStart;
        Vector2 posLB;
        Vector2 posRB;
        /// <summary>
        /// Per-row cursors for the three columns, reset from the start positions at each Draw and
        /// moved down one row at a time.
        /// </summary>
        Vector2 posTempV2;
        Vector2 posTempV2b;
        Vector2 posTempV2c;

        /// <summary>
        /// Close button square and the label drawn just right of it, both set in LoadContent.
        /// </summary>
        Rectangle rectBButton;
        Vector2 posBText;
        #endregion

        #region Events

#pragma warning disable 67
        /// <summary>
        /// Raised when the player closes the screen with select or cancel, just before ExitScreen.
        /// </summary>
        public event EventHandler<EventArgs> Accepted;
#pragma warning restore 67

        #endregion

        #region Initialization


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="NewScoreIndex">Which Rank the Player Scored. -1 means no score displayed.</param>
        public HighscoreScreen(int NewScoreIndex)
        {
            IsPopup = true;

            TransitionOnTime = TimeSpan.FromSeconds(.2);
            TransitionOffTime = TimeSpan.FromSeconds(.2);

            selectedIndex = NewScoreIndex;

            // A rank of -1 means the screen was opened just to browse, so the plain title is used;
            // any other value announces a new entry.
            if (selectedIndex != -1)
            {
                this.title = "NEW HIGHSCORE";
            }
            else
            {
                this.title = "HIGHSCORES";
            }

            // The difficulty enum cast to int picks the starting tab; Draw treats 0, 1 and 2 as
            // Easy, Medium and Hard, so this matches only while the enum values follow that order.
            selectedTabIndex = (int)GameGlobals.gameDifficulty;
        }

      
        /// <summary>
        /// Load graphics content for the screen.
        /// </summary>
        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;

            fontSmall = content.Load<SpriteFont>("Content/menuFont");
            fontTitle = content.Load<SpriteFont>("Content/menuTitleFont");
          
            bgTexture = content.Load<Texture2D>("Content/Textures/interface/playerinfowindow");

            // The button textures go into shared GameGlobals fields, so screens that load the same
            // fields (OptionsScreen also sets texButtonB) write to the same slots.
            GameGlobals.texButtonLB = content.Load<Texture2D>("Content/Textures/Buttons/buttonLB");
            GameGlobals.texButtonRB = content.Load<Texture2D>("Content/Textures/Buttons/buttonRB");
            GameGlobals.texButtonB = content.Load<Texture2D>("Content/Textures/Buttons/buttonB");

            texTab = content.Load<Texture2D>("Content/Textures/interface/tab");

            // Centers the background: with a 1280x720 viewport and a 500x400 texture it lands at
            // (390, 160).
            posBackground = new Vector2(ScreenManager.GraphicsDevice.Viewport.Width / 2 - bgTexture.Width / 2, ScreenManager.GraphicsDevice.Viewport.Height / 2 - bgTexture.Height / 2);
           

            // Textures
            int startRightPos = 0;
            startRightPos = (int)fontSmall.MeasureString("Close").X;        

            // Places a 20x20 B button 50 pixels above the bottom edge and far enough left that the
            // width of "Close" plus a 40-pixel margin fits before the right edge.
            rectBButton = new Rectangle((int)posBackground.X + bgTexture.Width - 40 - startRightPos, (int)posBackground.Y + bgTexture.Height - 50, 
                20, 20);

            posBText = new Vector2(rectBButton.X + rectBButton.Width + 4, rectBButton.Y);
        

            // Tabs
            posEasyTab = new Vector2(posBackground.X + 7, posBackground.Y + 7);
            // Tabs sit side by side with a 2-pixel gap, each one texture width after the last,
            // starting 7 pixels in from the background's top-left.
            posMediumTab = new Vector2(posEasyTab.X + texTab.Width + 2, posEasyTab.Y);
            posHardTab = new Vector2(posMediumTab.X + texTab.Width + 2, posEasyTab.Y);

            // Label anchors sit at each tab's middle and are handed to DrawCenteredText in Draw.
            posEasyTabText = new Vector2(posEasyTab.X + (texTab.Width / 2), posEasyTab.Y + (texTab.Height / 2));
            posMediumTabText = new Vector2(posMediumTab.X + (texTab.Width / 2), posMediumTab.Y + (texTab.Height / 2));
            posHardTabText = new Vector2(posHardTab.X + (texTab.Width / 2), posHardTab.Y + (texTab.Height / 2));            

            // The title goes under the middle tab, one tab height plus 10 pixels below its center.
            posHighscoreText = new Vector2(posMediumTabText.X, posMediumTabText.Y + texTab.Height + 10);            
            // Three columns share one starting row 110 pixels down: names at x+25, the column Draw
            // fills with XP at x+230, and the time at x+370.
            posHighscorListNameStart = new Vector2(posBackground.X + 25, posBackground.Y + 110);
            posHighscoreListXPStart = new Vector2(posBackground.X + 230, posHighscorListNameStart.Y);
            posHighscoreListScoreStart = new Vector2(posBackground.X + 370, posHighscorListNameStart.Y);

            // The shoulder icons sit 10 pixels above the title line, 15 pixels in from each side;
            // the right one is placed using the LB texture's width.
            posRB = new Vector2(posBackground.X + bgTexture.Width - 15 - GameGlobals.texButtonLB.Width, posHighscoreText.Y - 10);
            posLB = new Vector2(posBackground.X + 15, posHighscoreText.Y - 10);
        }
        #endregion

        #region Handle Input


        /// <summary>
        /// Does nothing unless a storage device has been chosen and is still connected. With the
        /// file present it only reads: each list in the file that is non-null and non-empty
        /// replaces the matching global list, and the others keep their current contents. Without
        /// the file it writes the three global lists to a new file as XML. Any exception is caught
        /// and shown as a message box rather than rethrown.
        /// </summary>
        private void LoadHighscores()
        {
          
            try
            {
                /* If a storage device was selected */

                if (GameGlobals.storageDevice != null)
                {
                    /* If the device is still connected */
                    if (GameGlobals.storageDevice.IsConnected)
                    {
                        /* Open the container pointing to our save game */
                        using StorageContainer container = GameGlobals.storageDevice.OpenContainer(GameGlobals.GameName);

                        //This will be the filename of the highscore file
                        string filename = Path.Combine(container.Path, GameGlobals.GameHighscoreName);

                        /* If a file already exists, load highscore data from file and add it to the existing highscore globals */
                        if (File.Exists(filename)) /* Load and Re-Save */
                        {
                            /* Open the file */
                            using (FileStream fileStream = File.Open(filename, FileMode.OpenOrCreate, FileAccess.Read))
                            {
                                /* Create the serializer and deserialize the game data from the file */
                                XmlSerializer serializer = new XmlSerializer(typeof(Highscores));

                                /* Deserialize the data */
                                Highscores data = new Highscores();

                                data = (Highscores)serializer.Deserialize(fileStream);

                                if (data.easyhighscores != null && data.easyhighscores.Count > 0)
                                {
                                    GameGlobals.lstEasyHighscores = data.easyhighscores;
                                }

                                if (data.mediumhighscores != null && data.mediumhighscores.Count > 0)
                                {
                                    GameGlobals.lstMediumHighscores = data.mediumhighscores;
                                }

                                if (data.hardhighscores != null && data.hardhighscores.Count > 0)
                                {
                                    GameGlobals.lstHardHighscores = data.hardhighscores;
                                }

                            }
                        }
                        else // Create and Save the Highscores
                        {
                            /* Create a highscore struct so we can add highscores to it */
                            Highscores data = new Highscores();


                            /* Highscore difficulty data is already loaded into Highscores global, just add it to the data */
                            data.easyhighscores = GameGlobals.lstEasyHighscores;
                            data.mediumhighscores = GameGlobals.lstMediumHighscores;
                            data.hardhighscores = GameGlobals.lstHardHighscores;

                            /* Open the file */
                            using (FileStream fileStream = File.Open(filename, FileMode.Create, FileAccess.Write))
                            {
                                /* Create the serializer and save it. */
                                XmlSerializer serializer = new XmlSerializer(typeof(Highscores));
                                serializer.Serialize(fileStream, data);
                                fileStream.Close();
                            }
                        }                        
                    }
                }
            }
            catch (Exception)
            {
                // When the Highscores fail to load for some reason, at least display a messagebox.

                MessageBoxScreen message = new MessageBoxScreen("There was a problem Loading Highscores", false);
                // Reports the failure as another popup through ScreenManager; the global lists
                // keep whatever values they had before the attempt.
                ScreenManager.AddScreen(message);
            }

        }


        public override void HandleInput(InputState input)
        {
            // Select and cancel both close the screen; no return follows, so a shoulder press in
            // the same frame still changes the tab as it exits.
            if (input.MenuSelect || input.MenuCancel) // Both Exit Out
            {
                MusicManager.Play(GameGlobals.soundUIClick);

                // Raise the accepted event, then exit the message box.
                if (Accepted != null)
                    Accepted(this, EventArgs.Empty);

                ExitScreen();
            }

            // LB or Left Alt moves to the previous tab, wrapping from Easy (0) to Hard (2).
            if (input.IsNewButtonPress(Buttons.LeftShoulder) || input.IsNewKeyPress(Keys.LeftAlt))
            {
                MusicManager.Play(GameGlobals.soundUIClick);
                // The click and navigate cues are both started at once, so they sound together.
                MusicManager.Play(GameGlobals.soundUINavigate);

                selectedTabIndex -= 1;

                if (selectedTabIndex < 0)
                {
                 
                    selectedTabIndex = 2;
                }
            }

            // RB or Right Alt moves to the next tab, wrapping from Hard (2) back to Easy (0).
            if (input.IsNewButtonPress(Buttons.RightShoulder) || input.IsNewKeyPress(Keys.RightAlt))
            {
                MusicManager.Play(GameGlobals.soundUIClick);
                MusicManager.Play(GameGlobals.soundUINavigate);

                selectedTabIndex += 1;

                if (selectedTabIndex > 2)
                {
                    selectedTabIndex = 0;
                }
            }
         
           
        }
        #endregion

        #region Draw

        /// <summary>
        /// Draws the highscore list.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteFont font = ScreenManager.Font;
           
            // Darken down any other screens that were drawn beneath the popup.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);

            // Center the message text in the viewport.
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
           
            bgRect.X = (viewport.Width - bgRect.Width) / 2;
            bgRect.Y = (viewport.Height - bgRect.Height) / 2;
            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);

            Vector2 titleTextSize = font.MeasureString(title);
            Vector2 titleTextPosition = new Vector2((viewport.Width - titleTextSize.X) / 2, bgRect.Y + 16);

            startNamePos = new Vector2(bgRect.X + 32, titleTextPosition.Y + font.LineSpacing);
            startScorePos = new Vector2((bgRect.X + bgRect.Width) - font.MeasureString("200 Days 12 Hours 30 Mins").X - 32, startNamePos.Y);


            // Transition alpha goes into these colors so the popup fades in and out over its
            // 0.2-second transitions.
            Color colorTitle = new Color(255, 255,255, (int)TransitionAlpha);
            Color colorSection = new Color(0, 255, 0, (int)TransitionAlpha);
            // The frame takes player 0's faction color, with the transition alpha in place of its
            // own.
            Color FrameColor = new Color(GameGlobals.players[0].playerFactionColor.R, GameGlobals.players[0].playerFactionColor.G, GameGlobals.players[0].playerFactionColor.B, TransitionAlpha);

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            spriteBatch.Begin();


            spriteBatch.Draw(bgTexture, posBackground, FrameColor);

            spriteBatch.Draw(GameGlobals.texButtonLB, posLB, FrameColor);
            spriteBatch.Draw(GameGlobals.texButtonRB, posRB, FrameColor);

            GameGlobals.DrawCenteredText(spriteBatch, fontTitle, "Easy", posEasyTabText,FrameColor);
            GameGlobals.DrawCenteredText(spriteBatch, fontTitle, "Medium", posMediumTabText, FrameColor);
            GameGlobals.DrawCenteredText(spriteBatch, fontTitle, "Hard", posHardTabText, FrameColor);


            // Restart the column cursors at the first row each frame; the loop below moves them
            // down.
            posTempV2 = posHighscorListNameStart;
            posTempV2b = posHighscoreListXPStart;
            posTempV2c = posHighscoreListScoreStart;

            switch (selectedTabIndex)
            {
                #region Tab0
                case 0: // Easy Highscores

                    // Only the two tabs not being shown get the tab texture; the selected tab is
                    // left without it.
                    spriteBatch.Draw(texTab, posMediumTab, FrameColor);
                    spriteBatch.Draw(texTab, posHardTab, FrameColor);

                    for (int x = 0; x < GameGlobals.lstEasyHighscores.Count; x++)
                    {
                        // Score holds a time in ticks (100 ns each) and is shown as hours, minutes
                        // and seconds only: 36,610,000,000 ticks is 3661 s, drawn as "1 H 1 M 1
                        // S", and whole days are dropped, so 25 hours shows as "1 H".
                        TimeSpan timeSpan = TimeSpan.FromTicks(GameGlobals.lstEasyHighscores[x].Score);

                        // A row is white only if it is the newly earned rank and this tab is the
                        // difficulty just played; every other row uses that entry's own faction
                        // color.
                        if (selectedIndex == x && GameGlobals.gameDifficulty == GameEnums.GameDifficulty.Easy)
                        {
                            spriteBatch.DrawString(fontSmall, GameGlobals.lstEasyHighscores[x].PlayerName, posTempV2, colorTitle);
                            spriteBatch.DrawString(fontSmall, GameGlobals.lstEasyHighscores[x].XP.ToString() + " XP", posTempV2b, colorTitle);
                            spriteBatch.DrawString(fontSmall, timeSpan.Hours + " H " + timeSpan.Minutes + " M " + timeSpan.Seconds + " S", posTempV2c, colorTitle);
                        }
                        else
                        {
                            spriteBatch.DrawString(fontSmall, GameGlobals.lstEasyHighscores[x].PlayerName, posTempV2, GameGlobals.lstEasyHighscores[x].FactionColor);
                            spriteBatch.DrawString(fontSmall, GameGlobals.lstEasyHighscores[x].XP.ToString() + " XP", posTempV2b, GameGlobals.lstEasyHighscores[x].FactionColor);
                            spriteBatch.DrawString(fontSmall, timeSpan.Hours + " H " + timeSpan.Minutes + " M " + timeSpan.Seconds + " S", posTempV2c, GameGlobals.lstEasyHighscores[x].FactionColor);
                        }
                        // Rows are spaced one font line plus 4 pixels apart, and the XP and time
                        // columns copy the name column's Y.
                        posTempV2.Y += fontSmall.LineSpacing + 4;
                        posTempV2b.Y = posTempV2.Y;
                        posTempV2c.Y = posTempV2.Y;
                    }
                    break;
                #endregion

                #region Tab1
                case 1: // Medium Highscores

                    spriteBatch.Draw(texTab, posEasyTab, FrameColor);
                    spriteBatch.Draw(texTab, posHardTab, FrameColor);

                    for (int x = 0; x < GameGlobals.lstMediumHighscores.Count; x++)
                    {
                        TimeSpan timeSpan = TimeSpan.FromTicks(GameGlobals.lstMediumHighscores[x].Score);

                        // Same layout as the Easy tab, with the highlight checked against Medium.
                        if (selectedIndex == x && GameGlobals.gameDifficulty == GameEnums.GameDifficulty.Medium)
                        {
                            spriteBatch.DrawString(fontSmall, GameGlobals.lstMediumHighscores[x].PlayerName, posTempV2, colorTitle);
                            spriteBatch.DrawString(fontSmall, GameGlobals.lstMediumHighscores[x].XP.ToString() + " XP", posTempV2b, colorTitle);
                            spriteBatch.DrawString(fontSmall, timeSpan.Hours + " H " + timeSpan.Minutes + " M " + timeSpan.Seconds + " S", posTempV2c, colorTitle);
                        }
                        else
                        {
                            spriteBatch.DrawString(fontSmall, GameGlobals.lstMediumHighscores[x].PlayerName, posTempV2, GameGlobals.lstMediumHighscores[x].FactionColor);
                            spriteBatch.DrawString(fontSmall, GameGlobals.lstMediumHighscores[x].XP.ToString() + " XP", posTempV2b, GameGlobals.lstMediumHighscores[x].FactionColor);
                            spriteBatch.DrawString(fontSmall, timeSpan.Hours + " H " + timeSpan.Minutes + " M " + timeSpan.Seconds + " S", posTempV2c, GameGlobals.lstMediumHighscores[x].FactionColor);
                        }
                        posTempV2.Y += fontSmall.LineSpacing + 4;
                        posTempV2b.Y = posTempV2.Y;
                        posTempV2c.Y = posTempV2.Y;
                    }
                    break;
                #endregion

                #region Tab2
                case 2: // Hard Highscores

                    spriteBatch.Draw(texTab, posMediumTab, FrameColor);
                    spriteBatch.Draw(texTab, posEasyTab, FrameColor);

                    for (int x = 0; x < GameGlobals.lstHardHighscores.Count; x++)
                    {
                        TimeSpan timeSpan = TimeSpan.FromTicks(GameGlobals.lstHardHighscores[x].Score);

                        // Same layout again, highlighting only when the current difficulty is
                        // Hard.
                        if (selectedIndex == x && GameGlobals.gameDifficulty == GameEnums.GameDifficulty.Hard)
                        {
                            spriteBatch.DrawString(fontSmall, GameGlobals.lstHardHighscores[x].PlayerName, posTempV2, colorTitle);
                            spriteBatch.DrawString(fontSmall, GameGlobals.lstHardHighscores[x].XP.ToString() + " XP", posTempV2b, colorTitle);
                            spriteBatch.DrawString(fontSmall, timeSpan.Hours + " H " + timeSpan.Minutes + " M " + timeSpan.Seconds + " S", posTempV2c, colorTitle);
                        }
                        else
                        {
                            spriteBatch.DrawString(fontSmall, GameGlobals.lstHardHighscores[x].PlayerName, posTempV2, GameGlobals.lstHardHighscores[x].FactionColor);
                            spriteBatch.DrawString(fontSmall, GameGlobals.lstHardHighscores[x].XP.ToString() + " XP", posTempV2b, GameGlobals.lstHardHighscores[x].FactionColor);
                            spriteBatch.DrawString(fontSmall, timeSpan.Hours + " H " + timeSpan.Minutes + " M " + timeSpan.Seconds + " S", posTempV2c, GameGlobals.lstHardHighscores[x].FactionColor);
                        }
                        posTempV2.Y += fontSmall.LineSpacing + 4;
                        posTempV2b.Y = posTempV2.Y;
                        posTempV2c.Y = posTempV2.Y;
                    }
                    break;
                #endregion
            }



            // Draw the message box text.
            GameGlobals.DrawCenteredText(spriteBatch, fontTitle, title, posHighscoreText, GameGlobals.colorDefaultText);
            // The B icon is drawn in plain white, so unlike the frame it does not fade with the
            // transition.
            spriteBatch.Draw(GameGlobals.texButtonB, rectBButton, Color.White);
            spriteBatch.DrawString(fontSmall, "Close", posBText, colorTitle);

            spriteBatch.End();          
            
        }

        #endregion
    }
}
