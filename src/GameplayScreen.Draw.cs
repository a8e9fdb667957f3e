/*
 * Renders one frame of play and holds the helpers for sector names, random placement inside a
 * sector, and the mission list. Draw resets the device to opaque, depth-tested, culled state
 * before 3D passes, because SpriteBatch.Begin changes those states. It also rebuilds the view from
 * Position and Interest so the SAS container follows the camera. World objects are culled by
 * distance from players[0]'s ship. In the end-game state only the end ship, the hunters and alert
 * text are drawn; otherwise the HUD, minimap and mission text follow. GetSector and
 * GetRandomSectorPosition use the same grid of highlightWidth × highlightHeight cells offset by
 * the safe zone.
 */
#region Using Declarations
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
#endregion
namespace Old_Space
{
	/// <summary>
	/// This screen implements the actual game logic.
	/// </summary>
	partial class GameplayScreen : GameScreen
	{
		#region Draw
		/// <summary>
		/// Draws the gameplay screen.
		/// </summary>
		public override void Draw(GameTime gameTime)
		{
			// Each frame starts on black with opaque, depth-tested drawing so that 3D models hide
			// each other correctly.
			this.ScreenManager.GraphicsDevice.Clear(Color.Black);
			this.ScreenManager.GraphicsDevice.BlendState = BlendState.Opaque;
			this.ScreenManager.GraphicsDevice.DepthStencilState = DepthStencilState.Default;
			this.ScreenManager.GraphicsDevice.RasterizerState = RasterizerState.CullCounterClockwise;

			// Counts Draw calls, not updates.
			TotalElapsedFrames++;

			// The view is rebuilt from the camera's Position and Interest, and the combined matrix
			// is recomputed because the SAS container keeps the precomputed product.
			GameGlobals.SASData.View = Matrix.CreateLookAt(Position, Interest, Vector3.Up);
			GameGlobals.SASData.ComputeViewAndProjection();

			#region Draw Background
			// The star layers are 2D and drawn first, so everything after them paints over the
			// background.
			spriteBatch.Begin();

			sbBottom.Draw(spriteBatch);
			sbMiddle.Draw(spriteBatch);
			sbTop.Draw(spriteBatch);
			spriteBatch.End();
			#endregion

			// SpriteBatch leaves the device in its 2D states, so they are reset before the faction
			// models.
			this.ScreenManager.GraphicsDevice.BlendState = BlendState.Opaque;
			this.ScreenManager.GraphicsDevice.DepthStencilState = DepthStencilState.Default;
			this.ScreenManager.GraphicsDevice.RasterizerState = RasterizerState.CullCounterClockwise;
			
			#region Draw factions
			for (int i = 0; i < GameGlobals.lstFactions.Count; i++)
			{
				// Only bases within ViewRadius of the human's ship are drawn.
				if (((GameGlobals.lstFactions[i].Position - GameGlobals.players[0].ship.Position).Length()) < GameGlobals.ViewRadius)
				{
					GameGlobals.lstFactions[i].Draw(gameTime);

					if (i == (int)GameGlobals.players[0].playerFaction)
					{
						// Within 50 units of the player's own base, a Y-button prompt is drawn
						// above the base's projected screen position.
						if (((GameGlobals.lstFactions[i].Position - GameGlobals.players[0].ship.Position).Length()) < 50)
						{
							posTmpV = GameGlobals.lstFactions[(int)GameGlobals.players[0].playerFaction].Position;
							posTmp = GameGlobals.Get2DPositionFrom3DPosition(ref posTmpV, ref GameGlobals.SASData.View, ref GameGlobals.SASData.Projection);

							// The icon sits 150 pixels above the base, left of the centred text by
							// half the text width plus 24 pixels. For example, text 100 wide at x
							// = 600 puts the icon at x = 526.
							rectYButton.X = (int)(posTmp.X - (GameGlobals.gameFont.MeasureString(strYButtonText).X / 2) - 24);
							rectYButton.Y = ((int)posTmp.Y) - 150;

							posYButtonText.X = posTmp.X;
							posYButtonText.Y = posTmp.Y - 140;

							//draw y button press
							spriteBatch.Begin();
							spriteBatch.Draw(GameGlobals.texButtonY, rectYButton, Color.White);
							GameGlobals.DrawCenteredText(spriteBatch, GameGlobals.gameFont, strYButtonText, posYButtonText, GameGlobals.players[0].playerFactionColor);
							spriteBatch.End();
						}
					}
				}
			}
			#endregion

			// In the end-game state only the ending ship, every hunter (destroyed or not) and the
			// alerts are drawn; asteroids, players, shots and the HUD are skipped.
			if (GameGlobals.currentGameState == GameEnums.GameState.EndGameAnimation)
			{
				#region Draw end game animation
				this.ScreenManager.GraphicsDevice.BlendState = BlendState.Opaque; //force back to false to skip player trails
				this.ScreenManager.GraphicsDevice.DepthStencilState = DepthStencilState.Default;
				this.ScreenManager.GraphicsDevice.RasterizerState = RasterizerState.CullCounterClockwise;

				endGameSpice.Draw(gameTime);

				for (int i = 0; i < GameGlobals.spicehunters.Count; i++)
				{
					this.ScreenManager.GraphicsDevice.BlendState = BlendState.Opaque; //force back to false to skip player trails
					this.ScreenManager.GraphicsDevice.DepthStencilState = DepthStencilState.Default;
					this.ScreenManager.GraphicsDevice.RasterizerState = RasterizerState.CullCounterClockwise;
					GameGlobals.spicehunters[i].ship.Draw(gameTime);
				}

				spriteBatch.Begin();

				for (int i = 0; i < GameGlobals.lstMessageAlerts.Count; i++)
				{
					// Here the alerts use the credits font and the human's faction colour instead
					// of each message's own colour.
					GameGlobals.DrawCenteredText(spriteBatch, fontCredits, GameGlobals.lstMessageAlerts[i].MessageText, GameGlobals.lstMessageAlerts[i].MessageLocation, GameGlobals.players[0].playerFactionColor);
				}
				spriteBatch.End();
				#endregion
			}
			else
			{
				#region Draw asteroids
				for (int i = 0; i < GameGlobals.lstAsteroids.Count; i++)
				{
					if (((GameGlobals.lstAsteroids[i].Position - GameGlobals.players[0].ship.Position).Length()) < GameGlobals.ViewRadius)
					{
						this.ScreenManager.GraphicsDevice.BlendState = BlendState.Opaque; //force back to false to skip player trails
						this.ScreenManager.GraphicsDevice.DepthStencilState = DepthStencilState.Default;
						this.ScreenManager.GraphicsDevice.RasterizerState = RasterizerState.CullCounterClockwise;

						GameGlobals.lstAsteroids[i].Draw(gameTime);
					}
				}
				#endregion

				#region Draw players
				// Every living player is drawn, including the human, with no distance cull.
				for (int i = 0; i < GameGlobals.players.Count; i++)
				{
					this.ScreenManager.GraphicsDevice.BlendState = BlendState.Opaque; //force back to false to skip player trails
					this.ScreenManager.GraphicsDevice.DepthStencilState = DepthStencilState.Default;
					this.ScreenManager.GraphicsDevice.RasterizerState = RasterizerState.CullCounterClockwise;
					
					if (GameGlobals.players[i].ship.IsDestroyed == false)
					{
						GameGlobals.players[i].ship.Draw(gameTime);
					}
				}

				//if any spicehunters are in a target then draw them
				if (GameGlobals.SpiceHuntersHunting == true)
				{
					// Hunters are drawn only while SpiceHuntersHunting is set, and only those not
					// destroyed.
					for (int i = 0; i < GameGlobals.spicehunters.Count; i++)
					{
						this.ScreenManager.GraphicsDevice.BlendState = BlendState.Opaque; //force back to false to skip player trails
						this.ScreenManager.GraphicsDevice.DepthStencilState = DepthStencilState.Default;
						this.ScreenManager.GraphicsDevice.RasterizerState = RasterizerState.CullCounterClockwise;

						if (GameGlobals.spicehunters[i].ship.IsDestroyed == false)
						{
							GameGlobals.spicehunters[i].ship.Draw(gameTime);
						}
					}
				}
				#endregion

				#region Draw spice delivery meteor
				for (int i = 0; i < GameGlobals.lstElusiveSpice.Count; i++)
				{
					if (((GameGlobals.lstElusiveSpice[i].ship.Position - GameGlobals.players[0].ship.Position).Length()) < GameGlobals.ViewRadius)
					{
						GameGlobals.lstElusiveSpice[i].ship.Draw(gameTime);
					}
				}
				#endregion

				#region draw shots
				this.ScreenManager.GraphicsDevice.BlendState = BlendState.Opaque;
				this.ScreenManager.GraphicsDevice.DepthStencilState = DepthStencilState.Default;
				this.ScreenManager.GraphicsDevice.RasterizerState = RasterizerState.CullCounterClockwise;

				// Shots are drawn after all ships and before the loose spice.
				GameGlobals.Shots.Draw(gameTime);
				#endregion

				#region Draw random spice/fuel/mines
				// Loose spice is culled by pos3D against ViewRadius.
				for (int i = 0; i < GameGlobals.lstOldSpice.Count; i++)
				{
					if (((GameGlobals.lstOldSpice[i].pos3D - GameGlobals.players[0].ship.Position).Length()) < GameGlobals.ViewRadius)
					{
						GameGlobals.lstOldSpice[i].Draw(gameTime);
					}
				}
				#endregion

				#region Draw debug info
				if (ShowStatus == true)
				{
					spriteBatch.Begin();

					int fps;
					string strFps;

					// fps is taken from the Milliseconds part of the last frame time. For example,
					// 16 ms gives 1000 / 16 = 62 by integer division, and 0 ms shows 0 instead of
					// dividing by zero.
					if (gameTime.ElapsedGameTime.Milliseconds != 0)
					{
						fps = 1000 / gameTime.ElapsedGameTime.Milliseconds;
					}
					else
					{
						fps = 0;
					}

					strFps = fps + " fps.";
					spriteBatch.DrawString(Font, strFps, new Vector2(148, 30), new Color(255,255,255));
					strFps = "";

					spriteBatch.End();
				}
				#endregion

				#region Draw instructions
				// One SpriteBatch pass draws every HUD element, with most of it tinted in the
				// human's faction colour.
				spriteBatch.Begin();
				
				//draw player info window
				spriteBatch.Draw(texPlayerInfoWindow, posPlayerInfo, GameGlobals.players[0].playerFactionColor);

				//draw minimap
				spriteBatch.Draw(texMinimapWindow, posMinimap, GameGlobals.players[0].playerFactionColor);

				//draw messageticker
				spriteBatch.Draw(texMessage, posMessageTicker, GameGlobals.players[0].playerFactionColor);

				//draw the pinpoints on the minimap
				if ((GameGlobals.players[0].mission == null)||
					(GameGlobals.players[0].mission.missionGoal != GameEnums.MissionGoal.HeadToMakeoutNebula) ||
					(GameGlobals.players[0].mission.missionStatus != GameEnums.MissionStatus.Completed))
				{

					#region Set up faction indicators on minimap
					// The minimap and target overlays are skipped only once the human has
					// completed a HeadToMakeoutNebula mission.
					for (int i = 0; i < GameGlobals.lstFactions.Count; i++)
					{
						if (((GameGlobals.lstFactions[i].Position - GameGlobals.players[0].ship.Position).Length()) < 200)
						{
							// Minimap points are drawn at half scale around the player's dot, with
							// world Y negated. For example, a base at (256, -168) and a ship at
							// (300, -200) give X (256 - 300) / 2 = -22 and Y (168 - 200) / 2 =
							// -16, so the point sits 22 pixels left and 16 up.
							rectPointBase.X = rectPointPlayer.X + (((int)GameGlobals.lstFactions[i].Position.X - (int)GameGlobals.players[0].ship.Position.X) / 2);
							rectPointBase.Y = rectPointPlayer.Y + (((int)(-GameGlobals.lstFactions[i].Position.Y) - (int)(-GameGlobals.players[0].ship.Position.Y)) / 2);

							// The colour is chosen by list index, so this relies on lstFactions
							// keeping the Cyprus, Denali, Fiji, Matterhorn, nebula order.
							switch (i)
							{
								case 0: //draw cyprus point
									{
										spriteBatch.Draw(texPoint, rectPointBase, GameGlobals.colorCyprus);
										break;
									}
								case 1: //draw denali point
									{
										spriteBatch.Draw(texPoint, rectPointBase, GameGlobals.colorDenali);
										break;
									}
								case 2: //draw fiji point
									{
										spriteBatch.Draw(texPoint, rectPointBase, GameGlobals.colorFiji);
										break;
									}
								case 3: //draw matterhorn point
									{
										spriteBatch.Draw(texPoint, rectPointBase, GameGlobals.colorMatterhorn);
										break;
									}
								case 4: //draw nebula point
									{
										spriteBatch.Draw(texPoint, rectPointBase, GameGlobals.colorNebula);
										break;
									}
							}
						}
					}
					#endregion

					#region Set up player indicator on minimap
					spriteBatch.Draw(texPoint, rectPointPlayer, GameGlobals.players[0].playerFactionColor);
					#endregion

					#region Set up asteroid indicators on minimap
					// Asteroids and players are filtered by a 200-unit square rather than a
					// circle, so their points land under 100 pixels from the player dot on each
					// axis.
					lstTempAsteroidTargets = GameGlobals.lstAsteroids.FindAll(delegate(Asteroid u) { return (Math.Abs(u.Position.X - GameGlobals.players[0].ship.Position.X) < 200f) && (Math.Abs(u.Position.Y - GameGlobals.players[0].ship.Position.Y) < 200f); });

					for (int i = 0; i < lstTempAsteroidTargets.Count; i++)
					{
						rectPoint.X = rectPointPlayer.X + (((int)lstTempAsteroidTargets[i].Position.X - (int)GameGlobals.players[0].ship.Position.X) / 2);
						rectPoint.Y = rectPointPlayer.Y + (((int)(-lstTempAsteroidTargets[i].Position.Y) - (int)(-GameGlobals.players[0].ship.Position.Y)) / 2);
						spriteBatch.Draw(texPoint, rectPoint, Color.Tan);
					}
					#endregion

					#region Set up player indicators on minimap
					// The human is left out by name; players in the same faction show green and
					// all others red.
					lstTempPlayerTargets = GameGlobals.players.FindAll(delegate(Player u) { return (Math.Abs(u.ship.Position.X - GameGlobals.players[0].ship.Position.X) < 200f)  && (Math.Abs(u.ship.Position.Y - GameGlobals.players[0].ship.Position.Y) < 200f) && u.Name != GameGlobals.players[0].Name; });

					for (int i = 0; i < lstTempPlayerTargets.Count; i++)
					{
						rectPoint.X = rectPointPlayer.X + (((int)lstTempPlayerTargets[i].ship.Position.X - (int)GameGlobals.players[0].ship.Position.X) / 2);
						rectPoint.Y = rectPointPlayer.Y + (((int)(-lstTempPlayerTargets[i].ship.Position.Y) - (int)(-GameGlobals.players[0].ship.Position.Y)) / 2);

						if (lstTempPlayerTargets[i].playerFaction == GameGlobals.players[0].playerFaction)
						{
							spriteBatch.Draw(texPoint, rectPoint, Color.Green);
						}
						else
						{
							spriteBatch.Draw(texPoint, rectPoint, Color.Red);
						}
					}
					#endregion

					#region set up spicehunter indicators
					if (GameGlobals.SpiceHuntersHunting == true)
					{
						// Hunters reuse lstTempPlayerTargets, and destroyed ones are filtered in
						// the loop rather than in the search.
						lstTempPlayerTargets = GameGlobals.spicehunters.FindAll(delegate(Player u) { return (Math.Abs(u.ship.Position.X - GameGlobals.players[0].ship.Position.X) < 200f) && (Math.Abs(u.ship.Position.Y - GameGlobals.players[0].ship.Position.Y) < 200f) && u.Name != GameGlobals.players[0].Name; });

						for (int i = 0; i < lstTempPlayerTargets.Count; i++)
						{
							if (lstTempPlayerTargets[i].ship.IsDestroyed == false)
							{
								rectPoint.X = rectPointPlayer.X + (((int)lstTempPlayerTargets[i].ship.Position.X - (int)GameGlobals.players[0].ship.Position.X) / 2);
								rectPoint.Y = rectPointPlayer.Y + (((int)(-lstTempPlayerTargets[i].ship.Position.Y) - (int)(-GameGlobals.players[0].ship.Position.Y)) / 2);

								spriteBatch.Draw(texPoint, rectPoint, GameGlobals.colorSpiceHunter);
							}
						}
					}
					#endregion

					#region Draw change target indicator
					// The arrows rotate about their top-left corner (origin Vector2.Zero). Each
					// label goes 4 pixels right of its arrow's rectangle, level with the
					// rectangle's bottom edge.
					spriteBatch.Draw(texPositionIndicator, rectTargetLocationIndicator, null, GameGlobals.colorTargetLocation, targetLocationIndicatorRotation, Vector2.Zero, SpriteEffects.None, 0f);

					posTempV2.X = rectTargetLocationIndicator.X + rectTargetLocationIndicator.Width + 4;
					posTempV2.Y = rectTargetLocationIndicator.Y + rectTargetLocationIndicator.Height;

					spriteBatch.DrawString(GameGlobals.labelFont, GameGlobals.mapTargetSector, posTempV2, GameGlobals.colorTargetLocation);

					spriteBatch.Draw(texPositionIndicator, rectTargetIndicator, null, GameGlobals.colorTargetReticule, targetIndicatorRotation, Vector2.Zero, SpriteEffects.None, 0f);

					posTempV2.X = rectTargetIndicator.X + rectTargetIndicator.Width + 4;
					posTempV2.Y = rectTargetIndicator.Y + rectTargetIndicator.Height;

					spriteBatch.DrawString(GameGlobals.labelFont, GameGlobals.PlayerTargetName, posTempV2, GameGlobals.colorTargetReticule);
					#endregion

					#region Draw target box
					spriteBatch.Draw(texTargetReticule, posTargetReticule, GameGlobals.colorTargetReticule);
					#endregion

					#region Draw A button text and reload percentage
					// The A-button hint shows only when NoProtection is false. It reads the stop
					// text while the ship's Fired flag is set, and the fire text otherwise.
					if (!GameGlobals.NoProtection)
					{
						spriteBatch.Draw(GameGlobals.texButtonA, rectAButton, Color.White);

						if (GameGlobals.players[0].ship.Fired == true)
						{
							GameGlobals.DrawCenteredText(spriteBatch, GameGlobals.gameFont, strAButtonTextStop, posAButtonText, GameGlobals.players[0].playerFactionColor);
						}
						else
						{
							GameGlobals.DrawCenteredText(spriteBatch, GameGlobals.gameFont, strAButtonTextFire, posAButtonText, GameGlobals.players[0].playerFactionColor);
						}
					}
					#endregion

					//draw the message alerts
					for (int i = 0; i < GameGlobals.lstMessageAlerts.Count; i++)
					{
						GameGlobals.DrawCenteredText(spriteBatch, GameGlobals.labelFont, GameGlobals.lstMessageAlerts[i].MessageText, GameGlobals.lstMessageAlerts[i].MessageLocation, GameGlobals.lstMessageAlerts[i].MessageColor);
					}
				}

				// For example, 3 minutes 7 seconds reads "Time: 0 H  3 M  7 S". The timer is drawn
				// whether or not the minimap is.
				strTemp = "Time: " + tsScoreTime.Hours + " H  " + tsScoreTime.Minutes + " M  " + tsScoreTime.Seconds + " S";
				GameGlobals.DrawCenteredText(spriteBatch, fontTime, strTemp, posTimeScore, GameGlobals.colorDefaultText);

				//draw sector text
				GameGlobals.DrawCenteredText(spriteBatch, Font, GetSector(), posSector, GameGlobals.colorDefaultText);

				#region Draw player info
				spriteBatch.DrawString(Font, GameGlobals.players[0].Name, posPlayerName, GameGlobals.colorDefaultText);
				spriteBatch.DrawString(Font, GameGlobals.players[0].FactionRank, posPlayerRank, GameGlobals.players[0].playerFactionColor);
				spriteBatch.DrawString(Font, "XP: " + GameGlobals.players[0].XP, posPlayerXP, GameGlobals.colorDefaultText);
				spriteBatch.DrawString(Font, "Hull: " + GameGlobals.players[0].ship.HullCurrent + " / " + GameGlobals.players[0].ship.HullMax, posPlayerHull, GameGlobals.players[0].playerFactionColor);
				spriteBatch.DrawString(Font, "Shields: " + GameGlobals.players[0].ship.ShieldsCurrent + " / " + GameGlobals.players[0].ship.ShieldsMax, posPlayerShields, GameGlobals.players[0].playerFactionColor);

				//draw extra lives
				posTempV2 = posShipIconStart;
				// Starting one icon width to the left puts the first life icon at
				// posShipIconStart.X + 2, and each later icon 2 pixels plus one icon width further
				// right.
				posTempV2.X -= texShipIcon.Width;

				for (int i = 0; i < GameGlobals.players[0].NumberOfLives; i++)
				{
					posTempV2.X += 2 + texShipIcon.Width;
					spriteBatch.Draw(texShipIcon, posTempV2, GameGlobals.players[0].playerFactionColor);
				}

				#endregion

				#region Draw instructions for player
				//draw navigation map instruction and key
				spriteBatch.Draw(GameGlobals.uparrowTexture, rectNavigationMapUp, GameGlobals.players[0].playerFactionColor);
				spriteBatch.DrawString(Font, "navigation map", posNavigationMapText, GameGlobals.players[0].playerFactionColor);

				//draw instructions for changing target
				spriteBatch.Draw(GameGlobals.texButtonLB, rectChangeTargetLB, GameGlobals.players[0].playerFactionColor);
				spriteBatch.Draw(GameGlobals.texButtonRB, rectChangeTargetRB, GameGlobals.players[0].playerFactionColor);
				spriteBatch.DrawString(Font, "target nearest asteroid", posChangeTargetText, GameGlobals.players[0].playerFactionColor);
				spriteBatch.DrawString(Font, "target nearest enemy", posChangeAsteroidTargetText, GameGlobals.players[0].playerFactionColor);
				#endregion

				//draw mission text
				if (currentMessage != null)
				{
					// Counted goals append progress, such as "3/5 spice" or "1/2 enemies"; other
					// goals show the message alone.
					if (GameGlobals.players[0].mission.missionGoal == GameEnums.MissionGoal.GatherSpice)
					{
						GameGlobals.DrawCenteredText(spriteBatch, fontArial, currentMessage.Message + " " + GameGlobals.players[0].mission.SpiceCollected + "/" + GameGlobals.players[0].mission.SpiceQuantity + " spice", currentMessage.StartPosition, currentMessage.color);
					}
					else if (GameGlobals.players[0].mission.missionGoal == GameEnums.MissionGoal.DestroyEnemies)
					{
						GameGlobals.DrawCenteredText(spriteBatch, fontArial, currentMessage.Message + " " + GameGlobals.players[0].mission.EnemiesDestroyed + "/" + GameGlobals.players[0].mission.EnemyGoal + " enemies", currentMessage.StartPosition, currentMessage.color);
					}
					else
					{
						GameGlobals.DrawCenteredText(spriteBatch, fontArial, currentMessage.Message, currentMessage.StartPosition, currentMessage.color);
					}
				}
				spriteBatch.End();
				#endregion
			}
			base.Draw(gameTime);
		}

