/*
 * Simulates one projectile fired either by an entry in GameGlobals.players or by a spice hunter.
 * Initialize copies the shooter's position, colour and damage and records any target. Update is
 * then called each frame: it moves the shot and, when GameGlobals.NoProtection is set, retargets
 * it onto any ship or asteroid it passes close to. On contact it resolves the hit with dice rolls
 * that change hull or shields, XP, missions and player targeting, all held in GameGlobals. Update
 * returns false once the shot has made contact or run out of time, so the caller can drop it. Draw
 * paints it as a tinted 2D sprite at its projected screen position.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using XSIXNARuntime;

namespace Old_Space
{
	public class WeaponFire
	{
		private Model boltModel;
		/// <summary>
		/// Screen-space square used by Draw; its size is fixed in Initialize and its X and Y are
		/// re-projected from position every Update.
		/// </summary>
		private Rectangle rectBullet;
		private Vector3 position;
		private Vector3 velocity;
		private Quaternion rotation;
		private Vector3 shotColor;
		/// <summary>
		/// Seconds of flight left; Update subtracts the frame time and retires the shot at zero or
		/// below, and Hit sets it to zero directly.
		/// </summary>
		private float timeRemaining = 0;
		private float shotRotation;
		private float damage;

		/// <summary>
		/// Cached asteroid position, used as the aim point only when playertargetindex is -1; it is
		/// also how Update finds the asteroid again by position equality.
		/// </summary>
		private Vector3 target;
		/// <summary>
		/// Set by Update on the frame the shot resolves; the caller reads these three flags to
		/// choose which explosion to show, and Initialize clears them.
		/// </summary>
		internal bool ShowExplosion = false;
		internal bool ShowBigExplosion = false;
        internal bool ShowAsteroidExplosion = false;
		/// <summary>
		/// TargetIsHunter selects spicehunters instead of players when indexing with
		/// playertargetindex; IsHunter does the same for playerindex, the shooter.
		/// </summary>
		private bool TargetIsHunter = false;
        private bool IsHunter = false;
		/// <summary>
		/// Index of the shooter in GameGlobals.players, or in GameGlobals.spicehunters when
		/// IsHunter is true.
		/// </summary>
		internal int playerindex;
        /// <summary>
        /// -1 means no asteroid target; the hit branch in Update runs the asteroid branch whenever
        /// this is not -1, before checking ship targets.
        /// </summary>
        private int asteroidindex;
		/// <summary>
		/// -1 means no ship target; any other value makes the Target property follow that ship's
		/// live position.
		/// </summary>
		private int playertargetindex;

		/// <summary>
		/// Scratch values for the current hit; they are reassigned with each roll, so they carry no
		/// meaning between frames.
		/// </summary>
		private int attackRoll;
		private int attackDamage;
		private int bonusAttackRoll;
		private int evadeRoll;

		//XP
		private int XPAward = 0;
		private int XPAwardFactor = 0;

		/// <summary>
		/// Shared scratch fields reused across unrelated steps of Update (found indices, stats,
		/// alert objects, projected positions).
		/// </summary>
		private int tmpInt = 0;
		private float percent = 0.0f;
		private MessageAlert tmpMessageAlert;
		private Vector3 posTmp;
		private Vector2 posTmpV2;
		private string strXPMessage;

		private Matrix worldMatrix;
		private XSIAnimationData l_Animations;
		private Matrix[] transforms;
		private Matrix[] bones;
		private BoundingSphere bSphere;
		private BasicEffect basiceffect;

		private Color colorBullet = GameGlobals.colorCyprus;

		public float Damage
		{
			get {
				return damage;
			}
		}
		public Vector3 Position
		{
			get {
				return position;
			}
		}
		public Vector3 Velocity
		{
			get {
				return velocity;
			}
		}
		/// <summary>
		/// Ship targets are read live so a moving ship can still be hit; an asteroid target uses
		/// the position cached in target.
		/// </summary>
		public Vector3 Target
		{
			get
			{
				if (playertargetindex != -1)
                {
					if(TargetIsHunter)
					{
						return GameGlobals.spicehunters[playertargetindex].ship.Position;
					}
					else
					{
						return GameGlobals.players[playertargetindex].ship.Position;
					}
                }
                else
                {
                    return target;
                }
			}
		}
		/// <summary>
		/// The sphere's centre is refreshed from position on each read; its radius is whatever
		/// bSphere already holds.
		/// </summary>
		public BoundingSphere BSphere
		{
			get
			{
				bSphere.Center = position;
				return bSphere;
			}
		}

		public WeaponFire()
		{
		}

		/// <summary>
		/// Re-arms the object for a new shot, resetting flags and targets; the shooter at
		/// playerIndex must already exist in the list that ishunter selects, since its ship
		/// supplies position, angle and damage.
		/// </summary>
		public void Initialize(Vector3 velocity, float damage, float duration, int playerIndex, Vector3 shotcolor,int asteroidIndex, int playerTargetIndex,bool ishunter,bool targetishunter)
		{
			playerindex = playerIndex;
            IsHunter = ishunter;
			TargetIsHunter = targetishunter;
			// Hunter shots always use the hunter colour; other shots take their faction's colour,
			// and a faction with no case here keeps the previous colorBullet.
			if (IsHunter)
			{
				colorBullet = GameGlobals.colorSpiceHunter;
			}
			else
			{
				switch (GameGlobals.players[playerindex].playerFaction)
				{
					case GameEnums.FactionType.Cyprus:
						colorBullet = GameGlobals.colorCyprus;
						break;
					case GameEnums.FactionType.Denali:
						colorBullet = GameGlobals.colorDenali;
						break;
					case GameEnums.FactionType.Fiji:
						colorBullet = GameGlobals.colorFiji;
						break;
					case GameEnums.FactionType.Matterhorn:
						colorBullet = GameGlobals.colorMatterhorn;
						break;
				}
			}
			this.velocity = velocity;
			timeRemaining = duration;
			if (IsHunter)
			{
				position = GameGlobals.spicehunters[playerindex].ship.Position;
				shotRotation = GameGlobals.spicehunters[playerindex].ship.ShotAngle;
			}
			else
			{
				position = GameGlobals.players[playerindex].ship.Position;
				shotRotation = GameGlobals.players[playerindex].ship.ShotAngle;
			}
            this.damage = damage;
			asteroidindex = asteroidIndex;
			playertargetindex = playerTargetIndex;
            // The target position is only cached when the asteroid index is in range; otherwise
            // target keeps whatever it held before.
            if (asteroidIndex != -1 && asteroidindex < GameGlobals.lstAsteroids.Count)
			{
				target = GameGlobals.lstAsteroids[asteroidIndex].Position;
			}
			shotColor = shotcolor;
			ShowExplosion = false;
			ShowBigExplosion = false;
			ShowAsteroidExplosion = false;
			// Sprite size grows with the shooter's damage, for example shotDamage 40 gives
			// (int)(40 / 4) + 6 = 16 pixels square.
			int ext = 0;
			if (IsHunter)
			{
				ext = (int)(GameGlobals.spicehunters[playerindex].ship.shotDamage / 4f) + 6;
			}
			else
			{
				ext = (int)(GameGlobals.players[playerindex].ship.shotDamage / 4f) + 6;
			}
			// The rectangle's top-left corner is placed at the projected screen point of the
			// muzzle position.
			posTmpV2 = GameGlobals.Get2DPositionFrom3DPosition(ref position, ref GameGlobals.SASData.View, ref GameGlobals.SASData.Projection);
			rectBullet = new Rectangle((int)posTmpV2.X, (int)posTmpV2.Y, ext, ext);
		}
		public void LoadContent(Game game, Model boltmodel)
		{
			boltModel = boltmodel;
		}
		public bool Update(GameTime gameTime)
		{
			// Position and lifetime both advance by the same elapsed seconds, so a shot travels
			// velocity times duration before expiring.
			position += velocity * (float)gameTime.ElapsedGameTime.TotalSeconds;
			timeRemaining -= (float)gameTime.ElapsedGameTime.TotalSeconds;
			posTmpV2 = GameGlobals.Get2DPositionFrom3DPosition(ref position, ref GameGlobals.SASData.View, ref GameGlobals.SASData.Projection);
			rectBullet.X = (int)posTmpV2.X;
			rectBullet.Y = (int)posTmpV2.Y;
            // In this mode the shot is not limited to its aimed target: anything close enough is
            // taken as the new target, so the contact test below fires on this same frame.
            if (GameGlobals.NoProtection)
            {
                tmpInt = -1;
				// Priority is spice hunters first (only while hunting and only for non-hunter
				// shots), then ships in players, then asteroids; the first match found by
				// FindIndex wins.
				if (GameGlobals.SpiceHuntersHunting)   
                {
                    if (!IsHunter)
                    {
						tmpInt = GameGlobals.spicehunters.FindIndex(u => (position - u.ship.Position).Length() < 8.0f && !u.ship.IsDestroyed);
                    }
                }
                if (tmpInt != -1)
                {
                    playertargetindex = tmpInt;
					TargetIsHunter = true;
					asteroidindex = -1;
                }
                else
                {
                    if (IsHunter)
                    {
                        tmpInt = GameGlobals.players.FindIndex(u => (position - u.ship.Position).Length() < 8.0f && !u.ship.IsDestroyed);
                    }
                    else
                    {
                        // A non-hunter shot skips any player whose Name equals the shooter's, so
                        // it cannot hit its own ship; hunter shots may match any player.
                        tmpInt = GameGlobals.players.FindIndex(u => u.Name != GameGlobals.players[playerindex].Name && (position - u.ship.Position).Length() < 8.0f && !u.ship.IsDestroyed);
                    }
                    if (tmpInt != -1)
                    {
                        playertargetindex = tmpInt;
                        TargetIsHunter = false;
                        asteroidindex = -1;
                    }
                    else
                    {
                        // Asteroids use a wider 18-unit contact radius than the 8 units used for
                        // ships.
                        tmpInt = GameGlobals.lstAsteroids.FindIndex(u => (position - u.Position).Length() < 18.0f && !u.IsDestroyed);
                        if (tmpInt != -1)
                        {
                            asteroidindex = tmpInt;
                            playertargetindex = -1;
                            target = GameGlobals.lstAsteroids[asteroidindex].Position;
                        }
                    }
                }
            }

			// Contact test against the current target; any contact returns false after the block,
			// even when no damage is dealt.
			if ((playertargetindex != -1 && (position - Target).Length() < 8.0f) || (asteroidindex != -1 && (position - Target).Length() < 18.0f))
			{
				if (asteroidindex != -1)
				{
					// The asteroid is looked up again by exact position, because the index may
					// point elsewhere if the list changed; if no asteroid sits at the cached
					// position, the hit does nothing.
					asteroidindex = GameGlobals.lstAsteroids.FindIndex(u => u.Position == target);
					if (asteroidindex != -1 && !GameGlobals.lstAsteroids[asteroidindex].IsDestroyed)
					{
						// A roll equal to 10 earns a second, bonus roll, scaled by ten into a
						// percentage applied later as an extra critical hit.
						attackRoll = GameGlobals.RollDual20();
						bonusAttackRoll = 0;
						if (attackRoll == 10)
						{
							bonusAttackRoll = GameGlobals.RollDual20();
						}
						bonusAttackRoll *= 10;
						if (IsHunter)
						{
							attackRoll += GameGlobals.spicehunters[playerindex].Attack;
						}
						else
						{
							attackRoll += GameGlobals.players[playerindex].Attack;
						}

						// The attack total is clamped to 0..10 and turned into a fraction; for
						// example roll 7 plus Attack 2 gives 9, so 90 percent, and shotDamage 40
						// deals (int)(0.9 * 40) = 36.
						if (attackRoll > 10)
						{
							attackRoll = 10;
						}
						else if (attackRoll < 0)
						{
							attackRoll = 0;
						}
						attackRoll *= 10;
						percent = attackRoll / 100.0f;

						if (IsHunter)
						{
							attackDamage = (int)(percent * GameGlobals.spicehunters[playerindex].ship.shotDamage);
						}
						else
						{
							attackDamage = (int)(percent * GameGlobals.players[playerindex].ship.shotDamage);
						}

						GameGlobals.lstAsteroids[asteroidindex].HullCurrent -= attackDamage;
						if (IsHunter)
						{
							// XP scales with how much tougher the target is than the shot; for
							// example HullMax 100 and shotDamage 40 give (100 - 40) / 2 = 30,
							// floored at 2, so 90 percent earns 27 XP.
							XPAwardFactor = (int)(((GameGlobals.lstAsteroids[asteroidindex].HullMax - GameGlobals.spicehunters[playerindex].ship.shotDamage)) / 2.0f);
						}
						else
						{
							XPAwardFactor = (int)(((GameGlobals.lstAsteroids[asteroidindex].HullMax - GameGlobals.players[playerindex].ship.shotDamage)) / 2.0f);
						}
						if (XPAwardFactor < 2)
						{
							XPAwardFactor = 2;
						}
						XPAward = (int)(percent * XPAwardFactor);
						if (IsHunter)
						{
							tmpInt = GameGlobals.spicehunters[playerindex].Smarts;
						}
						else
						{
							tmpInt = GameGlobals.players[playerindex].Smarts;
						}

						// Positive Smarts adds a second roll worth a share of half the factor;
						// here the total is clamped only below zero, so with factor 30 a roll of 5
						// plus Smarts 3 gives 0.8 * (30 / 2) = 12 extra XP (integer halving, so 31
						// would also give 15).
						if (tmpInt > 0)
						{
							attackRoll = GameGlobals.RollDual20();
							attackRoll += tmpInt;
							if (attackRoll < 0)
							{
								attackRoll = 0;
							}
							attackRoll *= 10;
							percent = attackRoll / 100.0f;
							XPAward += (int)(percent * (XPAwardFactor / 2));
						}
						strXPMessage = "attack " + XPAward.ToString() + " xp";
						// A critical hit deals the bonus percentage of shotDamage again as
						// separate damage and adds the same percentage of the full XP factor.
						if (bonusAttackRoll > 0)
						{
							percent = bonusAttackRoll / 100.0f;
							if (IsHunter)
							{
								attackDamage = (int)(percent * GameGlobals.spicehunters[playerindex].ship.shotDamage);
							}
							else
							{
								attackDamage = (int)(percent * GameGlobals.players[playerindex].ship.shotDamage);
							}
							GameGlobals.lstAsteroids[asteroidindex].HullCurrent -= attackDamage;
							XPAward += (int)(percent * XPAwardFactor);
							strXPMessage = "attack critical hit " + XPAward.ToString() + " xp";
						}
						if (GameGlobals.lstAsteroids[asteroidindex].IsDestroyed)
						{
							// Clearing Fired lets a computer-controlled shooter (any index other
							// than 0) or a hunter fire again; the local player at index 0 is not
							// reset here.
							if (playerindex != 0 && !IsHunter)
							{
								GameGlobals.players[playerindex].ship.Fired = false;
							}
							else if (IsHunter)
							{
								GameGlobals.spicehunters[playerindex].ship.Fired = false;
							}
                            // A non-hunter whose mission has neither Enemy nor SpiceGoal set
                            // completes it when the destroyed asteroid's Name matches the
                            // mission's TargetName.
                            if(!IsHunter && !GameGlobals.players[playerindex].mission.Enemy && !GameGlobals.players[playerindex].mission.SpiceGoal
                           && GameGlobals.lstAsteroids[asteroidindex].Name == GameGlobals.players[playerindex].mission.TargetName)
                            {
                               GameGlobals.players[playerindex].mission.missionStatus = GameEnums.MissionStatus.Completed;
                            }
							ShowAsteroidExplosion = true;
							// For the local player, the nearest surviving asteroid becomes the
							// next target so firing continues without manual reselection; the
							// match back into lstAsteroids is by Name.
							if (playerindex == 0 && !IsHunter)
							{
								GameGlobals.lstTempAsteroidTargets = GameGlobals.lstAsteroids.FindAll(u => !u.IsDestroyed);
                                if (GameGlobals.lstTempAsteroidTargets.Count > 0)
                                {
									GameGlobals.lstTempAsteroidTargets.Sort((u1, u2) => (u1.Position - GameGlobals.players[0].ship.Position).Length().CompareTo((u2.Position - GameGlobals.players[0].ship.Position).Length()));
									tmpInt = GameGlobals.lstAsteroids.FindIndex(u => u.Name == GameGlobals.lstTempAsteroidTargets[0].Name);
									if (tmpInt != -1)
									{
										GameGlobals.players[0].ship.targetPosition = GameGlobals.lstAsteroids[tmpInt].Position;
										GameGlobals.players[0].ship.AsteroidIndex = tmpInt;
										GameGlobals.PlayerTargetName = GameGlobals.lstAsteroids[tmpInt].Name;
									}
                                }
							}
						}
						// Only the local player (index 0, not a hunter) gets an on-screen XP alert
						// at its own ship, but any positive award triggers the explosion flag.
						if (XPAward > 0)
						{
							if (playerindex == 0 && !IsHunter)
							{
								tmpMessageAlert = new MessageAlert();
								tmpMessageAlert.MessageColor = new Color(GameGlobals.players[playerindex].playerFactionColor.R,
																		  GameGlobals.players[playerindex].playerFactionColor.G,
																		  GameGlobals.players[playerindex].playerFactionColor.B, (byte)GameGlobals.MessageColorAlphaStart);
								posTmp = GameGlobals.players[playerindex].ship.Position;
								tmpMessageAlert.MessageLocation = GameGlobals.Get2DPositionFrom3DPosition(ref posTmp, ref GameGlobals.SASData.View, ref GameGlobals.SASData.Projection);
								tmpMessageAlert.MessageShowTime = GameGlobals.MessageShowTime;
								tmpMessageAlert.MessageText = strXPMessage;
								tmpMessageAlert.SecondsShown = 0;
								GameGlobals.lstMessageAlerts.Add(tmpMessageAlert);
							}
							ShowExplosion = true;
						}
						if (IsHunter)
						{
							GameGlobals.spicehunters[playerindex].XP += XPAward;
						}
						else
						{
							GameGlobals.players[playerindex].XP += XPAward;
						}
					}
				}
				else if (playertargetindex != -1)
				{
					// Rolls are only made against a ship that is not already destroyed; a dead
					// target still consumes the shot.
					if((!TargetIsHunter && !GameGlobals.players[playertargetindex].ship.IsDestroyed) || 
						(TargetIsHunter && !GameGlobals.spicehunters[playertargetindex].ship.IsDestroyed))
					{
						// Ship combat is opposed: the attacker's roll plus Attack against the
						// defender's roll plus Maneuverability, each floored at zero; equal totals
						// match neither branch, so the shot is spent with no effect.
						attackRoll = GameGlobals.RollDual20();
						evadeRoll = GameGlobals.RollDual20();
						bonusAttackRoll = 0;
						if (attackRoll == 10)
						{
							bonusAttackRoll = GameGlobals.RollDual20();
						}
						bonusAttackRoll *= 10;
						if (IsHunter)
						{
							attackRoll += GameGlobals.spicehunters[playerindex].Attack;
						}
						else
						{
							attackRoll += GameGlobals.players[playerindex].Attack;
						}
						if (attackRoll < 0)
						{
							attackRoll = 0;
						}
						if (TargetIsHunter)
						{
							evadeRoll += GameGlobals.spicehunters[playertargetindex].Maneuverability;
						}
						else
						{
							evadeRoll += GameGlobals.players[playertargetindex].Maneuverability;
						}
						if (evadeRoll < 0)
						{
							evadeRoll = 0;
						}

						// The margin drives damage; for example 9 against 5 gives 4, so 40 percent
						// of shotDamage, with any margin above 10 capped at 100 percent.
						if (attackRoll > evadeRoll)
						{ //attack is stronger then evade
							attackRoll -= evadeRoll;
							if (attackRoll > 10)
							{
								attackRoll = 10;
							}
							attackRoll *= 10;
							percent = attackRoll / 100.0f;

							if (IsHunter)
							{
								attackDamage = (int)(percent * GameGlobals.spicehunters[playerindex].ship.shotDamage);
							}
							else
							{
								attackDamage = (int)(percent * GameGlobals.players[playerindex].ship.shotDamage);
							}

							// Reactions are skipped when the target is the local player (players
							// index 0); otherwise they need a margin of at least 6, since 5 gives
							// exactly 0.5.
							if ((!TargetIsHunter && playertargetindex != 0) || (TargetIsHunter))
                            {
                                if (percent > 0.5f)
                                {
									if (!TargetIsHunter)
									{
										// Both clauses test the same thing, so the target switches
										// to an attack mission against this shooter whenever its
										// PlayerTargetIndex differs from the shooter's index,
										// hunter or not.
										if ((!IsHunter && GameGlobals.players[playertargetindex].ship.PlayerTargetIndex != playerindex)
											|| (IsHunter && GameGlobals.players[playertargetindex].ship.PlayerTargetIndex != playerindex))
										{//not the most recent attacker
											GameplayScreen.ChangeToAttackEnemyMission(playertargetindex, playerindex, IsHunter);
										}
										// Taunts only appear when the hit ship is within 300 units
										// of the local player's ship, and are coloured by the
										// victim's faction.
										if ((GameGlobals.players[playertargetindex].ship.Position - GameGlobals.players[0].ship.Position).Length() < 300)
										{
											tmpMessageAlert = new MessageAlert();
											tmpMessageAlert.MessageColor = new Color(GameGlobals.players[playertargetindex].playerFactionColor.R,
																					  GameGlobals.players[playertargetindex].playerFactionColor.G,
																					  GameGlobals.players[playertargetindex].playerFactionColor.B, (byte)GameGlobals.MessageColorAlphaStart);
											posTmp = GameGlobals.players[playertargetindex].ship.Position;
											tmpMessageAlert.MessageLocation = GameGlobals.Get2DPositionFrom3DPosition(ref posTmp, ref GameGlobals.SASData.View, ref GameGlobals.SASData.Projection);
											tmpMessageAlert.MessageShowTime = GameGlobals.MessageShowTime;
											tmpMessageAlert.MessageText = GameGlobals.randomPilotTaunts[GameGlobals.randomGen.Next(GameGlobals.randomPilotTaunts.Length)];
											tmpMessageAlert.SecondsShown = 0;
											GameGlobals.lstMessageAlerts.Add(tmpMessageAlert);
										}
									}
									else
									{
										if ((GameGlobals.spicehunters[playertargetindex].ship.Position - GameGlobals.players[0].ship.Position).Length() < 300)
										{
											tmpMessageAlert = new MessageAlert();
											tmpMessageAlert.MessageColor = new Color(GameGlobals.spicehunters[playertargetindex].playerFactionColor.R,
																					  GameGlobals.spicehunters[playertargetindex].playerFactionColor.G,
																					  GameGlobals.spicehunters[playertargetindex].playerFactionColor.B, (byte)GameGlobals.MessageColorAlphaStart);
											posTmp = GameGlobals.spicehunters[playertargetindex].ship.Position;
											tmpMessageAlert.MessageLocation = GameGlobals.Get2DPositionFrom3DPosition(ref posTmp, ref GameGlobals.SASData.View, ref GameGlobals.SASData.Projection);
											tmpMessageAlert.MessageShowTime = GameGlobals.MessageShowTime;
											tmpMessageAlert.MessageText = GameGlobals.randomSpiceHunterTaunts[GameGlobals.randomGen.Next(GameGlobals.randomSpiceHunterTaunts.Length)];
											tmpMessageAlert.SecondsShown = 0;
											GameGlobals.lstMessageAlerts.Add(tmpMessageAlert);
										}
									}
                                }
							}


							// Positive Resistance cuts damage by up to a quarter; for example 36
							// damage with roll 6 plus Resistance 2, giving 80 percent, loses
							// (int)(36 * 0.8 / 4) = 7, leaving 29.
							if (TargetIsHunter)
							{
								tmpInt = GameGlobals.spicehunters[playertargetindex].Resistance;
							}
							else
							{
								tmpInt = GameGlobals.players[playertargetindex].Resistance;
							}
							if (tmpInt > 0)
							{
								attackRoll = GameGlobals.RollDual20();
								attackRoll += tmpInt;
								if (attackRoll > 10)
								{
									attackRoll = 10;
								}
								else if (attackRoll < 0)
								{
									attackRoll = 0;
								}
								attackRoll *= 10;
								attackDamage -= (int)(attackDamage * (attackRoll / 100.0f) / 4);
								if (attackDamage < 0)
								{
									attackDamage = 1;
								}
							}
							// Damage is applied to shields, not hull, for ship targets.
							if (TargetIsHunter)
							{
								GameGlobals.spicehunters[playertargetindex].ship.ShieldsCurrent -= attackDamage;
							}
							else
							{
								GameGlobals.players[playertargetindex].ship.ShieldsCurrent -= attackDamage;
							}

							//XP

							if (TargetIsHunter)
							{
								// The XP factor uses the target's HullMax minus the shooter's
								// shotDamage, halved and floored at 2, as for asteroids; percent
								// here is still the attack margin fraction, because the Resistance
								// roll above does not change it.
								if (IsHunter)
								{
									XPAwardFactor = (int)(((GameGlobals.spicehunters[playertargetindex].ship.HullMax - GameGlobals.spicehunters[playerindex].ship.shotDamage)) / 2.0f);
								}
								else
								{
									XPAwardFactor = (int)(((GameGlobals.spicehunters[playertargetindex].ship.HullMax - GameGlobals.players[playerindex].ship.shotDamage)) / 2.0f);
								}
							}
							else
							{
								if (IsHunter)
								{
									XPAwardFactor = (int)(((GameGlobals.players[playertargetindex].ship.HullMax - GameGlobals.spicehunters[playerindex].ship.shotDamage)) / 2.0f);
								}
								else
								{
									XPAwardFactor = (int)(((GameGlobals.players[playertargetindex].ship.HullMax - GameGlobals.players[playerindex].ship.shotDamage)) / 2.0f);
								}
							}
							if (XPAwardFactor < 2)
							{
								XPAwardFactor = 2;
							}
							XPAward = (int)(percent * XPAwardFactor);
							if (IsHunter)
							{
								tmpInt = GameGlobals.spicehunters[playerindex].Smarts;
							}
							else
							{
								tmpInt = GameGlobals.players[playerindex].Smarts;
							}
							if (tmpInt > 0)
							{
								attackRoll = GameGlobals.RollDual20();
								attackRoll += tmpInt;
								if (attackRoll > 10)
								{
									attackRoll = 10;
								}
								else if (attackRoll < 0)
								{
									attackRoll = 0;
								}
								attackRoll *= 10;

								percent = attackRoll / 100.0f;
								XPAward += (int)(percent * (XPAwardFactor / 2));
							}
							strXPMessage = "attack " + XPAward.ToString() + " xp";
							// The critical bonus hits shields again with the bonus percentage of
							// shotDamage and is not reduced by Resistance.
							if (bonusAttackRoll > 0)
							{
								percent = bonusAttackRoll / 100.0f;
								if (IsHunter)
								{
									attackDamage = (int)(percent * GameGlobals.spicehunters[playerindex].ship.shotDamage);
								}
								else
								{
									attackDamage = (int)(percent * GameGlobals.players[playerindex].ship.shotDamage);
								}
								if (TargetIsHunter)
								{
									GameGlobals.spicehunters[playertargetindex].ship.ShieldsCurrent -= attackDamage;
								}
								else
								{
									GameGlobals.players[playertargetindex].ship.ShieldsCurrent -= attackDamage;
								}
								XPAward += (int)(percent * XPAwardFactor);
								strXPMessage = "attack critical hit " + XPAward.ToString() + " xp";
							}

							if (XPAward > 0)
                            {
								// Being hit as the local player starts the hit vibration;
								// VibrateControllerCount restarts at 0.
								if (playertargetindex == 0 && !TargetIsHunter)
								{
									GameGlobals.VibrateControllerCount = 0;
									GameGlobals.VibrateControllerLow = GameGlobals.VibrateHitLow;
									GameGlobals.VibrateControllerHigh = GameGlobals.VibrateHitHigh;
								}
								if (playerindex == 0 && !IsHunter)
                                {
                                    tmpMessageAlert = new MessageAlert();
                                    tmpMessageAlert.MessageColor = new Color(GameGlobals.players[playerindex].playerFactionColor.R,
                                                                              GameGlobals.players[playerindex].playerFactionColor.G,
                                                                              GameGlobals.players[playerindex].playerFactionColor.B, (byte)GameGlobals.MessageColorAlphaStart);
                                    posTmp = GameGlobals.players[playerindex].ship.Position;
                                    tmpMessageAlert.MessageLocation = GameGlobals.Get2DPositionFrom3DPosition(ref posTmp, ref GameGlobals.SASData.View, ref GameGlobals.SASData.Projection);
                                    tmpMessageAlert.MessageShowTime = GameGlobals.MessageShowTime;
                                    tmpMessageAlert.MessageText = strXPMessage;
                                    tmpMessageAlert.SecondsShown = 0;
                                    GameGlobals.lstMessageAlerts.Add(tmpMessageAlert);
                                }
                                ShowExplosion = true;
                            }
                            if (IsHunter)
                            {
                                GameGlobals.spicehunters[playerindex].XP += XPAward;
                            }
                            else
                            {
                                GameGlobals.players[playerindex].XP += XPAward;
                            }
                            // Destruction is checked after all damage, including the critical, has
                            // been applied.
                            if ((!TargetIsHunter && GameGlobals.players[playertargetindex].ship.IsDestroyed) ||
                                (TargetIsHunter && GameGlobals.spicehunters[playertargetindex].ship.IsDestroyed))
                            {
                                ShowBigExplosion = true;
								if (playertargetindex == 0 && !TargetIsHunter)
								{
									GameGlobals.VibrateControllerCount = 0;
									GameGlobals.VibrateControllerHigh = GameGlobals.VibrateExplosionHigh;
									GameGlobals.VibrateControllerLow = GameGlobals.VibrateExplosionLow;
								}
                                // Computer shooters and hunters may fire again; every non-hunter
                                // shooter, the local player included, also has its
                                // PlayerTargetName cleared.
                                if (!IsHunter && playerindex != 0)
                                {
                                    GameGlobals.players[playerindex].ship.Fired = false;
                                } 
                                else if (IsHunter)
                                {
                                    GameGlobals.spicehunters[playerindex].ship.Fired = false;
                                    GameGlobals.spicehunters[playerindex].ship.PlayerTargetName = "";
                                }
								if (!IsHunter)
								{
									GameGlobals.players[playerindex].ship.PlayerTargetName = "";
								}
                                // The mission completes either for a DestroyEnemy goal whose
                                // TargetName matches the destroyed player ship's Name, or whenever
                                // a destroyed hunter's ship Name matches
                                // players[playerindex].mission.TargetName.
                                if ((!IsHunter && GameGlobals.players[playerindex].mission.missionGoal == GameEnums.MissionGoal.DestroyEnemy
                       && !TargetIsHunter && GameGlobals.players[playertargetindex].ship.Name == GameGlobals.players[playerindex].mission.TargetName)
						   || (TargetIsHunter && GameGlobals.spicehunters[playertargetindex].ship.Name == GameGlobals.players[playerindex].mission.TargetName))
                                {
                                    GameGlobals.players[playerindex].mission.missionStatus = GameEnums.MissionStatus.Completed;
                                }
                                // For a DestroyEnemies goal the kill count rises by one and the
                                // mission completes once it reaches EnemyGoal.
                                if (!IsHunter && GameGlobals.players[playerindex].mission.missionGoal == GameEnums.MissionGoal.DestroyEnemies)
                                {
                                    GameGlobals.players[playerindex].mission.EnemiesDestroyed = (GameGlobals.players[playerindex].mission.EnemiesDestroyed + 1);
                                    strXPMessage += " " + GameGlobals.players[playerindex].mission.EnemiesDestroyed + "/" + GameGlobals.players[playerindex].mission.EnemyGoal + " enemies";
                                    if (GameGlobals.players[playerindex].mission.EnemiesDestroyed >= GameGlobals.players[playerindex].mission.EnemyGoal)
                                    {
                                        GameGlobals.players[playerindex].mission.missionStatus = GameEnums.MissionStatus.Completed;
                                    }
                                }
								// Killing a hunter spawns three elusive spice ships at its
								// position, or six when its Name is the last entry in
								// npcSpiceHunterNames. Each is flattened onto Z = 0 and heads for
								// the last faction's position.
								if (TargetIsHunter)
								{ //create elusive spicehunter when one is destroyed
									tmpInt = 3;
                                    if (GameGlobals.spicehunters[playertargetindex].Name == GameGlobals.npcSpiceHunterNames[GameGlobals.npcSpiceHunterNames.Length - 1])
                                    {
                                        tmpInt = 6;
                                    }

									for (int tmpcounter = 0; tmpcounter < tmpInt; tmpcounter++)
									{
                                        Player tmpPlayer = new Player();
										tmpPlayer.ship = new Ship(GameGlobals.spicehunters[playertargetindex].ship.Position, "", "Old Spice Hunter", GameGlobals.elusiveSpice.particles);
										tmpPlayer.ship.Speed = GameGlobals.elusiveSpice.Speed;
										tmpPlayer.ship.modelAsset = GameGlobals.elusiveSpice.modelAsset;
										tmpPlayer.ship.Position = new Vector3(tmpPlayer.ship.Position.X, tmpPlayer.ship.Position.Y, 0);
										tmpPlayer.ship.targetposition = GameGlobals.lstFactions[(GameGlobals.lstFactions.Count - 1)].Position;
										tmpPlayer.Name = "Old Spice Hunter";
										tmpPlayer.ship.IsSpice = true;
										GameGlobals.lstElusiveSpice.Add(tmpPlayer);
									} 
								}
								// The local player then auto-targets the nearest live hunter
								// within 110 units while hunters are hunting, otherwise the
								// nearest live ship of another faction; both are matched back to
								// their lists by exact position.
								if (playerindex == 0 && !IsHunter)
								{//this is the player attacking, so reset the player's target to prevent attacking one target over and over
									tmpInt = -1;
									if (GameGlobals.SpiceHuntersHunting)
									{
										GameGlobals.lstTempPlayerTargets = GameGlobals.spicehunters.FindAll(u => !u.ship.IsDestroyed && (u.ship.Position - GameGlobals.players[0].ship.Position).Length() < 110);
										if (GameGlobals.lstTempPlayerTargets.Count > 0)
										{
											GameGlobals.lstTempPlayerTargets.Sort((u1, u2) => (u1.ship.Position - GameGlobals.players[0].ship.Position).Length().CompareTo((u2.ship.Position - GameGlobals.players[0].ship.Position).Length()));
											tmpInt = GameGlobals.spicehunters.FindIndex(u => u.ship.Position == GameGlobals.lstTempPlayerTargets[0].ship.Position);
											GameGlobals.players[0].ship.targetPosition = GameGlobals.spicehunters[tmpInt].ship.Position;
											GameGlobals.players[0].ship.PlayerTargetIndex = tmpInt;
											GameGlobals.players[0].ship.TargetIsHunter = true;
											GameGlobals.PlayerTargetName = GameGlobals.spicehunters[tmpInt].ship.Name;
										}
									}
									if (tmpInt == -1)
									{
										GameGlobals.lstTempPlayerTargets = GameGlobals.players.FindAll(u => u.playerFaction != GameGlobals.players[0].playerFaction && !u.ship.IsDestroyed);
										//get closest target to the player
										if (GameGlobals.lstTempPlayerTargets.Count > 0)
										{
											GameGlobals.lstTempPlayerTargets.Sort((u1, u2) => (u1.ship.Position - GameGlobals.players[0].ship.Position).Length().CompareTo((u2.ship.Position - GameGlobals.players[0].ship.Position).Length()));
											tmpInt = GameGlobals.players.FindIndex(u => u.ship.Position == GameGlobals.lstTempPlayerTargets[0].ship.Position);
											GameGlobals.players[0].ship.targetPosition = GameGlobals.players[tmpInt].ship.Position;
											GameGlobals.players[0].ship.PlayerTargetIndex = tmpInt;
											GameGlobals.players[0].ship.TargetIsHunter = false;
											GameGlobals.PlayerTargetName = GameGlobals.players[tmpInt].ship.Name;
										}
									}
								}
                            }
						}
						else if (evadeRoll > attackRoll)
						{ //evade is stronger, so defender gets exp
							// On a successful evade the defender earns XP from the margin, capped
							// at 100 percent, and no damage is dealt.
							evadeRoll -= attackRoll;
							if (evadeRoll > 10)
							{
								evadeRoll = 10;
							}
							evadeRoll *= 10;
							percent = evadeRoll / 100.0f;
							if (TargetIsHunter)
							{
								tmpInt = GameGlobals.spicehunters[playertargetindex].ship.HullMax;
							}
							else
							{
								tmpInt = GameGlobals.players[playertargetindex].ship.HullMax;
							}
							// This factor is the shooter's shotDamage minus the defender's
							// HullMax, halved and floored at 2; for example 40 against 100 gives
							// -30, so the floor of 2 applies.
							if (IsHunter)
							{
								XPAwardFactor = (int)(((GameGlobals.spicehunters[playerindex].ship.shotDamage - tmpInt)) / 2.0f);
							}
							else
							{
								XPAwardFactor = (int)(((GameGlobals.players[playerindex].ship.shotDamage - tmpInt)) / 2.0f);
							}
							if (XPAwardFactor < 2)
							{
								XPAwardFactor = 2;
							}
							XPAward = (int)(percent * XPAwardFactor);
							if (TargetIsHunter)
							{
								tmpInt = GameGlobals.spicehunters[playertargetindex].Smarts;
							}
							else
							{
								tmpInt = GameGlobals.players[playertargetindex].Smarts;
							}
							// The defender's Smarts, not the shooter's, adds the bonus share of
							// half the factor here.
							if (tmpInt > 0)
							{
								attackRoll = GameGlobals.RollDual20();
								attackRoll += tmpInt;
								if (attackRoll > 10)
								{
									attackRoll = 10;
								}
								else if (attackRoll < 0)
								{
									attackRoll = 0;
								}
								attackRoll *= 10;
								percent = attackRoll / 100.0f;
								XPAward += (int)(percent * (XPAwardFactor / 2));
							}
							strXPMessage = "evade " + XPAward + " xp";

							if (XPAward > 0)
							{
								// Only the local player, as defender, sees an evade alert, and no
								// explosion is shown for a miss.
								if (playertargetindex == 0 && !TargetIsHunter)
								{
									tmpMessageAlert = new MessageAlert();
									tmpMessageAlert.MessageColor = new Color(GameGlobals.players[playertargetindex].playerFactionColor.R,
																			  GameGlobals.players[playertargetindex].playerFactionColor.G,
																			  GameGlobals.players[playertargetindex].playerFactionColor.B, (byte)GameGlobals.MessageColorAlphaStart);
									posTmp = GameGlobals.players[playertargetindex].ship.Position;
									tmpMessageAlert.MessageLocation = GameGlobals.Get2DPositionFrom3DPosition(ref posTmp, ref GameGlobals.SASData.View, ref GameGlobals.SASData.Projection);
									tmpMessageAlert.MessageShowTime = GameGlobals.MessageShowTime;
									tmpMessageAlert.MessageText = strXPMessage;
									tmpMessageAlert.SecondsShown = 0;
									GameGlobals.lstMessageAlerts.Add(tmpMessageAlert);
								}
								ShowExplosion = false;
							}
							if (TargetIsHunter)
							{
								GameGlobals.spicehunters[playertargetindex].XP += XPAward;
							}
							else
							{
								GameGlobals.players[playertargetindex].XP += XPAward;
							}
						}
					}
				}
				// Every contact retires the shot, whether it dealt damage, was evaded, tied or
				// struck an already destroyed target.
				return false;
			}
            // Without contact the shot lives until its remaining time reaches zero.
            if (timeRemaining <= 0) return false;
			return true;
		}
		/// <summary>
		/// Forces expiry at the given point: with timeRemaining at zero the next Update returns
		/// false unless a contact is resolved first.
		/// </summary>
		public void Hit(Vector3 pos)
		{
			timeRemaining = 0;
			position = pos;
		}
		/// <summary>
		/// Each call opens and closes its own sprite batch, so it must not be called inside another
		/// Begin/End pair on the same batch.
		/// </summary>
		public void Draw(GameTime gameTime)
		{
			GameGlobals.spriteBatch.Begin();
			GameGlobals.spriteBatch.Draw(GameGlobals.texBullet, rectBullet, this.colorBullet);
			GameGlobals.spriteBatch.End();
		}
	}
}
