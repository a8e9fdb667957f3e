/*
 * Models one ship for either a player (indexed into GameGlobals.players) or, when IsHunter is set,
 * a spice hunter (indexed into GameGlobals.spicehunters), with shields that absorb damage before
 * the hull. Each Update while alive advances the hit-evasion timer and picks a shot angle, from
 * fireX/fireY in manual mode or by leading a target ship or asteroid. It fires when the refire
 * timer has run out and Fired is set, regenerates shields with dice rolls that can award XP, and
 * lays out the HUD bars that Draw renders. Once destroyed, the ship only counts toward Respawned.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Old_Space
{
    public class Ship : GameObject
    {
        public float TurnSpeed = 0.06f;
        /// <summary>
        /// Index into GameGlobals.lstAsteroids. The AsteroidIndex and PlayerTargetIndex setters
        /// keep at most one of the two target indexes set, using -1 for none.
        /// </summary>
        private int asteroidindex = -1;
        private int playertargetindex = -1;
        private float shipSpeed = 0.1f;
        public float shieldRegenRate = 1f; //seconds
        private float refireDelay = 0.5f;
        public float shotDamage = 10f;
        private float shotSpeed = 130f;
        private float shotRange = 1.1f;
        public ParticleManager particles;
        private ParticleEmitter emitter;
        public float CurrentRotationInput;
        public float CurrentVelocity;
        /// <summary>
        /// Indexes GameGlobals.spicehunters when IsHunter is true and GameGlobals.players
        /// otherwise. Index 0 with IsHunter false is treated as the local player for manual fire,
        /// XP messages and sound distance.
        /// </summary>
        public int playerindex = 0;
        public string PlayerTargetName;
        public string soundLaser = "Laser_Shoot18";
        private bool destroyed = false;
        public bool Respawned = false;
        public bool IsHunter = false;
        /// <summary>
        /// Selects whether playertargetindex indexes spicehunters or players.
        /// </summary>
        public bool TargetIsHunter = false;
        public bool IsSpice = false;

        private int respawnTime = 3;
        private TimeSpan tsRespawn;
        private Vector3 actualVelocity = Vector3.Zero;
        private int hullcurrent = 10;
        private int hullMax = 10;
        private int shieldscurrent = 10;
        private int shieldMax = 10;
        private int tmpIndex = -1;
        public int EvadingDodgeX = 5;
        public int EvadingDodgeY = 5;
        /// <summary>
        /// Measured in Update calls: evasion ends on the 101st update after a hit.
        /// </summary>
        private int EvadingTime = 100;
        public Vector3 shotColor = Color.Silver.ToVector3();
        private float lastShieldRegenTime = 0f;
        private float lastFireTime = 0f;
        private int XPAward = 0;
        private int XPAwardFactor = 0;
        private float percent = 0;
        //hit flash evading
        public bool Evading = false;
        public int EvadingTimeCount = 0;
        /// <summary>
        /// Aim input used only in manual weapon mode for player 0; Update turns it into ShotAngle
        /// with Atan2(fireY, fireX).
        /// </summary>
        public float fireX, fireY;

        //Vars for drawing Textures
        #region Vars for drawing
        private Vector2 posShipHull, posShipShields;
        private Rectangle rectShipShields, rectShipHull;
        private Vector3 posTempV3;
        private Vector3 posTempV3b;
        private Vector2 posTempV2;
        #endregion

        //Vars for creating projectiels;
        #region Vars for fireing
        private Vector3 projectileVelocity;
        private Matrix m;
        private float tempValue;
        public bool Fired = false;
        #endregion

        #region Vars for Collisions
        private BoundingSphere bSphere;
        #endregion

        #region Vars for turning ship meshes        
        public Model shipWeaponFire;
        public Vector3 targetposition;
        #endregion

        public override float MaxSpeed
        {
            get
            {
                return 0f;
            }
        }

        public int AsteroidIndex
        {
            get { return asteroidindex; }
            // Choosing an asteroid clears any ship target, e.g. setting AsteroidIndex = 4 leaves
            // PlayerTargetIndex at -1.
            set
            {
                asteroidindex = value;
                playertargetindex = -1;
            }
        }

        public int PlayerTargetIndex
        {
            get { return playertargetindex; }
            set
            {
                playertargetindex = value;
                asteroidindex = -1;
            }
        }

        /// <summary>
        /// Any change while not already evading starts a new evasion with a dodge offset in -10..9
        /// on each axis; hits during an evasion do not restart it. Reaching zero or below marks the
        /// ship destroyed, and only the first such hit resets the respawn timer and Respawned.
        /// </summary>
        public int HullCurrent
        {
            get { return hullcurrent; }
            set
            {
                // if hull just got hit up the DodgeX & DodgeY values
                if (value != hullcurrent && !Evading)
                {
                    Evading = true;
                    EvadingTimeCount = 0;
                    EvadingDodgeX = GameGlobals.randomGen.Next(-10, 10);
                    EvadingDodgeY = GameGlobals.randomGen.Next(-10, 10);
                }
                hullcurrent = value;
                if (hullcurrent <= 0)
                {
                    if (!this.destroyed)
                    {
                        tsRespawn = new TimeSpan();
                        Respawned = false;
                    }
                    this.destroyed = true;
                }
            }
        }

        public int HullMax
        {
            get { return hullMax; }
            set
            {
                hullMax = value;
                // Setting the maximum also refills the hull to it, which goes through HullCurrent
                // and can start an evasion.
                HullCurrent = value;
            }
        }

        /// <summary>
        /// Damage beyond the shields spills into the hull: with 3 shields, assigning -7 (a 10-point
        /// hit) takes 7 off the hull and leaves shields at 0. Values above ShieldsMax are clamped.
        /// The dodge range here is -100..99, wider than the hull's.
        /// </summary>
        public int ShieldsCurrent
        {
            get { return shieldscurrent; }
            set
            {
                if (value != shieldscurrent && !Evading)
                {
                    Evading = true;
                    EvadingTimeCount = 0;
                    EvadingDodgeX = GameGlobals.randomGen.Next(-100, 100);
                    EvadingDodgeY = GameGlobals.randomGen.Next(-100, 100);
                }
                this.shieldscurrent = value;

                if (this.shieldscurrent < 0)
                {
                    HullCurrent = HullCurrent + this.shieldscurrent;
                    this.shieldscurrent = 0;
                }
                else if (this.shieldscurrent > ShieldsMax)
                {
                    this.shieldscurrent = ShieldsMax;
                }
            }
        }

        public int ShieldsMax
        {
            get { return shieldMax; }
            set
            {
                shieldMax = value;
                // Like HullMax, this refills shields to the new maximum.
                ShieldsCurrent = value;
            }
        }

        /// <summary>
        /// For a non-hunter with a ship target, this refreshes the stored position from that
        /// target, a player or a hunter according to TargetIsHunter. Otherwise it returns whatever
        /// was last set or read.
        /// </summary>
        public Vector3 targetPosition
        {
            get 
            {
                if (!IsHunter && playertargetindex != -1 && TargetIsHunter == false)
                {
                    targetposition = GameGlobals.players[playertargetindex].ship.Position;
                }
                else if (!IsHunter && playertargetindex != -1 && TargetIsHunter == true)
                {
                    targetposition = GameGlobals.spicehunters[playertargetindex].ship.Position;
                }

                return targetposition;
            }
            set { targetposition = value; }
        }

        public float LastShieldRegenTime
        {
            get { return lastShieldRegenTime; }
            set { lastShieldRegenTime = value; }
        }

        public float LastFireTime
        {
            get { return lastFireTime; }
            set { lastFireTime = value; }
        }

        public float RefireDelay
        {
            get { return refireDelay; }
            set { refireDelay = value; }
        }

        /// <summary>
        /// The radius comes from LoadContent, and the center is moved to the current position on
        /// each read. The returned struct copy is only current at that moment.
        /// </summary>
        public BoundingSphere BSphere
        {
            get
            {
                bSphere.Center = base.Position;
                return bSphere;
            }
        }

        public bool IsDestroyed
        {
            get { return destroyed; }
            // Assigning any value also clears Respawned.
            set { this.destroyed = value; Respawned = false; }
        }

        private Vector2 posNameText;

        //aimed shot direction
        public float ShotAngle = 0f;

        public Ship(Vector3 startposition, String modelAssetName, string name, ParticleManager particles)
            : base(modelAssetName, name)
        {
            this.particles = particles;

            base.Position = startposition;
            this.destroyed = false;

            rectShipHull = new Rectangle(0, 0, GameGlobals.texBar.Width, GameGlobals.texBar.Height);
            rectShipShields = new Rectangle(0, 0, GameGlobals.texBar.Width, GameGlobals.texBar.Height);

            // The engine emitter starts at the start position and is moved by each Update while
            // the ship is moving.
            emitter = particles.CreateEngineEmitter(Position);
        }

        /// <summary>
        /// Converts a stick direction to an angle measured from +Y and wrapped to [-π, π]. For
        /// example, x = 0, y = 1 gives Atan2 = 90°, minus 90° = 0; x = 1, y = 0 gives -90° in
        /// radians.
        /// </summary>
        public void SetShotAngle(float x, float y)
        {
            ShotAngle = MathHelper.WrapAngle((float)Math.Atan2(y, x) + MathHelper.ToRadians(-90));
        }

        public virtual void LoadContent()
        {
            // Takes the first mesh's bounding sphere, so BSphere depends on this having run.
            bSphere = modelAsset.CrosswalkModel.Meshes[0].BoundingSphere;
        }

        MessageAlert tmpMessageAlert;
        Vector3 posTmp;

        /// <summary>
        /// While destroyed, the only ship-specific work is advancing the respawn timer; base.Update
        /// runs in both states.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            if (!destroyed)
            {
                if (Evading)
                {
                    EvadingTimeCount++;
                    if (EvadingTimeCount > EvadingTime)
                    {
                        Evading = false;
                    }
                }
                // Starts from the tracked target's current position; the leading code below may
                // replace or offset it.
                posTempV3 = targetPosition;
                //Set position temporarily to target position, if you have a player target index of -1 then keep detected target the same as the asteroid you have selected.
                #region Shoot Towards Position? Choose a target
                if (GameGlobals.NoProtection && playerindex == 0 && !IsHunter)//no Ship AI "arbitrary weapons control mode"
                {
                    // Manual mode for the local player: the angle comes straight from the aim
                    // input, with no lead and no gradual turn.
                    ShotAngle = MathHelper.WrapAngle((float)Math.Atan2(fireY, fireX));
                }
                else
                {

                    if (PlayerTargetIndex != -1)
                    {
                        if (IsHunter)
                        {
                            // A hunter's targetPosition getter does not refresh, so the target
                            // player's position is read here directly.
                            posTempV3 = GameGlobals.players[PlayerTargetIndex].ship.Position;
                        }
                        #region Shooting at a moving target
                        //http://www.gamedev.net/community/forums/topic.asp?topic_id=441695
                        //Set turret to shoot at a moving target.
                        // A*x^2 + B*x + C = 0 where
                        // A = Dot(VelT,VelT) - ShotSpeed^2
                        // B = 2 * Dot(VelT,(P0-P0T))
                        // C = Dot((P0T-P0), (P0T-P0))
                        float A = 0, B = 0, C = 0;
                        // Traced for a stationary target at distance d: A = -shotSpeed², B = 0, C
                        // = d², so x = -2·shotSpeed·d / (-2·shotSpeed²) = d / shotSpeed. For
                        // example, 260 / 130 = 2 seconds, and the aim point gets no offset. When
                        // the target is slower than shotSpeed, A is negative and the square root's
                        // argument is non-negative.
                        if (TargetIsHunter)
                        {
                            A = Vector3.Dot(GameGlobals.spicehunters[PlayerTargetIndex].ship.Velocity, GameGlobals.spicehunters[PlayerTargetIndex].ship.Velocity) - (shotSpeed * shotSpeed);
                            B = 2 * Vector3.Dot(GameGlobals.spicehunters[PlayerTargetIndex].ship.Velocity, Position - GameGlobals.spicehunters[PlayerTargetIndex].ship.Position);
                            C = Vector3.Dot((Position - GameGlobals.spicehunters[PlayerTargetIndex].ship.Position), (Position - GameGlobals.spicehunters[PlayerTargetIndex].ship.Position));
                        }
                        else
                        {
                            A = Vector3.Dot(GameGlobals.players[PlayerTargetIndex].ship.Velocity, GameGlobals.players[PlayerTargetIndex].ship.Velocity) - (shotSpeed * shotSpeed);
                            B = 2 * Vector3.Dot(GameGlobals.players[PlayerTargetIndex].ship.Velocity, Position - GameGlobals.players[PlayerTargetIndex].ship.Position);
                            C = Vector3.Dot((Position - GameGlobals.players[PlayerTargetIndex].ship.Position), (Position - GameGlobals.players[PlayerTargetIndex].ship.Position));
                        }

                        // solve quadratic formula with a=A, b=-B, c=C, taking the positive root
                        float x = (B - (float)Math.Sqrt(B * B - 4 * A * C)) / (2 * A);
                        // Moves the aim point along the target's velocity by x, the computed
                        // interception time.
                        if (TargetIsHunter)
                        {
                            posTempV3 += x * GameGlobals.spicehunters[PlayerTargetIndex].ship.Velocity;
                        }
                        else
                        {
                            posTempV3 += x * GameGlobals.players[PlayerTargetIndex].ship.Velocity;
                        }
                        #endregion
                    }
                    else if (IsHunter && AsteroidIndex != -1 && GameGlobals.spicehunters[playerindex].ship.PlayerTargetName != null)
                    {
                        AsteroidIndex = GameGlobals.lstAsteroids.FindIndex(delegate(Asteroid u)
                        {
                            return u.Name == GameGlobals.spicehunters[playerindex].ship.PlayerTargetName;
                        });

                        if (AsteroidIndex != -1)
                        {
                            posTempV3 = GameGlobals.lstAsteroids[AsteroidIndex].Position;
                            GameGlobals.spicehunters[playerindex].ship.Fired = true;
                        }
                        else
                        {
                            GameGlobals.spicehunters[playerindex].ship.Fired = false;
                        }
                    }

                    // Turns the current ShotAngle toward the chosen point through
                    // GameGlobals.GetRotationAngleTurnTowardTarget; with no target, the point is
                    // the last stored targetPosition.
                    ShotAngle = GameGlobals.GetRotationAngleTurnTowardTarget(Position, posTempV3, ShotAngle, 360f);
                }
                    #endregion
      
                    #region Update Local M position matrix for ship weapon fire meshes.
                    // m.Forward is used below to derive the shot direction from ShotAngle.
                    m = Matrix.CreateRotationX(MathHelper.ToRadians(90)) * Matrix.CreateRotationZ(ShotAngle);
                    #endregion

                    #region Vars for logic and textures
                    //Get SecondsSinceLastFrame time for logic
                    float SecondsSinceLastFrame = (float)gameTime.ElapsedGameTime.TotalSeconds;
                    //decrease time till next shot is fired.
                    LastFireTime -= SecondsSinceLastFrame;
                    // Both timers count down by frame time and can go negative until they are
                    // reset.
                    lastShieldRegenTime -= SecondsSinceLastFrame;
                    #endregion

                    int NumberOfRolls;
                    int AccuracyRolled;
                    int ResistanceValue;

                    #region Shoot
                    // Fires only when the refire timer has run out and Fired is set. Fired comes
                    // from other code, or for hunters from the asteroid lookup above.
                    if (LastFireTime <= 0 && Fired)
                {
                    // Takes m.Forward's X and Y swapped with one sign flipped, a quarter turn in
                    // the XY plane. It scales that to shotSpeed (130) and adds actualVelocity.
                    projectileVelocity = new Vector3(m.Forward.Y, -m.Forward.X, 0) * shotSpeed + actualVelocity;

                    GameGlobals.Shots.FireShot(shipWeaponFire, projectileVelocity, shotRange, shotDamage,
                        playerindex, shotColor, asteroidindex, playertargetindex, IsHunter, TargetIsHunter);
                    if (IsHunter)
                    {
                        // Technique shortens the delay: Technique 10 gives 0.5 - 10 / 50 = 0.3
                        // seconds between shots.
                        LastFireTime = refireDelay - (GameGlobals.spicehunters[playerindex].Technique / 50f);
                    }
                    else
                    {
                        LastFireTime = refireDelay - (GameGlobals.players[playerindex].Technique / 50f);
                    }

                    #region Ship Audio
                    //sound only play when near main player ship
                    if (Vector3.Distance(base.Position, GameGlobals.players[0].ship.Position) < 150.0f)
                    {
                        // Plays only when this ship is within 150 units of player 0's ship.
                        MusicManager.Play(soundLaser);
                    }
                    #endregion
                }
                #endregion
                #region Do Shield Recharging

                // Shield regeneration runs on its own timer, reset like the refire timer to
                // shieldRegenRate minus Technique / 50.
                if (LastShieldRegenTime <= 0)
                {
                    if(IsHunter)
                    {
                        lastShieldRegenTime = shieldRegenRate - (GameGlobals.spicehunters[playerindex].Technique / 50f);
                    }
                    else
                    {
                        lastShieldRegenTime = shieldRegenRate - (GameGlobals.players[playerindex].Technique / 50f);
                    }
                    //roll dice to recharge
                    AccuracyRolled = GameGlobals.RollDual20();
                    //Rolling dual 20 side dices
                    //Roll extra Dice depending on Technique
                    if (IsHunter)
                    {
                        // Random.Next(n) returns 0..n-1, so Technique 5 gives up to 4 extra rolls,
                        // and only the highest roll is kept.
                        NumberOfRolls = GameGlobals.randomGen.Next(GameGlobals.spicehunters[playerindex].Technique);
                    }
                    else
                    {
                        NumberOfRolls = GameGlobals.randomGen.Next(GameGlobals.players[playerindex].Technique);
                    }
                    for (int i = 0; i < NumberOfRolls; i++)
                    {
                        ResistanceValue = GameGlobals.RollDual20();
                        if (ResistanceValue > AccuracyRolled)
                        {
                            AccuracyRolled = ResistanceValue;
                        }
                    }

                    //Ship Resistance
                    if (IsHunter)
                    {
                        AccuracyRolled = AccuracyRolled + GameGlobals.spicehunters[playerindex].Resistance;
                    }
                    else
                    {
                        AccuracyRolled = AccuracyRolled + GameGlobals.players[playerindex].Resistance;
                    }

                    // The roll plus Resistance, floored at 0, becomes a fraction by ×10 then /100.
                    // A total of 8 gives percent 0.8, so 80% of GameGlobals.ShieldRegen is
                    // restored, but never fewer than 2 points.
                    if (AccuracyRolled < 0)
                    {
                        AccuracyRolled = 0;
                    }
                    AccuracyRolled *= 10;
                    percent = AccuracyRolled / 100f;

                    int PointToRegenShields = (int)(percent * GameGlobals.ShieldRegen);
                    if (PointToRegenShields < 2)
                    {
                        PointToRegenShields = 2;
                    }

                    XPAward = 0;
                    // Nothing is restored and no XP is given when shields are already full; the
                    // ShieldsCurrent setter clamps any overshoot to ShieldsMax.
                    if (ShieldsCurrent < ShieldsMax)
                    {
                        ShieldsCurrent += PointToRegenShields;
                        // Base XP is percent × 10 truncated, e.g. 8 for percent 0.8.
                        XPAward = (int)(percent * 10);
                        if (IsHunter)
                        {
                            NumberOfRolls = GameGlobals.spicehunters[playerindex].Smarts;
                        }
                        else
                        {
                            NumberOfRolls = GameGlobals.players[playerindex].Smarts;
                        }

                        // With Smarts above 0, a second roll plus Smarts is clamped to 0..10 and
                        // adds percent × 5. For example, a total of 7 gives 0.7 × 5 = 3 after
                        // truncation.
                        if (NumberOfRolls > 0)
                        {
                            AccuracyRolled = GameGlobals.RollDual20();
                            AccuracyRolled = AccuracyRolled + NumberOfRolls;
                            if (AccuracyRolled > 10)
                            {
                                AccuracyRolled = 10;
                            }
                            else if (AccuracyRolled < 0)
                            {
                                AccuracyRolled = 0;
                            }
                            AccuracyRolled *= 10;
                            percent = AccuracyRolled / 100f;
                            XPAward = XPAward + (int)(percent * 5);
                        }

                        String s = "shield use xp:" + XPAward;
                        // The floating XP text appears only for the local player, at the ship's
                        // projected screen position. XP itself is credited to hunters and players
                        // alike.
                        if (XPAward > 0 && playerindex == 0 && !IsHunter)
                        {
                            tmpMessageAlert = new MessageAlert();
                            tmpMessageAlert.MessageColor = new Color(GameGlobals.players[playerindex].playerFactionColor.R,
                                GameGlobals.players[playerindex].playerFactionColor.G, GameGlobals.players[playerindex].playerFactionColor.B, (byte)GameGlobals.MessageColorAlphaStart);
                            posTmp = base.Position;
                            tmpMessageAlert.MessageLocation = GameGlobals.Get2DPositionFrom3DPosition(ref posTmp,
                                ref GameGlobals.SASData.View, ref GameGlobals.SASData.Projection);
                            tmpMessageAlert.MessageShowTime = GameGlobals.MessageShowTime;
                            tmpMessageAlert.MessageText = s;
                            tmpMessageAlert.SecondsShown = 0;
                            GameGlobals.lstMessageAlerts.Add(tmpMessageAlert);
                        }

                        if(IsHunter)
                        {
                            GameGlobals.spicehunters[playerindex].XP += XPAward;
                        }
                        else
                        {
                            GameGlobals.players[playerindex].XP += XPAward;
                        }
                    }
                }
                
                #endregion

                #region Ship HUD
                //3d bars positioned and sized above the 3d ship.
                //Get 2d screenspace position from 3d space
                posTempV3 = Position;
                posTempV2 = GameGlobals.Get2DPositionFrom3DPosition(ref posTempV3, ref GameGlobals.SASData.View,
                                                                    ref GameGlobals.SASData.Projection);

                //Shields Bar
                tempValue = (float)ShieldsCurrent / ShieldsMax;
                // Bar widths scale the border texture width by the current/max ratio: 5 of 10
                // shields on a 100-pixel border gives a 50-pixel fill. The shield bar sits 30
                // pixels below the ship's projected point, horizontally centered on it.
                posShipShields.X = posTempV2.X - GameGlobals.texBarBorder.Width / 2;
                posShipShields.Y = posTempV2.Y + 30;
                rectShipShields.X = (int)posShipShields.X;
                rectShipShields.Y = (int)posShipShields.Y;
                rectShipShields.Width = (int)(GameGlobals.texBarBorder.Width * tempValue);

                //HullCurrent Bar
                tempValue = (float)HullCurrent / HullMax;
                posShipHull.X = posShipShields.X;
                // The hull bar goes directly under the shield bar with a 2-pixel gap, and the name
                // one line below that.
                posShipHull.Y = posShipShields.Y + GameGlobals.texBarBorder.Height + 2;
                rectShipHull.X = (int)posShipHull.X;
                rectShipHull.Y = (int)posShipHull.Y;
                rectShipHull.Width = (int)(GameGlobals.texBarBorder.Width * tempValue);

                //ShipName position
                posNameText.X = posTempV2.X;
                posNameText.Y = rectShipHull.Y + 2 + GameGlobals.labelFont.LineSpacing;
                #endregion

                // The engine trail updates only above a speed of 0.2. It emits from a point behind
                // the ship, offset by velocity times the owner's LevelIndex.
                if (Velocity.Length() > (0.2f))
                {
                    if (IsHunter)
                    {
                        emitter.Update(gameTime, Position - (Velocity * GameGlobals.spicehunters[playerindex].LevelIndex));
                    }
                    else
                    {
                        emitter.Update(gameTime, Position - (Velocity * GameGlobals.players[playerindex].LevelIndex));
                    }
                }
            }
                //This ship is destroyed, start the respawn process.
                #region Respawn
            if (destroyed)
            {
                // Adds the Milliseconds component of each frame's elapsed time.
                tsRespawn = tsRespawn.Add(new TimeSpan(0, 0, 0, 0, gameTime.ElapsedGameTime.Milliseconds));
                // Seconds is the seconds component of the TimeSpan (0–59), so with respawnTime 3
                // the flag turns true once three seconds have accumulated.
                if (tsRespawn.Seconds >= respawnTime)
                {
                    Respawned = true;
                }
            }
            #endregion

            base.Update(gameTime);
        }
        #region Draw
        public override void Draw(GameTime gameTime)
        {
            // The ship, destroyed or not, is drawn unless it is destroyed while player 0's mission
            // has the HeadToMakeoutNebula goal with status Completed.
            if (!destroyed || GameGlobals.players[0].mission == null || GameGlobals.players[0].mission.missionGoal != GameEnums.MissionGoal.HeadToMakeoutNebula || GameGlobals.players[0].mission.missionStatus != GameEnums.MissionStatus.Completed)
            {
                base.Draw(gameTime);

                // The HUD overlay is skipped during the end-game animation, while the model itself
                // still draws.
                if (GameGlobals.currentGameState != GameEnums.GameState.EndGameAnimation)
                {
                    GameGlobals.spriteBatch.Begin();

                    // Spice ships show only their name, in player 0's faction color, with no bars.
                    if (IsSpice)
                    {
                        //name
                        GameGlobals.DrawCenteredText(GameGlobals.spriteBatch, GameGlobals.labelFont, Name, posNameText, GameGlobals.players[0].playerFactionColor);
                    }
                    else
                    {
                        //Ships: Shields & hulls health, name.
                        GameGlobals.spriteBatch.Draw(GameGlobals.texBar, rectShipShields, GameGlobals.colorShields);
                        GameGlobals.spriteBatch.Draw(GameGlobals.texBarBorder, posShipShields, GameGlobals.players[0].playerFactionColor);

                        GameGlobals.spriteBatch.Draw(GameGlobals.texBar, rectShipHull, GameGlobals.colorHealth);
                        GameGlobals.spriteBatch.Draw(GameGlobals.texBarBorder, posShipHull, GameGlobals.players[0].playerFactionColor);

                        //name
                        if (IsHunter)
                        {
                            GameGlobals.DrawCenteredText(GameGlobals.spriteBatch, GameGlobals.labelFont, Name, posNameText, GameGlobals.spicehunters[playerindex].playerFactionColor);
                        }
                        else
                        {
                            // Player ships prefix the name with the owner's FactionRank and use
                            // the owner's color, while bar borders always use player 0's faction
                            // color.
                            GameGlobals.DrawCenteredText(GameGlobals.spriteBatch, GameGlobals.labelFont, GameGlobals.players[playerindex].FactionRank + " " + Name, posNameText, GameGlobals.players[playerindex].playerFactionColor);
                        }
                    }

                    GameGlobals.spriteBatch.End();
                }
            }
        }
        #endregion
    }
}