		/// <summary>
		/// displays the current sector on the map
		/// </summary>
		private string	GetSector()
		{
			string str = "";

			// Column and row come from the ship's offset from the safe zone divided by the cell
			// size. World Y is negated because places lower on the map have more negative Y.
			float tmpX = GameGlobals.players[0].ship.Position.X - GameGlobals.safezoneX;
			float tmpY = (-GameGlobals.players[0].ship.Position.Y) - GameGlobals.safezoneY;

			// The int cast truncates toward zero, so an offset less than one cell left of the safe
			// zone still reads column 1. An offset of a full cell or more to the left, or of four
			// cells or more to the right, reads "?".
			int whole = (int)(tmpX / highlightWidth);

			switch (whole)
			{
				case 0: { str = "1"; break; }
				case 1: { str = "2"; break; }
				case 2: { str = "3"; break; }
				case 3: { str = "4"; break; }
				default: { str = "?"; break; }
			}

			// Rows work the same way with three cells, A to C. For example, a ship 2.5 cells right
			// and 1.2 cells down gives "Sector 3B".
			whole = (int)(tmpY / highlightHeight);

			switch (whole)
			{
				case 0: { str += "A"; break; }
				case 1: { str += "B"; break; }
				case 2: { str += "C"; break; }
				default: { str += "?"; break; }
			}

			str = "Sector " + str;

			return str;
		}
		#endregion

