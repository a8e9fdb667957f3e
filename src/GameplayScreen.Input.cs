/*
 * Turns each frame's keyboard and gamepad state into player movement, aiming and firing, and a
 * camera that follows the ship. It also handles single actions such as base pickups, target
 * selection and opening the map or pause screens. HandleInput collects stick and key values,
 * passes them to players[0].UpdateShip, and then reacts to button edges by comparing current and
 * last states. The targeting helpers pick the closest live asteroid, spice hunter, enemy-faction
 * player or spice location. They record the choice on the ship through targetPosition,
 * AsteroidIndex, PlayerTargetIndex, TargetIsHunter and PlayerTargetName, and share the screen's
 * tmpIndex and temporary lists.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;


namespace Old_Space
{
    /// <summary>
    /// This screen implements the actual game logic.
    /// </summary>
    partial class GameplayScreen : GameScreen
    {
        #region Event handlers

        /// <summary>
        /// Accepting a stat screen needs no action here.
        /// </summary>
        void scrStat_Accepted(object sender, EventArgs e)
        {
            
        }

        #endregion

        #region Handle Input

        /// <summary>
        /// Lets the game respond to player input. Unlike the Update method,
        /// this will only be called when the gameplay screen is active.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            // A null input state gives nothing to read, so movement, camera, targeting and screen
            // changes are all skipped for this call.
            if (input == null)
                return;

            // tmpPosV2 holds the aim vector. It stays zero unless the NoProtection block below
            // fills it, so UpdateShip gets no aim when that mode is off.
            tmpPosV2 = Vector2.Zero;

            // The left stick gives movement scaled into -0.24 to 0.24, so a stick X of 0.5 becomes
            // 0.12. The arrow keys below replace the stick value with the full ±0.24.
            float tiltAmount = input.CurrentGamePadStates[(int)GameGlobals.controllingPlayer].ThumbSticks.Left.X*0.24f;
            float tiltAmount2 = input.CurrentGamePadStates[(int)GameGlobals.controllingPlayer].ThumbSticks.Left.Y*0.24f;

            // Gamepad states are indexed by controllingPlayer, while keyboard reads always use
            // slot 0. Right is checked after Left and Down after Up, so Right and Down win when
            // both keys of a pair are held.
            if (input.CurrentKeyboardStates[0].IsKeyDown(Keys.Left))
                tiltAmount = -0.24f;

            if (input.CurrentKeyboardStates[0].IsKeyDown(Keys.Right))
                tiltAmount = 0.24f;

            if (input.CurrentKeyboardStates[0].IsKeyDown(Keys.Up))
                tiltAmount2 = 0.24f;

            if (input.CurrentKeyboardStates[0].IsKeyDown(Keys.Down))
                tiltAmount2 = -0.24f;

            //Fire!
            if (GameGlobals.NoProtection)
            {
                // In NoProtection mode, the right stick aims across the full -1 to 1 range and
                // numpad keys override it. The diagonal keys are checked last, so they win over 4,
                // 6, 8 and 2.
                float tiltAmount3 = input.CurrentGamePadStates[(int)GameGlobals.controllingPlayer].ThumbSticks.Right.X;
                float tiltAmount4 = input.CurrentGamePadStates[(int)GameGlobals.controllingPlayer].ThumbSticks.Right.Y;

                if (input.CurrentKeyboardStates[0].IsKeyDown(Keys.NumPad4))
                    tiltAmount3 = -1;

                if (input.CurrentKeyboardStates[0].IsKeyDown(Keys.NumPad6))
                    tiltAmount3 = 1;

                if (input.CurrentKeyboardStates[0].IsKeyDown(Keys.NumPad8))
                    tiltAmount4 = 1;

                if (input.CurrentKeyboardStates[0].IsKeyDown(Keys.NumPad2))
                    tiltAmount4 = -1;

                //Diagonals
                if (input.CurrentKeyboardStates[0].IsKeyDown(Keys.NumPad7))
                {
                    tiltAmount4 = 1;
                    tiltAmount3 = -1;
                }

                if (input.CurrentKeyboardStates[0].IsKeyDown(Keys.NumPad9))
                {
                    tiltAmount4 = 1;
                    tiltAmount3 = 1;
                }

                if (input.CurrentKeyboardStates[0].IsKeyDown(Keys.NumPad1))
                {
                    tiltAmount4 = -1;
                    tiltAmount3 = -1;
                }

                if (input.CurrentKeyboardStates[0].IsKeyDown(Keys.NumPad3))
                {
                    tiltAmount4 = -1;
                    tiltAmount3 = 1;
                }

                // Any nonzero aim sets Fired, and releasing the stick and keys clears it, so in
                // this mode firing follows the aim input each frame.
                tmpPosV2 = new Vector2(tiltAmount3,tiltAmount4);

                GameGlobals.players[0].ship.Fired = tmpPosV2 != Vector2.Zero;
            }

            // Movement and aim reach the player in one call, and the camera below reads the ship
            // position after it.
            GameGlobals.players[0].UpdateShip(new Vector2(tiltAmount,tiltAmount2),tmpPosV2);

            //Camera
            Interest.X = GameGlobals.players[0].ship.Position.X;
            Interest.Y = GameGlobals.players[0].ship.Position.Y;

            // The camera sits at CameraDefaultPosition offset from Interest. The
            // identity-quaternion transform leaves the offset unchanged, so the result is the
            // default position plus the ship's X and Y, with Interest.Z as it was.
            tmpCamera = GameGlobals.CameraDefaultPosition;
            tmpCamera = Vector3.Transform(tmpCamera, Matrix.CreateFromQuaternion(Quaternion.Identity));
            tmpCamera += Interest;
            
            Position.X = tmpCamera.X;
            Position.Y = tmpCamera.Y;
            Position.Z = tmpCamera.Z;

            // The three layers get the movement input with X negated, scaled by 1, 0.1 and 0.2. A
            // full Right press passes -0.24, -0.024 and -0.048.
            sbTop.Update(-tiltAmount,tiltAmount2);
            sbMiddle.Update(-tiltAmount*0.1f, tiltAmount2*0.1f);
            sbBottom.Update(-tiltAmount * 0.2f, tiltAmount2 * 0.2f);

            // Space or A toggles Fired only on the press edge (down now, up last frame), so
            // holding the button toggles once. B does the same through the else branch, so at most
            // one toggle happens per frame even if both are pressed.
            if ((input.CurrentKeyboardStates[0].IsKeyDown(Keys.Space) && input.LastKeyboardStates[0].IsKeyUp(Keys.Space)) ||  
                (input.CurrentGamePadStates[(int)GameGlobals.controllingPlayer].Buttons.A == ButtonState.Pressed && input.LastGamePadStates[(int)GameGlobals.controllingPlayer].Buttons.A == ButtonState.Released))
            {
                GameGlobals.players[0].ship.Fired = !GameGlobals.players[0].ship.Fired;
            }
            else if ((input.CurrentKeyboardStates[0].IsKeyDown(Keys.B) && input.LastKeyboardStates[0].IsKeyUp(Keys.B)) ||  
                (input.CurrentGamePadStates[(int)GameGlobals.controllingPlayer].Buttons.B == ButtonState.Pressed && input.LastGamePadStates[(int)GameGlobals.controllingPlayer].Buttons.B == ButtonState.Released))
            {
                GameGlobals.players[0].ship.Fired = !GameGlobals.players[0].ship.Fired;
            }

            //Pickup Leader
            if ((input.CurrentKeyboardStates[0].IsKeyDown(Keys.Y) && input.LastKeyboardStates[0].IsKeyUp(Keys.Y)) || 
                (input.CurrentGamePadStates[(int)GameGlobals.controllingPlayer].Buttons.Y == ButtonState.Pressed && input.LastGamePadStates[(int)GameGlobals.controllingPlayer].Buttons.Y == ButtonState.Released))
            {
                //Even in basic need to check if at base
                if ((GameGlobals.players[0].ship.Position - GameGlobals.lstFactions[(int)GameGlobals.players[0].playerFaction].Position).Length() < 50)
                {
                    //Check upgraded ship
                    if (GameGlobals.players[0].mission.missionGoal == GameEnums.MissionGoal.UpgradeShip)
                    {
                        // The Y press only counts within 50 units of the player's faction base. An
                        // UpgradeShip or PickupLeader goal is marked Completed there, and
                        // PickupLeader also sets CompletedFirstPartLastMission.
                        GameGlobals.players[0].mission.missionStatus = GameEnums.MissionStatus.Completed;
                    }
                    else if (GameGlobals.players[0].mission.missionGoal == GameEnums.MissionGoal.PickupLeader)
                    {
                        GameGlobals.players[0].mission.missionStatus = GameEnums.MissionStatus.Completed;
                        CompletedFirstPartLastMission = true;
                    }

                    // Whatever the mission goal, pressing Y near the base copies speed, weapon,
                    // damage, hull, shields and model from the faction's ship list at the player's
                    // LevelIndex. LevelIndex must therefore be a valid index into that list.
                    switch (GameGlobals.players[0].playerFaction)
                    {
                        case GameEnums.FactionType.Cyprus:
                            GameGlobals.players[0].ship.Speed = lstCyprusShips[GameGlobals.players[0].LevelIndex].Speed;
                            GameGlobals.players[0].ship.shipWeaponFire = lstCyprusShips[GameGlobals.players[0].LevelIndex].shipWeaponFire;
                            GameGlobals.players[0].ship.shotDamage = lstCyprusShips[GameGlobals.players[0].LevelIndex].shotDamage;
                            GameGlobals.players[0].ship.HullMax = lstCyprusShips[GameGlobals.players[0].LevelIndex].HullMax;
                            GameGlobals.players[0].ship.ShieldsMax = lstCyprusShips[GameGlobals.players[0].LevelIndex].ShieldsMax;
                            GameGlobals.players[0].ship.modelAsset = lstCyprusShips[GameGlobals.players[0].LevelIndex].modelAsset;
                            break;
                        case GameEnums.FactionType.Denali:
                            GameGlobals.players[0].ship.Speed = lstDenaliShips[GameGlobals.players[0].LevelIndex].Speed;
                            GameGlobals.players[0].ship.shipWeaponFire = lstDenaliShips[GameGlobals.players[0].LevelIndex].shipWeaponFire;
                            GameGlobals.players[0].ship.shotDamage = lstDenaliShips[GameGlobals.players[0].LevelIndex].shotDamage;
                            GameGlobals.players[0].ship.HullMax = lstDenaliShips[GameGlobals.players[0].LevelIndex].HullMax;
                            GameGlobals.players[0].ship.ShieldsMax = lstDenaliShips[GameGlobals.players[0].LevelIndex].ShieldsMax;
                            GameGlobals.players[0].ship.modelAsset = lstDenaliShips[GameGlobals.players[0].LevelIndex].modelAsset;
                            break;
                        case GameEnums.FactionType.Fiji:
                            GameGlobals.players[0].ship.Speed = lstFijiShips[GameGlobals.players[0].LevelIndex].Speed;
                            GameGlobals.players[0].ship.shipWeaponFire = lstFijiShips[GameGlobals.players[0].LevelIndex].shipWeaponFire;
                            GameGlobals.players[0].ship.shotDamage = lstFijiShips[GameGlobals.players[0].LevelIndex].shotDamage;
                            GameGlobals.players[0].ship.HullMax = lstFijiShips[GameGlobals.players[0].LevelIndex].HullMax;
                            GameGlobals.players[0].ship.ShieldsMax = lstFijiShips[GameGlobals.players[0].LevelIndex].ShieldsMax;
                            GameGlobals.players[0].ship.modelAsset = lstFijiShips[GameGlobals.players[0].LevelIndex].modelAsset;
                            break;
                        case GameEnums.FactionType.Matterhorn:
                            GameGlobals.players[0].ship.Speed = lstMatterhornShips[GameGlobals.players[0].LevelIndex].Speed;
                            GameGlobals.players[0].ship.shipWeaponFire = lstMatterhornShips[GameGlobals.players[0].LevelIndex].shipWeaponFire;
                            GameGlobals.players[0].ship.shotDamage = lstMatterhornShips[GameGlobals.players[0].LevelIndex].shotDamage;
                            GameGlobals.players[0].ship.HullMax = lstMatterhornShips[GameGlobals.players[0].LevelIndex].HullMax;
                            GameGlobals.players[0].ship.ShieldsMax = lstMatterhornShips[GameGlobals.players[0].LevelIndex].ShieldsMax;
                            GameGlobals.players[0].ship.modelAsset = lstMatterhornShips[GameGlobals.players[0].LevelIndex].modelAsset;
                            break;
                        default: break;

                    }
                }
            }

            // Left shoulder or LeftAlt acts on release (up now, down last frame) and locks the
            // player onto the closest live asteroid.
            if ((input.CurrentGamePadStates[(int)GameGlobals.controllingPlayer].Buttons.LeftShoulder == ButtonState.Released && input.LastGamePadStates[(int)GameGlobals.controllingPlayer].Buttons.LeftShoulder == ButtonState.Pressed) ||
                 (input.CurrentKeyboardStates[0].IsKeyUp(Keys.LeftAlt) && input.LastKeyboardStates[0].IsKeyDown(Keys.LeftAlt)))
            {
                MusicManager.Play(GameGlobals.soundUINavigate);
                //Find closest
                lstTempAsteroidTargets = GameGlobals.lstAsteroids.FindAll(u => !u.IsDestroyed == true);

                    // Live asteroids are sorted by distance to the player, and the closest is
                    // found again in lstAsteroids by matching Position. If two asteroids share a
                    // position, the first one in the list is chosen. With no live asteroids,
                    // asteroidIndex and the current target stay unchanged.
                    if (lstTempAsteroidTargets.Count > 0)
                    {
                        lstTempAsteroidTargets.Sort(
                            delegate(Asteroid u1, Asteroid u2)
                            {
                                return (u1.Position - GameGlobals.players[0].ship.Position).Length().CompareTo((u2.Position - GameGlobals.players[0].ship.Position).Length());
                            }
                            );

                        asteroidIndex = GameGlobals.lstAsteroids.FindIndex(u => u.Position == lstTempAsteroidTargets[0].Position);
                    }

                if (lstTempAsteroidTargets.Count > 0)
                {
                    // AsteroidIndex and PlayerTargetName record the choice. Unlike
                    // GetNewTargetForPlayer, this path leaves TargetIsHunter as it was.
                    GameGlobals.players[0].ship.targetPosition = GameGlobals.lstAsteroids[asteroidIndex].Position;
                    GameGlobals.players[0].ship.AsteroidIndex = asteroidIndex;
                    GameGlobals.PlayerTargetName = GameGlobals.lstAsteroids[asteroidIndex].Name;
                }
            }

            //Cycle ships
            if ((input.CurrentGamePadStates[(int)GameGlobals.controllingPlayer].Buttons.RightShoulder == ButtonState.Released && input.LastGamePadStates[(int)GameGlobals.controllingPlayer].Buttons.RightShoulder == ButtonState.Pressed) ||
                 (input.CurrentKeyboardStates[0].IsKeyUp(Keys.RightAlt) && input.LastKeyboardStates[0].IsKeyDown(Keys.RightAlt)))
            {
                // Right shoulder or RightAlt, on release, retargets the player to the closest
                // enemy ship or hunter.
                MusicManager.Play(GameGlobals.soundUINavigate);
                GetNewEnemyTargetForPlayer();
            }

            if ((input.CurrentKeyboardStates[0].IsKeyUp(Keys.M) && input.LastKeyboardStates[0].IsKeyDown(Keys.M)) || 
                (input.CurrentGamePadStates[(int)GameGlobals.controllingPlayer].DPad.Up == ButtonState.Released && input.LastGamePadStates[(int)GameGlobals.controllingPlayer].DPad.Up == ButtonState.Pressed))
            {
                // M or D-pad up, on release, pushes the map screen on top of this one.
                ScreenManager.AddScreen(new MainMapScreen());
            }

            //Pause the game
            if (input.PauseGame)
            {
                // PauseGame comes from InputState, and the pause menu is pushed over gameplay.
                ScreenManager.AddScreen(new PauseMenuScreen());
            }
        }

        /// <summary>
        /// Called from code when killed in pursuit - need new target
        /// </summary>
        private void GetNewTargetForPlayer()
        {
            // A tmpIndex of -1 means no asteroid was found, which sends control to the enemy
            // search at the end.
            tmpIndex = -1;
            //Find closest - mainly for when no targets surrounding
            GameGlobals.lstTempAsteroidTargets = GameGlobals.lstAsteroids.FindAll(u => u.IsDestroyed == false && (u.Position - GameGlobals.players[0].ship.Position).Length() < 200);

            //Target reset - solo target is kind of pointless
            //assign to closest available
            if (GameGlobals.lstTempAsteroidTargets.Count > 0)
            {
                // Only live asteroids within 200 units count. The closest is found again in
                // lstAsteroids by Position and becomes the target, with TargetIsHunter cleared.
                GameGlobals.lstTempAsteroidTargets.Sort(
                                              delegate(Asteroid u1, Asteroid u2)
                                              {
                                                  return (u1.Position - GameGlobals.players[0].ship.Position).Length().CompareTo((u2.Position - GameGlobals.players[0].ship.Position).Length());
                                              }
                                              );

                tmpIndex = GameGlobals.lstAsteroids.FindIndex(u => u.Position == GameGlobals.lstTempAsteroidTargets[0].Position);

                    GameGlobals.players[0].ship.targetPosition = GameGlobals.lstAsteroids[tmpIndex].Position;
                    GameGlobals.players[0].ship.AsteroidIndex = tmpIndex;
                    GameGlobals.players[0].ship.TargetIsHunter = false;
                    GameGlobals.PlayerTargetName = GameGlobals.lstAsteroids[tmpIndex].Name;
            }


            //Set to Enemy
            if (tmpIndex == -1)
            {
                // With no live asteroid within 200 units, the player targets the nearest enemy
                // instead.
                GetNewEnemyTargetForPlayer();
            }
        }

        /// <summary>
        /// Called from code when killed in pursuit - need new target
        /// </summary>
        private void GetNewEnemyTargetForPlayer()
        {
            //Spice hunter first
            int tmpSpiceHunterIndex = -1;
            // tmpIndex stays -1 if no enemy-faction player is alive. tmpSpiceHunterIndex stays -1
            // unless hunters are hunting and at least one is alive.
            tmpIndex = -1;

            // Hunters only count while SpiceHuntersHunting is set. The filter's "== false == true"
            // reads as (IsDestroyed == false) == true, so it keeps live hunters.
            if (GameGlobals.SpiceHuntersHunting)
            {
                lstTempPlayerTargets = GameGlobals.spicehunters.FindAll(u => u.ship.IsDestroyed == false == true);

                if (lstTempPlayerTargets.Count > 0)
                {
                    lstTempPlayerTargets.Sort(
                        delegate(Player u1, Player u2)
                        {
                            return (u1.ship.Position - GameGlobals.players[0].ship.Position).Length().CompareTo((u2.ship.Position - GameGlobals.players[0].ship.Position).Length());
                        }
                        );

                    tmpSpiceHunterIndex = GameGlobals.spicehunters.FindIndex(u => u.ship.Position == lstTempPlayerTargets[0].ship.Position);

                    // The closest hunter is targeted at once, and the player search below may
                    // replace it.
                    GameGlobals.players[0].ship.targetPosition = GameGlobals.spicehunters[tmpSpiceHunterIndex].ship.Position;
                    GameGlobals.players[0].ship.PlayerTargetIndex = tmpSpiceHunterIndex;
                    GameGlobals.players[0].ship.TargetIsHunter = true;
                    GameGlobals.PlayerTargetName = GameGlobals.spicehunters[tmpSpiceHunterIndex].ship.Name;

                }
            }
            
            // Candidates are live players of any faction other than the player's.
            lstTempPlayerTargets = GameGlobals.players.FindAll(u => u.playerFaction != GameGlobals.players[0].playerFaction && u.ship.IsDestroyed == false == true);

                if (lstTempPlayerTargets.Count > 0)
                {
                    lstTempPlayerTargets.Sort(
                        delegate(Player u1, Player u2)
                        {
                            return (u1.ship.Position - GameGlobals.players[0].ship.Position).Length().CompareTo((u2.ship.Position - GameGlobals.players[0].ship.Position).Length());
                        }
                        );

                    // The enemy player is found again by Position, like the hunter above. It
                    // replaces the hunter target only when no hunter was found or it is strictly
                    // closer, so ties keep the hunter. For example, hunter and enemy both at 80
                    // units keeps the hunter, while an enemy at 79 wins. If no enemy player is
                    // alive, any hunter target stands, and with neither the ship's target is
                    // unchanged.
                    tmpIndex = GameGlobals.players.FindIndex(u => u.ship.Position == lstTempPlayerTargets[0].ship.Position);

                    //Determine which is closer - NPC, or Spice Hunter?
                    if (tmpSpiceHunterIndex != -1 &&
                        (GameGlobals.players[tmpIndex].ship.Position - GameGlobals.players[0].ship.Position).Length() >= (GameGlobals.spicehunters[tmpSpiceHunterIndex].ship.Position - GameGlobals.players[0].ship.Position).Length())
                    {
                        //Do nothing because Spice Hunter is closer
                    }
                    else
                    {
                        GameGlobals.players[0].ship.targetPosition = GameGlobals.players[tmpIndex].ship.Position;
                        GameGlobals.players[0].ship.PlayerTargetIndex = tmpIndex;
                        GameGlobals.players[0].ship.TargetIsHunter = false;
                        GameGlobals.PlayerTargetName = GameGlobals.players[tmpIndex].ship.Name;
                    }
                }
        }

        /// <summary>
        /// Sends an AI ship gathering spice to the closest spice location
        /// </summary>
        private void GetNewSpiceLocationForAI(int i)
        {
            // Only an AI player whose mission goal is GatherSpice is redirected, and i indexes
            // GameGlobals.players.
            if (GameGlobals.players[i].mission.missionGoal == GameEnums.MissionGoal.GatherSpice)
            {

                // Only spice within 300 units counts. Sorting an empty list does nothing, and the
                // count check below then leaves the AI's state unchanged.
                lstTempOldSpice = GameGlobals.lstOldSpice.FindAll(u => (u.pos3D - GameGlobals.players[i].ship.Position).Length() < 300);

                lstTempOldSpice.Sort(
                    delegate(OldSpice u1, OldSpice u2)
                    {
                        return (u1.pos3D - GameGlobals.players[i].ship.Position).Length().CompareTo((u2.pos3D - GameGlobals.players[i].ship.Position).Length());
                    }
                    );

                if (lstTempOldSpice.Count > 0)
                {
                    // Fired is cleared before retargeting. The target then becomes the closest
                    // spice's pos3D, PlayerTargetName is emptied, and aistate switches to
                    // GatherSpice.
                    GameGlobals.players[i].ship.Fired = false; //Stop the current action before targetting new mission


                    GameGlobals.players[i].ship.targetPosition = lstTempOldSpice[0].pos3D;
                    GameGlobals.players[i].ship.PlayerTargetName = ""; //Set to empty to remove reporting
                    GameGlobals.players[i].aistate = GameEnums.AIState.GatherSpice;
                }
            }
        }

        #endregion

    }
}
