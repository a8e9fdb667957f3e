/*
 * Advances the gameplay screen by one frame, branching on GameGlobals.currentGameState: it waits
 * for the storage selector before loading and checking high scores, scrolls credits during the
 * ending animation, opens the win dialogue after the ending delay, and otherwise runs the full
 * play loop. The play loop walks every player, with index 0 treated as the human and the rest as
 * AI. Each player goes through stat gains, mission turnover, AI steering, respawning and spice
 * pickup. Factions, asteroids, loose and elusive spice, spice hunter waves, shots, indicators,
 * alert text and tutorial messages update next. Nearly all state is shared through GameGlobals
 * lists, and entries are found again by name or position rather than held by reference.
 */
#region Using Statements
using System;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Runtime.Serialization.Json;
using static Old_Space.GameEnums;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
#endregion

namespace Old_Space
{
    partial class GameplayScreen : GameScreen
    {
        #region Update and Draw
        /// <summary>
        /// Updates the state of the game. This method checks the GameScreen.IsActive
        /// property, so the game will stop updating when the pause menu is active,
        /// or if you tab away to a different application.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            // The base GameScreen update runs before any game logic; IsActive, checked below, is a
            // base-class property.
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            // The counters i, j and k are reused across the separate loops below, so none of them
            // carries a value from one loop to the next.
            int i, j, k;
            Vector3 tmpVector;
            float distanceToTarget;
            string strSpiceAsset;
            OldSpice newSpice;
            Player tmpPlayer;

            // Both strings start empty on every frame and are filled only on a frame that builds a
            // win or lose dialogue.
            string strEndMessageAccepted, strEndMessage;
            strEndMessageAccepted = "";
            strEndMessage = "";

