/*
 * Holds the state of the gameplay screen, a GameScreen subclass: content and particle managers,
 * camera vectors and matrices, fonts and textures for the on-screen display, working lists for
 * targets, missions and messages, counters and timers for the tutorial, messages, score and
 * ending, and fixed screen positions. All field initializers run as the screen is constructed,
 * before the constructor body. So every list instance and every value copied from GameGlobals
 * exists before any other member can run. The constructor only sets the screen's transition times.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
#endregion

namespace Old_Space
{
    /// <summary>
    /// This screen implements the actual game logic.
    /// </summary>
    internal partial class GameplayScreen : GameScreen
    {
        #region Fields

        private Vector2 posTempV2 = Vector2.Zero;
        /// <summary>
        /// Starts at -1 rather than 0, so its starting value is outside the range of valid list
        /// positions.
        /// </summary>
        private int tmpIndex = -1;

        ContentManager content;
        bool GameLoadHighscoresRequested = false;

        ParticleManager particles;

        /// <summary>
        /// The camera starts above the origin, offset only along Z by GameGlobals.CameraHeight,
        /// with zero X and Y.
        /// </summary>
        Vector3 cameraPosition = new Vector3(0, 0, GameGlobals.CameraHeight);
        Vector3 Position = Vector3.Zero;
        Vector3 Interest = Vector3.Zero;
        Vector3 tmpCamera = Vector3.Zero;
        Vector3 tmpPosition = Vector3.Zero;

        SpriteFont Font;
        SpriteFont fontArial;
        SpriteFont fontTime;
        SpriteFont fontCredits;
        public SpriteBatch spriteBatch;

        /// <summary>
        /// These working lists are created once for each screen instance by their initializers, so
        /// they start out empty rather than null.
        /// </summary>
        List<Asteroid> lstTempAsteroidTargets = new List<Asteroid>();
        List<Player> lstTempPlayerTargets = new List<Player>();
        List<OldSpice> lstTempOldSpice = new List<OldSpice>();
        List<Mission> lstMissions = new List<Mission>();
        List<Ship> lstTempElusiveSpice = new List<Ship>();
        string EndingCredits = "";

        /// <summary>
        /// Both sizes are ints copied from GameGlobals when the screen is constructed. A later
        /// change to the global values does not change the copies held here.
        /// </summary>
        int highlightWidth = GameGlobals.maphighlightWidth;
        int highlightHeight = GameGlobals.maphighlightHeight;

        List<MessageText> lstMessages = new List<MessageText>();
        /// <summary>
        /// The number is stored as a plain int with no unit attached. Any unit comes from the code
        /// that reads it.
        /// </summary>
        int TimeBetweenMessages = 4;

        /// <summary>
        /// The count starts at 230 and the interval at 10. Both are plain ints, and their units are
        /// not recorded here.
        /// </summary>
        int timeTutorialCount = 230;
        int timeTutorialInterval = 10;

        int EndingTime = 20;

        bool ShowStatus = false;
        float AspectRatio = 0.0f;
        int TotalElapsedFrames = 0;
        int asteroidIndex = 0;

        Matrix projectionMatrix;
        Matrix viewMatrix;
        Matrix m;
        Matrix rotationTmpMatrix;
        Vector3 posTmpV = Vector3.Zero;
        Vector2 posTargetReticule = Vector2.Zero;
        Vector2 posTmp = Vector2.Zero;
        /// <summary>
        /// The sector label is anchored at the horizontal screen centre, at a fixed Y of 94 pixels.
        /// </summary>
        Vector2 posSector = new Vector2(GameGlobals.iScreenCenterX, 94);
        /// <summary>
        /// The time and score text shares the horizontal centre with the sector label. It sits at
        /// the top safe-zone offset instead of a fixed Y.
        /// </summary>
        Vector2 posTimeScore = new Vector2(GameGlobals.iScreenCenterX, GameGlobals.safezoneY);
        Vector2 posYButtonText = Vector2.Zero;
        Vector2 posAButtonText = Vector2.Zero;

        string strYButtonText = "Repair/Upgrade Ship";
        /// <summary>
        /// Two labels are kept for the A button, one for starting fire and one for stopping it, so
        /// the prompt can show either wording.
        /// </summary>
        string strAButtonTextFire = "Start Firing";
        string strAButtonTextStop = "Stop Firing";
        /// <summary>
        /// As a byte, this value is limited to 0 through 255, the range of one colour channel's
        /// alpha.
        /// </summary>
        byte tmpAlpha = 0;
        bool removeMessage = false;
        Ship endGameSpice;
        int tmpOldSpiceIndex = 0;
        Vector2 posEndingCredits = Vector2.Zero;
        int creditsIndex = 0;
        string npcName = "";
        TimeSpan tsMessageTicking = TimeSpan.Zero;
        bool CompletedFirstPartLastMission = false;

        TimeSpan tsEnding = TimeSpan.Zero;

        /// <summary>
        /// Time at the tutorial.
        /// </summary>
        TimeSpan tsTutorialTime = TimeSpan.Zero;

        int ScoreTimeNumberMilliseconds = 0;

        TimeSpan tsScoreTime = TimeSpan.Zero;

        int endingCount = 0;

        MessageText currentMessage;
        List<Ship> lstCyprusShips = new List<Ship>();
        List<Ship> lstFijiShips = new List<Ship>();
        List<Ship> lstDenaliShips = new List<Ship>();
        List<Ship> lstMatterhornShips = new List<Ship>();

        MessageAlert tmpMessageAlert;

        ModelAsset mdlLargeLaser;
        ModelAsset mdlMediumLaser;
        ModelAsset mdlSmallLaser;

        Texture2D texPlayerInfoWindow;
        Texture2D texMinimapWindow;
        Texture2D texMessage;
        Texture2D texShipIcon;
        Vector2 posMessageTicker;
        Vector2 posPlayerInfo;
        Vector2 posMinimap;
        Vector2 posShipIconStart;

        Texture2D texPositionIndicator;
        Rectangle rectTargetIndicator;
        Rectangle rectTargetLocationIndicator;
        float targetIndicatorRotation = 0.0f;
        float targetLocationIndicatorRotation = 0.0f;
        Texture2D texTargetReticule;
        Texture2D texPoint;

        ScrollingBackground sbBottom;
        ScrollingBackground sbMiddle;
        ScrollingBackground sbTop;

        Texture2D texStars1;
        Texture2D texStars2;
        Texture2D texStars3;

        Vector2 posPlayerName;
        Vector2 posPlayerRank;
        Vector2 posPlayerXP;
        Vector2 posPlayerHull;
        Vector2 posPlayerShields;

        Rectangle rectChangeTargetLB;
        Rectangle rectChangeTargetRB;
        Vector2 posChangeTargetText;
        Vector2 posChangeAsteroidTargetText;

        Rectangle rectPlayerInfoBack;
        Vector2 posPlayerInfoText;

        Rectangle rectNavigationMapUp;
        Vector2 posNavigationMapText;

        Vector2 posDebugInfo;

        Rectangle rectPoint;
        Rectangle rectPointBase;
        Rectangle rectPointPlayer;

        Rectangle rectYButton;
        Rectangle rectAButton;

        Texture2D texLeader;

        string strTemp;
        Vector2 tmpPosV2 = Vector2.Zero;

        #endregion

        #region Initialization


        /// <summary>
        /// Constructor.
        /// </summary>
        public GameplayScreen()
        {
            // The screen takes 1.5 seconds to transition on but only 0.5 seconds to transition
            // off.
            TransitionOnTime = TimeSpan.FromSeconds(1.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        #endregion
    }
}
