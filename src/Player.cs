/*
 * Player keeps one player's faction, rank, stats and XP, and moves that player's ship each frame.
 * Setting playerFaction resets LevelIndex to 0 and picks the faction color and first rank name,
 * while AdvanceRank steps LevelIndex up to 7 and refreshes the rank name. The XP setter raises
 * IncreaseStat when the total crosses into a higher level band. Both UpdateShip overloads use the
 * same movement: turn toward a target, thrust along the facing, move by velocity, then damp
 * velocity by 5%. Both dereference ship, so it must be assigned before either is called.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace Old_Space
{
    class Player
    {
        #region Game Related Propertys and Data
        internal GamePadState lastState;
        GameEnums.FactionType playerfaction;
        internal string Name;
        internal string FactionRank;
        /// <summary>
        /// AdvanceRank clamps this to 7, and every faction assignment puts it back to 0.
        /// </summary>
        internal int LevelIndex; //0-7
        public PlayerIndex playerIndex;
        internal string FactionName;
        /// <summary>
        /// Scratch values used only inside the XP setter to compare level bands.
        /// </summary>
        int tmpXP1 = 0, tmpXP2 = 0;
        /// <summary>
        /// Scratch point shared by both UpdateShip overloads, overwritten on each call.
        /// </summary>
        Vector3 target;
        float tmpFloat = 0.0f;
        int xp = 0;

        internal GameEnums.AIState aistate = GameEnums.AIState.Idle;
        internal bool IncreaseStat = false;
        internal int Smarts = 0;
        internal int Maneuverability = 0;
        internal int Attack = 0;
        internal int Resistance = 0;
        internal int Technique = 0;
        internal Mission mission = null;
        internal int RankProgress = 0;
        internal int NumberOfLives = 0;
        internal Ship ship;

        internal int XP
        {
            get { return xp; }
            set
            {
                // Integer division gives the level band. If LevelAdvancementXP were 100, going
                // from 90 to 210 compares band 0 with band 2 and sets the flag once, even though
                // two bands were crossed.
                tmpXP1 = xp / GameGlobals.LevelAdvancementXP;
                tmpXP2 = value / GameGlobals.LevelAdvancementXP;

                xp = value;
                // The setter only ever sets the flag, so it stays true until Reset clears it.
                if (tmpXP2 > tmpXP1) IncreaseStat = true;
            }
        }
       
        public GameEnums.FactionType playerFaction
        {
            get { return playerfaction; }
            set
            {

                playerfaction = value;
                FactionName = GameEnums.FactionName(value);
                // Any faction change, even to the same faction, drops the rank back to the first
                // one.
                LevelIndex = 0;

                switch (value)
                {
                    case GameEnums.FactionType.Cyprus:
                        playerFactionColor = GameGlobals.colorCyprus;
                        FactionRank = GameEnums.GetCyprusRank((GameEnums.CyprusRank)LevelIndex);
                        break;
                    case GameEnums.FactionType.Denali:
                                playerFactionColor = GameGlobals.colorDenali;
                                FactionRank = GameEnums.GetDenaliRank((GameEnums.DenaliRank)LevelIndex);
                        break;
                    case GameEnums.FactionType.Fiji:
                        playerFactionColor = GameGlobals.colorFiji;
                        FactionRank = GameEnums.GetFijiRank((GameEnums.FijiRank)LevelIndex);
                        break;
                    case GameEnums.FactionType.Matterhorn:
                                playerFactionColor = GameGlobals.colorMatterhorn;
                                FactionRank = GameEnums.GetMatterhornRank((GameEnums.MatterhornRank)LevelIndex);
                        break;
                    case GameEnums.FactionType.SpiceHunter:
                        playerFactionColor = GameGlobals.colorSpiceHunter;
                        FactionRank = GameEnums.GetSpiceHunterRank((GameEnums.SpiceHunterRank)LevelIndex);
                        break;
                    // Nebula, like unlisted values, keeps the previous color and FactionRank.
                    case GameEnums.FactionType.Nebula:
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// This initializer runs before the constructor body, so the constructor's faction
        /// assignment overwrites it.
        /// </summary>
        internal Color playerFactionColor = GameGlobals.colorCyprus;
        #endregion
#region Constructors
        /// <summary>
        /// Default Constructor
        /// </summary>
        public Player()
        {
            // Going through the setter fills FactionName, color and rank before Reset runs.
            playerFaction = GameEnums.FactionType.Cyprus;
            Reset();
        }
#endregion

#region Private Properties

        /// <summary>
        /// Resets the game variables for this player.
        /// </summary>
        public void Reset()
        {
            // Reassigning the current faction through the setter resets LevelIndex to 0 and the
            // rank name to the first one.
            playerFaction = playerfaction;
            // Setting 0 can never reach a higher band, so the setter does not raise IncreaseStat
            // here. NumberOfLives is left unchanged by Reset.
            XP = 0;
            Smarts = 0;
            Maneuverability = 0;
            Attack = 0;
            Resistance = 0;
            Technique = 0;
            RankProgress = 0;
            IncreaseStat = false;
            mission = null;

        }
#endregion

#region Private Methods

        /// <summary>
        /// Update the controlled ship's position and heading for this player.
        /// </summary>
        /// <param name="rotationInput"></param>
        public void UpdateShip(Vector2 rotationInput, Vector2 firingInput) 
        {
            
            //set power
            float power = Math.Abs(rotationInput.X);
            // The thrust multiplier is the larger absolute stick component, so a stick at (0.3,
            // -0.8) thrusts at 0.8.
            float tmpY = Math.Abs(rotationInput.Y);
            float multiplier = power;
            if (tmpY > power) multiplier = tmpY;

            // Aiming at the stick offset from the ship's position turns the ship toward the stick
            // direction.
            target = ship.Position + new Vector3(rotationInput.X, rotationInput.Y, 0);
            
            //handle rotation of the ship
            if (GameGlobals.currentGameState == GameEnums.GameState.EndGameAnimation)
            {
                //Turn really fast at end
                ship.Rotation = GameGlobals.GetRotationAngleTurnTowardTarget(ship.Position, target, ship.Rotation, 360);
            }
            else
            {
                ship.Rotation = GameGlobals.GetRotationAngleTurnTowardTarget(ship.Position, target, ship.Rotation, ship.TurnSpeed);

            }

            //update player velocely
            tmpFloat = ship.Speed + (Maneuverability / 50);
            // Maneuverability / 50 is integer division, so 49 adds 0 and 120 adds 2 to speed.
            // Thrust follows the forward vector turned a quarter turn in the XY plane.
            ship.Velocity += new Vector3(ship.RotationMatrix.Forward.Y, -ship.RotationMatrix.Forward.X, 0) * tmpFloat * multiplier;

            //Handle translation of the ship
            ship.Position = ship.Position + ship.Velocity;

            //cut down speed of vel..dampening
            ship.Velocity *= 0.95f;

            //handle firing of ship
            ship.fireX = firingInput.X;
            ship.fireY = firingInput.Y;
        }

        /// <summary>
        /// Update the controlled ship's position and heading for this player.
        /// </summary>
        /// <param name="targetLocation"></param>
        public void UpdateShip(Vector3 targetLocation, float velocity)
        {
          
            //handle rotation of the ship
                if (!ship.IsDestroyed)
                {
                    //AI ships Evade a target differently
                    if (ship.playerindex != 0 && ship.Evading == true && ship.IsHunter == false ||
                        ship.IsSpice == true && ship.Evading == true)
                    {
                        // && binds tighter than ||, so this branch runs for an evading non-hunter
                        // AI ship, or for any evading spice ship, and aims at the target shifted
                        // by the ship's dodge offsets.
                        target.X = targetLocation.X + ship.EvadingDodgeX;
                        target.Y = targetLocation.Y + ship.EvadingDodgeY;
                        target.Z = 0;
                        ship.Rotation = GameGlobals.GetRotationAngleTurnTowardTarget(ship.Position,
                            target, ship.Rotation, ship.TurnSpeed);
                    }
                    else
                    {
                        ship.Rotation = GameGlobals.GetRotationAngleTurnTowardTarget(ship.Position,
                            targetLocation, ship.Rotation, ship.TurnSpeed);
                    }

                    //update player velocely
                    tmpFloat = ship.Speed + (Maneuverability / 50);
                    // Speed appears twice here, once inside tmpFloat and once in the multiplier,
                    // so thrust grows roughly with the square of ship.Speed times velocity.
                    ship.Velocity += new Vector3(ship.RotationMatrix.Forward.Y, -ship.RotationMatrix.Forward.X, 0) * tmpFloat * (ship.Speed * velocity);

                    //Handle translation of the ship
                    ship.Position = ship.Position + ship.Velocity;

                    //cut down speed of vel..dampening
                    ship.Velocity *= 0.95f;
                }
        }

        /// <summary>
        /// Only LevelIndex and the rank name change here. XP and IncreaseStat are left alone, and
        /// Nebula or unlisted factions get no new rank name.
        /// </summary>
        public void AdvanceRank()
        {
            LevelIndex++;

            // At the top rank, further calls recompute the same rank name.
            if (LevelIndex > 7)
            {
                LevelIndex = 7;
            }

            switch (playerfaction)
            {
                case GameEnums.FactionType.Cyprus:
                    FactionRank = GameEnums.GetCyprusRank((GameEnums.CyprusRank)LevelIndex);
                    break;
                case GameEnums.FactionType.Denali:
                    FactionRank = GameEnums.GetDenaliRank((GameEnums.DenaliRank)LevelIndex);
                    break;
                case GameEnums.FactionType.Fiji:
                    FactionRank = GameEnums.GetFijiRank((GameEnums.FijiRank)LevelIndex);
                    break;
                case GameEnums.FactionType.Matterhorn:
                    FactionRank = GameEnums.GetMatterhornRank((GameEnums.MatterhornRank)LevelIndex);
                    break;
                case GameEnums.FactionType.SpiceHunter:
                    FactionRank = GameEnums.GetSpiceHunterRank((GameEnums.SpiceHunterRank)LevelIndex);
                    break;
                default:
                    break;
            }
        }

        #endregion
    }
}