            // Game logic runs only while this screen is active; otherwise the final else branch
            // sets both vibration motors to zero so the pad does not keep rumbling behind another
            // screen.
            if (this.IsActive)
            {
                // Exactly one of these four states is handled per frame; any other state value
                // falls through to MusicManager.Update alone.
                if (GameGlobals.currentGameState == GameState.CheckForHighscores)
                {
                    // Polls the asynchronous storage-device selector each frame.
                    // GameLoadHighscoresRequested is cleared right after
                    // EndShowStorageDeviceSelector, so the selector result is collected only once
                    // per request.
                    if ((GameLoadHighscoresRequested) && (GameGlobals.storageResult.IsCompleted))
                    {
                        // EndShowStorageDeviceSelector completes the asynchronous call and returns
                        // the chosen device, which is kept in GameGlobals for the load that
                        // follows.
                        GameGlobals.storageDevice = Guide.EndShowStorageDeviceSelector(GameGlobals.storageResult);

                        GameLoadHighscoresRequested = false;

                        // LoadHighscores runs before CheckForHighscore so the comparison uses the
                        // table just read from the selected device.
                        LoadHighscores();

                        CheckForHighscore();
                    }
                }
                else if (GameGlobals.currentGameState == GameState.EndGameAnimation)
                {
                    // Here endingCount adds real elapsed milliseconds, so tsEnding measures game
                    // time of the animation; the EndGame branch below reuses the same field but
                    // counts updates instead.
                    endingCount += (int)gameTime.ElapsedGameTime.TotalMilliseconds;
                    tsEnding = new TimeSpan(0, 0, 0, 0, endingCount);

                    // The ending spice moves 0.04 units along Z per frame while its velocity
                    // shrinks by 5% per frame, e.g. a velocity of 10 becomes 9.5, then 9.025.
                    endGameSpice.Position = new Vector3(endGameSpice.Position.X, endGameSpice.Position.Y, endGameSpice.Position.Z + .04f);
                    endGameSpice.Velocity *= .95f;

                    if ((endGameSpice.Position.Z > 48 + (3 * creditsIndex)) && (creditsIndex <= GameGlobals.endingCredits.Length - 1))
                    {
                        tmpMessageAlert = new MessageAlert();
                        tmpMessageAlert.MessageColor = GameGlobals.players[0].playerFactionColor;
                        tmpMessageAlert.MessageLocation = Vector2.Zero;
                        tmpMessageAlert.MessageText = GameGlobals.endingCredits[creditsIndex];
                        GameGlobals.lstMessageAlerts.Add(tmpMessageAlert);
                        creditsIndex++;
                    }

                    // The anchor point is 60 units behind the spice in Z, projected to screen
                    // coordinates; the loop below then stacks every alert under it, alert i
                    // sitting i font line spacings below alert 0.
                    posTmpV = new Vector3(endGameSpice.Position.X, endGameSpice.Position.Y, endGameSpice.Position.Z - 60);
                    posEndingCredits = GameGlobals.Get2DPositionFrom3DPosition(ref posTmpV, ref GameGlobals.SASData.View, ref GameGlobals.SASData.Projection);

                    for (i = 0; i < GameGlobals.lstMessageAlerts.Count; i++)
                    {
                        GameGlobals.lstMessageAlerts[i].MessageLocation = new Vector2(posEndingCredits.X, posEndingCredits.Y + (i * fontCredits.LineSpacing));
                    }

                    // During the ending only the last entry in lstFactions keeps updating.
                    GameGlobals.lstFactions[GameGlobals.lstFactions.Count - 1].Update(gameTime);

                    // Spice hunters keep flying toward their current targetPosition with a speed
                    // factor of 1 while the credits run.
                    for (i = 0; i < GameGlobals.spicehunters.Count; i++)
                    {
                        GameGlobals.spicehunters[i].UpdateShip(GameGlobals.spicehunters[i].ship.targetPosition, 1);
                    }

                    // The main menu is loaded once the elapsed TimeSpan has a minutes part of at
                    // least 1 and a seconds part above 30, e.g. at 1:31 of animation time.
                    if ((tsEnding.Minutes >= 1) && (tsEnding.Seconds > 30))
                    {
                        LoadingScreen.Load(ScreenManager, false, new GameScreen[] { new BackgroundScreen(), new MainMenuScreen() });
                    }
                }
                else if (GameGlobals.currentGameState == GameState.EndGame)
                {
                    // endingCount rises by one per update and is converted as whole seconds, so
                    // EndingTime is compared against a count of updates rather than measured time.
                    endingCount++;
                    tsEnding = new TimeSpan(0, 0, 0, endingCount);

                    if (tsEnding.TotalSeconds > EndingTime)
                    {
                        MusicManager.Play(GameGlobals.soundUIStatWhistle);

                        // A random accept text is picked; if it carries the [oldspice]
                        // placeholder, it is replaced with the human's faction name. A faction
                        // outside the four cases leaves the placeholder in the text.
                        strEndMessageAccepted = GameGlobals.randomWinGameAccepts[GameGlobals.randomGen.Next(GameGlobals.randomWinGameAccepts.Length)];

                        if (strEndMessageAccepted.Contains("[oldspice]"))
                        {
                            switch (GameGlobals.players[0].playerFaction)
                            {
                                case FactionType.Cyprus:
                                    strEndMessageAccepted = strEndMessageAccepted.Replace("[oldspice]", "Cyprus");
                                    break;

                                case FactionType.Denali:
                                    strEndMessageAccepted = strEndMessageAccepted.Replace("[oldspice]", "Denali");
                                    break;

                                case FactionType.Fiji:
                                    strEndMessageAccepted = strEndMessageAccepted.Replace("[oldspice]", "Fiji");
                                    break;

                                case FactionType.Matterhorn:
                                    strEndMessageAccepted = strEndMessageAccepted.Replace("[oldspice]", "Matterhorn");
                                    break;
                            }
                        }

                        // The win message embeds the human player's Name between two fixed lines,
                        // separated by newlines.
                        strEndMessage = "Mmmmm very nice\n" + GameGlobals.players[0].Name + "\nYou smell good.";

                        // npcName and texLeader are screen fields set by other branches, such as
                        // the lose and spice hunter dialogues; the win dialogue uses whatever they
                        // hold at this point.
                        DialogueScreen scrEndGame = new DialogueScreen(npcName, GameGlobals.players[0].playerFactionColor, texLeader, strEndMessage, strEndMessageAccepted, "");

                        // Only Accepted is wired for the win dialogue, unlike the lose and spice
                        // hunter dialogues, which also route Cancelled to their handler.
                        scrEndGame.Accepted += new EventHandler<EventArgs>(scrEndGame_Accepted);

                        ScreenManager.AddScreen(scrEndGame);
                    }
                }
                else if (GameGlobals.currentGameState == GameState.Playing)
                {                                       
                    // Score time accumulates elapsed milliseconds in an int; tsScoreTime built
                    // from it drives the spice hunter wave schedule further down.
                    ScoreTimeNumberMilliseconds += (int)gameTime.ElapsedGameTime.TotalMilliseconds;
                    tsScoreTime = new TimeSpan(0, 0, 0, 0, ScoreTimeNumberMilliseconds);

                    // ii walks every player each frame; index 0 is the human throughout (stat
                    // screen, alerts, lose dialogue, target indicators) and every other index is
                    // AI.
                    for (int ii = 0; ii < GameGlobals.players.Count; ii++)
                    {                       
                        // IncreaseStat marks a pending stat gain. The human gets a StatScreen to
                        // choose from, while an AI gets one random point at once. The flag is
                        // cleared in both cases, so each gain is handled on a single frame.
                        if (GameGlobals.players[ii].IncreaseStat)
                        {
                            if (ii == 0)
                            {
                                StatScreen scrStatScreen = new StatScreen();

                                scrStatScreen.Accepted += new EventHandler<EventArgs>(scrStat_Accepted);

                                ScreenManager.AddScreen(scrStatScreen);
                            }
                            else
                            {
                                // Next(5) yields 0 to 4, one per case. A capped stat rises only
                                // while below 5 + Smarts * 5; at the cap the point goes to Smarts
                                // instead, lifting every cap by 5. Example: Smarts 2 gives a cap
                                // of 15, so Attack 14 becomes 15, but Attack 15 stays and Smarts
                                // becomes 3, raising the cap to 20.
                                tmpIndex = GameGlobals.randomGen.Next(5);

                                switch (tmpIndex)
                                {
                                    case 0:
                                        GameGlobals.players[ii].Smarts++;
                                        break;                                    

                                    case 1:
                                        if (GameGlobals.players[ii].Maneuverability < 5 + (GameGlobals.players[ii].Smarts * 5))
                                        {
                                            GameGlobals.players[ii].Maneuverability++;
                                        }
                                        else
                                        {
                                            GameGlobals.players[ii].Smarts++;
                                        }
                                        break;
                                    
                                    case 2:
                                        if (GameGlobals.players[ii].Attack < 5 + (GameGlobals.players[ii].Smarts * 5))
                                        {
                                            GameGlobals.players[ii].Attack++;
                                        }
                                        else
                                        {
                                            GameGlobals.players[ii].Smarts++;
                                        }
                                        break;
                                    
                                    case 3:
                                        if (GameGlobals.players[ii].Resistance < 5 + (GameGlobals.players[ii].Smarts * 5))
                                        {
                                            GameGlobals.players[ii].Resistance++;
                                        }
                                        else
                                        {
                                            GameGlobals.players[ii].Smarts++;
                                        }
                                        break;

                                    case 4:                                    
                                        if (GameGlobals.players[ii].Technique < 5 + (GameGlobals.players[ii].Smarts * 5))
                                        {
                                            GameGlobals.players[ii].Technique++;
                                        }
                                        else
                                        {
                                            GameGlobals.players[ii].Smarts++;
                                        }
                                        break;
                                }
                            }
                            // Clearing the flag after either path keeps a single pending gain from
                            // opening a StatScreen or awarding a point again on the next frame.
                            GameGlobals.players[ii].IncreaseStat = false;
                        }
                        
                        // check if player still has mission
                        if (GameGlobals.players[ii].mission == null)
                        {
                            // A player with no mission gets one at once; the completed, failed and
                            // steering branches below are skipped for that player on this frame.
                            NewMission(ii);
                        }                    
                        else if (GameGlobals.players[ii].mission.missionStatus == MissionStatus.Completed)
                        {
                            // Completion pays CompletedMissionXP to every player, human or AI, but
                            // only the human sees a floating alert.
                            GameGlobals.players[ii].XP += GameGlobals.CompletedMissionXP;

                            if (ii == 0)
                            {
                                tmpMessageAlert = new MessageAlert();
                                // The alert takes the faction color with alpha reset to
                                // MessageColorAlphaStart; the alert loop further down lowers that
                                // alpha each frame.
                                tmpMessageAlert.MessageColor = new Color(GameGlobals.players[ii].playerFactionColor.R, GameGlobals.players[ii].playerFactionColor.G, GameGlobals.players[ii].playerFactionColor.B, (byte)GameGlobals.MessageColorAlphaStart);
                                posTmpV = GameGlobals.players[ii].ship.Position;

                                // New alerts stack: when any alert exists, this one is placed 22
                                // pixels above the most recent one; otherwise it appears at the
                                // ship's projected screen position.
                                if (GameGlobals.lstMessageAlerts.Count > 0)
                                {
                                    tmpMessageAlert.MessageLocation = GameGlobals.lstMessageAlerts[GameGlobals.lstMessageAlerts.Count - 1].MessageLocation;
                                    tmpMessageAlert.MessageLocation.Y -= 22;
                                }
                                else
                                {
                                    tmpMessageAlert.MessageLocation = GameGlobals.Get2DPositionFrom3DPosition(ref posTmpV, ref GameGlobals.SASData.View, ref GameGlobals.SASData.Projection);
                                }
                                tmpMessageAlert.MessageShowTime = GameGlobals.MessageShowTime;
                                tmpMessageAlert.MessageText = "Completed Mission " + GameGlobals.CompletedMissionXP.ToString() + " XP";
                                tmpMessageAlert.SecondsShown = 0;
                                GameGlobals.lstMessageAlerts.Add(tmpMessageAlert);
                            }

                            // RankProgress counts completed missions toward the next rank, with a
                            // threshold of LevelIndex * 5 + 5: LevelIndex 0 needs 5 completions,
                            // LevelIndex 3 needs 20, LevelIndex 7 needs 40. Below the threshold an
                            // ordinary new mission is issued.
                            GameGlobals.players[ii].RankProgress++;
                            if (GameGlobals.players[ii].RankProgress >= (GameGlobals.players[ii].LevelIndex * 5) + 5)
                            {
                                // At LevelIndex 7 ranks stop advancing. The human gets
                                // NewFinalMission when CompletedFirstPartLastMission is clear and
                                // the finished goal was not PickupLeader, and NewFinalMissionPart2
                                // once the flag is set. AI players at level 7 get enemy attack
                                // missions. A level 7 human whose flag is clear after a
                                // PickupLeader goal falls through to AdvanceRank.
                                if ((GameGlobals.players[ii].LevelIndex == 7) &&
                                    (!CompletedFirstPartLastMission) && (GameGlobals.players[ii].mission.missionGoal != MissionGoal.PickupLeader) && (ii == 0))
                                {
                                    NewFinalMission();
                                }
                                else if ((GameGlobals.players[ii].LevelIndex == 7) && (CompletedFirstPartLastMission) && (ii == 0))
                                {
                                    NewFinalMissionPart2();
                                }
                                else if ((GameGlobals.players[ii].LevelIndex == 7) && (ii != 0))
                                {
                                    NewAttackEnemyMission(ii);
                                }
                                else
                                {
                                    // The rank advances before the ship upgrade mission is
                                    // created, so NewShipUpgradeMission runs with the new
                                    // LevelIndex already stored.
                                    GameGlobals.players[ii].AdvanceRank();
                                    NewShipUpgradeMission(ii);
                                }
                            }
                            else
                            {
                                NewMission(ii);
                            }
                        }
                        else if (GameGlobals.players[ii].mission.missionStatus == MissionStatus.Failed)
                        {
                            // A failed mission is replaced with a new one; no XP or rank progress
                            // is given.
                            NewMission(ii);
                        }
                        else if (ii != 0)
                        {                            
                            //manage how the ai finds it targets
                            tmpVector = GameGlobals.players[ii].ship.Position - GameGlobals.players[ii].ship.targetPosition;
                            // distanceToTarget is taken from the target held before any
                            // retargeting below, so every branch in this block decides on the old
                            // target's distance even if targetPosition changes this frame.
                            distanceToTarget = tmpVector.Length();

                            //if the ai has returned to its base increase their speed, set the hull, shield, and sprite to that of the next level, reset the mission  
                            if ((GameGlobals.players[ii].ship.Position - GameGlobals.lstFactions[(int)GameGlobals.players[ii].playerFaction].Position).Length() < 50)
                            {
                                // Within 50 units of its own faction base, an AI completes an
                                // UpgradeShip mission, and for any goal its ship is refitted from
                                // the faction ship list at LevelIndex. This happens on every frame
                                // the ship stays within that radius.
                                if (GameGlobals.players[ii].mission.missionGoal == MissionGoal.UpgradeShip)
                                {
                                    GameGlobals.players[ii].mission.missionStatus = MissionStatus.Completed;
                                }
                                switch (GameGlobals.players[ii].playerFaction)
                                {
                                    case FactionType.Cyprus:                                        
                                        // The four cases differ only in which faction ship list
                                        // they read; each copies the same seven properties from
                                        // the entry at LevelIndex, so LevelIndex must be a valid
                                        // index into that list. Any other faction leaves the ship
                                        // unchanged.
                                        GameGlobals.players[ii].ship.Speed = lstCyprusShips[GameGlobals.players[ii].LevelIndex].Speed;
                                        GameGlobals.players[ii].ship.shipWeaponFire = lstCyprusShips[GameGlobals.players[ii].LevelIndex].shipWeaponFire;
                                        GameGlobals.players[ii].ship.shotDamage = lstCyprusShips[GameGlobals.players[ii].LevelIndex].shotDamage;
                                        GameGlobals.players[ii].ship.HullMax = lstCyprusShips[GameGlobals.players[ii].LevelIndex].HullMax;
                                        GameGlobals.players[ii].ship.ShieldsMax = lstCyprusShips[GameGlobals.players[ii].LevelIndex].ShieldsMax;
                                        GameGlobals.players[ii].ship.modelAsset = lstCyprusShips[GameGlobals.players[ii].LevelIndex].modelAsset;
                                        GameGlobals.players[ii].ship.RefireDelay = lstCyprusShips[GameGlobals.players[ii].LevelIndex].RefireDelay;
                                        break;

                                    case FactionType.Denali:
                                        GameGlobals.players[ii].ship.Speed = lstDenaliShips[GameGlobals.players[ii].LevelIndex].Speed;
                                        GameGlobals.players[ii].ship.shipWeaponFire = lstDenaliShips[GameGlobals.players[ii].LevelIndex].shipWeaponFire;
                                        GameGlobals.players[ii].ship.shotDamage = lstDenaliShips[GameGlobals.players[ii].LevelIndex].shotDamage;
                                        GameGlobals.players[ii].ship.HullMax = lstDenaliShips[GameGlobals.players[ii].LevelIndex].HullMax;
                                        GameGlobals.players[ii].ship.ShieldsMax = lstDenaliShips[GameGlobals.players[ii].LevelIndex].ShieldsMax;
                                        GameGlobals.players[ii].ship.modelAsset = lstDenaliShips[GameGlobals.players[ii].LevelIndex].modelAsset;
                                        GameGlobals.players[ii].ship.RefireDelay = lstDenaliShips[GameGlobals.players[ii].LevelIndex].RefireDelay;
                                        break;

                                    case FactionType.Fiji:
                                        GameGlobals.players[ii].ship.Speed = lstFijiShips[GameGlobals.players[ii].LevelIndex].Speed;
                                        GameGlobals.players[ii].ship.shipWeaponFire = lstFijiShips[GameGlobals.players[ii].LevelIndex].shipWeaponFire;
                                        GameGlobals.players[ii].ship.shotDamage = lstFijiShips[GameGlobals.players[ii].LevelIndex].shotDamage;
                                        GameGlobals.players[ii].ship.HullMax = lstFijiShips[GameGlobals.players[ii].LevelIndex].HullMax;
                                        GameGlobals.players[ii].ship.ShieldsMax = lstFijiShips[GameGlobals.players[ii].LevelIndex].ShieldsMax;
                                        GameGlobals.players[ii].ship.modelAsset = lstFijiShips[GameGlobals.players[ii].LevelIndex].modelAsset;
                                        GameGlobals.players[ii].ship.RefireDelay = lstFijiShips[GameGlobals.players[ii].LevelIndex].RefireDelay;
                                        break;

                                    case FactionType.Matterhorn:
                                        GameGlobals.players[ii].ship.Speed = lstMatterhornShips[GameGlobals.players[ii].LevelIndex].Speed;
                                        GameGlobals.players[ii].ship.shipWeaponFire = lstMatterhornShips[GameGlobals.players[ii].LevelIndex].shipWeaponFire;
                                        GameGlobals.players[ii].ship.shotDamage = lstMatterhornShips[GameGlobals.players[ii].LevelIndex].shotDamage;
                                        GameGlobals.players[ii].ship.HullMax = lstMatterhornShips[GameGlobals.players[ii].LevelIndex].HullMax;
                                        GameGlobals.players[ii].ship.ShieldsMax = lstMatterhornShips[GameGlobals.players[ii].LevelIndex].ShieldsMax;
                                        GameGlobals.players[ii].ship.modelAsset = lstMatterhornShips[GameGlobals.players[ii].LevelIndex].modelAsset;
                                        GameGlobals.players[ii].ship.RefireDelay = lstMatterhornShips[GameGlobals.players[ii].LevelIndex].RefireDelay;
                                        break;
                                }
                            }

                            // if the destroying asteroids, find an asteroid move & attack it
                            if ((GameGlobals.players[ii].mission.missionGoal == MissionGoal.DestroyAsteroid) ||
                                 (GameGlobals.players[ii].mission.missionGoal == MissionGoal.DestroyChokePoint))
                            {
                                // Travel to the next position
                                if (distanceToTarget > 150)
                                {
                                    // Farther than 150 units away the AI only travels toward its
                                    // target, and Fired is cleared so it holds its shots while in
                                    // transit.
                                    GameGlobals.players[ii].UpdateShip(GameGlobals.players[ii].ship.targetPosition, 1);
                                    GameGlobals.players[ii].ship.Fired = false;
                                }
                                else if (distanceToTarget < 150)
                                {
                                    if (GameGlobals.players[ii].mission.missionGoal == MissionGoal.DestroyAsteroid)
                                    {
                                        // In range, the AI first checks that an asteroid still
                                        // stands at the exact current target position and belongs
                                        // to another faction; for choke-point missions it must
                                        // also be a choke point. Position equality is exact, so a
                                        // moved asteroid no longer matches.
                                        GameGlobals.players[ii].ship.AsteroidIndex = GameGlobals.lstAsteroids.FindIndex(u => ((u.factionType != GameGlobals.players[ii].playerFaction)
                                                                && !u.IsDestroyed && (u.Position == GameGlobals.players[ii].ship.targetPosition)));
                                    }
                                    else
                                    {
                                        GameGlobals.players[ii].ship.AsteroidIndex = GameGlobals.lstAsteroids.FindIndex(u => ((u.factionType != GameGlobals.players[ii].playerFaction)
                                                                && !u.IsDestroyed && (u.Position == GameGlobals.players[ii].ship.targetPosition) && (u.IsChokePoint)));
                                    }

                                    // A match keeps the target and sets Fired, which lets the
                                    // ship's shots start at the asteroid.
                                    if (GameGlobals.players[ii].ship.AsteroidIndex != -1)
                                    {
                                        GameGlobals.players[ii].ship.targetPosition = GameGlobals.lstAsteroids[GameGlobals.players[ii].ship.AsteroidIndex].Position;
                                        GameGlobals.players[ii].ship.Fired = true;
                                    }
                                    else
                                    {
                                        // When that target is gone, the nearest standing asteroid
                                        // to the old target point is chosen regardless of faction.
                                        // Sorting by distance puts the closest at element 0, which
                                        // is then located in lstAsteroids by Name. With no
                                        // asteroids left the target name is cleared and
                                        // targetPosition stays.
                                        lstTempAsteroidTargets = GameGlobals.lstAsteroids.FindAll(u => !u.IsDestroyed);
                                        if (lstTempAsteroidTargets.Count > 0)
                                        {
                                            lstTempAsteroidTargets.Sort((x, y) => (Vector3.Distance(x.Position, GameGlobals.players[ii].ship.targetPosition)).CompareTo(Vector3.Distance(y.Position, GameGlobals.players[ii].ship.targetPosition)));

                                            if (lstTempAsteroidTargets.Count > 0)
                                            {
                                                GameGlobals.players[ii].ship.AsteroidIndex = GameGlobals.lstAsteroids.FindIndex(u => (u.Name == lstTempAsteroidTargets[0].Name));

                                                if (GameGlobals.players[ii].ship.AsteroidIndex != -1)
                                                {
                                                    GameGlobals.players[ii].ship.PlayerTargetName = GameGlobals.lstAsteroids[GameGlobals.players[ii].ship.AsteroidIndex].Name;
                                                    GameGlobals.players[ii].ship.targetPosition = GameGlobals.lstAsteroids[GameGlobals.players[ii].ship.AsteroidIndex].Position;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            GameGlobals.players[ii].ship.PlayerTargetName = "";
                                        }
                                    }

                                    // Choke-point missions also call GetNewSpiceLocationForAI on
                                    // every in-range frame, which may set a new target before the
                                    // move below.
                                    if (GameGlobals.players[ii].mission.missionGoal == MissionGoal.DestroyChokePoint)
                                    {
                                        GetNewSpiceLocationForAI(ii);
                                    }                                    

                                    // Inside 20 units the speed factor passed to UpdateShip drops
                                    // from 1 to 0.5.
                                    if (distanceToTarget > 20)
                                    {
                                        GameGlobals.players[ii].UpdateShip(GameGlobals.players[ii].ship.targetPosition, 1);
                                    }
                                    else
                                    {
                                        GameGlobals.players[ii].UpdateShip(GameGlobals.players[ii].ship.targetPosition, .5f);
                                    }

                                    // Shots follow the ship's facing: the forward vector is
                                    // rotated a quarter turn as (Y, -X) before SetShotAngle, the
                                    // same transform used for the human ship and the indicator
                                    // arrows.
                                    GameGlobals.players[ii].ship.SetShotAngle(GameGlobals.players[ii].ship.RotationMatrix.Forward.Y, -GameGlobals.players[ii].ship.RotationMatrix.Forward.X);
                                }
                            }   // end destroy asteroids
                            else if ((GameGlobals.players[ii].mission.missionGoal == MissionGoal.DestroyEnemies) || (GameGlobals.players[ii].mission.missionGoal == MissionGoal.DestroyEnemy))
                            {
                                // Travel to the next position
                                if (distanceToTarget > 150)
                                {
                                    GameGlobals.players[ii].UpdateShip(GameGlobals.players[ii].ship.targetPosition, 1);
                                    GameGlobals.players[ii].ship.Fired = false;
                                }
                                else if (distanceToTarget < 150)
                                {
                                    // if target is hunter's, find hunter to attack
                                    if (GameGlobals.players[ii].ship.TargetIsHunter)
                                    {
                                        // TargetIsHunter selects which list PlayerTargetIndex
                                        // refers to. The search returns the first live ship of the
                                        // mission's enemy faction in list order, not the nearest
                                        // one.
                                        GameGlobals.players[ii].ship.PlayerTargetIndex = GameGlobals.spicehunters.FindIndex(u => (u.playerFaction == GameGlobals.players[ii].mission.MissionEnemyFaction && (!u.ship.IsDestroyed)));
                                    }
                                    else
                                    {
                                        GameGlobals.players[ii].ship.PlayerTargetIndex = GameGlobals.players.FindIndex(u => (u.playerFaction == GameGlobals.players[ii].mission.MissionEnemyFaction && (!u.ship.IsDestroyed)));
                                    }

                                    if (GameGlobals.players[ii].ship.PlayerTargetIndex != -1)
                                    {
                                        if (GameGlobals.players[ii].ship.TargetIsHunter)
                                        {
                                            GameGlobals.players[ii].ship.targetPosition = GameGlobals.spicehunters[GameGlobals.players[ii].ship.PlayerTargetIndex].ship.Position;
                                        }
                                        else
                                        {
                                            GameGlobals.players[ii].ship.targetPosition = GameGlobals.players[GameGlobals.players[ii].ship.PlayerTargetIndex].ship.Position;
                                        }
                                        GameGlobals.players[ii].ship.Fired = true;
                                    }
                                    else if (GameGlobals.players[ii].mission.missionGoal == MissionGoal.DestroyEnemies)
                                    {
                                        // With no live enemy found under a DestroyEnemies goal, a
                                        // random enemy is chosen: from the spice hunters while a
                                        // hunt is running, otherwise, or when no hunter qualifies,
                                        // from the players. tmpIndex acts as the found flag and
                                        // stays -1 when neither list has a candidate; a
                                        // DestroyEnemy goal keeps its old target.
                                        tmpIndex = -1;

                                        if (GameGlobals.SpiceHuntersHunting)
                                        {
                                            lstTempPlayerTargets = GameGlobals.spicehunters.FindAll(u => (u.playerFaction == GameGlobals.players[ii].mission.MissionEnemyFaction && (!u.ship.IsDestroyed)));

                                            if (lstTempPlayerTargets.Count > 0)
                                            {
                                                // pick random enemy
                                                tmpIndex = GameGlobals.randomGen.Next(lstTempPlayerTargets.Count);

                                                // The random pick indexes the filtered list; its
                                                // Name then finds the same hunter in the full
                                                // spicehunters list, because PlayerTargetIndex must
                                                // index that list.
                                                tmpIndex = GameGlobals.spicehunters.FindIndex(u => (u.Name == lstTempPlayerTargets[tmpIndex].Name));

                                                GameGlobals.players[ii].ship.PlayerTargetName = GameGlobals.spicehunters[tmpIndex].ship.Name;
                                                GameGlobals.players[ii].ship.PlayerTargetIndex = tmpIndex;
                                                GameGlobals.players[ii].ship.TargetIsHunter = true;
                                                GameGlobals.players[ii].ship.targetPosition = GameGlobals.spicehunters[tmpIndex].ship.Position;
                                            }
                                        }
                                        if (tmpIndex == -1)
                                        {
                                            lstTempPlayerTargets = GameGlobals.players.FindAll(u => (u.playerFaction == GameGlobals.players[ii].mission.MissionEnemyFaction && (!u.ship.IsDestroyed)));

                                            if (lstTempPlayerTargets.Count > 0)
                                            {
                                                // pick random enemy
                                                tmpIndex = GameGlobals.randomGen.Next(lstTempPlayerTargets.Count);

                                                // As with hunters, the randomly picked player is
                                                // located again in GameGlobals.players by Name so
                                                // the stored index refers to the full list.
                                                tmpIndex = GameGlobals.players.FindIndex(u => (u.Name == lstTempPlayerTargets[tmpIndex].Name));

                                                GameGlobals.players[ii].ship.PlayerTargetName = GameGlobals.players[tmpIndex].ship.Name;
                                                GameGlobals.players[ii].ship.PlayerTargetIndex = tmpIndex;
                                                GameGlobals.players[ii].ship.TargetIsHunter = false;
                                                GameGlobals.players[ii].ship.targetPosition = GameGlobals.players[tmpIndex].ship.Position;
                                            }
                                        }
                                    }

                                    if (distanceToTarget > 20)
                                    {
                                        GameGlobals.players[ii].UpdateShip(GameGlobals.players[ii].ship.targetPosition, 1);
                                    }
                                    else
                                    {
                                        GameGlobals.players[ii].UpdateShip(GameGlobals.players[ii].ship.targetPosition, 1);
                                    }

                                    // The shot direction is refreshed from the ship's current
                                    // facing after it has turned toward the target this frame.
                                    GameGlobals.players[ii].ship.SetShotAngle(GameGlobals.players[ii].ship.RotationMatrix.Forward.Y, -GameGlobals.players[ii].ship.RotationMatrix.Forward.X);
                                }
                            }
                            else
                            {
                                // else get current target, move to it, and set target to next target
                                GetNewSpiceLocationForAI(ii);

                                // Any other AI goal has GetNewSpiceLocationForAI pick the next
                                // waypoint, then moves toward it with a speed factor of 1.
                                GameGlobals.players[ii].UpdateShip(GameGlobals.players[ii].ship.targetPosition, 1);
                            }
                        }
                        else if (GameGlobals.players[ii].mission.missionGoal == MissionGoal.HeadToMakeoutNebula)
                        {
                            // Only the human reaches this branch, since AI players take the branch
                            // above. Arriving within 10 units of the Nebula faction's position
                            // switches the state to EndGame, so later frames run the ending
                            // countdown and then show the win dialogue.
                            tmpVector = GameGlobals.players[ii].ship.Position - GameGlobals.lstFactions[(int)FactionType.Nebula].Position;

                            if (tmpVector.Length() < 10)
                            {
                                GameGlobals.currentGameState = GameState.EndGame;

                                GameGlobals.players[ii].mission.missionStatus = MissionStatus.Completed;
                            }
                        }
                        
                        // A life is spent on each frame the ship is both destroyed and marked
                        // Respawned; the respawn branch clears IsDestroyed, which ends that
                        // condition for a ship that comes back.
                        if (GameGlobals.players[ii].ship.IsDestroyed && GameGlobals.players[ii].ship.Respawned)
                        {
                            GameGlobals.players[ii].NumberOfLives--;

                            // Only the human can lose the game, and only when NumberOfLives drops
                            // below zero. Example: with 1 life, a death leaves 0 and a respawn;
                            // the next death leaves -1 and opens the lose dialogue. AI players
                            // always take the respawn branch.
                            if (ii == 0 && GameGlobals.players[ii].NumberOfLives < 0)
                            {
                                // npcName and texLeader are set to the human's faction leader,
                                // with the name framed by x markers; the win dialogue reads the
                                // same fields.
                                switch (GameGlobals.players[0].playerFaction)
                                {
                                    case FactionType.Cyprus:
                                        npcName = "x " + GameGlobals.npcCyprusLeaderName + " x";
                                        texLeader = GameGlobals.texCyprusLeader;
                                        break;

                                    case FactionType.Denali:
                                        npcName = "x " + GameGlobals.npcDenaliLeaderName + " x";
                                        texLeader = GameGlobals.texDenaliLeader;
                                        break;

                                    case FactionType.Fiji:
                                        npcName = "x " + GameGlobals.npcFijiLeaderName + " x";
                                        texLeader = GameGlobals.texFijiLeader;
                                        break;

                                    case FactionType.Matterhorn:
                                        npcName = "x " + GameGlobals.npcMatterhornLeaderName + " x";
                                        texLeader = GameGlobals.texMatterhornLeader;
                                        break;
                                }
                                // A random lose accept text is drawn; unlike the win text, no
                                // placeholder substitution is applied to it.
                                strEndMessageAccepted = GameGlobals.randomLoseGameAccepts[GameGlobals.randomGen.Next(GameGlobals.randomLoseGameAccepts.Length)];
                                strEndMessage = "You have failed me\nand deemed yourself\nunworthy.\nYou will be missed.";

                                DialogueScreen scrLoseGame = new DialogueScreen(npcName, GameGlobals.players[0].playerFactionColor, texLeader, strEndMessage, strEndMessageAccepted, "");

                                scrLoseGame.Accepted += new EventHandler<EventArgs>(scrLoseGame_Accepted);
                                // Cancelled and Accepted share one handler, so either response
                                // takes the same path out of the lose dialogue.
                                scrLoseGame.Cancelled += new EventHandler<EventArgs>(scrLoseGame_Accepted);

                                ScreenManager.AddScreen(scrLoseGame);
                            }
                            else
                            {
                                // Respawn returns the ship to its faction base on the Z = 0 plane.
                                // It refits stats from the faction ship list at the current
                                // LevelIndex and issues a new mission, replacing any mission in
                                // progress.
                                GameGlobals.players[ii].ship.IsDestroyed = false;
                                GameGlobals.players[ii].ship.Position = new Vector3(GameGlobals.lstFactions[(int)GameGlobals.players[ii].playerFaction].Position.X, GameGlobals.lstFactions[(int)GameGlobals.players[ii].playerFaction].Position.Y, 0);

                                switch (GameGlobals.players[ii].playerFaction)
                                {
                                    case FactionType.Cyprus:
                                        GameGlobals.players[ii].ship.Speed = lstCyprusShips[GameGlobals.players[ii].LevelIndex].Speed;
                                        GameGlobals.players[ii].ship.shipWeaponFire = lstCyprusShips[GameGlobals.players[ii].LevelIndex].shipWeaponFire;
                                        GameGlobals.players[ii].ship.shotDamage = lstCyprusShips[GameGlobals.players[ii].LevelIndex].shotDamage;
                                        GameGlobals.players[ii].ship.HullMax = lstCyprusShips[GameGlobals.players[ii].LevelIndex].HullMax;
                                        GameGlobals.players[ii].ship.ShieldsMax = lstCyprusShips[GameGlobals.players[ii].LevelIndex].ShieldsMax;
                                        GameGlobals.players[ii].ship.modelAsset = lstCyprusShips[GameGlobals.players[ii].LevelIndex].modelAsset;
                                        GameGlobals.players[ii].ship.RefireDelay = lstCyprusShips[GameGlobals.players[ii].LevelIndex].RefireDelay; ;
                                        break;

                                    case FactionType.Denali:
                                        GameGlobals.players[ii].ship.Speed = lstDenaliShips[GameGlobals.players[ii].LevelIndex].Speed;
                                        GameGlobals.players[ii].ship.shipWeaponFire = lstDenaliShips[GameGlobals.players[ii].LevelIndex].shipWeaponFire;
                                        GameGlobals.players[ii].ship.shotDamage = lstDenaliShips[GameGlobals.players[ii].LevelIndex].shotDamage;
                                        GameGlobals.players[ii].ship.HullMax = lstDenaliShips[GameGlobals.players[ii].LevelIndex].HullMax;
                                        GameGlobals.players[ii].ship.ShieldsMax = lstDenaliShips[GameGlobals.players[ii].LevelIndex].ShieldsMax;
                                        GameGlobals.players[ii].ship.modelAsset = lstDenaliShips[GameGlobals.players[ii].LevelIndex].modelAsset;
                                        GameGlobals.players[ii].ship.RefireDelay = lstDenaliShips[GameGlobals.players[ii].LevelIndex].RefireDelay; ;
                                        break;

                                    case FactionType.Fiji:
                                        GameGlobals.players[ii].ship.Speed = lstFijiShips[GameGlobals.players[ii].LevelIndex].Speed;
                                        GameGlobals.players[ii].ship.shipWeaponFire = lstFijiShips[GameGlobals.players[ii].LevelIndex].shipWeaponFire;
                                        GameGlobals.players[ii].ship.shotDamage = lstFijiShips[GameGlobals.players[ii].LevelIndex].shotDamage;
                                        GameGlobals.players[ii].ship.HullMax = lstFijiShips[GameGlobals.players[ii].LevelIndex].HullMax;
                                        GameGlobals.players[ii].ship.ShieldsMax = lstFijiShips[GameGlobals.players[ii].LevelIndex].ShieldsMax;
                                        GameGlobals.players[ii].ship.modelAsset = lstFijiShips[GameGlobals.players[ii].LevelIndex].modelAsset;
                                        GameGlobals.players[ii].ship.RefireDelay = lstFijiShips[GameGlobals.players[ii].LevelIndex].RefireDelay; ;
                                        break;

                                    case FactionType.Matterhorn:
                                        GameGlobals.players[ii].ship.Speed = lstMatterhornShips[GameGlobals.players[ii].LevelIndex].Speed;
                                        GameGlobals.players[ii].ship.shipWeaponFire = lstMatterhornShips[GameGlobals.players[ii].LevelIndex].shipWeaponFire;
                                        GameGlobals.players[ii].ship.shotDamage = lstMatterhornShips[GameGlobals.players[ii].LevelIndex].shotDamage;
                                        GameGlobals.players[ii].ship.HullMax = lstMatterhornShips[GameGlobals.players[ii].LevelIndex].HullMax;
                                        GameGlobals.players[ii].ship.ShieldsMax = lstMatterhornShips[GameGlobals.players[ii].LevelIndex].ShieldsMax;
                                        GameGlobals.players[ii].ship.modelAsset = lstMatterhornShips[GameGlobals.players[ii].LevelIndex].modelAsset;
                                        GameGlobals.players[ii].ship.RefireDelay = lstMatterhornShips[GameGlobals.players[ii].LevelIndex].RefireDelay; ;
                                        break;
                                }

                                // The new mission is issued after the refit, so it starts with the
                                // ship's respawned stats and base position.
                                NewMission(ii);
                            }
                        }

                        // The ship's own update runs after all mission and respawn decisions, so
                        // it acts on this frame's target, stats and position.
                        GameGlobals.players[ii].ship.Update(gameTime);                                                

                        // check for collision with spice and remove the collided with spice
                        if (!GameGlobals.players[ii].ship.IsDestroyed)
                        {
                            // Pickup gathers every loose spice of another faction within 20 units.
                            // Each is then removed by finding its index again through exact pos3D
                            // equality, since every RemoveAt shifts the indices of later entries.
                            lstTempOldSpice = GameGlobals.lstOldSpice.FindAll(u => (u.factionType != GameGlobals.players[ii].playerFaction && Vector3.Distance(u.pos3D, GameGlobals.players[ii].ship.Position) < 20));

                            for (j = 0; j < lstTempOldSpice.Count; j++)
                            {
                                tmpOldSpiceIndex = GameGlobals.lstOldSpice.FindIndex(u => (u.factionType != GameGlobals.players[ii].playerFaction && (u.pos3D == lstTempOldSpice[j].pos3D)));

                                if (tmpOldSpiceIndex != -1 && !GameGlobals.players[ii].ship.IsDestroyed)
                                {
                                    GameGlobals.lstOldSpice.RemoveAt(tmpOldSpiceIndex);
                                    // Each spice taken adds one to mission.SpiceCollected and
                                    // SpiceXP to the player. Only the human hears a sound and sees
                                    // an alert, which on choke-point missions also shows progress,
                                    // e.g. 3/10 spice.
                                    GameGlobals.players[ii].mission.SpiceCollected++;
                                    GameGlobals.players[ii].XP += GameGlobals.SpiceXP;

                                    if (ii == 0)
                                    {
                                        MusicManager.Play(GameGlobals.soundUIWhistleNavigate);

                                        tmpMessageAlert = new MessageAlert();
                                        tmpMessageAlert.MessageColor = new Color(GameGlobals.players[ii].playerFactionColor.R, GameGlobals.players[ii].playerFactionColor.G, GameGlobals.players[ii].playerFactionColor.B, (byte)GameGlobals.MessageColorAlphaStart);
                                        posTmpV = GameGlobals.players[ii].ship.Position;
                                        tmpMessageAlert.MessageLocation = GameGlobals.Get2DPositionFrom3DPosition(ref posTmpV, ref GameGlobals.SASData.View, ref GameGlobals.SASData.Projection);
                                        tmpMessageAlert.MessageShowTime = GameGlobals.MessageShowTime;

                                        if (GameGlobals.players[ii].mission.missionGoal == MissionGoal.DestroyChokePoint)
                                        {
                                            tmpMessageAlert.MessageText = GameGlobals.SpiceXP + " XP  "
                                                                                + GameGlobals.players[ii].mission.SpiceCollected + "/" + GameGlobals.players[ii].mission.SpiceQuantity + " spice";
                                        }
                                        else
                                        {
                                            tmpMessageAlert.MessageText = GameGlobals.SpiceXP + " XP  ";
                                        }
                                        tmpMessageAlert.SecondsShown = 0;
                                        GameGlobals.lstMessageAlerts.Add(tmpMessageAlert);
                                    }
                                }
                            }

                            // keep spice lsit small
                            if (lstTempOldSpice.Count > 0)
                            {
                                // Whenever this ship touched spice this frame and more than 40
                                // loose spice remain, the oldest entry at index 0 is dropped,
                                // trimming the list by one per such frame.
                                if (GameGlobals.lstOldSpice.Count > 40)
                                {
                                    GameGlobals.lstOldSpice.RemoveAt(0);
                                }
                            }

                            // capture any elusive spice this ship has reached
                            GameGlobals.lstTempPlayerTargets = GameGlobals.lstElusiveSpice.FindAll(u => (Vector3.Distance(u.ship.Position, GameGlobals.players[ii].ship.Position) < 20));

                            // Elusive spice within 20 units is captured by any ship, human or AI:
                            // it is removed, ElusiveSpiceCaptureXP is awarded, and an alert is
                            // added even for AI captures.
                            for (j = 0; j < GameGlobals.lstTempPlayerTargets.Count; j++)
                            {
                                tmpIndex = GameGlobals.lstElusiveSpice.FindIndex(u => (u.ship.Position == GameGlobals.lstTempPlayerTargets[j].ship.Position));

                                GameGlobals.lstElusiveSpice.RemoveAt(tmpIndex);
                                GameGlobals.players[ii].XP += GameGlobals.ElusiveSpiceCaptureXP;

                                tmpMessageAlert = new MessageAlert();
                                tmpMessageAlert.MessageColor = new Color(GameGlobals.players[ii].playerFactionColor.R, GameGlobals.players[ii].playerFactionColor.G, GameGlobals.players[ii].playerFactionColor.B, (byte)GameGlobals.MessageColorAlphaStart);
                                posTmpV = GameGlobals.players[ii].ship.Position;
                                tmpMessageAlert.MessageLocation = GameGlobals.Get2DPositionFrom3DPosition(ref posTmpV, ref GameGlobals.SASData.View, ref GameGlobals.SASData.Projection);
                                tmpMessageAlert.MessageShowTime = GameGlobals.MessageShowTime;
                                tmpMessageAlert.MessageText = "Capture Elusive Spice " + GameGlobals.ElusiveSpiceCaptureXP.ToString() + " XP  ";
                                tmpMessageAlert.SecondsShown = 0;
                                GameGlobals.lstMessageAlerts.Add(tmpMessageAlert);

                                // only play the sound if the capture happens near the human player
                                if (ii != 0)
                                {
                                    // For AI captures the whistle plays only when the capturing
                                    // ship is within ViewRadius of the human ship; continue skips
                                    // just the sound, since the capture and alert are already
                                    // applied.
                                    tmpVector = GameGlobals.players[ii].ship.Position - GameGlobals.players[0].ship.Position;

                                    if (!(tmpVector.Length() < GameGlobals.ViewRadius))
                                    {
                                        continue;
                                    }
                                }

                                MusicManager.Play(GameGlobals.soundUIWhistleNavigate);
                                MusicManager.Play(GameGlobals.soundUIWhistleNavigate);
                                MusicManager.Play(GameGlobals.soundUIWhistleNavigate);
                            }
                        } // end current ship update

                        if (ii != 0) // if not the human player's ship
                        {
                            // the computer looks for the closest spice in their color to grab
                            tmpIndex = GameGlobals.lstAsteroids.FindIndex(u => (u.factionType != GameGlobals.players[ii].playerFaction
                                                                                && (Math.Sqrt((u.Position.X - GameGlobals.players[ii].ship.Position.X) * (u.Position.X - GameGlobals.players[ii].ship.Position.X)
                                                                                         + (u.Position.Y - GameGlobals.players[ii].ship.Position.Y) * (u.Position.Y - GameGlobals.players[ii].ship.Position.Y)) < 400)));

                            // AI ships then retarget on every frame. The first asteroid in list
                            // order of another faction within 400 units, measured in the XY plane
                            // only, replaces whatever target the mission logic set. Only when none
                            // is in range does the first live ship of the mission's enemy faction
                            // within 400 units become the target; if neither exists, the earlier
                            // target stands.
                            if (tmpIndex != -1)
                            {
                                GameGlobals.players[ii].ship.targetPosition = GameGlobals.lstAsteroids[tmpIndex].Position;
                                GameGlobals.players[ii].ship.AsteroidIndex = tmpIndex;
                                GameGlobals.players[ii].ship.PlayerTargetName = GameGlobals.lstAsteroids[tmpIndex].Name;
                            }
                            else
                            {
                                // otherwise, if no target asteroids, attack player instead
                                tmpIndex = GameGlobals.players.FindIndex(u => (u.playerFaction == GameGlobals.players[ii].mission.MissionEnemyFaction && (!u.ship.IsDestroyed)
                                   && (Math.Sqrt(((u.ship.Position.X - GameGlobals.players[ii].ship.Position.X) * (u.ship.Position.X - GameGlobals.players[ii].ship.Position.X))
                                                  + ((u.ship.Position.Y - GameGlobals.players[ii].ship.Position.Y) * (u.ship.Position.Y - GameGlobals.players[ii].ship.Position.Y))) < 400)));


                                if (tmpIndex != -1)
                                {
                                    GameGlobals.players[ii].ship.targetPosition = GameGlobals.players[tmpIndex].ship.Position;
                                    GameGlobals.players[ii].ship.PlayerTargetIndex = tmpIndex;
                                    GameGlobals.players[ii].ship.TargetIsHunter = false;
                                    GameGlobals.players[ii].ship.PlayerTargetName = GameGlobals.players[tmpIndex].ship.Name;                                        
                                }
                            }
                        }

                        // UpdatePlayerMissions is called inside the player loop, so it runs once
                        // per player per frame, after that player's pickups and captures.
                        UpdatePlayerMissions();
                    } // end players update

                    // Factions update after every player has been processed.
                    for (i = 0; i < GameGlobals.lstFactions.Count; i++)
                    {
                        GameGlobals.lstFactions[i].Update(gameTime);
                    }

                    // update asteroids and drop spice from destroyed ones
                    for (i = 0; i < GameGlobals.lstAsteroids.Count; i++)
                    {
                        // Destroyed asteroids are converted into spice and removed in the same
                        // pass; the i-- after RemoveAt makes the loop revisit the index the next
                        // asteroid has shifted into.
                        GameGlobals.lstAsteroids[i].Update(gameTime);

                        if (GameGlobals.lstAsteroids[i].IsDestroyed)
                        {
                            // If the human was aimed at this asteroid's position, the shared
                            // PlayerTargetName is cleared so the target lookup below fails and
                            // GetNewTargetForPlayer picks a replacement.
                            if (GameGlobals.players[0].ship.targetPosition == GameGlobals.lstAsteroids[i].Position)
                            {
                                GameGlobals.PlayerTargetName = "";
                            }

                            // The spice texture follows the asteroid's faction; any faction
                            // outside the four cases leaves the asset name empty.
                            strSpiceAsset = "";

                            switch (GameGlobals.lstAsteroids[i].factionType)
                            {
                                case FactionType.Matterhorn:
                                    strSpiceAsset = "Textures/Matterhorn";
                                    break;

                                case FactionType.Fiji:
                                    strSpiceAsset = "Textures/Fiji";
                                    break;

                                case FactionType.Denali:
                                    strSpiceAsset = "Textures/Denali";
                                    break;

                                case FactionType.Cyprus:
                                    strSpiceAsset = "Textures/Cyprus";
                                    break;
                            }

                            // SpiceCount spice are scattered around the wreck. Next(-30, 30)
                            // returns -30 to 29, so each piece lands within that offset on X and
                            // Y, flattened to Z = 0. Each is loaded through this screen's content
                            // manager before joining lstOldSpice.
                            for (k = 0; k < GameGlobals.lstAsteroids[i].SpiceCount; k++)
                            {
                                tmpPosition = GameGlobals.lstAsteroids[i].Position;
                                tmpPosition.X += GameGlobals.randomGen.Next(-30, 30);
                                tmpPosition.Y += GameGlobals.randomGen.Next(-30, 30);
                                tmpPosition.Z = 0;

                                newSpice = new OldSpice(strSpiceAsset, GameGlobals.lstAsteroids[i].factionType, tmpPosition);
                                newSpice.LoadContent(content);
                                GameGlobals.lstOldSpice.Add(newSpice);
                            }

                            // sometimes an elusive spice escapes toward the last faction
                            if (GameGlobals.randomGen.NextDouble() < .2)
                            {
                                // With a 20% chance per destroyed asteroid, an elusive spice
                                // spawns as a Player whose ship starts at the wreck and heads for
                                // the last faction in lstFactions. Its destination is stored in
                                // the lowercase targetposition member, which the elusive spice
                                // update below reads.
                                tmpPlayer = new Player();
                                tmpPlayer.ship = new Ship(GameGlobals.lstAsteroids[i].Position, "", "Old Elusive Spice", particles);
                                tmpPlayer.ship.Speed = GameGlobals.elusiveSpice.Speed;
                                tmpPlayer.ship.modelAsset = GameGlobals.elusiveSpice.modelAsset;
                                tmpPlayer.ship.Position = new Vector3(tmpPlayer.ship.Position.X, tmpPlayer.ship.Position.Y, 0);
                                tmpPlayer.ship.targetposition = GameGlobals.lstFactions[GameGlobals.lstFactions.Count - 1].Position;
                                tmpPlayer.Name = "Old Elusive Spice";
                                tmpPlayer.ship.IsSpice = true;
                                GameGlobals.lstElusiveSpice.Add(tmpPlayer);
                            }

                            GameGlobals.lstAsteroids.RemoveAt(i);
                            i--;
                        }
                    }

                    // Every loose spice gets its own update, including pieces dropped this frame.
                    for (i = 0; i < GameGlobals.lstOldSpice.Count; i++)
                    {
                        GameGlobals.lstOldSpice[i].Update(gameTime);
                    }

                    // update elusive spice
                    tmpIndex = -1;
                    // Each elusive spice steers toward its destination and updates its ship. One
                    // within 20 units of the destination is recorded in tmpIndex; each other has a
                    // 50% chance per frame to start a new dodge with random offsets from -200 to
                    // 199 on X and Y.
                    for (i = 0; i < GameGlobals.lstElusiveSpice.Count; i++)
                    {
                        GameGlobals.lstElusiveSpice[i].UpdateShip(GameGlobals.lstElusiveSpice[i].ship.targetposition, 1);
                        GameGlobals.lstElusiveSpice[i].ship.Update(gameTime);

                        tmpVector = GameGlobals.lstElusiveSpice[i].ship.Position - GameGlobals.lstElusiveSpice[i].ship.targetposition;

                        if (tmpVector.Length() < 20)
                        {
                            tmpIndex = i;
                        }
                        else if (GameGlobals.randomGen.NextDouble() < .5)
                        {
                            GameGlobals.lstElusiveSpice[i].ship.Evading = true;
                            GameGlobals.lstElusiveSpice[i].ship.EvadingTimeCount = 0;
                            GameGlobals.lstElusiveSpice[i].ship.EvadingDodgeX = GameGlobals.randomGen.Next(-200, 200);
                            GameGlobals.lstElusiveSpice[i].ship.EvadingDodgeY = GameGlobals.randomGen.Next(-200, 200);
                        }
                    }

                    // if elusive spice made it back home then remove it
                    if (tmpIndex != -1)
                    {
                        // Only the last elusive spice found at its destination this frame is
                        // removed.
                        GameGlobals.lstElusiveSpice.RemoveAt(tmpIndex);
                    }

                    // A hunt ends when no hunter is left undestroyed: SpiceHuntersCount rises,
                    // pushing the next wave's start time one interval later, and the hunting flag
                    // clears.
                    if (GameGlobals.SpiceHuntersHunting)
                    {
                        tmpIndex = GameGlobals.spicehunters.FindIndex(u => !u.ship.IsDestroyed);

                        if (tmpIndex == -1)
                        {
                            GameGlobals.SpiceHuntersCount++;
                            GameGlobals.SpiceHuntersHunting = false;
                        }
                        else
                        {
                            // UpdateShip runs for every hunter, destroyed or not; the rest only
                            // for live ones. A hunter within 5 units of its targetPosition is
                            // marked destroyed, taking it out of the hunt.
                            for (i = 0; i < GameGlobals.spicehunters.Count; i++)
                            {
                                GameGlobals.spicehunters[i].UpdateShip(GameGlobals.spicehunters[i].ship.targetPosition, 1);

                                if (!GameGlobals.spicehunters[i].ship.IsDestroyed)
                                {

                                    tmpVector = GameGlobals.spicehunters[i].ship.Position - GameGlobals.spicehunters[i].ship.targetPosition;

                                    if (tmpVector.Length() < 5)
                                    {
                                        GameGlobals.spicehunters[i].ship.IsDestroyed = true;
                                    }
                                    else
                                    {
                                        // find any spice the hunter is touching
                                        lstTempOldSpice = GameGlobals.lstOldSpice.FindAll(u => (u.pos3D == GameGlobals.spicehunters[i].ship.Position));

                                        // Spice sitting at exactly the hunter's position is swept
                                        // up: removed, SpiceXP credited to the hunter, and a
                                        // sweeping sound played when the hunter is within 110
                                        // units of the human ship.
                                        for (j = 0; j < lstTempOldSpice.Count; j++)
                                        {
                                            tmpOldSpiceIndex = GameGlobals.lstOldSpice.FindIndex(u => ((u.pos3D == lstTempOldSpice[j].pos3D)));

                                            if (tmpOldSpiceIndex != -1)
                                            {
                                                GameGlobals.lstOldSpice.RemoveAt(tmpOldSpiceIndex);
                                                GameGlobals.spicehunters[i].XP += GameGlobals.SpiceXP;
                                                tmpVector = GameGlobals.spicehunters[i].ship.Position - GameGlobals.players[0].ship.Position;
                                                if (tmpVector.Length() < 110)
                                                {
                                                    MusicManager.Play(GameGlobals.soundSweeping);
                                                }
                                            }
                                        }

                                        // find grab any spice within a certain distance of the hunter plus move it the same amount toward the hunter has moved
                                        lstTempOldSpice = GameGlobals.lstOldSpice.FindAll(u => (Vector3.Distance(u.pos3D, GameGlobals.spicehunters[i].ship.Position) < (GameGlobals.speedSpiceHunters*10)));

                                        // Spice within speedSpiceHunters * 10 of the hunter is
                                        // pulled a quarter of the remaining gap toward it each
                                        // frame. Example: spice at X 100 with the hunter at X 60
                                        // moves to 100 - (100 - 60) / 4 = 90, then to 82.5 next
                                        // frame.
                                        for (j = 0; j < lstTempOldSpice.Count; j++)
                                        {
                                            tmpOldSpiceIndex = GameGlobals.lstOldSpice.FindIndex(u => ((u.pos3D == lstTempOldSpice[j].pos3D)));

                                            if (tmpOldSpiceIndex != -1)
                                            {
                                                GameGlobals.lstOldSpice[tmpOldSpiceIndex].pos3D.Y -= (GameGlobals.lstOldSpice[tmpOldSpiceIndex].pos3D.Y - GameGlobals.spicehunters[i].ship.Position.Y) / 4;
                                                GameGlobals.lstOldSpice[tmpOldSpiceIndex].pos3D.X -= (GameGlobals.lstOldSpice[tmpOldSpiceIndex].pos3D.X - GameGlobals.spicehunters[i].ship.Position.X) / 4;
                                            }
                                        }

                                        // set asteroid target 
                                        GameGlobals.lstTempAsteroidTargets = GameGlobals.lstAsteroids.FindAll(u => ((u.factionType != GameGlobals.spicehunters[i].playerFaction) && !u.IsDestroyed));
                                        // A hunter aims at the first standing asteroid in list
                                        // order not of its own faction, found again in
                                        // lstAsteroids by position. With none left it aims at the
                                        // live player of another faction whose targetPosition is
                                        // closest to the hunter's targetPosition. With no
                                        // candidate, targeting is cleared and Fired is false. Only
                                        // the index, name and Fired change; targetPosition does
                                        // not.
                                        if (GameGlobals.lstTempAsteroidTargets.Count > 0)
                                        {
                                            tmpIndex = GameGlobals.lstAsteroids.FindIndex(u => (u.Position == GameGlobals.lstTempAsteroidTargets[0].Position));

                                            if (tmpIndex != -1)
                                            {
                                                GameGlobals.spicehunters[i].ship.AsteroidIndex = tmpIndex;
                                                GameGlobals.spicehunters[i].ship.PlayerTargetName = GameGlobals.lstAsteroids[tmpIndex].Name;
                                                GameGlobals.spicehunters[i].ship.Fired = true;
                                            }
                                            else
                                            {
                                                GameGlobals.spicehunters[i].ship.AsteroidIndex = -1;
                                                GameGlobals.spicehunters[i].ship.PlayerTargetName = "";
                                                GameGlobals.spicehunters[i].ship.Fired = false;
                                            }
                                        }
                                        else
                                        {
                                            GameGlobals.lstTempPlayerTargets = GameGlobals.players.FindAll(u => ((u.playerFaction != GameGlobals.spicehunters[i].playerFaction) && (!u.ship.IsDestroyed)));

                                            if (GameGlobals.lstTempPlayerTargets.Count > 0)
                                            {
                                                GameGlobals.lstTempPlayerTargets.Sort((x, y) => (Vector3.Distance(x.ship.targetPosition, GameGlobals.spicehunters[i].ship.targetPosition)).CompareTo(Vector3.Distance(y.ship.targetPosition, GameGlobals.spicehunters[i].ship.targetPosition)));

                                                tmpIndex = GameGlobals.players.FindIndex(u => (u.Name == GameGlobals.lstTempPlayerTargets[0].Name));

                                                if (tmpIndex != -1)
                                                {
                                                    GameGlobals.spicehunters[i].ship.PlayerTargetIndex = tmpIndex;
                                                    GameGlobals.spicehunters[i].ship.PlayerTargetName = GameGlobals.players[tmpIndex].Name;
                                                    GameGlobals.spicehunters[i].ship.Fired = true;
                                                }
                                                else
                                                {
                                                    GameGlobals.spicehunters[i].ship.PlayerTargetIndex = -1;
                                                    GameGlobals.spicehunters[i].ship.PlayerTargetName = "";
                                                    GameGlobals.spicehunters[i].ship.Fired = false;
                                                }
                                            }
                                            else
                                            {
                                                GameGlobals.spicehunters[i].ship.PlayerTargetIndex = -1;
                                                GameGlobals.spicehunters[i].ship.PlayerTargetName = "";
                                                GameGlobals.spicehunters[i].ship.Fired = false;
                                            }
                                        }

                                        // The hunter's ship updates last, after its sweep and
                                        // target choice for this frame.
                                        GameGlobals.spicehunters[i].ship.Update(gameTime);
                                    }
                                }
                            }
                        }
                    }
                    else if (tsScoreTime.TotalMinutes >= GameGlobals.SpiceHunterInterval * GameGlobals.SpiceHuntersCount + GameGlobals.SpiceHunterInterval)
                    {
                        // With no hunt running, a wave starts once score time reaches
                        // SpiceHunterInterval * (SpiceHuntersCount + 1) minutes. With an interval
                        // of 5, the first wave starts at 5 minutes and, after it is cleared (count
                        // 1), the next at 10.
                        GameGlobals.SpiceHuntersHunting = true;

                        // Starting positions are set before the hunter ships are enabled, and each
                        // hunter ship then updates once straight away.
                        SetUpSpiceHunterStartingPositions();

                        EnableSpiceHunterShips();

                        for (k = 0; k < GameGlobals.spicehunters.Count; k++)
                        {
                            GameGlobals.spicehunters[k].ship.Update(gameTime);
                        }

                        // The human's faction leader announces the wave with a random message;
                        // accepting and cancelling both run scrTutorial_Accepted.
                        switch (GameGlobals.players[0].playerFaction)
                        {
                            case FactionType.Cyprus:
                                npcName = "x " + GameGlobals.npcCyprusLeaderName + " x";
                                texLeader = GameGlobals.texCyprusLeader;
                                break;

                            case FactionType.Denali:
                                npcName = "x " + GameGlobals.npcDenaliLeaderName + " x";
                                texLeader = GameGlobals.texDenaliLeader;
                                break;

                            case FactionType.Fiji:
                                npcName = "x " + GameGlobals.npcFijiLeaderName + " x";
                                texLeader = GameGlobals.texFijiLeader;
                                break;

                            case FactionType.Matterhorn:
                                npcName = "x " + GameGlobals.npcMatterhornLeaderName + " x";
                                texLeader = GameGlobals.texMatterhornLeader;
                                break;
                        }
                        DialogueScreen scrSpiceHunters = new DialogueScreen(npcName, GameGlobals.players[0].playerFactionColor, 
                                                                            texLeader, GameGlobals.randomSpiceHunterMessage[GameGlobals.randomGen.Next(GameGlobals.randomSpiceHunterMessage.Length)], 
                                                                            "OK", "");

                        scrSpiceHunters.Accepted += new EventHandler<EventArgs>(scrTutorial_Accepted);
                        scrSpiceHunters.Cancelled += new EventHandler<EventArgs>(scrTutorial_Accepted);

                        ScreenManager.AddScreen(scrSpiceHunters);
                    }

                    // update player shots
                    GameGlobals.Shots.Update(gameTime);

                    #region Target Location Indicator

                    // get the rotation
                    targetLocationIndicatorRotation = GameGlobals.GetRotationAngleTurnTowardTarget(GameGlobals.players[0].ship.Position,
                                                                                                        new Vector3((GameGlobals.mapTarget.X), -(GameGlobals.mapTarget.Y), 0),
                                                                                                        0f, 360f);

                    // The arrow toward GameGlobals.mapTarget is built from the angle between the
                    // ship and that point, whose Y is negated. The angle becomes a rotation matrix
                    // whose forward vector, rotated to (Y, -X) and scaled by 20, places the arrow
                    // 20 units from the ship before projection.
                    rotationTmpMatrix = Matrix.CreateRotationX(MathHelper.PiOver2) * Matrix.CreateRotationZ(targetLocationIndicatorRotation);

                    // The angle is negated after building the matrix, so the stored value used for
                    // drawing turns the opposite way from the placement rotation.
                    targetLocationIndicatorRotation = -targetLocationIndicatorRotation;

                    // get the position
                    posTmpV = (new Vector3(rotationTmpMatrix.Forward.Y, -rotationTmpMatrix.Forward.X, 0) * 20) + GameGlobals.players[0].ship.Position;
                    posTmp = GameGlobals.Get2DPositionFrom3DPosition(ref posTmpV, ref GameGlobals.SASData.View, ref GameGlobals.SASData.Projection);
                    rectTargetLocationIndicator.X = (int)posTmp.X;
                    rectTargetLocationIndicator.Y = (int)posTmp.Y;
                    #endregion

                    #region Target Indicator

                    // get the rotation
                    targetIndicatorRotation = GameGlobals.GetRotationAngleTurnTowardTarget(GameGlobals.players[0].ship.Position,
                                                                                                        new Vector3((GameGlobals.players[0].ship.targetPosition.X), 
                                                                                                                        (GameGlobals.players[0].ship.targetPosition.Y), 0),
                                                                                                        0f, 360f);

                    // The same placement is used for the arrow toward the human ship's current
                    // targetPosition, here with the target's X and Y taken without negation.
                    rotationTmpMatrix = Matrix.CreateRotationX(MathHelper.PiOver2) * Matrix.CreateRotationZ(targetIndicatorRotation);

                    targetIndicatorRotation = -targetIndicatorRotation;

                    // get the position
                    posTmpV = (new Vector3(rotationTmpMatrix.Forward.Y, -rotationTmpMatrix.Forward.X, 0) * 20) + GameGlobals.players[0].ship.Position;
                    posTmp = GameGlobals.Get2DPositionFrom3DPosition(ref posTmpV, ref GameGlobals.SASData.View, ref GameGlobals.SASData.Projection);
                    rectTargetIndicator.X = (int)posTmp.X;
                    rectTargetIndicator.Y = (int)posTmp.Y;
                    #endregion

                    // check if the target is an asteroid or player
                    tmpIndex = GameGlobals.lstAsteroids.FindIndex(u => (u.Name == GameGlobals.PlayerTargetName));

                    // GameGlobals.PlayerTargetName is matched against asteroids, then spice
                    // hunters, then players, and the first match wins. Whichever matches refreshes
                    // the human ship's targetPosition to that object's current position, so a
                    // moving target is tracked each frame.
                    if (tmpIndex != -1)
                    {
                        GameGlobals.players[0].ship.targetPosition = GameGlobals.lstAsteroids[tmpIndex].Position;
                        GameGlobals.players[0].ship.AsteroidIndex = tmpIndex;
                        GameGlobals.players[0].ship.PlayerTargetName = GameGlobals.lstAsteroids[tmpIndex].Name;
                    }
                    else
                    {
                        tmpIndex = GameGlobals.spicehunters.FindIndex(u => (u.Name == GameGlobals.PlayerTargetName));

                        if (tmpIndex != -1)
                        {
                            GameGlobals.players[0].ship.targetPosition = GameGlobals.spicehunters[tmpIndex].ship.Position;
                            GameGlobals.players[0].ship.PlayerTargetIndex = tmpIndex;
                            GameGlobals.players[0].ship.TargetIsHunter = true;
                            GameGlobals.players[0].ship.PlayerTargetName = GameGlobals.spicehunters[tmpIndex].ship.Name;
                        }
                        else
                        {
                            tmpIndex = GameGlobals.players.FindIndex(u => (u.Name == GameGlobals.PlayerTargetName));

                            if (tmpIndex != -1)
                            {
                                GameGlobals.players[0].ship.targetPosition = GameGlobals.players[tmpIndex].ship.Position;
                                GameGlobals.players[0].ship.PlayerTargetIndex = tmpIndex;
                                GameGlobals.players[0].ship.TargetIsHunter = false;
                                GameGlobals.players[0].ship.PlayerTargetName = GameGlobals.players[tmpIndex].ship.Name;
                            }
                        }
                    }

                    // tmpIndex is still -1 here only when all three lookups failed, e.g. after the
                    // targeted asteroid was destroyed and its name cleared above;
                    // GetNewTargetForPlayer then chooses a new target.
                    if (tmpIndex == -1)
                    {
                        // if asteroid isn't active - then find new asteroid
                        GetNewTargetForPlayer();
                    }

                    // update target button display properties
                    posTmpV = GameGlobals.players[0].ship.targetPosition;
                    // The reticule is drawn over the projected target. The A button sits left of
                    // it by half the width of strAButtonTextStop plus 24 pixels. After the
                    // reticule point shifts to its texture's top-left corner, the button sits 24
                    // pixels and its text 14 pixels above that corner.
                    posTargetReticule = GameGlobals.Get2DPositionFrom3DPosition(ref posTmpV, ref GameGlobals.SASData.View, ref GameGlobals.SASData.Projection);
                    rectAButton.X = (int)(posTargetReticule.X - GameGlobals.gameFont.MeasureString(strAButtonTextStop).X / 2 - 24);
                    posAButtonText.X = posTargetReticule.X;
                    posTargetReticule.X -= texTargetReticule.Width / 2;
                    posTargetReticule.Y -= texTargetReticule.Height / 2;
                    rectAButton.Y = (int)(posTargetReticule.Y - 24);
                    posAButtonText.Y = posTargetReticule.Y - 14;

                    // removeMessage records whether any alert has expired; at most one alert, the
                    // one at index 0, is removed per frame.
                    removeMessage = false;

                    // Update X/XP Text Alerts
                    for (i = 0; i < GameGlobals.lstMessageAlerts.Count; i++)
                    {
                        // Every alert rises one pixel and adds one to SecondsShown each frame, so
                        // MessageShowTime is counted in updates.
                        GameGlobals.lstMessageAlerts[i].MessageLocation.Y -= 1;
                        GameGlobals.lstMessageAlerts[i].SecondsShown++;

                        // The alpha step is computed as an int and cast back to byte: an alpha of
                        // 1 becomes 0 and is then replaced by 5.
                        tmpAlpha = (byte)(GameGlobals.lstMessageAlerts[i].MessageColor.A - 1);                        
                        if (tmpAlpha <= 0) tmpAlpha = 5;
                        GameGlobals.lstMessageAlerts[i].MessageColor = new Color(GameGlobals.lstMessageAlerts[i].MessageColor.R, GameGlobals.lstMessageAlerts[i].MessageColor.G, GameGlobals.lstMessageAlerts[i].MessageColor.B, tmpAlpha);

                        // Expiry of any alert triggers removal of index 0, not of the expired
                        // alert itself; alerts are appended at the end, so index 0 holds the
                        // oldest.
                        if (GameGlobals.lstMessageAlerts[i].SecondsShown >= GameGlobals.lstMessageAlerts[i].MessageShowTime)
                        {
                            removeMessage = true;
                        }
                    }

                    // Update Shot Directions
                    if (GameGlobals.players[0].ship.Fired)
                    {
                        // The human's shot direction follows the ship's facing, using the same (Y,
                        // -X) rotation as the AI, but only while Fired is set.
                        GameGlobals.players[0].ship.SetShotAngle(GameGlobals.players[0].ship.RotationMatrix.Forward.Y, -GameGlobals.players[0].ship.RotationMatrix.Forward.X);
                    }

                    // Remove Alert Messages
                    if (GameGlobals.lstMessageAlerts.Count > 40)
                        removeMessage = true;

                    if (removeMessage)
                    {
                        GameGlobals.lstMessageAlerts.RemoveAt(0);
                    }

                    // Update Tutorial Messages
                    tsMessageTicking = tsMessageTicking.Add(new TimeSpan(0, 0, 0, 0, gameTime.ElapsedGameTime.Milliseconds));

                    // The current tutorial message moves through phases. After TimeToShow seconds
                    // a non-mission message is flagged killMessage; a flagged message loses 5
                    // alpha per frame and is dropped below 10. An unflagged message gains 5 alpha
                    // per frame up to its default alpha. This block never flags a mission message.
                    if (currentMessage != null && tsMessageTicking.TotalSeconds >= currentMessage.TimeToShow)
                    {
                        // The tick clock resets when the show time elapses, so it next measures
                        // the fade and the gap before the following message.
                        tsMessageTicking = new TimeSpan();

                        if (!currentMessage.MissionMessage)
                        {
                            currentMessage.killMessage = true;
                        }
                    }
                    else if (currentMessage != null && currentMessage.killMessage)
                    {
                        tmpAlpha = (byte)(currentMessage.color.A - 5);
                        currentMessage.color = new Color(currentMessage.color.R, currentMessage.color.G, currentMessage.color.B, tmpAlpha);

                        if (currentMessage.color.A < 10)
                        {
                            currentMessage = null;
                        }
                    }
                    else if (currentMessage != null)
                    {
                        if (currentMessage.color.A != currentMessage.Defaultcolor.A)
                        {
                            tmpAlpha = (byte)(currentMessage.color.A + 5);

                            if (tmpAlpha >= currentMessage.Defaultcolor.A) tmpAlpha = currentMessage.Defaultcolor.A;

                            currentMessage.color = new Color(currentMessage.color.R, currentMessage.color.G, currentMessage.color.B, tmpAlpha);
                        }
                    }
                    else if (currentMessage == null && tsMessageTicking.TotalSeconds >= TimeBetweenMessages)
                    {
                        // With no current message, the next queued one is taken once
                        // TimeBetweenMessages seconds have passed; the clock resets even when the
                        // queue is empty.
                        tsMessageTicking = new TimeSpan();

                        if (lstMessages.Count > 0)
                        {
                            currentMessage = lstMessages[0];
                            lstMessages.RemoveAt(0);
                        }
                    }

                    // respawn asteroids in case the players clears all of them                        
                    if (GameGlobals.lstAsteroids.Count == 0)
                    {
                        // Five random asteroids are created whenever lstAsteroids becomes empty,
                        // keeping targets on the map for the players and hunters.
                        for (j = 0; j < 5; j++)
                        {
                            CreateRandomAsteroid();
                        }
                    }

                    // Show next tutorial message
                    if (GameGlobals.ShowTutorial)
                    {
                        // timeTutorialCount rises once per update but is read as whole seconds.
                        // Each time its minutes part exceeds timeTutorialInterval, the next
                        // tutorial message shows, the count resets, and the interval grows by 10,
                        // e.g. from 0 to 10.
                        timeTutorialCount++;

                        tsTutorialTime = new TimeSpan(0, 0, 0, timeTutorialCount);

                        if (tsTutorialTime.Minutes > timeTutorialInterval)
                        {
                            timeTutorialCount = 0;
                            ShowNextTutorialMessage();
                            timeTutorialInterval += 10;
                        }
                    }

                    // control controller vibrations
                    if (GameGlobals.VibrateController)
                    {
                        // Vibration lasts VibrateControllerTime updates: the counter climbs to
                        // that limit, after which both motor speeds are zeroed. The motors are set
                        // every frame while VibrateController is on, so the zeroed speeds reach
                        // the pad.
                        if (GameGlobals.VibrateControllerCount < GameGlobals.VibrateControllerTime)
                        {
                            GameGlobals.VibrateControllerCount++;
                        }
                        else
                        {
                            GameGlobals.VibrateControllerLow = 0;
                            GameGlobals.VibrateControllerHigh = 0;
                        }

                        GamePad.SetVibration(GameGlobals.controllingPlayer, GameGlobals.VibrateControllerLow, GameGlobals.VibrateControllerHigh);
                    }
                }

                // MusicManager updates every frame the screen is active, whatever the game state.
                MusicManager.Update();
            } 
            else
            {
                // With the screen inactive, vibration is set to zero every frame so a paused or
                // covered game leaves the controller still.
                GamePad.SetVibration(GameGlobals.controllingPlayer, 0, 0);
            }
        }
        #endregion

    }
}
