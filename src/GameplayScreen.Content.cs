/*
 * Builds the whole play session when the screen loads. It creates the content manager, the camera
 * matrices and the shared SAS light and camera container, loads fonts, HUD textures and laser
 * models, and lays out fixed HUD positions. It then fills the GameGlobals lists in a set order:
 * faction bases, then asteroids placed by GetRandomSectorPosition (which searches both lists),
 * then ship templates and missions. Players 1–7 get factions and unique NPC names, every player
 * gets a ship copied from a faction template, and eight spice hunters plus the end-game ships are
 * made. Music switches to the main track, and the game state becomes Playing last.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
using XSIXNARuntime;

#endregion

namespace Old_Space
{
    internal partial class GameplayScreen : GameScreen
    {
        /// <summary>
        /// Later steps read what earlier steps left in GameGlobals, so the order matters.
        /// players[0].playerFaction must be set before this runs, and GameGlobals.players must hold
        /// at least eight entries, because indexes 1 to 7 are written directly.
        /// </summary>
        public override void LoadContent()
        {
            // The manager is made only on the first load; a later load reuses it.
            if (content == null)
            {
                // Assets are loaded relative to the "Content" folder and found through the game's
                // service container.
                content = new ContentManager(ScreenManager.Game.Services, "Content");
            }

            // Set the position of the camera
            Position.X = 0.0f;
            Position.Y = 2.0f;
            Position.Z = 20.0f;

            // Set the position of where the camera is looking
            Interest.X = 0.0f;
            Interest.Y = 0.0f;
            Interest.Z = 0.0f;


            // This is the aspect ratio for the camera
            AspectRatio = 1.6f;


            // Set perspective parameters
            projectionMatrix = Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(45.0f), AspectRatio, 1.0f, 400.0f);


            viewMatrix = Matrix.CreateLookAt(cameraPosition, Vector3.Zero, Vector3.Up);

            // One point light is placed at (768, -432, 500) and is the only light added to the new
            // SAS container.
            XSISASPointLight pointLight = new XSISASPointLight();
            pointLight.Color = GameGlobals.colorLightDefault;
            pointLight.Position = new Vector4(768f, -432, 500, 1);
            pointLight.Range = 10000;

            // Set the global SAS data, which is passed around
            GameGlobals.SASData = new XSISASContainer();
            // SASData is replaced on every load, so anything that held the previous container,
            // such as the particle manager's Camera, has to be pointed at the new one, as done
            // below.
            GameGlobals.SASData.PointLights.Add(pointLight);

            Font = content.Load<SpriteFont>("DefaultFont");
            // The same font object is published in GameGlobals so other classes draw with it.
            GameGlobals.gameFont = Font;
            GameGlobals.labelFont = content.Load<SpriteFont>("labelFont");

            fontArial = content.Load<SpriteFont>("DefaultFont");
            fontTime = content.Load<SpriteFont>("menuFont");
            fontCredits = content.Load<SpriteFont>("menuTitleFont");

            spriteBatch = new SpriteBatch(ScreenManager.GraphicsDevice);
            // The SpriteBatch belongs to the screen manager's graphics device and is shared
            // through GameGlobals.
            GameGlobals.spriteBatch = spriteBatch;

            texPositionIndicator = content.Load<Texture2D>("Textures/interface/arrow");
            // Both target indicator rectangles start at the origin with a 10×10 size.
            rectTargetIndicator = new Rectangle(0, 0, 10, 10);
            rectTargetLocationIndicator = new Rectangle(0, 0, 10, 10);

            GameGlobals.texBullet = content.Load<Texture2D>("Effects/ParticleFireTexture");
            texTargetReticule = content.Load<Texture2D>("Textures/interface/targetreticule");

            GameGlobals.texBar = content.Load<Texture2D>("Textures/interface/bar");
            GameGlobals.texBarBorder = content.Load<Texture2D>("Textures/interface/barborder");

            GameGlobals.texButtonBack = content.Load<Texture2D>("Textures/Buttons/buttonBack");
            GameGlobals.uparrowTexture = content.Load<Texture2D>("Textures/Buttons/dpadup");
            
            GameGlobals.texButtonY = content.Load<Texture2D>("Textures/Buttons/buttonY");
            GameGlobals.texButtonA = content.Load<Texture2D>("Textures/Buttons/buttonA");
            
            rectAButton = new Rectangle(0, 0, 20, 20);
            rectYButton = new Rectangle(0, 0, 20, 20);


            texPoint = content.Load<Texture2D>("Textures/interface/factionbase");
            texShipIcon = content.Load<Texture2D>("Textures/interface/ship");


            // The three lasers are kept as ModelAssets; the spice hunters below fire with the
            // large laser's CrosswalkModel.
            mdlLargeLaser = new ModelAsset("Models/largelaser", content);
            mdlMediumLaser = new ModelAsset("Models/mediumlaser", content);
            mdlSmallLaser = new ModelAsset("Models/smalllaser", content);

            // The SAS camera position below is copied from this default, and Draw rebuilds the
            // view matrix from Position and Interest every frame.
            Position = GameGlobals.CameraDefaultPosition;
            Interest = Vector3.Zero;

            // Set the near and far clipping plane distance
            GameGlobals.SASData.Camera.NearFarClipping.X = 1.0f;
            GameGlobals.SASData.Camera.NearFarClipping.Y = 10000.0f;

            // Set the camera position in the global sas structure
            GameGlobals.SASData.Camera.Position.X = Position.X;
            // Only the values are copied, so the SAS camera does not follow later changes to
            // Position unless they are written again.
            GameGlobals.SASData.Camera.Position.Y = Position.Y;
            GameGlobals.SASData.Camera.Position.Z = Position.Z;

            // Set the projection matrix in the global structure
            GameGlobals.SASData.Projection = projectionMatrix;

            // Set the view matrix in the global structure
            GameGlobals.SASData.View = viewMatrix;

            // Precompile the view/projection matrix so this doesn't get done over 
            // and over. It only needs to be done once; the user would have to do this
            // again if he changed the matrix in the structure.
            GameGlobals.SASData.ComputeViewAndProjection();


            // Set up the particle manager component to help draw particles and
            // pass it the game instance
            particles = new ParticleManager(GameGlobals.game);

            // Set the camera that the component should use; this would have to be
            // updated if the data in the camera object changed. An event could be
            // generated in XSIXNARuntime (the SAS engine) to make this class know
            // it needed to be updated
            particles.Camera = GameGlobals.SASData;

            // Add the component to the game's list of components, so it gets called
            // during Update and Draw
            GameGlobals.game.Components.Add(particles);


            // Weapon fire needs the particle manager, so the manager must be made first. Draw
            // renders GameGlobals.Shots after the ships.
            GameGlobals.Shots = new WeaponFireManager(GameGlobals.game, particles);


            texStars1 = content.Load<Texture2D>("Textures/stars1");
            texStars2 = content.Load<Texture2D>("Textures/stars2");
            texStars3 = content.Load<Texture2D>("Textures/stars3");

            sbBottom = new ScrollingBackground();
            sbMiddle = new ScrollingBackground();
            sbTop = new ScrollingBackground();


            // Each star layer is loaded with the graphics device and one texture; Draw paints them
            // bottom, middle, then top.
            sbBottom.Load(ScreenManager.Game.GraphicsDevice, texStars1);
            sbMiddle.Load(ScreenManager.Game.GraphicsDevice, texStars2);
            sbTop.Load(ScreenManager.Game.GraphicsDevice, texStars3);

            texMessage = content.Load<Texture2D>("Textures/messageticker");
            texMinimapWindow = content.Load<Texture2D>("Textures/interface/minimapwindow");
            texPlayerInfoWindow = content.Load<Texture2D>("Textures/interface/playerstatwindow");

            // The ticker is centred on iScreenCenterX and its bottom edge sits 2 pixels below y =
            // 648. For example, a 40-pixel-tall texture lands at y = 648 - 40 + 2 = 610.
            posMessageTicker = new Vector2(GameGlobals.iScreenCenterX - texMessage.Width / 2, 648 - texMessage.Height + 2);
            // The minimap's right edge is placed at x = 1152, on the top safe-zone line.
            posMinimap =       new Vector2((1152 - texMinimapWindow.Width), GameGlobals.safezoneY);
            posPlayerInfo =    new Vector2(GameGlobals.safezoneX, GameGlobals.safezoneY);

            // The name is inset 6 pixels into the info window, and rank, XP, hull and shields each
            // sit one Font.LineSpacing below the line before. With a 20-pixel spacing they fall at
            // +6, +26, +46, +66 and +86.
            posPlayerName = new Vector2(posPlayerInfo.X + 6, posPlayerInfo.Y + 6);
            posPlayerRank = new Vector2(posPlayerName.X, posPlayerName.Y + Font.LineSpacing);
            posPlayerXP = new Vector2(posPlayerName.X, posPlayerRank.Y + Font.LineSpacing);
            posPlayerHull = new Vector2(posPlayerName.X, posPlayerXP.Y + Font.LineSpacing);
            posPlayerShields = new Vector2(posPlayerName.X, posPlayerHull.Y + Font.LineSpacing);

            // The LB and RB icons stack 22 pixels apart at x = 130, and each label starts 4 pixels
            // right of its icon and 2 pixels higher.
            rectChangeTargetLB = new Rectangle(130, 564, 28, 20);
            rectChangeTargetRB = new Rectangle(rectChangeTargetLB.X, rectChangeTargetLB.Y + 22, 28, 20);
            posChangeTargetText = new Vector2(rectChangeTargetLB.X + rectChangeTargetLB.Width + 4, rectChangeTargetLB.Y - 2);
            posChangeAsteroidTargetText = new Vector2(rectChangeTargetRB.X + rectChangeTargetRB.Width + 4, rectChangeTargetRB.Y - 2);
            posShipIconStart = new Vector2(130, 204);
            // The back-button row and the navigation-map arrow both sit 4 pixels under the row of
            // ship icons that starts at posShipIconStart.
            rectPlayerInfoBack = new Rectangle(130, (int)posShipIconStart.Y + 4 + texShipIcon.Height, 28, 20);
            posPlayerInfoText = new Vector2(rectPlayerInfoBack.X + rectPlayerInfoBack.Width + 4, rectPlayerInfoBack.Y - 2);
            rectNavigationMapUp = new Rectangle(130, (int)posShipIconStart.Y + 4 + texShipIcon.Height, 30, 30);
            posNavigationMapText = new Vector2(rectNavigationMapUp.X + rectNavigationMapUp.Width + 4, rectNavigationMapUp.Y);

            // Debug text starts 4 pixels below the minimap window.
            posDebugInfo = new Vector2(posMinimap.X, posMinimap.Y + texMinimapWindow.Height + 4);

            rectPoint = new Rectangle(0, 0, 8, 8);
            rectPointBase = new Rectangle(0, 0, 16, 16);
            // The player's 8×8 dot is centred in the minimap window: half the window size, minus
            // half the dot (4). Draw places every other minimap point relative to this rectangle.
            rectPointPlayer = new Rectangle(
                (int)posMinimap.X + texMinimapWindow.Width / 2 - 4,
                (int)posMinimap.Y + texMinimapWindow.Height / 2 - 4,
                8,
                8);

            // The order of these bases matters. The first four are Cyprus, Denali, Fiji and
            // Matterhorn, and both the spawn loop below and Draw index lstFactions by the numeric
            // faction value; Draw also colours minimap points by index 0–4 in this order.
            GameGlobals.lstFactions = new List<FactionBase>();

            FactionBase fb;

            fb = new FactionBase(new Vector3(256, -168, -10), "Models/asteroid_surface", "Cyprus");
            fb.LoadContent(content);
            fb.Name = "Cyprus";
            // The asteroid list must exist before GetRandomSectorPosition is first called, because
            // that method searches it as well as lstFactions.
            GameGlobals.lstAsteroids = new List<Asteroid>();

            BasicModel bm = new BasicModel(fb.Position, "Models/cyprusisle", "Cyprus Isle");
            bm.LoadContent(content);
            fb.lstCityModels.Add(bm);

            GameGlobals.lstFactions.Add(fb);

            fb = new FactionBase(new Vector3(1024, -552, -10), "Models/Denali/denali", "Denali");
            fb.LoadContent(content);
            bm = new BasicModel(fb.Position, "Models/Denali/denaliscene", "Denali Isle");
            bm.LoadContent(content);
            fb.lstCityModels.Add(bm);
            fb.Name = "Denali";
            GameGlobals.lstFactions.Add(fb);

            fb = new FactionBase(new Vector3(1024, -168, -10), "Models/Fiji/asteroid_fiji", "Fiji");
            fb.LoadContent(content);
            bm = new BasicModel(fb.Position, "Models/Fiji/fijiscene", "Fiji Isle");
            bm.LoadContent(content);
            fb.lstCityModels.Add(bm);

            fb.Name = "Fiji";
            GameGlobals.lstFactions.Add(fb);

            fb = new FactionBase(new Vector3(256, -552, -10), "Models/Matterhorn/asteroid", "Matterhorn");
            fb.LoadContent(content);
            bm = new BasicModel(fb.Position, "Models/Matterhorn/matterhornmountain", "Matterhorn Mountain");
            bm.LoadContent(content);
            fb.lstCityModels.Add(bm);

            fb.Name = "Matterhorn";
            GameGlobals.lstFactions.Add(fb);


            // The nebula is the fifth base (index 4) and has no city model; the end-game ships
            // below start at its X and Y.
            fb = new FactionBase(new Vector3(640, -360, 0), "Models/nebula", "Makeout Nebula");
            fb.LoadContent(content);
            fb.Name = "Makeout Nebula";
            GameGlobals.lstFactions.Add(fb);

            // Each asteroid gets a free random spot in a named sector ("2A" means column 2, row
            // A), a faction colour and type, and a SpiceCount of 4.
            Asteroid ast = new Asteroid(GetRandomSectorPosition("2A"), "Models/asteroid", "ac27");
            ast.LoadContent(content);
            ast.color = GameGlobals.colorCyprus.ToVector3();
            ast.factionType = GameEnums.FactionType.Cyprus;
            ast.SpiceCount = 4;
            GameGlobals.lstAsteroids.Add(ast);


            ast = new Asteroid(GetRandomSectorPosition("2A"), "Models/asteroid", "am46");
            ast.LoadContent(content);
            ast.color = GameGlobals.colorMatterhorn.ToVector3();
            ast.factionType = GameEnums.FactionType.Matterhorn;
            ast.SpiceCount = 4;
            GameGlobals.lstAsteroids.Add(ast);

            ast = new Asteroid(GetRandomSectorPosition("3C"), "Models/asteroid", "af47");
            ast.LoadContent(content);
            ast.color = GameGlobals.colorFiji.ToVector3();
            ast.factionType = GameEnums.FactionType.Fiji;
            ast.SpiceCount = 4;
            GameGlobals.lstAsteroids.Add(ast);

            ast = new Asteroid(GetRandomSectorPosition("3C"), "Models/asteroid", "ad67");
            ast.LoadContent(content);
            ast.color = GameGlobals.colorDenali.ToVector3();
            ast.factionType = GameEnums.FactionType.Denali;
            ast.SpiceCount = 4;
            GameGlobals.lstAsteroids.Add(ast);

            // The faction ship templates must exist before the spawn loop, which copies stats from
            // them by LevelIndex.
            CreateShipLists();

            GameGlobals.lstMessageAlerts.Clear();

            GameGlobals.lstOldSpice = new List<OldSpice>();

            // CreateMissions reads players[0]'s faction colour as it stands at this point.
            CreateMissions();

            // Assign player factions
            // Find which faction the human player is in
            // Assign NPC players to each faction

            int fnum = 0;
            // fnum counts the players placed in the current faction, and fnum2 is the faction
            // being filled. Each faction gets two slots, and in the human's faction players[0]
            // already uses one.
            int fnum2 = 0;      // equals the faction enum

            // The human's faction number decides which faction gets only one NPC.
            int hfact = (int)GameGlobals.players[0].playerFaction;


            // Loop through remaining players and assign each to a faction
            for (int i = 1; i < 8; i++)
            {
                // Names are cleared first, so the uniqueness check below only sees names chosen in
                // this pass plus the human's.
                GameGlobals.players[i].Name = "";
            }

            bool uniqueName = false;

            string strTmpName = "";

            // Trace with the human in faction 1: players 1–2 go to faction 0. At player 3, fnum2
            // becomes 1 and equals hfact, so fnum jumps to 1 and only player 3 joins. Players 4–5
            // then go to faction 2 and players 6–7 to faction 3, so every faction ends with two
            // players.
            for (int i = 1; i < 8; fnum++, i++)
            {
                uniqueName = false;

                if (fnum == 2)
                {
                    fnum = 0;
                    fnum2++;
                }
                // Starting the human's faction at fnum 1 makes it roll over after one NPC instead
                // of two.
                if (fnum2 == hfact)
                {
                    fnum++;
                }

                GameGlobals.players[i].playerFaction = (GameEnums.FactionType)fnum2;

                // Remaining seven players are NPC
                switch (GameGlobals.players[i].playerFaction)
                {
                    case GameEnums.FactionType.Cyprus:
                        // A random name is drawn from the faction's list until one turns up that
                        // no player holds. The loop ends only then, so each list needs more unused
                        // names than the NPCs it has to name.
                        do
                        {
                            strTmpName = GameGlobals.npcCyprusPilotNames[GameGlobals.randomGen.Next(
                                GameGlobals.npcCyprusPilotNames.Length)];

                            // FindIndex returns -1 when no player has this name.
                            if (GameGlobals.players.FindIndex(u => u.Name == strTmpName) == -1)
                            {
                                GameGlobals.players[i].Name = strTmpName;
                                uniqueName = true;
                            }
                        } while (uniqueName == false);

                        break;
                    case GameEnums.FactionType.Denali:
                        do
                        {
                            strTmpName = GameGlobals.npcDenaliPilotNames[GameGlobals.randomGen.Next(
                                GameGlobals.npcDenaliPilotNames.Length)];

                            if (GameGlobals.players.FindIndex(u => u.Name == strTmpName) == -1)
                            {
                                GameGlobals.players[i].Name = strTmpName;
                                uniqueName = true;
                            }
                        } while (uniqueName == false);
                        break;
                    case GameEnums.FactionType.Fiji:
                        do
                        {
                            strTmpName = GameGlobals.npcFijiPilotNames[GameGlobals.randomGen.Next(
                                GameGlobals.npcFijiPilotNames.Length)];

                            if (GameGlobals.players.FindIndex(u => u.Name == strTmpName) == -1)
                            {
                                GameGlobals.players[i].Name = strTmpName;
                                uniqueName = true;
                            }
                        } while (uniqueName == false);

                        break;
                    case GameEnums.FactionType.Matterhorn:
                        do
                        {
                            strTmpName = GameGlobals.npcMatterhornPilotNames[GameGlobals.randomGen.Next(
                                GameGlobals.npcMatterhornPilotNames.Length)];

                            if (GameGlobals.players.FindIndex(u => u.Name == strTmpName) == -1)
                            {
                                GameGlobals.players[i].Name = strTmpName;
                                uniqueName = true;
                            }
                        } while (uniqueName == false);

                        break;
                }
            }

            // Loop through players and spawn ships
            for (int i = 0; i < GameGlobals.players.Count; i++)
            {
                // Reset runs before the new ship is made. Each player gets a fresh Ship with no
                // model path, and its model and stats are copied from the faction template at the
                // player's LevelIndex.
                GameGlobals.players[i].Reset();
                GameGlobals.players[i].ship = new Ship(Vector3.Zero, "", GameGlobals.players[i].Name, particles);
                GameGlobals.players[i].ship.shotColor = GameGlobals.players[i].playerFactionColor.ToVector3();
                GameGlobals.players[i].ship.playerindex = i;
                // Players draw from laser sounds 0–7, because Next(8) never returns 8; sounds 8
                // and 9 go to the spice hunters.
                GameGlobals.players[i].ship.soundLaser = GameGlobals.soundLasers[GameGlobals.randomGen.Next(8)];

                switch (GameGlobals.players[i].playerFaction)
                {
                    case GameEnums.FactionType.Cyprus:
                        GameGlobals.players[i].ship.Speed = lstCyprusShips[GameGlobals.players[i].LevelIndex].Speed;
                        GameGlobals.players[i].ship.shipWeaponFire = lstCyprusShips[GameGlobals.players[i].LevelIndex].shipWeaponFire;
                        GameGlobals.players[i].ship.shotDamage = lstCyprusShips[GameGlobals.players[i].LevelIndex].shotDamage;
                        GameGlobals.players[i].ship.HullMax = lstCyprusShips[GameGlobals.players[i].LevelIndex].HullMax;
                        GameGlobals.players[i].ship.ShieldsMax = lstCyprusShips[GameGlobals.players[i].LevelIndex].ShieldsMax;
                        GameGlobals.players[i].ship.modelAsset = lstCyprusShips[GameGlobals.players[i].LevelIndex].modelAsset;
                        GameGlobals.players[i].ship.RefireDelay = lstCyprusShips[GameGlobals.players[i].LevelIndex].RefireDelay;
                        break;
                    case GameEnums.FactionType.Denali:
                        GameGlobals.players[i].ship.Speed = lstDenaliShips[GameGlobals.players[i].LevelIndex].Speed;
                        GameGlobals.players[i].ship.shipWeaponFire = lstDenaliShips[GameGlobals.players[i].LevelIndex].shipWeaponFire;
                        GameGlobals.players[i].ship.shotDamage = lstDenaliShips[GameGlobals.players[i].LevelIndex].shotDamage;
                        GameGlobals.players[i].ship.HullMax = lstDenaliShips[GameGlobals.players[i].LevelIndex].HullMax;
                        GameGlobals.players[i].ship.ShieldsMax = lstDenaliShips[GameGlobals.players[i].LevelIndex].ShieldsMax;
                        GameGlobals.players[i].ship.modelAsset = lstDenaliShips[GameGlobals.players[i].LevelIndex].modelAsset;
                        GameGlobals.players[i].ship.RefireDelay = lstDenaliShips[GameGlobals.players[i].LevelIndex].RefireDelay;
                        break;
                    case GameEnums.FactionType.Fiji:
                        GameGlobals.players[i].ship.Speed = lstFijiShips[GameGlobals.players[i].LevelIndex].Speed;
                        GameGlobals.players[i].ship.shipWeaponFire = lstFijiShips[GameGlobals.players[i].LevelIndex].shipWeaponFire;
                        GameGlobals.players[i].ship.shotDamage = lstFijiShips[GameGlobals.players[i].LevelIndex].shotDamage;
                        GameGlobals.players[i].ship.HullMax = lstFijiShips[GameGlobals.players[i].LevelIndex].HullMax;
                        GameGlobals.players[i].ship.ShieldsMax = lstFijiShips[GameGlobals.players[i].LevelIndex].ShieldsMax;
                        GameGlobals.players[i].ship.modelAsset = lstFijiShips[GameGlobals.players[i].LevelIndex].modelAsset;
                        GameGlobals.players[i].ship.RefireDelay = lstFijiShips[GameGlobals.players[i].LevelIndex].RefireDelay;
                        break;
                    case GameEnums.FactionType.Matterhorn:
                        GameGlobals.players[i].ship.Speed = lstMatterhornShips[GameGlobals.players[i].LevelIndex].Speed;
                        GameGlobals.players[i].ship.shipWeaponFire = lstMatterhornShips[GameGlobals.players[i].LevelIndex].shipWeaponFire;
                        GameGlobals.players[i].ship.shotDamage = lstMatterhornShips[GameGlobals.players[i].LevelIndex].shotDamage;
                        GameGlobals.players[i].ship.HullMax = lstMatterhornShips[GameGlobals.players[i].LevelIndex].HullMax;
                        GameGlobals.players[i].ship.ShieldsMax = lstMatterhornShips[GameGlobals.players[i].LevelIndex].ShieldsMax;
                        GameGlobals.players[i].ship.modelAsset = lstMatterhornShips[GameGlobals.players[i].LevelIndex].modelAsset;
                        GameGlobals.players[i].ship.RefireDelay = lstMatterhornShips[GameGlobals.players[i].LevelIndex].RefireDelay;
                        break;

                }


                // The ship starts on its faction base's X and Y with Z of 0, using the faction
                // number as the lstFactions index.
                GameGlobals.players[i].ship.Position =
                                                    new Vector3(GameGlobals.lstFactions[
                                                        (int)GameGlobals.players[i].playerFaction].Position.X,
                                                        GameGlobals.lstFactions[
                                                        (int)GameGlobals.players[i].playerFaction].Position.Y, 0);
            }

            // The spice hunter count restarts at zero for the new session.
            GameGlobals.SpiceHuntersCount = 0;

            Ship ship;
            // This ship is loaded only for its modelAsset, which all seven regular hunters share.
            ship = new Ship(Vector3.Zero, "Models/spicehuntermain", "", particles);
            ship.LoadContent(content);


            GameGlobals.spicehunters = new List<Player>();
            // Hunter i scales with i: Resistance, Technique, Attack and Maneuverability are i + 1
            // (1 to 7), hull and shields are 20i + 10 (10 to 130), and the refire delay grows by
            // 0.01 per step.
            for (int i = 0; i < 7; i++)
            {
                Player ph = new Player();
                ph.Name = GameGlobals.npcSpiceHunterNames[i];
                ph.Resistance = i + 1;
                ph.Technique = i + 1;
                ph.Attack = i + 1;
                ph.Maneuverability = i + 1;
                ph.playerFaction = GameEnums.FactionType.SpiceHunter;

                ph.ship = new Ship(Vector3.Zero, "", GameGlobals.npcSpiceHunterNames[i], particles);
                ph.ship.shotColor = GameGlobals.colorSpiceHunter.ToVector3();
                ph.ship.playerindex = i;
                ph.ship.soundLaser = GameGlobals.soundLasers[8];
                ph.ship.Speed = GameGlobals.speedSpiceHunters;
                ph.ship.shipWeaponFire = mdlLargeLaser.CrosswalkModel;
                // Damage grows linearly from the base value at i = 0 to twice the base at i = 6;
                // for example, i = 3 gives base × 1.5.
                ph.ship.shotDamage = GameGlobals.ShotDamageSpiceHunter + GameGlobals.ShotDamageSpiceHunter * (i / 6.0f);
                ph.ship.HullMax = 20 * i + 10;
                ph.ship.ShieldsMax = 20 * i + 10;
                ph.ship.modelAsset = ship.modelAsset;
                ph.ship.RefireDelay = GameGlobals.ShotRefireDelaySpiceHunter + (0.01f * i);
                ph.ship.Position = GameGlobals.posSpiceHunterStart;
                // Hunters start destroyed at the shared start point, so the normal Draw path and
                // the minimap skip them until IsDestroyed is cleared.
                ph.ship.IsDestroyed = true;
                ph.ship.IsHunter = true;

                // Each hunter gets an empty mission with a blank target name.
                ph.mission = new Mission();
                ph.mission.TargetName = "";


                GameGlobals.spicehunters.Add(ph);
            }

            ship = new Ship(Vector3.Zero, "Models/spicehuntermother", "", particles);
            ship.LoadContent(content);


            // The mother ship takes name 7 and sound 9, its own model, stats of 10, and 170 hull
            // and shields.
            Player mum = new Player();
            mum.Name = GameGlobals.npcSpiceHunterNames[7];
            mum.Resistance = 10;
            mum.Technique = 10;
            mum.Attack = 10;
            mum.Maneuverability = 10;
            mum.playerFaction = GameEnums.FactionType.SpiceHunter;

            mum.ship = new Ship(Vector3.Zero, "", GameGlobals.npcSpiceHunterNames[7], particles);
            mum.ship.shotColor = GameGlobals.colorSpiceHunter.ToVector3();
            mum.ship.playerindex = 7;
            mum.ship.soundLaser = GameGlobals.soundLasers[9];
            mum.ship.Speed = GameGlobals.speedSpiceHunters;
            mum.ship.shipWeaponFire = mdlLargeLaser.CrosswalkModel;
            mum.ship.shotDamage = GameGlobals.ShotDamageSpiceHunterMother;
            mum.ship.HullMax = 170;
            mum.ship.ShieldsMax = 170;
            mum.ship.modelAsset = ship.modelAsset;
            mum.ship.RefireDelay = GameGlobals.ShotRefireDelaySpiceHunterMother;
            mum.ship.Position = GameGlobals.posSpiceHunterStart;
            mum.ship.IsDestroyed = true;
            mum.ship.IsHunter = true;

 

            mum.mission = new Mission();
            mum.mission.TargetName = "";

            
            GameGlobals.spicehunters.Add(mum);
            // Start positions are set only once all eight hunters are in the list.
            SetUpSpiceHunterStartingPositions();

            GameGlobals.lstElusiveSpice = new List<Player>();

            // The end-game ship's model matches the human's faction, and the ship is placed at the
            // nebula base's X and Y.
            switch (GameGlobals.players[0].playerFaction)
            {
                case GameEnums.FactionType.Cyprus:
                    endGameSpice = new Ship(new Vector3(640f, -360f, 0.0f), "Models/oldspicecyprus", "Old Spice Cyprus", particles);
                    break;
                case GameEnums.FactionType.Denali:
                    endGameSpice = new Ship(new Vector3(640f, -360f, 0.0f), "Models/oldspicedenali", "Old Spice Denali", particles);
                    break;
                case GameEnums.FactionType.Fiji:
                    endGameSpice = new Ship(new Vector3(640f, -360f, 0.0f), "Models/oldspicefiji", "Old Spice Fiji", particles);
                    break;
                case GameEnums.FactionType.Matterhorn:
                    endGameSpice = new Ship(new Vector3(640f, -360f, 0.0f), "Models/oldspicematterhorn", "Old Spice Matterhorn", particles);
                    break;
            }

            endGameSpice.LoadContent(content);
            endGameSpice.Speed = GameGlobals.speedEndingSpice;
            endGameSpice.IsSpice = true;

            // elusiveSpice is a separate spice ship with a fixed speed of 0.16. The
            // lstElusiveSpice list made above is what Draw renders.
            GameGlobals.elusiveSpice = new Ship(Vector3.Zero, "Models/smallbar", "Old Space Spice", particles);
            GameGlobals.elusiveSpice.LoadContent(content);
            GameGlobals.elusiveSpice.Speed = 0.16f;
            GameGlobals.elusiveSpice.IsSpice = true;

            // The message ticker gets 5 seconds, and the ending timer, score timer and millisecond
            // score counter start at zero.
            tsMessageTicking = new TimeSpan(0, 0, 5);
            tsEnding = new TimeSpan();
            tsScoreTime = new TimeSpan();
            ScoreTimeNumberMilliseconds = 0;
            // Menu music stops before the main track starts, and the returned cue is kept in
            // GameGlobals.cueMusicMain.
            MusicManager.Stop(GameGlobals.cueMusicMenu);
            GameGlobals.cueMusicMain = MusicManager.PlayMusic(GameGlobals.musicMain);
            MusicManager.Update();

            // The state becomes Playing only after everything above exists.
            GameGlobals.currentGameState = GameEnums.GameState.Playing;
        }

        /// <summary>
        /// Unload graphics content used by the game.
        /// </summary>
        public override void UnloadContent()
        {
            // Unload disposes of assets loaded through this manager, so the textures and models
            // stored in GameGlobals from it can no longer be used.
            content.Unload();

        }


    }
}
