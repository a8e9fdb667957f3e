/*
 * Holds the game's shared state and tuning in one static class: fixed constants for layout,
 * speeds, XP and dice; mutable globals for vibration, spice hunters, messages and the tutorial;
 * text tables, colors and sound cue names; and references to the game, content, sprite batch,
 * entity lists and save data, most of which have no initializer and must be assigned before use. A
 * few helpers sit beside them: centered text drawing, model drawing through the SAS shader
 * container, turning an angle toward a target by a capped step, projecting a 3D point into
 * 1280x720 screen pixels, a two-d20 roll, and a sign-in check. DrawModel keeps its working values
 * in private static fields, so each call overwrites what the previous call left there.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;


namespace Old_Space
{
    /// <summary>
    /// Every member is static, so a value changed here is seen at once by all code that reads it
    /// and stays until some code assigns it again.
    /// </summary>
    class GameGlobals
    {
        public const float CameraHeight = 300.0f;
        public const float PlayfieldSizeX = 160.0f;
        public const float PlayfieldSizeY = 100.0f;
        /// <summary>
        /// 128 and 72 are one tenth of 1280 and 720, the screen size that
        /// Get2DPositionFrom3DPosition maps into; posSpiceHunterEnd uses the negative of safezoneX.
        /// </summary>
        public const int safezoneX = 128;
        public const int safezoneY = 72;
        /// <summary>
        /// Half of a 1280-pixel width; iScreenHeight also scales the text layer depth in
        /// DrawCenteredText.
        /// </summary>
        public const int iScreenCenterX = 640;
        public const int iScreenHeight = 720;
        public static Vector3 CameraDefaultPosition = new Vector3(0.0f, -80.0f, 80.0f);
        /// <summary>
        /// A quarter turn, pi/2 radians, about the X axis, built once and shared, so assigning to
        /// it changes it for every reader.
        /// </summary>
        public static Matrix DefaultRotationMatrix = Matrix.CreateRotationX(MathHelper.PiOver2);
         /// <summary>
         /// One shared generator, so rolls made in quick succession draw from one sequence instead
         /// of new time-seeded instances; RollDual20 uses it.
         /// </summary>
         public static Random randomGen = new Random();
        public static string PlayerTargetName = "";
        //AI controls
        public static List<Player> players = new List<Player>();
        public static List<Player> spicehunters = new List<Player>();
        public const int maphighlightWidth = 256;
        public const int maphighlightHeight = 192;
        public static int maphighlightIndexX = 0;
        public static int maphighlightIndexY = 0;
        public static Vector3 mapTarget = Vector3.Zero;
        public static string mapTargetSector = "";
        public const int AsteroidToHit = 5;
        /// <summary>
        /// Base of RollDual20: the result is this value minus the gap between two d20 rolls, so it
        /// tops out at 10.
        /// </summary>
        public const int ShieldRegen = 10;

        public const int statCap = 5;
        public const int ViewRadius = 250;
        public const int MessageShowTime = 100;
        /// <summary>
        /// The tutorial text quotes the same 1000 XP figure, so change both together.
        /// </summary>
        public const int LevelAdvancementXP = 1000;
        public const int SpiceXP = 2;

        //base player speeds
        public const float speedEndingSpice = 0.1f;
        /// <summary>
        /// Speeds step by 0.02 from 0.10 to 0.24; speedEndingSpice equals speedVerySlow and
        /// speedSpiceHunters equals speedSlow.
        /// </summary>
        public const float speedSpiceHunters = 0.12f;
        public const float speedVerySlow = 0.1f;
        public const float speedSlow = 0.12f;
        public const float speedMedium = 0.14f;
        public const float speedMediumFast = 0.16f;
        public const float speedFast = 0.18f;
        public const float speedVeryFast = 0.20f;
        public const float speedSuperFast = 0.22f;
        public const float speedExtremelyFast = 0.24f;

        /// <summary>
        /// Alpha on the 0 to 255 scale, so messages start slightly below full opacity.
        /// </summary>
        public const int MessageColorAlphaStart = 200;

        public static bool NoProtection = false;

        /// <summary>
        /// The Low and High pairs follow XNA gamepad vibration, where each motor takes a value from
        /// 0 to 1; the Explosion and Hit pairs are presets, and the Controller pair starts at zero.
        /// </summary>
        public static bool VibrateController = true;
        public static int VibrateControllerTime = 30;
        public static int VibrateControllerCount = 0;
        public static float VibrateControllerLow = 0.0f;
        public static float VibrateControllerHigh = 0.0f;
        public static float VibrateExplosionLow = 0.3f;
        public static float VibrateExplosionHigh = 0.5f;
        public static float VibrateHitLow = 0.2f;
        public static float VibrateHitHigh = 0.2f;

        public static bool SpiceHuntersHunting = false;
        public static int SpiceHuntersCount = 0;

        public static int SpiceHunterXPBonus = 500;
        public static int SpiceHunterInterval = 3;

        public static int CompletedMissionXP = 250;
        public static int ElusiveSpiceCaptureXP = 50;

        /// <summary>
        /// Starts empty; each MessageAlert carries its own timing counters.
        /// </summary>
        public static List<MessageAlert> lstMessageAlerts = new List<MessageAlert>();

        public static bool ShowTutorial = true;
        public static int TutorialIndex = 0;
        /// <summary>
        /// Eighteen entries, so valid indices are 0 to 17; each uses \n for line breaks, which
        /// SpriteFont measuring and drawing honor, so DrawCenteredText centers the whole multi-line
        /// block.
        /// </summary>
        public static string[] TutorialText = {
 "Move your ship\nusing the Left\nThumbstick.",
"The red triangle\nindicator around\nyour ship points\nto your current\ntarget",
"Press A once to fire\nat your current target.\nPress A again to stop\nfiring at the\ncurrent target.",
"To target the nearest\nasteroid, press the\nleft shoulder button.",
"Old Spice is released\nfrom destroyed\nasteroids.\nFly over them\nto pick them up.",
"You can repair/upgrade\nyour ship by flying to\nyour faction base\nand pressing Y",
"Picking up Old\nSpice will give you\na couple of XP.",
"Press the right\nshoulder button to\ntarget the nearest enemy",
"You gain XP for\nattacking, evading\nand shield use",
"Every 1000 XP\ngives you a new\nSMART stat point\nto increase your\nskills.",
"The green triangle\nindicator around\nyour ship points\nto a target sector",
"If you lose track of\nyour target, press up\non the dpad to\nbring up the main map.",
"You can choose a new\ntarget sector on the\nmain map.",
"The Faction Leader\npromotes you to a\nnew rank for every 5th\ncompleted mission.",
"The minimap in the\nupper right corner\nshows you asteroids,\nenemies and your\nfellow faction\npilot",
"Each evade, attack and\nshield regeneration\nare based on a die\nroll. SMART skills\neffect the die roll.",
"Even though an evade\nroll determines whether\nyour ship is hit,\nyou can still move\nyour ship to avoid\nenemy fire",
"If an enemy is too\ndifficult to destroy\ntry targeting something\nelse until you can\nincrease your stats."
};

        /// <summary>
        /// Content pipeline asset paths, ordered small, medium, big.
        /// </summary>
        public static string[] AsteroidModels = 
                { "Models/asteroidsmall",
                 "Models/asteroid",
                  "Models/asteroidbig" };

        /// <summary>
        /// Reply lines, kept in separate arrays per situation so each one can be drawn from on its
        /// own.
        /// </summary>
        public static string[] randomAccepts = {"I'm on it", "Ok", "Sounds good", "Lets do it",
                                                   "I'm your man", "Ready"};

        public static string[] randomEndingAccepts = {"It's you and me, babe", "Looking forward to it", "Sounds good", "Lets do it"};

        public static string[] randomWinGameAccepts = { "I know, right?", "I know, now where were we?", 
                                                           "All for you", "That's the [oldspice] Old Spice" };

        public static string[] randomLoseGameAccepts = { "I have failed you", "Give me another chance", "Bye", "I didn't try hard enough" };

        /// <summary>
        /// Each taunt begins with a literal [player] token and breaks lines with \n like
        /// TutorialText.
        /// </summary>
        public static string[] randomTaunts = {"[player] said he's\nseen better flying\nfrom space junk.\nGet him!", "[player] said a\nCyclops has better\naim than you.\nShow him your Gun!", 
                                            "[player] said you\nwouldn't know what\nto do in Makeout\nNebula.\nShoot him up!",
                                        "[player] said your ship\nmoves like an old\nderelict ship.\nLet him see laser!"};

        public static string[] randomPilotTaunts = {"Is that the best you got?", 
"Trash Sniffer",
"We doing this?",
"How you like your laser?",
"Gonna smack you up",
"Derelict pilot says huh?",
"Learn to shoot N00b",
"You want some of this?",
"Drudge scraper",
"Quit shooting yourself",
"Game Over Slag",
"I got your spice right here",
"I get it, you like me",
"Awkward",
"You shooting at me?",
"Taste my Skillz",
"Really?",
"Good, my engines could use some grease",
"Seriously?",
"What did I ever do to you?",
"Prepare to die",
"Do I know you?",
"Tell your leader I said hi",
"You suck",
"WTF?",
"Ha Ha",
"All your ship, belong to me",
"Dwarf Star Dope",
"PWNED?",
"@$%!$",
"I'm in your ship, taking your spice",
"And then you missed, whut?",
"Cretin",
"How Barbaric",
"This is how you repay me?",
"Wow, just wow",
"Who let the dork out?",
"I'll finish you",
"What part of No didn't you understand?"};

        public static string[] randomSpiceHunterTaunts = {"There is only spice",
"Old Space is our space",
"Does not compute",
"SPIIIIIICE",
"The Spice is ours",
"Pathetic Lifeform",
"Off yourself Bug",
"ZZZZZZZZZZ",
"Your aiming is limiting",
"No spice for you",
"We are hunters",
"Leave this place",
"Thanks for all the fish",
"EEP EEP BEEP BOOP",
"Your skill is insignificant",
"Your life holds no meaning",
"You do not belong",
"Calculating your ships demise",
"01100110 01110101",
"Ignore Me!"
};

        public static string[] randomSpiceHunterMessage = { "Spice Hunters have\nbeen spotted. Proceed\nwith caution.",
                                                            "An unknown alien\nlifeform known as the\nSpice Hunters are\ncoming this way.",
                                                             "A dangerous foe known\nas the Spice Hunters\nwill be sweeping\nthrough shortly"};

        /// <summary>
        /// Empty strings act as blank spacer lines; passed to DrawCenteredText they draw nothing
        /// and return early.
        /// </summary>
        public static string[] endingCredits = { "and so it goes",
                        "as with all stories",
                        "an ending...",
                        "",
                        "she never even remembered your name",
                        "only your scent",
                        "as it drifted through space....",
                        "",
                        "",
                        "CREDITS",
                        "",
                        "game, models and music",
                        "created by Sam Example",
                        "debugging and playtesting",
                        "courtesy of Alex Sample",
                       "",
                        "",
                        "Old Spice graphics",
                        "are the property",
                        "of Old Spice",
                        "",
                       "",
                       "",
                       "hope you enjoyed",
                       "your romp in",
                       "Old Space",
                       ""
                       };

        /// <summary>
        /// Shorter values go with harder difficulty: hard 0.1, medium 0.3, easy 0.5.
        /// </summary>
        public static float AIHardDecisionTime = 0.1f;
        public static float AIEasyDecisionTime = 0.5f;
        public static float AIMediumDecisionTime = 0.3f;

        

        /// <summary>
        /// Eight damage tiers stepping by 4 from 4 to 32, the same length as ShotRefireDelay's
        /// eight tiers, which step by 0.01; any index past 7 throws IndexOutOfRangeException.
        /// </summary>
        public static float[] ShotDamage = { 4.0f, 8.0f, 12.0f, 16.0f, 20.0f, 24.0f, 28.0f, 32.0f };

        /// <summary>
        /// A hunter's 16 equals ShotDamage at index 3; the mother ship's 40 is above every player
        /// tier.
        /// </summary>
        public static float ShotDamageSpiceHunter = 16.0f;
        public static float ShotDamageSpiceHunterMother = 40.0f;

        
        /// <summary>
        /// Both hunter refire delays equal the lowest player delay, 0.4.
        /// </summary>
        public static float ShotRefireDelaySpiceHunter = 0.4f;
        public static float ShotRefireDelaySpiceHunterMother = 0.4f;
        

        
        
        /// <summary>
        /// Spice hunters run along Y = -360 from X 1280 to X -128 (the negative of safezoneX), a
        /// span of 1408 units.
        /// </summary>
        public static Vector3 posSpiceHunterStart = new Vector3(1280, -360, 0);
        public static Vector3 posSpiceHunterEnd = new Vector3(-GameGlobals.safezoneX, -360, 0);
        

        /// <summary>
        /// Delays rise by 0.01 per tier, so higher tiers hit harder but fire slightly slower.
        /// </summary>
        public static float[] ShotRefireDelay = { 0.4f, 0.41f, 0.42f, 0.43f, 0.44f, 0.45f, 0.46f, 0.47f };

        /// <summary>
        /// All textures are null until loading code assigns them; SpriteBatch.Draw throws on a null
        /// texture.
        /// </summary>
        public static Texture2D texButtonA;
        public static Texture2D texButtonB;
        public static Texture2D texButtonX;
        public static Texture2D texButtonY;
        public static Texture2D texButtonBack;
        public static Texture2D uparrowTexture;
        public static Texture2D downarrowTexture;
        public static Texture2D texButtonLB;
        public static Texture2D texButtonRB;
        public static Texture2D texBar;
        public static Texture2D texBarBorder;
        public static Texture2D texCyprusLeader;
        public static Texture2D texDenaliLeader;
        public static Texture2D texMatterhornLeader;
        public static Texture2D texFijiLeader;
        public static Texture2D texCyprusPilot;
        public static Texture2D texFijiPilot;
        public static Texture2D texMatterhornPilot;
        public static Texture2D texDenaliPilot;
        public static Texture2D texBullet;

        //Colors
        public static Color colorTitleText = new Color(138, 196, 233);
        /// <summary>
        /// Components are bytes from 0 to 255.
        /// </summary>
        public static Color colorDefaultText = new Color(145, 191, 215);
        public static Color colorAButtonText = new Color(71, 174, 000);
        public static Color colorXButtonText = new Color(38, 69, 240);
        public static Color colorYButtonText = new Color(240, 230, 46);
        public static Color colorBButtonText = new Color(174, 000, 003);
        public static Color colorSelectedMenuText = new Color(145, 191, 215);
        public static Color colorUnselectedTabText = new Color(0, 15, 26);
        public static Color colorMenuText = new Color(64, 75, 83);

        public static Color colorDaca = new Color(0, 76, 255);
        public static Color colorEser = new Color(0, 191, 2);
        public static Color colorNeva = new Color(128, 0, 191);
        public static Color colorLysa = new Color(191, 123, 000);
        public static Color colorLopor = new Color(125, 134, 137);
        /// <summary>
        /// C# has no octal literals, so values such as 000 and 017 are plain decimal 0 and 17.
        /// </summary>
        public static Color colorLohg = new Color(159, 000, 017);

        public static Vector4 colorLightDefault = new Vector4(1.0f, 1.0f, 1.0f, 1.0f);

        public static Color colorCyprus = new Color(81, 180, 219);
        /// <summary>
        /// Each Min color is about half its faction color per channel; for example, 81,180,219
        /// becomes 40,90,109.
        /// </summary>
        public static Color colorCyprusMin = new Color(40, 90, 109);
        public static Color colorFiji = new Color(93, 173, 51);
        public static Color colorFijiMin = new Color(47, 87, 26);
        public static Color colorMatterhorn = new Color(78, 106, 174);
        public static Color colorMatterhornMin = new Color(39, 53, 87);
        public static Color colorDenali = new Color(217, 120, 28);
        public static Color colorDenaliMin = new Color(109, 60, 14);
        /// <summary>
        /// The fourth argument is alpha, here 150 of 255.
        /// </summary>
        public static Color colorNebula = new Color(65, 28, 82,150);

        public static Color colorSpiceHunter = new Color(235, 184, 001);

        /// <summary>
        /// Semi-transparent overlays: alpha 200 for the target location and 240 for the reticule.
        /// </summary>
        public static Color colorTargetLocation = new Color(037,171,043,200);
        public static Color colorTargetReticule = new Color(252,020,000,240);

        public static Color colorHealth = new Color(191,020,000);
        

        public static Color colorShields = new Color(000,039,255);


        //Audio
        public static int audioWidth = 100;

        /// <summary>
        /// Volumes are on a 0 to 1 scale, with music starting at half and effects at full.
        /// </summary>
        public static float musicvolume = 0.5f;
        public static float soundeffectsVolume = 1f;


        //CUE NAMES

        public static string musicMain = "oldspacetheme";
        /// <summary>
        /// These strings are looked up by name in the XACT sound bank, so each must match a cue
        /// name exactly.
        /// </summary>
        public static string musicWinEnding = "endingmusic";
        public static string musicMenu = "menumusic";
        public static string soundUINavigate = "ui_nav3";
        public static string soundUIWhistleNavigate = "whistlenav";
        public static string soundUIClick = "ui_click2";
        public static string soundUIMessageWhistle = "messagewhistle";
        public static string soundUIStatWhistle = "whistle";
        public static string soundLaser1 = "laser1";
        public static string soundLaser2 = "laser2";
        /// <summary>
        /// Indices 0 to 7 hold laser1 to laser8, and indices 8 and 9 hold the two hunter lasers.
        /// </summary>
        public static string[] soundLasers = { "laser1", "laser2", "laser3", "laser4", "laser5", "laser6", "laser7", "laser8", "laserhunter1", "laserhunter2" };
        public static string soundExplosionShip = "explosionship";
        public static string soundExplosionAsteroid = "explosionasteroid";
        public static string soundExplosionWeapon = "explosionweapon";
        public static string soundSweeping = "sweep";

        //SOUNDCUE FILES

        public static Cue cueMusicMain;
        /// <summary>
        /// Null until a Cue is created from the sound bank.
        /// </summary>
        public static Cue cueMusicMenu;


        //Names
        public static string npcCyprusLeaderName = "Aara";
        /// <summary>
        /// Faction pilot name pools; the pools differ in size.
        /// </summary>
        public static string[] npcCyprusPilotNames = { "Caelan", "Farris", "Galin", "Iason", "Lagos", "Maeon", "Odell", 
                                                    "Rhesus", "Taeron", "Vanko" };
        public static string npcFijiLeaderName = "Karolina";
        public static string[] npcFijiPilotNames = { "Emori", "Joeli", "Jone", "Lemeki", "Penaia", "Smi", "Timi" };
        public static string npcDenaliLeaderName = "Danti";
        public static string[] npcDenaliPilotNames = { "Abala", "Bahu", "Edi", "Daha", "Gadin", "Ilanko", "Kahali", "Teja", "Hansa"};
        public static string npcMatterhornLeaderName = "Myriam";
        public static string[] npcMatterhornPilotNames = { "Aldo", "Bastien", "Cyril", "Dirk", "Jacques", "Lucien", "Nicola", "Remy"};




        public static string[] npcSpiceHunterNames = { "SHIQ-ALPHA", "SHIQ-BETA", 
                                                         "SHIQ-GAMMA", "SHIQ-DELTA",
                                                         "SHIQ-EPSILON", "SHIQ-ZETA",
                                                         "SHIQ-ETA", "SHIQ-OMEGA"};

        public static string[] tutorialInfo = {"There are 4 factions to choose from.", "The game ends when you are able to take the Faction Leader into Makeout Nebula.", "Attacking other pilots without getting SMART points first can be detrimental.", "Each faction has different rank names.", "The higher the rank you obtain the more dangerous the battles will become.", "The SMART System lets you customize the strengths of your pilot.", "Work your way up the ranks of the Factions to gain better base ships.", "Head to your base when your ship has taken a beating to repair it"};

        /// <summary>
        /// No initializer, so these stay null until startup code sets them; DrawModel reads SASData
        /// and needs it set first.
        /// </summary>
        public static Game game;
        public static GameComponentCollection gamecomponents;
        public static ContentManager content;
        public static XSIXNARuntime.XSISASContainer SASData;
        
        /// <summary>
        /// DrawCenteredText takes its batch and font as arguments, so it does not depend on these
        /// fields.
        /// </summary>
        public static SpriteBatch spriteBatch;
        public static SpriteFont gameFont;
        public static SpriteFont labelFont;

        public static bool LoadGame = false;
        public static string GameSaveName = "maingame.sav";
        public static string GameName = "Old Space";

        public static string GameHighscoreName = "oldspacehighscores.sav";
        public static Highscores HighscoresSave;
        /// <summary>
        /// One highscore list per difficulty, each starting empty.
        /// </summary>
        public static List<Highscore> lstEasyHighscores = new List<Highscore>();
        public static List<Highscore> lstMediumHighscores = new List<Highscore>();
        public static List<Highscore> lstHardHighscores = new List<Highscore>();

        /// <summary>
        /// Created at load with a default GameSave, unlike the highscore container above it.
        /// </summary>
        public static GameSave gameSave = new GameSave();

        public static GameEnums.GameDifficulty gameDifficulty;
        public static GameEnums.GameState currentGameState;
        //User control variables
        public static PlayerIndex controllingPlayer;

        //factions
        public static List<FactionBase> lstFactions;
        //asteroids
        public static List<Asteroid> lstAsteroids;
        //old spice
        public static List<OldSpice> lstOldSpice;

        public static List<Asteroid> lstTempAsteroidTargets;
        public static List<Player> lstTempPlayerTargets;
        public static List<Player> lstElusiveSpice;
        public static Ship elusiveSpice;

        /// <summary>
        /// Null until a WeaponFireManager is assigned.
        /// </summary>
        public static WeaponFireManager Shots;

        /// <summary>
        /// Scratch fields used by DrawModel in place of locals; each call overwrites them, so their
        /// values mean something only during a single DrawModel call.
        /// </summary>
        private static Matrix[] transforms;
        private static Matrix[] bones;
        private static ModelMesh mesh;
        private static Effect effect;
        private static XSIXNARuntime.XSIAnimationData l_Animations;

        public static StorageDevice storageDevice;
        /// <summary>
        /// Holds the result of an asynchronous storage operation until it completes.
        /// </summary>
        public static IAsyncResult storageResult;

        
       //************************************************************************
        //
        // DrawCenteredText -- draws a centered string
        //
        //      spriteBatch - sprite batch to use to draw with
        //      font - sprite font to use to draw with
        //      text - text to draw
        //      position - position to draw at
        //      color - color of the text
        //
        //************************************************************************
        public static void DrawCenteredText(SpriteBatch spriteBatch, SpriteFont font,
                                string text, Vector2 position, Color color)
        {

            // Null or empty text draws nothing, so MeasureString is never called on it.
            if (string.IsNullOrEmpty(text))
            {
                return;
            }


            Vector2 size = font.MeasureString(text);
            // Half the size is truncated to whole pixels before subtracting; a 101x30 string at
            // (640,360) draws from (590,345).
            Vector2 center = new Vector2(position.X - (int)size.X / 2, position.Y - (int)size.Y / 2);

            // Layer depth is 1 - Y/720, so text lower on screen gets a smaller depth: Y 0 gives 1
            // and Y 360 gives 0.5. This ordering matters only when the batch was begun with depth
            // sorting.
            spriteBatch.DrawString(font, text, center, color, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1f - position.Y / iScreenHeight);
        }

        //Pass in a model and it’s transform
       public static void DrawModel(ref Model m, ref Matrix modelTransform, Vector3 colorOfModel)
       {
           // The model's Tag carries XSI animation data when present; for any other Tag, as yields
           // null and the model draws unskinned.
           l_Animations = m.Tag as XSIXNARuntime.XSIAnimationData;
           // A fresh array is allocated on every call, sized to the model's bone count.
           transforms = new Matrix[m.Bones.Count];
           // The root is set before copying so every absolute bone transform includes this
           // placement; this changes the shared Model itself, so each draw must set it again.
           m.Root.Transform = modelTransform;
           m.CopyAbsoluteBoneTransformsTo(transforms);


           // Skinning is used only when animation data produced a non-empty bone palette.
           bool useSkinnedPipeline = false;

            bones = null;
            if (l_Animations != null)
           {
                l_Animations.ComputeBoneTransforms(transforms);
                bones = l_Animations.BoneTransforms;
                if (bones != null && bones.Length > 0)
                {
                    useSkinnedPipeline = true;
                }
           }
           
           //go thru all of the meshes in the model
           for (int i = 0; i < m.Meshes.Count; i++)
           {
               mesh = m.Meshes[i];
               
               //Change the world matrix to how this one is placed
               SASData.Model = modelTransform;
               // ComputeModel runs after Model is set and before the parameter copies below, which
               // read from SASData.
               SASData.ComputeModel();
               

               //note: we want to go thru ALL of the meshes, even the effects, performing any and 
               //all the computations that XNA needs us to!

               //go thru the effects in the mesh (we want to change the effect depending on which technique is supported)
               for (int x = 0; x < mesh.Effects.Count; x++)
               {
                   effect = mesh.Effects[x];
                   
                   // Technique choice: Skinned when skinning is on and the effect has it,
                   // otherwise Static, otherwise the effect's first technique; the checks rely on
                   // a missing name returning null.
                   if (useSkinnedPipeline && effect.Techniques["Skinned"] != null)
                   {
                       effect.CurrentTechnique = effect.Techniques["Skinned"];
                   }
                   else if (effect.Techniques["Static"] != null)
                   {
                       effect.CurrentTechnique = effect.Techniques["Static"];
                   }
                   else
                   {
                       effect.CurrentTechnique = effect.Techniques[0];
                   }

                   // Bones are uploaded only for skinned draws whose effect declares a Bones
                   // parameter.
                   if (useSkinnedPipeline && effect.Parameters["Bones"] != null)
                   {
                       if (useSkinnedPipeline)
                       {
                           effect.Parameters["Bones"].SetValue(bones);
                       }
                   }
                   // A zero color means no diffuse override is written here; any other value goes
                   // into DiffuseColor before the SAS copies run.
                   if (colorOfModel != Vector3.Zero)
                   {
                       effect.Parameters["DiffuseColor"].SetValue(colorOfModel);
                   }
                   

                   //we want to set each embedded param
                   SASData.SetEffectParameterValue(effect.Parameters["AmbientColor"]);
                   // Each named parameter is passed to SASData whether or not the effect declares
                   // it; names the effect lacks look up as null.
                   SASData.SetEffectParameterValue(effect.Parameters["DiffuseColor"]);
                   SASData.SetEffectParameterValue(effect.Parameters["SpecularColor"]);
                   SASData.SetEffectParameterValue(effect.Parameters["SpecularPower"]);     
                   SASData.SetEffectParameterValue(effect.Parameters["AmbientMap"]);
                   SASData.SetEffectParameterValue(effect.Parameters["AlbedoMap"]);
                  SASData.SetEffectParameterValue(effect.Parameters["NormalMap"]);
                   SASData.SetEffectParameterValue(effect.Parameters["AmbientSampler"]);
                   SASData.SetEffectParameterValue(effect.Parameters["AlbedoSampler"]);
                   SASData.SetEffectParameterValue(effect.Parameters["NormalSampler"]);
                   SASData.SetEffectParameterValue(effect.Parameters["lightpos0"]);
                  SASData.SetEffectParameterValue(effect.Parameters["lightcol0"]);
                   SASData.SetEffectParameterValue(effect.Parameters["Model"]);
                  SASData.SetEffectParameterValue(effect.Parameters["View"]);
                  SASData.SetEffectParameterValue(effect.Parameters["Bones"]);
                  SASData.SetEffectParameterValue(effect.Parameters["Projection"]);
              
               }

               //Draw this mesh
               mesh.Draw();
           }
       }


        public static float GetRotationAngleTurnTowardTarget( Vector3 origin, Vector3 target, float currentAngle, float turnSpeed)
        {
            float result = currentAngle;
            // For identical points the current angle is returned unchanged, because Atan2(0,0)
            // gives 0 and would turn toward angle 0.
            if( origin == target)
            {
                return result;
            }
            float x = target.X - origin.X;
            float y = target.Y - origin.Y;
            // The angle is measured in the X-Y plane; Z is ignored.
            float targetAngle = (float)Math.Atan2(y, x);
            // Calculate the amount we need to turn
            targetAngle = MathHelper.WrapAngle(targetAngle - currentAngle);
            // Ensure we don't turn more than our turning speed
            targetAngle = MathHelper.Clamp(targetAngle, -turnSpeed, turnSpeed);
            // Calculate the angle after turning
            result = MathHelper.WrapAngle(currentAngle + targetAngle);
            // Example: current 0, target along +Y (pi/2), turnSpeed 0.1 gives 0.1. With current
            // 3.0 and a target angle of -3.0, the wrapped difference is about +0.28, so the turn
            // goes through pi instead of back across 0.
            return result;
        }

        public static Vector2 Get2DPositionFrom3DPosition( ref Vector3 pos3d, ref Matrix view, ref Matrix projection)
        {
            // Half-width and half-height of a 1280x720 screen; the ref parameters are only read.
            float WIN_H = 360, WIN_W = 640;
            Vector4 pos2d = new Vector4(pos3d, 1);
            pos2d = Vector4.Transform(pos2d, view);
            pos2d = Vector4.Transform(pos2d, projection);
            // View then projection, then division by W, gives normalized coordinates from -1 to 1
            // for points in view.
            pos2d /= pos2d.W;
            // Normalized coordinates become pixels with Y flipped: (0,0) maps to (640,360), (1,1)
            // to the top-right (1280,0), and (-1,-1) to the bottom-left (0,720).
            Vector2 result = new Vector2((pos2d.X * WIN_W + WIN_W), (-pos2d.Y * WIN_H + WIN_H));
            return result;
        }

        public static int RollDual20()
        {
            int result = 0;
            // Next(0,20) returns 0 to 19, so each die lands from 1 to 20.
            int first = randomGen.Next(0, 20) + 1;
            int second = randomGen.Next(0, 20) + 1;
            // The gap between the dice is 0 to 19, so the result ranges from 10 down to -9; closer
            // dice score higher. For example, 15 and 7 give 10 - 8 = 2, and a double gives the
            // maximum of 10.
            result = Math.Abs(first - second);
            result = ShieldRegen - result;
            return result;
        }

        public static bool PlayerSignedIn(PlayerIndex player)
        {
            bool result = false;
            
            // Linear scan for a signed-in gamer on this controller slot; with nobody signed in the
            // loop never runs and false is returned.
            for (int i = 0; i < Gamer.SignedInGamers.Count; i++)
            {
                if (Gamer.SignedInGamers[i].PlayerIndex == player)
                {
                    result = true;
                    break;
                }
            }

            return result;

        }
    }
}