		#region Get random sector position
		/// <summary>
		/// Gets a random sector position away from the player and not in or near another object
		/// </summary>
		public Vector3 GetRandomSectorPosition(string sector)
		{
			Vector3 tmpResult = Vector3.Zero;
			
			// The first character must be a digit, since Convert throws FormatException otherwise,
			// and it is turned from 1-based into a column index; "3C" gives column 2 and row 2.
			int xpos = Convert.ToInt32(sector[0].ToString());
			xpos--;
			int ypos = 0;

			switch(sector[1].ToString())
			{
				case "A": { ypos = 0; break; }
				case "B": { ypos = 1; break; }
				case "C": { ypos = 2; break; }
				// Any letter other than A, B or C falls back to row A.
				default: { ypos = 0; break; }
			}
			
			bool result = false;

			do
			{
				// Random.Next excludes its upper bound, so X falls in [column × highlightWidth +
				// safezoneX, that plus highlightWidth). Y is drawn the same way and then negated
				// to match world coordinates.
				tmpResult.X = GameGlobals.randomGen.Next(xpos * highlightWidth + GameGlobals.safezoneX, xpos * highlightWidth + GameGlobals.safezoneX + highlightWidth);
				tmpResult.Y = -GameGlobals.randomGen.Next(ypos * highlightHeight + GameGlobals.safezoneY, ypos * highlightHeight + GameGlobals.safezoneY + highlightHeight);
				// A Z of -10 is the depth the asteroids and four of the five bases use.
				tmpResult.Z = -10;

				// A spot is rejected if it lies within 10 units of any asteroid or within 60 of
				// any faction base, and the loop tries again until a spot passes both checks.
				tmpIndex = GameGlobals.lstAsteroids.FindIndex(delegate(Asteroid u) { return ((tmpResult - u.Position).Length() < 10); });

				if (tmpIndex == -1)
				{
					tmpIndex = GameGlobals.lstFactions.FindIndex(delegate(FactionBase u) { return ((tmpResult - u.Position).Length() < 60); });

					if (tmpIndex == -1)
					{
						result = true;
					}
				}

			} while (result == false);

			return tmpResult;
		}
		#endregion

