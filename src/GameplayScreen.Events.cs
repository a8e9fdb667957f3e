/*
 * Assigns missions to players, spawns asteroids into map sectors, and runs the end-of-game
 * highscore flow for the gameplay screen. NewMission draws a mission template at or below a
 * player's level and copies it into that player's mission. It then either places a target asteroid
 * or picks an enemy player, and for player 0 it opens a leader DialogueScreen whose closing
 * refreshes the message panel through UpdatePlayerMessage. scrEndGame_Accepted either offers the
 * trial unlock or runs LoadHighscores then CheckForHighscore, which ranks the finish time and
 * calls SaveHighscores. Shared state sits in GameGlobals (players, asteroids, highscore lists,
 * storage device, game state) and in screen fields such as tmpIndex and the temporary target
 * lists.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
#endregion
namespace Old_Space
{
    internal partial class GameplayScreen : GameScreen
    {
        #region Methods
        /// <summary>
        /// At least one entry in lstMissions must have Rank no higher than the player's LevelIndex;
        /// with none, Next(0, 0) returns 0 and indexing the empty list throws.
        /// </summary>
        private void NewMission(int playerindex)
        {
            // Randomly choose a Mission from all choices level ranked missions
            List<Mission> availableMissions = lstMissions.FindAll(u => u.Rank <= GameGlobals.players[playerindex].LevelIndex);
            
            // Next's upper bound is exclusive, so every eligible template from index 0 to Count-1
            // can be drawn, with equal chance.
            Mission currentMission = availableMissions[(GameGlobals.randomGen.Next(0, availableMissions.Count))];
            
            // Place Mission Information in the Players List
            GameGlobals.players[playerindex].mission = new Mission();
            // Fields are copied into a fresh Mission, so the placeholder replacements below change
            // only this player's copy. The template in lstMissions keeps its [sector], [asteroid]
            // and [player] tags for later draws.
            GameGlobals.players[playerindex].mission.LeaderColor = currentMission.LeaderColor;
            GameGlobals.players[playerindex].mission.MissionSummary = currentMission.MissionSummary;
            GameGlobals.players[playerindex].mission.MissionText = currentMission.MissionText;
            GameGlobals.players[playerindex].mission.Rank = currentMission.Rank;
            GameGlobals.players[playerindex].mission.SpiceQuantity = currentMission.SpiceQuantity;
            GameGlobals.players[playerindex].mission.EnemyGoal = currentMission.EnemyGoal;
            GameGlobals.players[playerindex].mission.missionGoal = currentMission.missionGoal;
            
            //Randomly chose a sector to replace
            int randomsector = GameGlobals.randomGen.Next(0, 4) + 1;
            // randomsector is 1 to 4 and randomsectorpositionID is 0 to 2, so the label runs from
            // "1A" to "4C"; for example 3 and 1 give "3B".
            int randomsectorpositionID = GameGlobals.randomGen.Next(0, 3);
            string currentSector = randomsector.ToString();
            switch (randomsectorpositionID)
            {
                case 0:
                    currentSector += "A";
                    break;
                case 1:
                    currentSector += "B";
                    break;
                case 2:
                    currentSector += "C";
                    break;

            }

            String tmpName = "";
            // Asteroid missions need a sector and a new asteroid; every other goal falls to the
            // enemy-player branch below.
            if (GameGlobals.players[playerindex].mission.missionGoal == GameEnums.MissionGoal.DestroyAsteroid ||
                GameGlobals.players[playerindex].mission.missionGoal == GameEnums.MissionGoal.GatherSpice)
            {
                // Only player 0 moves the map highlight, so other players' asteroid missions leave
                // the shared map target alone.
                if (playerindex == 0)
                {
                    GameGlobals.mapTargetSector = currentSector;
                    // The sector number picks the column and the letter picks the row. The target
                    // is the centre of that highlight cell, offset by the safe zone: "3B" gives
                    // column 2 and row 1, so X = 2 * highlightWidth + safezoneX + highlightWidth /
                    // 2.
                    GameGlobals.maphighlightIndexX = randomsector - 1;
                    GameGlobals.maphighlightIndexY = randomsectorpositionID;
                    GameGlobals.mapTarget.X = GameGlobals.maphighlightIndexX * highlightWidth + GameGlobals.safezoneX + highlightWidth / 2;
                    GameGlobals.mapTarget.Y = GameGlobals.maphighlightIndexY * highlightHeight + GameGlobals.safezoneY + highlightHeight / 2;
                }
                //Randomly chose an asteroid to use as target
                String currentAsteroidName = GetAsteroidName(GameEnums.FactionName(GameGlobals.players[playerindex].playerFaction)[0].ToString());
                // The asteroid name comes from the first character of the player's faction name.
                // The random model index chosen here also sets the rock's hull and spice further
                // down.
                int randomAsteroid = GameGlobals.randomGen.Next(GameGlobals.AsteroidModels.Length);
                tmpName= currentAsteroidName;
                // The template's leader colour is replaced by the player's faction colour, which
                // also tints the new asteroid.
                GameGlobals.players[playerindex].mission.LeaderColor = GameGlobals.players[playerindex].playerFactionColor;
                // Both placeholders are replaced in summary and text alike, so either tag may
                // appear in a template.
                GameGlobals.players[playerindex].mission.MissionSummary = GameGlobals.players[playerindex].mission.MissionSummary.Replace("[sector]", currentSector).Replace("[asteroid]", currentAsteroidName);
                GameGlobals.players[playerindex].mission.MissionText = GameGlobals.players[playerindex].mission.MissionText.Replace("[sector]", currentSector).Replace("[asteroid]", currentAsteroidName);
                // Only DestroyAsteroid names the rock as the mission target and ship target.
                // GatherSpice clears TargetName and instead steers the ship to the nearest intact
                // asteroid below.
                if (GameGlobals.players[playerindex].mission.missionGoal == GameEnums.MissionGoal.DestroyAsteroid)
                {
                    GameGlobals.players[playerindex].mission.TargetName = currentAsteroidName;
                    GameGlobals.players[playerindex].ship.PlayerTargetName = currentAsteroidName;
                }
                else
                {
                    GameGlobals.players[playerindex].mission.TargetName = "";
                }
                GameGlobals.players[playerindex].mission.missionStatus = GameEnums.MissionStatus.InProgress;
                // The position is drawn inside the same sector that was written into the mission
                // text and, for player 0, highlighted on the map.
                Vector3 positionInSector = GetRandomSectorPosition(currentSector);
                string model = GameGlobals.AsteroidModels[randomAsteroid];
                Asteroid tmpRock = new Asteroid(positionInSector, model, currentAsteroidName);
                // Hull grows with the model index: index 0 gives 10 and index 2 gives 10 * 2 * 2 +
                // 10 = 50.
                tmpRock.HullMax = 10 * (randomAsteroid) * 2 + 10;
                // Content is loaded before the rock enters lstAsteroids, so it is ready when the
                // shared list is next drawn or updated.
                tmpRock.LoadContent(content);
                tmpRock.factionType = GameGlobals.players[playerindex].playerFaction;
                // Spice also scales with the index: index 0 gives 2 and index 2 gives 6.
                tmpRock.SpiceCount = 2 * randomAsteroid + 2;
                tmpRock.color = GameGlobals.players[playerindex].mission.LeaderColor.ToVector3();
                GameGlobals.lstAsteroids.Add(tmpRock);
                if (GameGlobals.players[playerindex].mission.missionGoal == GameEnums.MissionGoal.GatherSpice)
                {
                    // The candidates include the rock just added. They are sorted by distance from
                    // this player's ship, nearest first, so element 0 is the closest intact
                    // asteroid.
                    lstTempAsteroidTargets = GameGlobals.lstAsteroids.FindAll(u => u.IsDestroyed == false);
                    // Sort them based on position.
                    lstTempAsteroidTargets.Sort(delegate(Asteroid u1, Asteroid u2) { return (u1.Position - GameGlobals.players[playerindex].ship.Position).Length().CompareTo((u2.Position - GameGlobals.players[playerindex].ship.Position).Length()); });
                    // Without an intact asteroid the ship's target and AI state stay as they were.
                    if (lstTempAsteroidTargets.Count > 0)
                    {
                        // The nearest rock is mapped back to its index in lstAsteroids by Name, so
                        // with duplicate names the first match wins. tmpIndex is a screen field
                        // reused by later steps.
                        tmpIndex = GameGlobals.lstAsteroids.FindIndex(u => u.Name == lstTempAsteroidTargets[0].Name);
                        GameGlobals.players[playerindex].ship.AsteroidIndex = tmpIndex;
                        GameGlobals.players[playerindex].ship.PlayerTargetName = GameGlobals.lstAsteroids[tmpIndex].Name;
                        GameGlobals.players[playerindex].ship.targetPosition = GameGlobals.lstAsteroids[tmpIndex].Position;
                        GameGlobals.players[playerindex].ship.TargetIsHunter = false;
                        // The player's AI is switched to travel toward the chosen asteroid's
                        // position.
                        GameGlobals.players[playerindex].aistate = GameEnums.AIState.GotoPosition; 
                    }

                }
            }
            else
            {
                // Enemy-player missions can target only players whose faction differs from this
                // player's.
                lstTempPlayerTargets = GameGlobals.players.FindAll(u => u.playerFaction != GameGlobals.players[playerindex].playerFaction);
                if (lstTempPlayerTargets.Count > 0)
                {
                    if (GameGlobals.players[playerindex].mission.missionGoal == GameEnums.MissionGoal.DestroyEnemy)
                    {
                        // For DestroyEnemy the template text is replaced by a random taunt, and
                        // the [player] replacement below then runs on that taunt.
                        tmpIndex = GameGlobals.randomGen.Next(GameGlobals.randomTaunts.Length);
                        GameGlobals.players[playerindex].mission.MissionText = GameGlobals.randomTaunts[tmpIndex];
                    }
                    // A random pick among the candidates is turned into an index in
                    // GameGlobals.players by Name. From here tmpIndex is the enemy's index in the
                    // full player list.
                    tmpIndex = GameGlobals.randomGen.Next(lstTempPlayerTargets.Count);
                    tmpIndex = GameGlobals.players.FindIndex(u => u.Name == lstTempPlayerTargets[tmpIndex].Name);
                    string tmpEnemyName = GameGlobals.players[tmpIndex].Name;
                    // The enemy's faction is recorded on the mission as its enemy faction.
                    GameGlobals.players[playerindex].mission.MissionEnemyFaction = GameGlobals.players[tmpIndex].playerFaction;
                    GameGlobals.players[playerindex].mission.LeaderColor = GameGlobals.players[playerindex].playerFactionColor;
                    GameGlobals.players[playerindex].mission.MissionSummary = GameGlobals.players[playerindex].mission.MissionSummary.Replace("[player]", tmpEnemyName);
                    GameGlobals.players[playerindex].mission.MissionText = GameGlobals.players[playerindex].mission.MissionText.Replace("[player]", tmpEnemyName);
                    GameGlobals.players[playerindex].mission.missionStatus = GameEnums.MissionStatus.InProgress;
                    if (GameGlobals.players[playerindex].mission.missionGoal == GameEnums.MissionGoal.DestroyEnemy)
                    {
                        GameGlobals.players[playerindex].mission.TargetName = tmpEnemyName;
                    }
                    else
                    {
                        GameGlobals.players[playerindex].mission.TargetName = "";
                    }
                    // The ship targets the chosen enemy whatever the goal, even when the mission's
                    // own TargetName is empty.
                    GameGlobals.players[playerindex].ship.PlayerTargetName = tmpEnemyName;
                    GameGlobals.players[playerindex].ship.PlayerTargetIndex = tmpIndex;
                    GameGlobals.players[playerindex].ship.TargetIsHunter = false;
                    tmpName = tmpEnemyName;
                    // Above rank 3 the fight becomes mutual. The chosen enemy is handed a counter
                    // mission against this player unless it is player 0. Then the first other
                    // member of the enemy's faction, found by ship name, gets the same unless it
                    // is player 0.
                    if (GameGlobals.players[playerindex].mission.Rank > 3)
                    {
                        if (tmpIndex != 0)
                        {
                            NewAttackEnemyMission(tmpIndex, playerindex);
                        }
                        lstTempPlayerTargets = GameGlobals.players.FindAll(u => u.playerFaction == GameGlobals.players[tmpIndex].playerFaction && GameGlobals.players[tmpIndex].ship.Name != u.ship.Name);
                        if (tmpIndex != -1)
                        {
                            tmpIndex = GameGlobals.players.FindIndex(u => u.Name == lstTempPlayerTargets[0].Name);
                            if (tmpIndex != 0)
                            {
                                NewAttackEnemyMission(tmpIndex, playerindex);
                            }
                        }
                    }
                }
                else
                {
                    // With no player of another faction, a fresh draw is made for the same player.
                    NewMission(playerindex);
                }
            }
            //Show Mission Screen
            if (playerindex == 0)
            {
                // Player 0 gets a dialogue from its own faction leader. A faction outside these
                // four cases leaves npcName and texLeader at their previous values.
                switch (GameGlobals.players[playerindex].playerFaction)
                {
                    case GameEnums.FactionType.Cyprus:
                        npcName = "x " + GameGlobals.npcCyprusLeaderName + " x";
                        texLeader = GameGlobals.texCyprusLeader;
                        break;
                    case GameEnums.FactionType.Denali:
                        npcName = "x " + GameGlobals.npcDenaliLeaderName + " x";
                        texLeader = GameGlobals.texDenaliLeader;
                        break;
                    case GameEnums.FactionType.Fiji:
                        npcName = "x " + GameGlobals.npcFijiLeaderName + " x";
                        texLeader = GameGlobals.texFijiLeader;
                        break;
                    case GameEnums.FactionType.Matterhorn:
                        npcName = "x " + GameGlobals.npcMatterhornLeaderName + " x";
                        texLeader = GameGlobals.texMatterhornLeader;
                        break;
                }

                // The global target name holds the asteroid or enemy chosen above; after the
                // redraw path it stays as the empty string set earlier.
                GameGlobals.PlayerTargetName = tmpName;
                // The accept button's wording is drawn at random from randomAccepts.
                string tmpMessage = GameGlobals.randomAccepts[GameGlobals.randomGen.Next(GameGlobals.randomAccepts.Length)];
                DialogueScreen missionScreen = new DialogueScreen(npcName, GameGlobals.players[playerindex].playerFactionColor, texLeader, GameGlobals.players[playerindex].mission.MissionText, tmpMessage, "");
                // Accept and cancel share one handler, so closing the dialogue either way posts
                // the mission summary to the message panel.
                missionScreen.Accepted += new EventHandler<EventArgs>(scrMission_Accepted);
                missionScreen.Cancelled += new EventHandler<EventArgs>(scrMission_Accepted);
                ScreenManager.AddScreen(missionScreen);
            }
        }

        /// <summary>
        /// Adds one extra asteroid to a random sector with a random owner, using the same sector
        /// labels and model scaling as NewMission. GameGlobals.players must be non-empty, and the
        /// owner must already hold a mission, because its LeaderColor tints the rock.
        /// </summary>
        private void CreateRandomAsteroid()
        {
            int randomsector = GameGlobals.randomGen.Next(0, 4) + 1;
            int randomsectorpositionID = GameGlobals.randomGen.Next(0, 3);
            string currentSector = randomsector.ToString();
            switch (randomsectorpositionID)
            {
                case 0:
                    currentSector += "A";
                    break;
                case 1:
                    currentSector += "B";
                    break;
                case 2:
                    currentSector += "C";
                    break;

            }
            Vector3 positionInSector = GetRandomSectorPosition(currentSector);
            //Randomly Choose Owner
            int tmpint = GameGlobals.randomGen.Next(GameGlobals.players.Count);
            // The name uses the first character of the owner's faction name, so the prefix shows
            // which faction the rock belongs to.
            string currentAsteroidName = GetAsteroidName(GameEnums.FactionName(GameGlobals.players[tmpint].playerFaction)[0].ToString());
            int randomAsteroid = GameGlobals.randomGen.Next(GameGlobals.AsteroidModels.Length);
            string model = GameGlobals.AsteroidModels[randomAsteroid];
            Asteroid tmpRock = new Asteroid(positionInSector, model, currentAsteroidName);
            tmpRock.HullMax = 10 * (randomAsteroid) * 2 + 10;
            tmpRock.LoadContent(content);
            tmpRock.factionType = GameGlobals.players[tmpint].playerFaction;
            tmpRock.SpiceCount = 2 * randomAsteroid + 2;
            // The colour comes from the owner's current mission, which NewMission sets to the
            // faction colour.
            tmpRock.color = GameGlobals.players[tmpint].mission.LeaderColor.ToVector3();
            GameGlobals.lstAsteroids.Add(tmpRock);
        }
        #endregion

        #region Event Handling

        /// <summary>
        /// Wired to both Accepted and Cancelled of the mission dialogue. It only rebuilds the
        /// message list from player 0's mission.
        /// </summary>
        void scrMission_Accepted(object sender, EventArgs e)
        {
            UpdatePlayerMessage();
        }

       

        void scrLoseGame_Accepted(object sender, EventArgs e)
        {

            // Leaves gameplay for a fresh background and main menu through the loading screen.
            LoadingScreen.Load(ScreenManager, false, new GameScreen[]{ new BackgroundScreen(), new MainMenuScreen()});
        }

        /// <summary>
        /// Runs when the end-game dialogue is accepted. The highscore step depends on trial mode
        /// and storage: trial mode offers the unlock, a connected device loads and ranks scores
        /// now, and otherwise a device selector is requested.
        /// </summary>
        void scrEndGame_Accepted(object sender, EventArgs e)
        {
            if (Guide.IsTrialMode)
            {
                MessageBoxScreen messageBox = new MessageBoxScreen("Saving/Loading of Highscores is disabled in Trial Mode." +
                    "\nWould you like to unlock the game?", true);
                messageBox.Accepted += unlockGameMessageBox_Accepted;
                ScreenManager.AddScreen(messageBox);
                // In trial mode the state goes straight to the end animation, and highscores are
                // never loaded or checked.
                GameGlobals.currentGameState = GameEnums.GameState.EndGameAnimation;
            }
            else
            {
                if (GameGlobals.storageDevice != null && GameGlobals.storageDevice.IsConnected == true)
                {
                    GameGlobals.currentGameState = GameEnums.GameState.EndGameAnimation;
                    LoadHighscores();
                    CheckForHighscore();
                }
                else
                {
                    if (GameGlobals.storageDevice == null || GameGlobals.storageDevice.IsConnected == false)
                    {
                        // GameLoadHighscoresRequested makes sure the selector is requested only
                        // once. The CheckForHighscores state marks that the highscore step is
                        // still pending until the device is chosen.
                        if (GameLoadHighscoresRequested == false)
                        {
                            GameGlobals.currentGameState = GameEnums.GameState.CheckForHighscores;
                            GameLoadHighscoresRequested = true;
                            // BeginShowStorageDeviceSelector cannot open while the Guide is
                            // already showing. In that case storageResult is not set here.
                            if (!Guide.IsVisible)
                            {
                                GameGlobals.storageResult = Guide.BeginShowStorageDeviceSelector(null, null);
                            }
                        }
                    }
                }
            }
            // The winning music replaces the main theme only when the main cue is still playing.
            if (GameGlobals.cueMusicMain.IsPlaying)
            {
                MusicManager.Stop(GameGlobals.cueMusicMain);
                GameGlobals.cueMusicMain = MusicManager.PlayMusic(GameGlobals.musicWinEnding);
            }
            // Whatever the highscore path, the ending counter restarts, pending alerts are dropped
            // and the spice hunters are placed and enabled for the end sequence.
            endingCount = 0;
            GameGlobals.lstMessageAlerts.Clear();
            GameGlobals.SpiceHuntersHunting = true;
            SetUpSpiceHunterStartingPositions();
            EnableSpiceHunterShips();
        }

        /// <summary>
        /// Offers the marketplace to the controlling player when that gamer is signed in to Live.
        /// Otherwise it shows a prompt whose acceptance opens sign-in. Any exception while checking
        /// the sign-in state also falls back to that prompt.
        /// </summary>
        void unlockGameMessageBox_Accepted(object sender, EventArgs e)
        {
            MessageBoxScreen messageBox = new MessageBoxScreen("You will need to sign into XBOX Live" +
            "\nto purchase Old Space", false);
            messageBox.Accepted += ConfirmLoginToXBOXLiveMessageBoxAccepted;
            try
            {
                if (Gamer.SignedInGamers[GameGlobals.controllingPlayer].IsSignedInToLive == true)
                {
                    Guide.ShowMarketplace(GameGlobals.controllingPlayer);
                }
                else
                {
                    ScreenManager.AddScreen(messageBox);
                }
            }
            catch
            {
                ScreenManager.AddScreen(messageBox);
            }
        }

        void ConfirmLoginToXBOXLiveMessageBoxAccepted(object sender, EventArgs e)
        {
            // Opens the sign-in Guide with a single pane and without requiring online profiles.
            Guide.ShowSignIn(1, false);
        }

        void scrHighscore_Accepted(object sender, EventArgs e)
        {
            // Closing the highscore screen moves the game on to the end animation.
            GameGlobals.currentGameState = GameEnums.GameState.EndGameAnimation;
        }

        /// <summary>
        /// Reads the XML highscore file from the storage container named after the game. A loaded
        /// list replaces its in-memory list only when it is non-null and non-empty, so existing
        /// lists survive an empty or missing section. With no file, the current in-memory lists are
        /// written out as the first file.
        /// </summary>
        void LoadHighscores()
        {
            try
            {
                if (GameGlobals.storageDevice != null && GameGlobals.storageDevice.IsConnected == true)
                {
                    using StorageContainer container = GameGlobals.storageDevice.OpenContainer(GameGlobals.GameName);
                    string fileName = Path.Combine(container.Path, GameGlobals.GameHighscoreName);
                    if (File.Exists(fileName))
                    {
                        using (FileStream fileStream = File.Open(fileName, FileMode.Open, FileAccess.Read))
                        {
                            System.Xml.Serialization.XmlSerializer xmlSerializer = new System.Xml.Serialization.XmlSerializer(typeof(Highscores));
                            var tmpHighscores = new Highscores();
                            tmpHighscores = (Highscores)xmlSerializer.Deserialize(fileStream);
                            // Each difficulty is checked separately, so a file holding only some
                            // sections still updates those.
                            if (tmpHighscores.easyhighscores != null && tmpHighscores.easyhighscores.Count > 0)
                            {
                                GameGlobals.lstEasyHighscores = tmpHighscores.easyhighscores;
                            }
                            if (tmpHighscores.mediumhighscores != null && tmpHighscores.mediumhighscores.Count > 0)
                            {
                                GameGlobals.lstMediumHighscores = tmpHighscores.mediumhighscores;
                            }
                            if (tmpHighscores.hardhighscores != null && tmpHighscores.hardhighscores.Count > 0)
                            {
                                GameGlobals.lstHardHighscores = tmpHighscores.hardhighscores;
                            }
                        }
                    }
                    else
                    {
                        var tmpHighscores = new Highscores();
                        tmpHighscores.easyhighscores = GameGlobals.lstEasyHighscores;
                        tmpHighscores.mediumhighscores = GameGlobals.lstMediumHighscores;
                        tmpHighscores.hardhighscores = GameGlobals.lstHardHighscores;
                        using (FileStream fileStream = File.Open(fileName, FileMode.Create, FileAccess.Write))
                        {
                            System.Xml.Serialization.XmlSerializer xmlSerializer = new System.Xml.Serialization.XmlSerializer(typeof(Highscores));
                            xmlSerializer.Serialize(fileStream, tmpHighscores);
                            fileStream.Close();
                        }
                    }
                }
            }
            catch (Exception)
            {
                MessageBoxScreen messageBox = new MessageBoxScreen("There was a problem Loading Highscores", false);
                ScreenManager.AddScreen(messageBox);
            }
        }

        /// <summary>
        /// Ranks player 0's finish against the list for the current difficulty. A smaller tick
        /// count in tsScoreTime ranks higher, and an equal time ranks higher only with more XP. The
        /// score goes in at the first entry it beats. For example, scores 100, 200, 300 and a time
        /// of 150 give index 1.
        /// </summary>
        void CheckForHighscore()
        {
            int tmpIndex = -1;

            switch (GameGlobals.gameDifficulty)
            {
                case GameEnums.GameDifficulty.Easy:

                    // An empty list leaves tmpIndex at -1, so no entry is made.
                    for (int i = 0; i < GameGlobals.lstEasyHighscores.Count; i++)
                    {
                        if (tsScoreTime.Ticks < GameGlobals.lstEasyHighscores[i].Score || (tsScoreTime.Ticks == GameGlobals.lstEasyHighscores[i].Score && GameGlobals.players[0].XP > GameGlobals.lstEasyHighscores[i].XP))
                        {
                            tmpIndex = i;
                            break;
                        }
                    }
                    if (tmpIndex != -1)
                    {
                        Highscore tmpHighscore = new Highscore();
                        tmpHighscore.PlayerName = GameGlobals.players[0].Name;
                        tmpHighscore.PlayerRank = GameGlobals.players[0].FactionRank;
                        tmpHighscore.Score = tsScoreTime.Ticks;
                        tmpHighscore.XP = GameGlobals.players[0].XP;
                        tmpHighscore.FactionColor = GameGlobals.players[0].playerFactionColor;
                        // Inserting and then removing the last element keeps the list at its
                        // original length. In the example the list becomes 100, 150, 200 and 300
                        // drops off.
                        GameGlobals.lstEasyHighscores.Insert(tmpIndex, tmpHighscore);
                        GameGlobals.lstEasyHighscores.RemoveAt(GameGlobals.lstEasyHighscores.Count - 1);
                        // The updated list is written to storage only outside trial mode. The
                        // highscore screen still shows the new place.
                        if (!Guide.IsTrialMode)
                        {
                            SaveHighscores();
                        }
                        // The screen receives the insertion index, which is the new entry's
                        // position in the list.
                        HighscoreScreen scrEasyHighscore = new HighscoreScreen(tmpIndex);
                        scrEasyHighscore.Accepted += new EventHandler<EventArgs>(scrHighscore_Accepted);
                        ScreenManager.AddScreen(scrEasyHighscore);
                    }
                    else
                    {
                        // A time that beats no entry skips the highscore screen.
                        GameGlobals.currentGameState = GameEnums.GameState.EndGameAnimation;
                    }
                    break;

                // Same ranking as the Easy case, applied to the medium list.
                case GameEnums.GameDifficulty.Medium:

                    for (int i = 0; i < GameGlobals.lstMediumHighscores.Count; i++)
                    {
                        if (tsScoreTime.Ticks < GameGlobals.lstMediumHighscores[i].Score || (tsScoreTime.Ticks == GameGlobals.lstMediumHighscores[i].Score && GameGlobals.players[0].XP > GameGlobals.lstMediumHighscores[i].XP))
                        {
                            tmpIndex = i;
                            break;
                        }
                    }
                    if (tmpIndex != -1)
                    {
                        Highscore tmpHighscore = new Highscore();
                        tmpHighscore.PlayerName = GameGlobals.players[0].Name;
                        tmpHighscore.PlayerRank = GameGlobals.players[0].FactionRank;
                        tmpHighscore.Score = tsScoreTime.Ticks;
                        tmpHighscore.XP = GameGlobals.players[0].XP;
                        tmpHighscore.FactionColor = GameGlobals.players[0].playerFactionColor;
                        GameGlobals.lstMediumHighscores.Insert(tmpIndex, tmpHighscore);
                        GameGlobals.lstMediumHighscores.RemoveAt(GameGlobals.lstMediumHighscores.Count - 1);
                        if (!Guide.IsTrialMode)
                        {
                            SaveHighscores();
                        }
                        HighscoreScreen scrHighscore = new HighscoreScreen(tmpIndex);
                        scrHighscore.Accepted += new EventHandler<EventArgs>(scrHighscore_Accepted);
                        ScreenManager.AddScreen(scrHighscore);
                    }
                    else
                    {
                        GameGlobals.currentGameState = GameEnums.GameState.EndGameAnimation;
                    }
                    break;

                // Same ranking as the Easy case, applied to the hard list.
                case GameEnums.GameDifficulty.Hard:

                    for (int i = 0; i < GameGlobals.lstHardHighscores.Count; i++)
                    {
                        if (tsScoreTime.Ticks < GameGlobals.lstHardHighscores[i].Score || (tsScoreTime.Ticks == GameGlobals.lstHardHighscores[i].Score && GameGlobals.players[0].XP > GameGlobals.lstHardHighscores[i].XP))
                        {
                            tmpIndex = i;
                            break;
                        }
                    }
                    if (tmpIndex != -1)
                    {
                        Highscore tmpHighscore = new Highscore();
                        tmpHighscore.PlayerName = GameGlobals.players[0].Name;
                        tmpHighscore.PlayerRank = GameGlobals.players[0].FactionRank;
                        tmpHighscore.Score = tsScoreTime.Ticks;
                        tmpHighscore.XP = GameGlobals.players[0].XP;
                        tmpHighscore.FactionColor = GameGlobals.players[0].playerFactionColor;
                        GameGlobals.lstHardHighscores.Insert(tmpIndex, tmpHighscore);
                        GameGlobals.lstHardHighscores.RemoveAt(GameGlobals.lstHardHighscores.Count - 1);
                        if (!Guide.IsTrialMode)
                        {
                            SaveHighscores();
                        }
                        HighscoreScreen scrHardHighscore = new HighscoreScreen(tmpIndex);
                        scrHardHighscore.Accepted += new EventHandler<EventArgs>(scrHighscore_Accepted);
                        ScreenManager.AddScreen(scrHardHighscore);
                    }
                    else
                    {
                        GameGlobals.currentGameState = GameEnums.GameState.EndGameAnimation;
                    }
                    break;
            }
        }
        /// <summary>
        /// Overwrites the highscore file with all three in-memory lists. FileMode.Create replaces
        /// any existing file. Without a connected device nothing is written and no message is
        /// shown.
        /// </summary>
        void SaveHighscores()
        {
            try
            {
                if (GameGlobals.storageDevice != null && GameGlobals.storageDevice.IsConnected == true)
                {
                    using StorageContainer container = GameGlobals.storageDevice.OpenContainer(GameGlobals.GameName);
                    string fileName = Path.Combine(container.Path, GameGlobals.GameHighscoreName);


                    var tmpHighscores = new Highscores();
                    tmpHighscores.easyhighscores = GameGlobals.lstEasyHighscores;
                    tmpHighscores.mediumhighscores = GameGlobals.lstMediumHighscores;
                    tmpHighscores.hardhighscores = GameGlobals.lstHardHighscores;
                    using (FileStream fileStream = File.Open(fileName, FileMode.Create, FileAccess.Write))
                    {
                        System.Xml.Serialization.XmlSerializer xmlSerializer = new System.Xml.Serialization.XmlSerializer(typeof(Highscores));
                        xmlSerializer.Serialize(fileStream, tmpHighscores);
                        fileStream.Close();
                    }
                }
            }
            catch (Exception)
            {
                MessageBoxScreen messageBox = new MessageBoxScreen("There was a problem Saving Highscores", false);
                ScreenManager.AddScreen(messageBox);
            }
        }
        #endregion
        /// <summary>
        /// The message panel always shows player 0's mission summary, whichever player's dialogue
        /// closed. The list is cleared first, so the summary becomes the only message and the
        /// current one.
        /// </summary>
        private void UpdatePlayerMessage()
        {
            lstMessages.Clear();
            MessageText tmpNotice = new MessageText();
            tmpNotice.Message = GameGlobals.players[0].mission.MissionSummary;
            // MissionMessage marks this entry as a mission notice rather than an ordinary message.
            tmpNotice.MissionMessage = true;
            lstMessages.Add(tmpNotice);
            currentMessage = lstMessages[0];

        }
        
    }
}
