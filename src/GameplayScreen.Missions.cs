/*
 * Runs the mission lifecycle for each entry in GameGlobals.players. UpdatePlayerMissions checks
 * each in-progress mission and moves it to Completed or Failed. The New... and ChangeTo... methods
 * replace a player's Mission with a newly filled one and point that player's ship or map at the
 * new goal. The methods share screen fields (tmpIndex, tmpMessageAlert, posTmpV, npcName,
 * texLeader, lstTempPlayerTargets) as scratch space, so their values only hold within one call.
 * Player index 0 is handled specially: only it gets alerts, map highlights and a DialogueScreen,
 * and the final-mission methods reassign every other player to an attack mission.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Xml.Serialization;
using System.Xml.XPath;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;

namespace Old_Space
{
    partial class GameplayScreen : GameScreen
    {
        /// <summary>
        /// Checks each player's mission once per call, and only while its status is InProgress.
        /// Once a mission is set to Completed or Failed it is skipped on later calls, so each
        /// failure alert below is posted just once. Goals without a branch here, such as
        /// UpgradeShip, PickupLeader or HeadToMakeoutNebula, are not changed by this method.
        /// </summary>
        private void UpdatePlayerMissions()
        {
            // The anonymous delegates below read GameGlobals.players[i] through the captured i, so
            // i must still index the current player when FindIndex runs them.
            int i = 0;
            while (i < GameGlobals.players.Count)
            {
                if (GameGlobals.players[i].mission != null && GameGlobals.players[i].mission.missionStatus == GameEnums.MissionStatus.InProgress)
                {
                    // check for collect mission
                    if (GameGlobals.players[i].mission.missionGoal == GameEnums.MissionGoal.GatherSpice)
                    {
                        // A spice mission completes once the collected amount reaches or passes
                        // the quantity. With SpiceQuantity 5, a SpiceCollected of 5 or 6 both
                        // complete it, and 4 leaves it in progress.
                        if (GameGlobals.players[i].mission.SpiceCollected >= GameGlobals.players[i].mission.SpiceQuantity)
                        {
                            GameGlobals.players[i].mission.missionStatus = GameEnums.MissionStatus.Completed;
                        }
                    }
                    // check for destroy asteroid mission
                    else if (GameGlobals.players[i].mission.missionGoal == GameEnums.MissionGoal.DestroyAsteroid)
                    {
                        // The target asteroid is looked up only by name. The mission fails when no
                        // asteroid with that name is left in lstAsteroids, whatever removed it.
                        if (GameGlobals.lstAsteroids.FindIndex(delegate(Asteroid u) { return (u.Name == GameGlobals.players[i].mission.TargetName); }) == -1)
                        {
                            GameGlobals.players[i].mission.missionStatus = GameEnums.MissionStatus.Failed;
                            // Only player 0 gets a visible alert. Other players' missions just
                            // change status.
                            if (i == 0)
                            {
                                tmpMessageAlert = new MessageAlert();
                                // The alert takes the player's faction RGB, with alpha replaced by
                                // the starting fade value MessageColorAlphaStart.
                                tmpMessageAlert.MessageColor = new Color(GameGlobals.players[i].playerFactionColor.R, GameGlobals.players[i].playerFactionColor.G, GameGlobals.players[i].playerFactionColor.B, (byte)GameGlobals.MessageColorAlphaStart);
                                posTmpV = GameGlobals.players[i].ship.Position;
                                // If alerts are already on screen, the new one is placed 22 pixels
                                // above the most recently added alert so the texts stack upward.
                                // For example, a last alert at Y 300 puts the new one at Y 278.
                                // With no alerts, the ship's screen position is used instead.
                                if (GameGlobals.lstMessageAlerts.Count > 0)
                                {
                                    tmpMessageAlert.MessageLocation = GameGlobals.lstMessageAlerts[GameGlobals.lstMessageAlerts.Count - 1].MessageLocation;
                                    tmpMessageAlert.MessageLocation.Y -= 22;
                                }
                                else
                                {
                                    // Projects the ship's world position through the current view
                                    // and projection matrices to get the screen point for the
                                    // alert.
                                    tmpMessageAlert.MessageLocation = GameGlobals.Get2DPositionFrom3DPosition(ref posTmpV, ref GameGlobals.SASData.View, ref GameGlobals.SASData.Projection);
                                }
                                tmpMessageAlert.MessageShowTime = GameGlobals.MessageShowTime;
                                tmpMessageAlert.MessageText = "Mission Failed";
                                // The alert's shown time starts from zero and is measured against
                                // MessageShowTime.
                                tmpMessageAlert.SecondsShown = 0;
                                GameGlobals.lstMessageAlerts.Add(tmpMessageAlert);
                            }
                        }
                    }
                    else if (GameGlobals.players[i].mission.missionGoal == GameEnums.MissionGoal.DestroyEnemies) // destroy x enemies
                    {
                        // A kill-count mission completes when EnemiesDestroyed reaches EnemyGoal.
                        // With an EnemyGoal of 3, a third kill completes it.
                        if (GameGlobals.players[i].mission.EnemiesDestroyed >= GameGlobals.players[i].mission.EnemyGoal)
                        {
                            GameGlobals.players[i].mission.missionStatus = GameEnums.MissionStatus.Completed;
                        }
                    }
                    else if (GameGlobals.players[i].mission.missionGoal == GameEnums.MissionGoal.DestroyEnemy)// destroy a target
                    {
                        // The target is searched first among spice hunters, then among players.
                        // tmpIndex stays -1 only when the name is in neither list, and that case
                        // fails the mission. The index found is only used here as a found or
                        // not-found test.
                        tmpIndex = GameGlobals.spicehunters.FindIndex(delegate(Player u) { return u.Name == GameGlobals.players[i].mission.TargetName; });
                        if (tmpIndex == -1)
                        {
                            tmpIndex = GameGlobals.players.FindIndex(delegate(Player u) { return u.Name == GameGlobals.players[i].mission.TargetName; });
                        }
                        if (tmpIndex == -1)
                        {
                            GameGlobals.players[i].mission.missionStatus = GameEnums.MissionStatus.Failed;
                            // Builds and posts the same stacked "Mission Failed" alert as the
                            // asteroid branch, again only for player 0.
                            if (i == 0)
                            {
                                tmpMessageAlert = new MessageAlert();
                                tmpMessageAlert.MessageColor = new Color(GameGlobals.players[i].playerFactionColor.R, GameGlobals.players[i].playerFactionColor.G, GameGlobals.players[i].playerFactionColor.B, (byte)GameGlobals.MessageColorAlphaStart);
                                posTmpV = GameGlobals.players[i].ship.Position;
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
                                tmpMessageAlert.MessageText = "Mission Failed";
                                tmpMessageAlert.SecondsShown = 0;
                                GameGlobals.lstMessageAlerts.Add(tmpMessageAlert);
                            }
                        }
                    }
                }
                i++;
            }
        }

        /// <summary>
        /// Gives the player at playerindex an UpgradeShip mission that sends its ship to its own
        /// faction's base. The switch chooses the rank text from LevelIndex, puts the leader's name
        /// and portrait into the shared npcName and texLeader fields, and sets the base's sector
        /// label. For player 0 it also sets the map highlight cell and opens the dialogue. A
        /// faction outside the four cases leaves tmpRank and tmpSector empty, and npcName and
        /// texLeader keep their values from the previous call.
        /// </summary>
        private void NewShipUpgradeMission(int playerindex)
        {
            string tmpRank = "";
            string tmpSector = "";
            string tmpMessage;
            switch (GameGlobals.players[playerindex].playerFaction)
            {
                case GameEnums.FactionType.Cyprus:
                    // The rank text comes from LevelIndex cast to this faction's own rank enum.
                    // Each faction case uses its own enum and lookup.
                    tmpRank = GameEnums.GetCyprusRank((GameEnums.CyprusRank)GameGlobals.players[playerindex].LevelIndex);
                    npcName = "x " + GameGlobals.npcCyprusLeaderName + " x";
                    texLeader = GameGlobals.texCyprusLeader;
                    tmpSector = "1A";

                    // highlight sector
                    if (playerindex == 0)
                    {
                        // The sector label and highlight cell follow one pattern: the digit is the
                        // column counted from 1, and the letter is the row. So 1A is cell (0,0),
                        // 4C is (3,2), 4A is (3,0) and 1C is (0,2).
                        GameGlobals.maphighlightIndexX = 0;
                        GameGlobals.maphighlightIndexY = 0;
                    }
                    break;
                case GameEnums.FactionType.Denali:
                    tmpRank = GameEnums.GetDenaliRank((GameEnums.DenaliRank)GameGlobals.players[playerindex].LevelIndex);
                    npcName = "x " + GameGlobals.npcDenaliLeaderName + " x";
                    texLeader = GameGlobals.texDenaliLeader;
                    tmpSector = "4C";

                    // highlight sector
                    if (playerindex == 0)
                    {
                        GameGlobals.maphighlightIndexX = 3;
                        GameGlobals.maphighlightIndexY = 2;
                    }
                    break;
                case GameEnums.FactionType.Fiji:
                    tmpRank = GameEnums.GetFijiRank((GameEnums.FijiRank)GameGlobals.players[playerindex].LevelIndex);
                    npcName = "x " + GameGlobals.npcFijiLeaderName + " x";
                    texLeader = GameGlobals.texFijiLeader;
                    tmpSector = "4A";

                    // highlight sector
                    if (playerindex == 0)
                    {
                        GameGlobals.maphighlightIndexX = 3;
                        GameGlobals.maphighlightIndexY = 0;
                    }
                    break;
                case GameEnums.FactionType.Matterhorn:
                    tmpRank = GameEnums.GetMatterhornRank((GameEnums.MatterhornRank)GameGlobals.players[playerindex].LevelIndex);
                    npcName = "x " + GameGlobals.npcMatterhornLeaderName + " x";
                    texLeader = GameGlobals.texMatterhornLeader;
                    tmpSector = "1C";

                    // highlight sector
                    if (playerindex == 0)
                    {
                        GameGlobals.maphighlightIndexX = 0;
                        GameGlobals.maphighlightIndexY = 2;
                    }
                    break;
            }

            // The previous Mission object is replaced outright, and none of its counters or status
            // carry over.
            GameGlobals.players[playerindex].mission = new Mission();
            GameGlobals.players[playerindex].mission.LeaderColor = GameGlobals.players[playerindex].playerFactionColor;
            GameGlobals.players[playerindex].mission.MissionSummary = "Head to the " + GameEnums.FactionName(GameGlobals.players[playerindex].playerFaction) + " Base";
            GameGlobals.players[playerindex].mission.MissionText = "Well done. Based on\nyour performance I am\npromoting you to\n" + tmpRank + "!\nHead to base at\nSector " + tmpSector + " and upgrade\nyour ship";
            GameGlobals.players[playerindex].mission.Rank = 0;
            GameGlobals.players[playerindex].mission.missionStatus = GameEnums.MissionStatus.InProgress;
            GameGlobals.players[playerindex].mission.TargetName = "";
            GameGlobals.players[playerindex].mission.missionGoal = GameEnums.MissionGoal.UpgradeShip;
            // The faction value is used as an index into lstFactions, so the FactionType numbering
            // must match the list order. Only the base's X and Y are taken, and Z is fixed at 0.
            GameGlobals.players[playerindex].ship.targetPosition = new Vector3(GameGlobals.lstFactions[(int)GameGlobals.players[playerindex].playerFaction].Position.X, GameGlobals.lstFactions[(int)GameGlobals.players[playerindex].playerFaction].Position.Y, 0);
            // Clears any earlier player or asteroid target: both indices become -1 and the target
            // name becomes empty.
            GameGlobals.players[playerindex].ship.PlayerTargetIndex = -1;
            GameGlobals.players[playerindex].ship.AsteroidIndex = -1;
            GameGlobals.players[playerindex].ship.PlayerTargetName = "";

            // hub dialogue
            if (playerindex == 0)
            {
                GameGlobals.mapTargetSector = tmpSector;
                // mapTarget is the pixel centre of the highlighted cell: column times cell width,
                // plus the safe-zone offset, plus half a cell. With a cell width of 100 and
                // safezoneX 50, Denali's column 3 gives 300 + 50 + 50 = 400.
                GameGlobals.mapTarget.X = GameGlobals.maphighlightIndexX * highlightWidth + GameGlobals.safezoneX + (highlightWidth / 2);
                GameGlobals.mapTarget.Y = GameGlobals.maphighlightIndexY * highlightHeight + GameGlobals.safezoneY + (highlightHeight / 2);

                // Picks a random reply line. Next(n) returns 0 to n-1, so the index stays inside a
                // non-empty randomAccepts array.
                tmpMessage = GameGlobals.randomAccepts[GameGlobals.randomGen.Next(GameGlobals.randomAccepts.Length)];
                DialogueScreen scrMission = new DialogueScreen(npcName, GameGlobals.players[0].playerFactionColor, texLeader, GameGlobals.players[0].mission.MissionText, tmpMessage, "");
                // Accepting and cancelling the dialogue are wired to the same scrMission_Accepted
                // handler, so closing it either way has the same effect.
                scrMission.Accepted += new EventHandler<EventArgs>(scrMission_Accepted);
                scrMission.Cancelled += new EventHandler<EventArgs>(scrMission_Accepted);
                ScreenManager.AddScreen(scrMission);
            }
        }

        /// <summary>
        /// Always works on player 0. It gives that player a PickupLeader mission at its home base
        /// sector and points the map at that sector. It then turns every other player onto an
        /// attack mission and opens the leader's dialogue. Unlike NewShipUpgradeMission, it does
        /// not change the ship's targetPosition or target fields.
        /// </summary>
        private void NewFinalMission()
        {
            string tmpSector = "";
            // setup final mission - take the leader home
            switch (GameGlobals.players[0].playerFaction)
            {
                case GameEnums.FactionType.Cyprus:
                    // tmpRank is declared in this first case. C# switch sections share one scope,
                    // so the later cases assign the same variable without declaring it.
                    string tmpRank = GameEnums.GetCyprusRank((GameEnums.CyprusRank)GameGlobals.players[0].LevelIndex);
                    npcName = "x " + GameGlobals.npcCyprusLeaderName + " x";
                    texLeader = GameGlobals.texCyprusLeader;
                    tmpSector = "1A";

                    // highlight sector
                    GameGlobals.maphighlightIndexX = 0;
                    GameGlobals.maphighlightIndexY = 0;
                    break;
                case GameEnums.FactionType.Denali:
                    tmpRank = GameEnums.GetDenaliRank((GameEnums.DenaliRank)GameGlobals.players[0].LevelIndex);
                    npcName = "x " + GameGlobals.npcDenaliLeaderName + " x";
                    texLeader = GameGlobals.texDenaliLeader;
                    tmpSector = "4C";

                    // highlight sector
                    GameGlobals.maphighlightIndexX = 3;
                    GameGlobals.maphighlightIndexY = 2;
                    break;
                case GameEnums.FactionType.Fiji:
                    tmpRank = GameEnums.GetFijiRank((GameEnums.FijiRank)GameGlobals.players[0].LevelIndex);
                    npcName = "x " + GameGlobals.npcFijiLeaderName + " x";
                    texLeader = GameGlobals.texFijiLeader;
                    tmpSector = "4A";

                    // highlight sector
                    GameGlobals.maphighlightIndexX = 3;
                    GameGlobals.maphighlightIndexY = 0;
                    break;
                case GameEnums.FactionType.Matterhorn:
                    tmpRank = GameEnums.GetMatterhornRank((GameEnums.MatterhornRank)GameGlobals.players[0].LevelIndex);
                    npcName = "x " + GameGlobals.npcMatterhornLeaderName + " x";
                    texLeader = GameGlobals.texMatterhornLeader;
                    tmpSector = "1C";

                    // highlight sector
                    GameGlobals.maphighlightIndexX = 0;
                    GameGlobals.maphighlightIndexY = 2;
                    break;
            }
            GameGlobals.players[0].mission = new Mission();
            // Enemy is cleared here, while each attack mission set up below sets it to true.
            GameGlobals.players[0].mission.Enemy = false;
            GameGlobals.players[0].mission.LeaderColor = GameGlobals.players[0].playerFactionColor;
            GameGlobals.players[0].mission.MissionSummary = "Head to the " + GameEnums.FactionName(GameGlobals.players[0].playerFaction) + " Base";
            GameGlobals.players[0].mission.MissionText = "I'm so impressed with\nhow you handle your\nship.\nHead to base at\nSector " + tmpSector + " and pick\nme up";
            GameGlobals.players[0].mission.Rank = 0;
            GameGlobals.players[0].mission.missionGoal = GameEnums.MissionGoal.PickupLeader;
            GameGlobals.players[0].mission.missionStatus = GameEnums.MissionStatus.InProgress;

            // Map target sector and cell centre are computed the same way as in
            // NewShipUpgradeMission, but here without the player-0 check, since this method only
            // concerns player 0.
            GameGlobals.mapTargetSector = tmpSector;
            GameGlobals.mapTarget.X = GameGlobals.maphighlightIndexX * highlightWidth + GameGlobals.safezoneX + (highlightWidth / 2);
            GameGlobals.mapTarget.Y = GameGlobals.maphighlightIndexY * highlightHeight + GameGlobals.safezoneY + (highlightHeight / 2);

            // setup friendly ai enemy targets - to harass player
            int u;
            int w;
            // Starts at 1 so player 0 keeps its new mission. A player sharing player 0's faction
            // is sent after its next neighbour in the list, or its previous one if it is last;
            // every other player targets player 0. With 4 players and player 3 in player 0's
            // faction, w becomes 4, which is past the last index 3, so it falls back to 2. With
            // only 2 players, w falls back to 0. The neighbour is chosen by position, and its
            // faction is not checked.
            for (u = 1; u < GameGlobals.players.Count; u++)
            {
                if (GameGlobals.players[u].playerFaction == GameGlobals.players[0].playerFaction)
                {
                    w = u;
                    w++;
                    if (w > (GameGlobals.players.Count - 1))
                        w = u - 1;
                    NewAttackEnemyMission(u, w);
                }
                else
                {
                    NewAttackEnemyMission(u, 0);
                }
            }

            // hub dialogue
            string tmpMessage = GameGlobals.randomAccepts[GameGlobals.randomGen.Next(GameGlobals.randomAccepts.Length)];
            DialogueScreen scrMission = new DialogueScreen(npcName, GameGlobals.players[0].playerFactionColor, texLeader, GameGlobals.players[0].mission.MissionText, tmpMessage, "");
            scrMission.Accepted += new EventHandler<EventArgs>(scrMission_Accepted);
            scrMission.Cancelled += new EventHandler<EventArgs>(scrMission_Accepted);
            ScreenManager.AddScreen(scrMission);
        }

        /// <summary>
        /// Second stage of the final mission for player 0. It swaps the PickupLeader goal for
        /// HeadToMakeoutNebula and moves the map target to a middle sector: 2B for Cyprus and
        /// Matterhorn, 3B for Denali and Fiji. It then reruns the same attack assignment for the
        /// other players and opens a dialogue that draws its reply from randomEndingAccepts.
        /// </summary>
        private void NewFinalMissionPart2()
        {
            string tmpSector = "";
            string leaderName = "";
            // setup final mission - take the leader home
            switch (GameGlobals.players[0].playerFaction)
            {
                case GameEnums.FactionType.Cyprus:
                    string tmpRank = GameEnums.GetCyprusRank((GameEnums.CyprusRank)GameGlobals.players[0].LevelIndex);
                    npcName = "x " + GameGlobals.npcCyprusLeaderName + " x";
                    // leaderName keeps the bare leader name for the mission summary, while npcName
                    // holds the "x ... x" wrapped form passed to the dialogue as the speaker.
                    leaderName = GameGlobals.npcCyprusLeaderName;
                    texLeader = GameGlobals.texCyprusLeader;
                    tmpSector = "2B";

                    // highlight sector
                    GameGlobals.maphighlightIndexX = 1;
                    GameGlobals.maphighlightIndexY = 1;
                    break;
                case GameEnums.FactionType.Denali:
                    tmpRank = GameEnums.GetDenaliRank((GameEnums.DenaliRank)GameGlobals.players[0].LevelIndex);
                    npcName = "x " + GameGlobals.npcDenaliLeaderName + " x";
                    leaderName = GameGlobals.npcDenaliLeaderName;
                    texLeader = GameGlobals.texDenaliLeader;
                    tmpSector = "3B";

                    // highlight sector
                    GameGlobals.maphighlightIndexX = 2;
                    GameGlobals.maphighlightIndexY = 1;
                    break;
                case GameEnums.FactionType.Fiji:
                    tmpRank = GameEnums.GetFijiRank((GameEnums.FijiRank)GameGlobals.players[0].LevelIndex);
                    npcName = "x " + GameGlobals.npcFijiLeaderName + " x";
                    leaderName = GameGlobals.npcFijiLeaderName;
                    texLeader = GameGlobals.texFijiLeader;
                    tmpSector = "3B";

                    // highlight sector
                    GameGlobals.maphighlightIndexX = 2;
                    GameGlobals.maphighlightIndexY = 1;
                    break;
                case GameEnums.FactionType.Matterhorn:
                    tmpRank = GameEnums.GetMatterhornRank((GameEnums.MatterhornRank)GameGlobals.players[0].LevelIndex);
                    npcName = "x " + GameGlobals.npcMatterhornLeaderName + " x";
                    texLeader = GameGlobals.texMatterhornLeader;
                    leaderName = GameGlobals.npcMatterhornLeaderName;
                    tmpSector = "2B";

                    // highlight sector
                    GameGlobals.maphighlightIndexX = 1;
                    GameGlobals.maphighlightIndexY = 1;
                    break;
            }
            GameGlobals.players[0].mission = new Mission();
            GameGlobals.players[0].mission.LeaderColor = GameGlobals.players[0].playerFactionColor;
            GameGlobals.players[0].mission.MissionSummary = "Take " + leaderName + " to Makeout Nebula";
            GameGlobals.players[0].mission.MissionText = "I want to go to Makeout\nNebula with you.";
            // Rank is 10 here, compared with 0 in the earlier leader missions and 7 in every
            // attack mission.
            GameGlobals.players[0].mission.Rank = 10;
            GameGlobals.players[0].mission.missionGoal = GameEnums.MissionGoal.HeadToMakeoutNebula;
            GameGlobals.players[0].mission.missionStatus = GameEnums.MissionStatus.InProgress;

            // The same sector label pattern holds: 2B is column 1, row 1, and 3B is column 2, row
            // 1.
            GameGlobals.mapTargetSector = tmpSector;
            GameGlobals.mapTarget.X = GameGlobals.maphighlightIndexX * highlightWidth + GameGlobals.safezoneX + (highlightWidth / 2);
            GameGlobals.mapTarget.Y = GameGlobals.maphighlightIndexY * highlightHeight + GameGlobals.safezoneY + (highlightHeight / 2);

            // setup friendly ai enemy targets - to harass player
            int u;
            int w;
            // Same targeting rule as in NewFinalMission: same-faction players chase a list
            // neighbour, and all others chase player 0.
            for (u = 1; u < GameGlobals.players.Count; u++)
            {
                if (GameGlobals.players[u].playerFaction == GameGlobals.players[0].playerFaction)
                {
                    w = u;
                    w++;
                    if (w > (GameGlobals.players.Count - 1))
                        w = u - 1;
                    NewAttackEnemyMission(u, w);
                }
                else
                {
                    NewAttackEnemyMission(u, 0);
                }
            }

            // hub dialogue
            string tmpMessage = GameGlobals.randomEndingAccepts[GameGlobals.randomGen.Next(GameGlobals.randomEndingAccepts.Length)];
            DialogueScreen scrMission = new DialogueScreen(npcName, GameGlobals.players[0].playerFactionColor, texLeader, GameGlobals.players[0].mission.MissionText, tmpMessage, "");
            scrMission.Accepted += new EventHandler<EventArgs>(scrMission_Accepted);
            scrMission.Cancelled += new EventHandler<EventArgs>(scrMission_Accepted);
            ScreenManager.AddScreen(scrMission);
        }

        /// <summary>
        /// Gives playerindex a DestroyEnemy mission against a random living player from another
        /// faction. The candidates are collected into lstTempPlayerTargets, and one is drawn with
        /// Next(count). Its position in the full players list is then found again by Name. Summary
        /// and text are left empty, and SpiceGoal and SpiceQuantity are not set here.
        /// </summary>
        private void NewAttackEnemyMission(int playerindex)
        {
            GameGlobals.players[playerindex].mission = new Mission();
            GameGlobals.players[playerindex].mission.Enemy = true;
            GameGlobals.players[playerindex].mission.LeaderColor = GameGlobals.players[playerindex].playerFactionColor;
            GameGlobals.players[playerindex].mission.MissionSummary = "";
            GameGlobals.players[playerindex].mission.MissionText = "";
            GameGlobals.players[playerindex].mission.Rank = 7;
            
            // A candidate is any player whose faction differs from the caller's and whose ship is
            // not destroyed. This excludes the caller and its faction mates.
            lstTempPlayerTargets = GameGlobals.players.FindAll(delegate(Player u) { return u.playerFaction != GameGlobals.players[playerindex].playerFaction && u.ship.IsDestroyed == false; });
            tmpIndex = GameGlobals.randomGen.Next(lstTempPlayerTargets.Count);
            // FindIndex returns the first player with the chosen Name. If two players shared a
            // name, the index could point at a different player from the one drawn. That index
            // into players becomes the ship's PlayerTargetIndex.
            tmpIndex = GameGlobals.players.FindIndex(delegate(Player u) { return u.Name == lstTempPlayerTargets[tmpIndex].Name; });
            string tmpName = GameGlobals.players[tmpIndex].Name;
            GameGlobals.players[playerindex].mission.MissionEnemyFaction = GameGlobals.players[tmpIndex].playerFaction;

            GameGlobals.players[playerindex].mission.TargetName = tmpName;
            GameGlobals.players[playerindex].mission.missionStatus = GameEnums.MissionStatus.InProgress;
            GameGlobals.players[playerindex].mission.missionGoal = GameEnums.MissionGoal.DestroyEnemy;
            GameGlobals.players[playerindex].ship.PlayerTargetName = tmpName;
            GameGlobals.players[playerindex].ship.PlayerTargetIndex = tmpIndex;
            GameGlobals.players[playerindex].ship.TargetIsHunter = false;
        }

        /// <summary>
        /// Same setup as the random overload, but with an explicit index into players as the
        /// target. It also sets SpiceGoal false, SpiceQuantity 1, and a summary naming the target.
        /// The final-mission methods call it with either a list neighbour or player 0.
        /// </summary>
        private void NewAttackEnemyMission(int playerindex, int targetplayerindex)
        {
            GameGlobals.players[playerindex].mission = new Mission();
            GameGlobals.players[playerindex].mission.Enemy = true;
            GameGlobals.players[playerindex].mission.LeaderColor = GameGlobals.players[playerindex].playerFactionColor;
            GameGlobals.players[playerindex].mission.Rank = 7;
            GameGlobals.players[playerindex].mission.SpiceGoal = false;
            GameGlobals.players[playerindex].mission.SpiceQuantity = 1;

            string tmpName = GameGlobals.players[targetplayerindex].Name;
            // The enemy faction is copied from the target so the mission records which side it is
            // fighting.
            GameGlobals.players[playerindex].mission.MissionEnemyFaction = GameGlobals.players[targetplayerindex].playerFaction;
            GameGlobals.players[playerindex].mission.MissionSummary = "You have been targeted by " + tmpName + "! Make him pay!";
            GameGlobals.players[playerindex].mission.MissionText = "";
            GameGlobals.players[playerindex].mission.TargetName = tmpName;
            GameGlobals.players[playerindex].mission.missionStatus = GameEnums.MissionStatus.InProgress;
            GameGlobals.players[playerindex].mission.missionGoal = GameEnums.MissionGoal.DestroyEnemy;
            GameGlobals.players[playerindex].ship.PlayerTargetName = tmpName;
            // PlayerTargetIndex refers to players here, so TargetIsHunter is false.
            // UpdatePlayerMissions checks for the target by TargetName, not by this index.
            GameGlobals.players[playerindex].ship.PlayerTargetIndex = targetplayerindex;
            GameGlobals.players[playerindex].ship.TargetIsHunter = false;
        }

        /// <summary>
        /// Static, so it can be called without a GameplayScreen instance. It builds the same attack
        /// mission as the two-index overload, but the target can come from either spicehunters or
        /// players. targetishunter selects the list that targetplayerindex indexes, and it is
        /// stored in TargetIsHunter alongside PlayerTargetIndex, since the index alone does not say
        /// which list it refers to.
        /// </summary>
        public static void ChangeToAttackEnemyMission(int playerindex, int targetplayerindex, bool targetishunter)
        {
            GameGlobals.players[playerindex].mission = new Mission();
            GameGlobals.players[playerindex].mission.Enemy = true;
            GameGlobals.players[playerindex].mission.LeaderColor = GameGlobals.players[playerindex].playerFactionColor;
            GameGlobals.players[playerindex].mission.Rank = 7;
            GameGlobals.players[playerindex].mission.SpiceGoal = false;
            GameGlobals.players[playerindex].mission.SpiceQuantity = 1;
            string tmpName;
            // Spice hunters are Player objects too, so the name and faction below are read the
            // same way from either list.
            Player target = targetishunter ? GameGlobals.spicehunters[targetplayerindex] : GameGlobals.players[targetplayerindex];
            tmpName = target.Name;
            GameGlobals.players[playerindex].mission.MissionEnemyFaction = target.playerFaction;
            GameGlobals.players[playerindex].mission.MissionSummary = "You have been targeted by " + tmpName + "! Make him pay!";
            GameGlobals.players[playerindex].mission.MissionText = "";
            GameGlobals.players[playerindex].mission.TargetName = tmpName;
            GameGlobals.players[playerindex].mission.missionStatus = GameEnums.MissionStatus.InProgress;
            GameGlobals.players[playerindex].mission.missionGoal = GameEnums.MissionGoal.DestroyEnemy;
            GameGlobals.players[playerindex].ship.PlayerTargetName = tmpName;
            GameGlobals.players[playerindex].ship.PlayerTargetIndex = targetplayerindex;
            GameGlobals.players[playerindex].ship.TargetIsHunter = targetishunter;
        }
    }
}
