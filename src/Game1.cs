/*
 * Configures the game window and fills shared global state before the first screen shows. The
 * constructor sets up the graphics device manager, registers the screen manager as a component and
 * starts music. It also ensures placeholder players exist, publishes the components, game and
 * content manager through GameGlobals, and queues the intro screen. During base.Initialize, XNA
 * initializes the registered components and then calls LoadContent, which appends ten generated
 * entries to each of the easy, medium and hard highscore lists. Drawing clears to black and leaves
 * the rest to components, and UnloadContent releases everything loaded through the shared content
 * manager.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
#endregion

namespace Old_Space
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Created in the constructor so its back-buffer settings are in place before the graphics
        /// device is created when the game starts running.
        /// </summary>
        GraphicsDeviceManager graphics;
        /// <summary>
        /// Also registered in Components, so the game updates it every frame, and draws it if it is
        /// drawable; the field keeps a typed reference for adding screens.
        /// </summary>
        private ScreenManager screenManager; 
        
        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            // Turning multisampling off and choosing the Reach profile keep the device within
            // XNA's more limited, widely supported feature tier.
            graphics.PreferMultiSampling = false;    
            // Width is fixed at 1280 while height comes from GameGlobals.iScreenHeight, so the
            // aspect ratio depends on that global.
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = GameGlobals.iScreenHeight;          
            graphics.IsFullScreen = false;
            graphics.GraphicsProfile = GraphicsProfile.Reach;
            // The screen manager receives this game and is added to Components; because Update is
            // not overridden, base Game.Update drives it.
            screenManager = new ScreenManager(this);
            Components.Add(screenManager);
            // Music is set up once per game construction, before Initialize and before any screen
            // is added.
            MusicManager.Initialize();

            //Adding fake players to get highscore list working in client (before GameSetup screen is even loaded).
            if (GameGlobals.players.Count == 0)
            {
                // Seeds exactly eight entries, all named "Player"; the guard leaves a list that
                // already holds any players unchanged, even if it holds fewer than eight.
                for (int i = 0; i < 8; i++)
                {
                    // Only Name is set; every other Player field keeps whatever the Player
                    // constructor gives it.
                    Player player = new Player();
                    player.Name = "Player";
                    GameGlobals.players.Add(player);
                }
            }                
            //Making components know about game component so that they can draw and update themselves.
            GameGlobals.gamecomponents = Components;
            // The game and its content manager are published globally so other objects can load
            // assets without a Game reference.
            GameGlobals.game = this;
            // GameGlobals.content is this same Content manager, the one UnloadContent later
            // empties.
            GameGlobals.content = Content; 
            // The intro screen is the first screen added, queued before Initialize runs.
            screenManager.AddScreen(new IntroScreen());
            // Goes through the global alias, which is the same Components collection, so the gamer
            // services component is initialized together with the screen manager in
            // base.Initialize.
            GameGlobals.gamecomponents.Add(new GamerServicesComponent(this));
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            // Initializes every component added in the constructor and then calls LoadContent, so
            // the highscore lists are filled during this call.
            base.Initialize();
        }


        /// <summary>
        /// LoadContent fills the highscore lists with default entries.
        /// </summary>
        protected override void LoadContent()
        {
            // One variable is reused, but each entry is a fresh Highscore instance before it is
            // added, so no two list items are the same object.
            Highscore highscore;
            //Fake Highscores values for Easy
            highscore = new Highscore();
            // Next(0, Length) returns an index from 0 to Length - 1, so any non-empty name array
            // gives a valid pick; an empty array gives index 0 and the indexing throws. Names can
            // repeat because each draw is independent.
            highscore.PlayerName = GameGlobals.npcCyprusPilotNames[GameGlobals.randomGen.Next(
                0, GameGlobals.npcCyprusPilotNames.Length)];
            // Every placeholder gets rank "Starter" and 10,000 XP; only score, name and faction
            // color vary between entries.
            highscore.PlayerRank = "Starter";
            // Scores rise by one billion per entry, from 71,000,000,000 to 80,000,000,000; these
            // exceed Int32.MaxValue (2,147,483,647), so Score must accept a long value.
            highscore.Score = 71000000000;
            highscore.XP = 10000;
            // Faction color matches the name array used: Cyprus for three entries, then Denali
            // two, Fiji two and Matterhorn three.
            highscore.FactionColor = GameGlobals.colorCyprus;
            // Entries are appended in ascending score order; the list is neither cleared nor
            // sorted here, so each LoadContent call adds ten more.
            GameGlobals.lstEasyHighscores.Add(highscore);            
            highscore = new Highscore();
            highscore.PlayerName = GameGlobals.npcCyprusPilotNames[GameGlobals.randomGen.Next(0, 
                GameGlobals.npcCyprusPilotNames.Length)];
            highscore.PlayerRank = "Starter";
            highscore.Score = 72000000000;
            highscore.XP = 10000;
            highscore.FactionColor = GameGlobals.colorCyprus;
            GameGlobals.lstEasyHighscores.Add(highscore);            
            highscore = new Highscore();
            highscore.PlayerName = GameGlobals.npcCyprusPilotNames[GameGlobals.randomGen.Next(
                0, GameGlobals.npcCyprusPilotNames.Length)];
            highscore.PlayerRank = "Starter";
            highscore.Score = 73000000000;
            highscore.XP = 10000;
            highscore.FactionColor = GameGlobals.colorCyprus;
            GameGlobals.lstEasyHighscores.Add(highscore);            
            // Denali names and color fill the fourth and fifth easy slots, scoring 74,000,000,000
            // and 75,000,000,000.
            highscore = new Highscore();
            highscore.PlayerName = GameGlobals.npcDenaliPilotNames[GameGlobals.randomGen.Next(
                0, GameGlobals.npcDenaliPilotNames.Length)];
            highscore.PlayerRank = "Starter";
            highscore.Score = 74000000000;
            highscore.XP = 10000;
            highscore.FactionColor = GameGlobals.colorDenali;
            GameGlobals.lstEasyHighscores.Add(highscore);            
            highscore = new Highscore();
            highscore.PlayerName = GameGlobals.npcDenaliPilotNames[GameGlobals.randomGen.Next(
                0, GameGlobals.npcDenaliPilotNames.Length)];
            highscore.PlayerRank = "Starter";
            highscore.Score = 75000000000;
            highscore.XP = 10000;
            highscore.FactionColor = GameGlobals.colorDenali;
            GameGlobals.lstEasyHighscores.Add(highscore);            
            // Fiji entries take the sixth and seventh slots, at 76,000,000,000 and 77,000,000,000.
            highscore = new Highscore();
            highscore.PlayerName = GameGlobals.npcFijiPilotNames[GameGlobals.randomGen.Next(
                0, GameGlobals.npcFijiPilotNames.Length)];
            highscore.PlayerRank = "Starter";
            highscore.Score = 76000000000;
            highscore.XP = 10000;
            highscore.FactionColor = GameGlobals.colorFiji;
            GameGlobals.lstEasyHighscores.Add(highscore);            
            highscore = new Highscore();
            highscore.PlayerName = GameGlobals.npcFijiPilotNames[GameGlobals.randomGen.Next(
                0, GameGlobals.npcFijiPilotNames.Length)];
            highscore.PlayerRank = "Starter";
            highscore.Score = 77000000000;
            highscore.XP = 10000;
            highscore.FactionColor = GameGlobals.colorFiji;
            GameGlobals.lstEasyHighscores.Add(highscore);            
            // The last three easy entries draw Matterhorn names, so the highest placeholder,
            // 80,000,000,000, always carries Matterhorn's color.
            highscore = new Highscore();
            highscore.PlayerName = GameGlobals.npcMatterhornPilotNames[GameGlobals.randomGen.Next(
                0, GameGlobals.npcMatterhornPilotNames.Length)];
            highscore.PlayerRank = "Starter";
            highscore.Score = 78000000000;
            highscore.XP = 10000;
            highscore.FactionColor = GameGlobals.colorMatterhorn;
            GameGlobals.lstEasyHighscores.Add(highscore);            
            highscore = new Highscore();
            highscore.PlayerName = GameGlobals.npcMatterhornPilotNames[GameGlobals.randomGen.Next(
                0, GameGlobals.npcMatterhornPilotNames.Length)];
            highscore.PlayerRank = "Starter";
            highscore.Score = 79000000000;
            highscore.XP = 10000;
            highscore.FactionColor = GameGlobals.colorMatterhorn;
            GameGlobals.lstEasyHighscores.Add(highscore);            
            highscore = new Highscore();
            highscore.PlayerName = GameGlobals.npcMatterhornPilotNames[GameGlobals.randomGen.Next(
                0, GameGlobals.npcMatterhornPilotNames.Length)];
            highscore.PlayerRank = "Starter";
            highscore.Score = 80000000000;
            highscore.XP = 10000;
            highscore.FactionColor = GameGlobals.colorMatterhorn;
            GameGlobals.lstEasyHighscores.Add(highscore);

            //Medium
            highscore = new Highscore();
            // The medium list repeats the easy layout exactly, with the same scores, rank, XP and
            // faction order; only the random names differ, since each is drawn separately.
            highscore.PlayerName = GameGlobals.npcCyprusPilotNames[GameGlobals.randomGen.Next(
                0, GameGlobals.npcCyprusPilotNames.Length)];
            highscore.PlayerRank = "Starter";
            highscore.Score = 71000000000;
            highscore.XP = 10000;
            highscore.FactionColor = GameGlobals.colorCyprus;
            // Each medium entry is a separate object, so changing one difficulty's list never
            // alters another's.
            GameGlobals.lstMediumHighscores.Add(highscore);            
            highscore = new Highscore();
            highscore.PlayerName = GameGlobals.npcCyprusPilotNames[GameGlobals.randomGen.Next(0, 
                GameGlobals.npcCyprusPilotNames.Length)];
            highscore.PlayerRank = "Starter";
            highscore.Score = 72000000000;
            highscore.XP = 10000;
            highscore.FactionColor = GameGlobals.colorCyprus;
            GameGlobals.lstMediumHighscores.Add(highscore);            
            highscore = new Highscore();
            highscore.PlayerName = GameGlobals.npcCyprusPilotNames[GameGlobals.randomGen.Next(
                0, GameGlobals.npcCyprusPilotNames.Length)];
            highscore.PlayerRank = "Starter";
            highscore.Score = 73000000000;
            highscore.XP = 10000;
            highscore.FactionColor = GameGlobals.colorCyprus;
            GameGlobals.lstMediumHighscores.Add(highscore);            
            highscore = new Highscore();
            highscore.PlayerName = GameGlobals.npcDenaliPilotNames[GameGlobals.randomGen.Next(
                0, GameGlobals.npcDenaliPilotNames.Length)];
            highscore.PlayerRank = "Starter";
            highscore.Score = 74000000000;
            highscore.XP = 10000;
            highscore.FactionColor = GameGlobals.colorDenali;
            GameGlobals.lstMediumHighscores.Add(highscore);            
            highscore = new Highscore();
            highscore.PlayerName = GameGlobals.npcDenaliPilotNames[GameGlobals.randomGen.Next(
                0, GameGlobals.npcDenaliPilotNames.Length)];
            highscore.PlayerRank = "Starter";
            highscore.Score = 75000000000;
            highscore.XP = 10000;
            highscore.FactionColor = GameGlobals.colorDenali;
            GameGlobals.lstMediumHighscores.Add(highscore);            
            highscore = new Highscore();
            highscore.PlayerName = GameGlobals.npcFijiPilotNames[GameGlobals.randomGen.Next(
                0, GameGlobals.npcFijiPilotNames.Length)];
            highscore.PlayerRank = "Starter";
            highscore.Score = 76000000000;
            highscore.XP = 10000;
            highscore.FactionColor = GameGlobals.colorFiji;
            GameGlobals.lstMediumHighscores.Add(highscore);            
            highscore = new Highscore();
            highscore.PlayerName = GameGlobals.npcFijiPilotNames[GameGlobals.randomGen.Next(
                0, GameGlobals.npcFijiPilotNames.Length)];
            highscore.PlayerRank = "Starter";
            highscore.Score = 77000000000;
            highscore.XP = 10000;
            highscore.FactionColor = GameGlobals.colorFiji;
            GameGlobals.lstMediumHighscores.Add(highscore);            
            highscore = new Highscore();
            highscore.PlayerName = GameGlobals.npcMatterhornPilotNames[GameGlobals.randomGen.Next(
                0, GameGlobals.npcMatterhornPilotNames.Length)];
            highscore.PlayerRank = "Starter";
            highscore.Score = 78000000000;
            highscore.XP = 10000;
            highscore.FactionColor = GameGlobals.colorMatterhorn;
            GameGlobals.lstMediumHighscores.Add(highscore);            
            highscore = new Highscore();
            highscore.PlayerName = GameGlobals.npcMatterhornPilotNames[GameGlobals.randomGen.Next(
                0, GameGlobals.npcMatterhornPilotNames.Length)];
            highscore.PlayerRank = "Starter";
            highscore.Score = 79000000000;
            highscore.XP = 10000;
            highscore.FactionColor = GameGlobals.colorMatterhorn;
            GameGlobals.lstMediumHighscores.Add(highscore);            
            highscore = new Highscore();
            highscore.PlayerName = GameGlobals.npcMatterhornPilotNames[GameGlobals.randomGen.Next(
                0, GameGlobals.npcMatterhornPilotNames.Length)];
            highscore.PlayerRank = "Starter";
            highscore.Score = 80000000000;
            highscore.XP = 10000;
            highscore.FactionColor = GameGlobals.colorMatterhorn;
            GameGlobals.lstMediumHighscores.Add(highscore);

            //Hard
            highscore = new Highscore();
            // The hard list uses the same ten-entry layout, so all three difficulties start with
            // matching placeholder scores.
            highscore.PlayerName = GameGlobals.npcCyprusPilotNames[GameGlobals.randomGen.Next(0, 
                GameGlobals.npcCyprusPilotNames.Length)];
            highscore.PlayerRank = "Starter";
            highscore.Score = 71000000000;
            highscore.XP = 10000;
            highscore.FactionColor = GameGlobals.colorCyprus;
            // Hard entries consume further draws from the shared GameGlobals.randomGen, after the
            // easy and medium names.
            GameGlobals.lstHardHighscores.Add(highscore);            
            highscore = new Highscore();
            highscore.PlayerName = GameGlobals.npcCyprusPilotNames[GameGlobals.randomGen.Next(0, 
                GameGlobals.npcCyprusPilotNames.Length)];
            highscore.PlayerRank = "Starter";
            highscore.Score = 72000000000;
            highscore.XP = 10000;
            highscore.FactionColor = GameGlobals.colorCyprus;
            GameGlobals.lstHardHighscores.Add(highscore);            
            highscore = new Highscore();
            highscore.PlayerName = GameGlobals.npcCyprusPilotNames[GameGlobals.randomGen.Next(
                0, GameGlobals.npcCyprusPilotNames.Length)];
            highscore.PlayerRank = "Starter";
            highscore.Score = 73000000000;
            highscore.XP = 10000;
            highscore.FactionColor = GameGlobals.colorCyprus;
            GameGlobals.lstHardHighscores.Add(highscore);            
            highscore = new Highscore();
            highscore.PlayerName = GameGlobals.npcDenaliPilotNames[GameGlobals.randomGen.Next(0, 
                GameGlobals.npcDenaliPilotNames.Length)];
            highscore.PlayerRank = "Starter";
            highscore.Score = 74000000000;
            highscore.XP = 10000;
            highscore.FactionColor = GameGlobals.colorDenali;
            GameGlobals.lstHardHighscores.Add(highscore);            
            highscore = new Highscore();
            highscore.PlayerName = GameGlobals.npcDenaliPilotNames[GameGlobals.randomGen.Next(0, 
                GameGlobals.npcDenaliPilotNames.Length)];
            highscore.PlayerRank = "Starter";
            highscore.Score = 75000000000;
            highscore.XP = 10000;
            highscore.FactionColor = GameGlobals.colorDenali;
            GameGlobals.lstHardHighscores.Add(highscore);            
            highscore = new Highscore();
            highscore.PlayerName = GameGlobals.npcFijiPilotNames[GameGlobals.randomGen.Next(0, 
                GameGlobals.npcFijiPilotNames.Length)];
            highscore.PlayerRank = "Starter";
            highscore.Score = 76000000000;
            highscore.XP = 10000;
            highscore.FactionColor = GameGlobals.colorFiji;
            GameGlobals.lstHardHighscores.Add(highscore);            
            highscore = new Highscore();
            highscore.PlayerName = GameGlobals.npcFijiPilotNames[GameGlobals.randomGen.Next(0, 
                GameGlobals.npcFijiPilotNames.Length)];
            highscore.PlayerRank = "Starter";
            highscore.Score = 77000000000;
            highscore.XP = 10000;
            highscore.FactionColor = GameGlobals.colorFiji;
            GameGlobals.lstHardHighscores.Add(highscore);            
            highscore = new Highscore();
            highscore.PlayerName = GameGlobals.npcMatterhornPilotNames[GameGlobals.randomGen.Next(
                0, GameGlobals.npcMatterhornPilotNames.Length)];
            highscore.PlayerRank = "Starter";
            highscore.Score = 78000000000;
            highscore.XP = 10000;
            highscore.FactionColor = GameGlobals.colorMatterhorn;
            GameGlobals.lstHardHighscores.Add(highscore);            
            highscore = new Highscore();
            highscore.PlayerName = GameGlobals.npcMatterhornPilotNames[GameGlobals.randomGen.Next(
                0, GameGlobals.npcMatterhornPilotNames.Length)];
            highscore.PlayerRank = "Starter";
            highscore.Score = 79000000000;
            highscore.XP = 10000;
            highscore.FactionColor = GameGlobals.colorMatterhorn;
            GameGlobals.lstHardHighscores.Add(highscore);            
            highscore = new Highscore();
            highscore.PlayerName = GameGlobals.npcMatterhornPilotNames[GameGlobals.randomGen.Next(
                0, GameGlobals.npcMatterhornPilotNames.Length)];
            highscore.PlayerRank = "Starter";
            highscore.Score = 80000000000;
            highscore.XP = 10000;
            highscore.FactionColor = GameGlobals.colorMatterhorn;
            // After this line each difficulty list has gained ten entries, ending with its highest
            // score.
            GameGlobals.lstHardHighscores.Add(highscore);
        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
            // Unloads every asset loaded through the shared manager, which is this game's Content;
            // any object still holding such an asset, such as a loaded Model, must not use it
            // afterwards.
            GameGlobals.content.Unload();
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            // Clearing before base.Draw lets the components draw over a black background;
            // reversing the order would wipe out what they drew this frame.
            graphics.GraphicsDevice.Clear(Color.Black);
            base.Draw(gameTime);
        }
    }
}