		#region Missions
		/// <summary>
		/// Builds "a", then the lowercased letter, then a number from 0 to 9999; for example, "C"
		/// and 27 give "ac27".
		/// </summary>
		public string	GetAsteroidName(string factionLetter)
		{
			Int32	randNumber = GameGlobals.randomGen.Next(10000);
			return "a" + factionLetter.ToLower() + randNumber;
		}

		/// <summary>
		/// Rebuilds lstMissions from scratch with thirteen missions ordered by Rank from 0 to 7,
		/// each coloured with the human's faction colour at call time. Bracketed words such as
		/// [sector] are stored here as plain text.
		/// </summary>
		private void	CreateMissions()
		{
			lstMissions.Clear();

			Mission m = new Mission();

			m.LeaderColor = GameGlobals.players[0].playerFactionColor;
			m.MissionSummary = "Destroy the [asteroid] asteroid in Sector [sector]";
			m.MissionText = "I need you to fly to\nSector [sector] and\ndestroy the [asteroid]\nasteroid.";
			m.Rank = 0;
			m.missionGoal = GameEnums.MissionGoal.DestroyAsteroid;
			lstMissions.Add(m);

			m = new Mission();
			m.LeaderColor = GameGlobals.players[0].playerFactionColor;
			m.MissionSummary = "Destroy asteroids. Collect 5 Old Spice.";
			m.MissionText = "I need some freshness\nto smell from. Get me\na total of 5 Old Spice.\nDestroy some asteroids\nif you have to.";
			m.Rank = 0;
			m.SpiceQuantity = 5;
			m.SpiceCollected = 0;
			m.missionGoal = GameEnums.MissionGoal.GatherSpice;
			lstMissions.Add(m);

			m = new Mission();
			m.LeaderColor = GameGlobals.players[0].playerFactionColor;
			m.MissionSummary = "Destroy the [asteroid] asteroid in Sector [sector]";
			m.MissionText = "I need you to fly to\nSector [sector] and\ndestroy the [asteroid]\nasteroid.";
			m.Rank = 0;
			m.missionGoal = GameEnums.MissionGoal.DestroyAsteroid;
			lstMissions.Add(m);

			m = new Mission();
			m.LeaderColor = GameGlobals.players[0].playerFactionColor;
			m.MissionSummary = "Destroy asteroids and Collect 10 Old Spice.";
			m.MissionText = "I am craving a fresh\nsmell. I need you to\nget a total of 10\nOld Spice";
			m.Rank = 1;
			m.SpiceQuantity = 10;
			m.SpiceCollected = 0;
			m.missionGoal = GameEnums.MissionGoal.GatherSpice;
			lstMissions.Add(m);

			// Each track-down mission picks its taunt independently, so two of them can show the
			// same text.
			tmpIndex = GameGlobals.randomGen.Next(GameGlobals.randomTaunts.Length);
			m = new Mission();
			m.LeaderColor = GameGlobals.players[0].playerFactionColor;
			m.MissionSummary = "Track down and Destroy [player]";
			m.MissionText = GameGlobals.randomTaunts[tmpIndex];
			m.Rank = 2;
			m.missionGoal = GameEnums.MissionGoal.DestroyEnemy;
			lstMissions.Add(m);

			m = new Mission();
			m.LeaderColor = GameGlobals.players[0].playerFactionColor;
			m.MissionSummary = "Destroy an enemy";
			m.MissionText = "Prove your worth.\nTarget an enemy and\ndestroy them.";
			m.Rank = 2;
			// Count-based missions start EnemiesDestroyed at 0 and set EnemyGoal; Draw shows the
			// pair as progress.
			m.EnemyGoal = 1;
			m.EnemiesDestroyed = 0;
			m.missionGoal = GameEnums.MissionGoal.DestroyEnemies;
			lstMissions.Add(m);

			m = new Mission();
			m.LeaderColor = GameGlobals.players[0].playerFactionColor;
			m.MissionSummary = "Track down and Destroy [player]";
			tmpIndex = GameGlobals.randomGen.Next(GameGlobals.randomTaunts.Length);
			m.MissionText = GameGlobals.randomTaunts[tmpIndex];
			m.Rank = 3;
			m.missionGoal = GameEnums.MissionGoal.DestroyEnemy;
			lstMissions.Add(m);

			m = new Mission();
			m.LeaderColor = GameGlobals.players[0].playerFactionColor;
			m.MissionSummary = "Destroy 2 enemies";
			m.MissionText = "I want to see\nhow experienced\nyou are.\nTarget and destroy\n2 enemies";
			m.Rank = 3;
			m.EnemiesDestroyed = 0;
			m.missionGoal = GameEnums.MissionGoal.DestroyEnemies;
			m.EnemyGoal = 2;
			lstMissions.Add(m);

			m = new Mission();
			m.LeaderColor = GameGlobals.players[0].playerFactionColor;
			m.MissionSummary = "Track down and Destroy [player]";
			m.MissionText = GameGlobals.randomTaunts[GameGlobals.randomGen.Next(GameGlobals.randomTaunts.Length)];
			m.Rank = 4;
			m.missionGoal = GameEnums.MissionGoal.DestroyEnemy;
			lstMissions.Add(m);

			m = new Mission();
			m.LeaderColor = GameGlobals.players[0].playerFactionColor;
			m.MissionSummary = "Destroy 3 enemies";
			m.MissionText = "Lets heat things up.\nTarget and destroy\n3 enemies";
			m.Rank = 4;
			m.missionGoal = GameEnums.MissionGoal.DestroyEnemies;
			m.EnemiesDestroyed = 0;
			m.EnemyGoal = 3;
			lstMissions.Add(m);

			m = new Mission();
			m.LeaderColor = GameGlobals.players[0].playerFactionColor;
			m.MissionSummary = "Destroy 4 enemies";
			m.MissionText = "Let me see your\nship move.\nTarget and destroy\n4 enemies";
			m.Rank = 5;
			m.missionGoal = GameEnums.MissionGoal.DestroyEnemies;
			m.EnemiesDestroyed = 0;
			m.EnemyGoal = 4;
			lstMissions.Add(m);

			m = new Mission();
			m.LeaderColor = GameGlobals.players[0].playerFactionColor;
			m.MissionSummary = "Destroy 5 enemies";
			m.MissionText = "Prove you want to\ngo all the way.\nTarget and destroy\n5 enemies";
			m.Rank = 6;
			m.missionGoal = GameEnums.MissionGoal.DestroyEnemies;
			m.EnemiesDestroyed = 0;
			m.EnemyGoal = 5;
			lstMissions.Add(m);

			m = new Mission();
			m.LeaderColor = GameGlobals.players[0].playerFactionColor;
			m.MissionSummary = "Destroy 6 enemies";
			m.MissionText = "Show me your prowess.\nTarget and destroy\n6 enemies";
			m.Rank = 7;
			m.missionGoal = GameEnums.MissionGoal.DestroyEnemies;
			m.EnemiesDestroyed = 0;
			m.EnemyGoal = 6;
			lstMissions.Add(m);
		}
		#endregion
	}
}
