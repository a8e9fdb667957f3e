using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Old_Space;
using Xunit;

namespace OldSpace.Tests
{
    /// <summary>The intro and the main menu's jobs, pressed into the real screens.</summary>
    [Collection("Game")]
    public class MenuTests
    {
        readonly GameFixture game;

        public MenuTests(GameFixture game)
        {
            this.game = game;
        }

        /// <summary>Reads a private field of a screen (or a static one of a class).</summary>
        internal static T Get<T>(object owner, string field)
        {
            Type type = owner as Type ?? owner.GetType();
            FieldInfo info;
            while ((info = type.GetField(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic)) == null)
                type = type.BaseType;
            return (T)info.GetValue(owner is Type ? null : owner);
        }

        /// <summary>The name of the cue MusicManager last played.</summary>
        internal static string LastCue => Get<Cue>(typeof(MusicManager), "noteCue").Name;

        internal static MainMenuScreen ShowMainMenu(GameFixture game)
        {
            MainMenuScreen menu = new MainMenuScreen();
            game.Show(new BackgroundScreen(), menu);
            game.Frames(2);
            return menu;
        }

        /// <summary>Runs frames until the screen has gone from the manager.</summary>
        internal static void Closed(GameFixture game, GameScreen screen)
        {
            game.FramesUntil(() => !game.Manager.GetScreens().Contains(screen));
        }

        [Fact]
        public void IntroGivesWayOnEnterOrEscape()
        {
            foreach (Keys key in new[] { Keys.Enter, Keys.Escape })
            {
                IntroScreen intro = new IntroScreen();
                game.Show(intro);
                game.Frames(1);
                game.Press(intro, key);
                game.Frames(1);

                GameScreen[] screens = game.Manager.GetScreens();
                Assert.Equal(2, screens.Length);
                Assert.IsType<BackgroundScreen>(screens[0]);
                Assert.IsType<MainMenuScreen>(screens[1]);
            }
        }

        [Fact]
        public void MainMenuWrapsSelectsChangesFactionAndOpensHowToPlay()
        {
            GameGlobals.players[0].playerFaction = GameEnums.FactionType.Cyprus;
            MainMenuScreen menu = ShowMainMenu(game);

            // Up from the first entry wraps to Quit.
            game.Press(menu, Keys.Up);
            Assert.Equal(GameGlobals.soundUIWhistleNavigate, LastCue);
            game.Press(menu, Keys.Enter);
            Assert.Equal(GameGlobals.soundUIClick, LastCue);
            MessageBoxScreen quit = Assert.IsType<MessageBoxScreen>(game.Top);
            Assert.Equal("Are you sure you want to exit the game?", Get<string>(quit, "message"));
            game.Press(quit, Keys.Escape);
            Closed(game, quit);

            // Down from Quit wraps to New Game; one more is Highscores.
            game.Press(menu, Keys.Down);
            game.Press(menu, Keys.Down);
            game.Press(menu, Keys.Enter);
            Assert.Single(game.Manager.GetScreens().OfType<HighscoreScreen>());
            menu = ShowMainMenu(game);

            // LB from the first faction wraps to the last; RB wraps back.
            game.Press(menu, Keys.LeftAlt);
            Assert.Equal(GameGlobals.soundUINavigate, LastCue);
            Assert.Equal("Matterhorn", GameGlobals.players[0].FactionName);
            Assert.Equal(GameGlobals.colorMatterhorn, GameGlobals.players[0].playerFactionColor);
            game.Press(menu, Keys.RightAlt);
            Assert.Equal("Cyprus", GameGlobals.players[0].FactionName);
            Assert.Equal(GameGlobals.colorCyprus, GameGlobals.players[0].playerFactionColor);
            game.Press(menu, Keys.RightAlt);
            Assert.Equal(GameEnums.FactionType.Denali, GameGlobals.players[0].playerFaction);
            Assert.Equal(GameGlobals.colorDenali, GameGlobals.players[0].playerFactionColor);
            GameGlobals.players[0].playerFaction = GameEnums.FactionType.Cyprus;

            // Y opens How to Play: five pages, turned right and left, closed on select or cancel.
            foreach (Keys close in new[] { Keys.Enter, Keys.Escape })
            {
                game.Press(menu, Keys.Y);
                ControlsScreen howToPlay = Assert.IsType<ControlsScreen>(game.Top);
                game.Frames(2);
                int[] pages = new[] { Keys.Right, Keys.Right, Keys.Right, Keys.Right, Keys.Right, Keys.Left, Keys.Left, Keys.Left, Keys.Left, Keys.Left }
                    .Select(key => { game.Press(howToPlay, key); return Get<int>(howToPlay, "pageIndex"); }).ToArray();
                Assert.Equal(new[] { 2, 3, 4, 5, 5, 4, 3, 2, 1, 1 }, pages);
                game.Press(howToPlay, close);
                Closed(game, howToPlay);
            }
        }

        [Fact]
        public void MainMenuAnswersAGamepad()
        {
            GameGlobals.players[0].playerFaction = GameEnums.FactionType.Cyprus;
            MainMenuScreen menu = ShowMainMenu(game);
            Action<Buttons> press = button => game.Run(() =>
            {
                InputState input = new InputState();
                input.CurrentGamePadStates[0] = new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, button);
                game.Top.HandleInput(input);
            });

            press(Buttons.RightShoulder);
            Assert.Equal(GameEnums.FactionType.Denali, GameGlobals.players[0].playerFaction);
            press(Buttons.LeftShoulder);
            Assert.Equal(GameEnums.FactionType.Cyprus, GameGlobals.players[0].playerFaction);
            press(Buttons.Y);
            Assert.IsType<ControlsScreen>(game.Top);
            press(Buttons.DPadRight);
            Assert.Equal(2, Get<int>(game.Top, "pageIndex"));
            press(Buttons.B);
            Closed(game, game.Top);
            press(Buttons.DPadUp);
            press(Buttons.A);
            Assert.IsType<MessageBoxScreen>(game.Top);
            press(Buttons.B);
            Closed(game, game.Top);
            Assert.Same(menu, game.Top);
        }

        [Fact]
        public void OptionsOpenHowToPlayAndAudioSettingsMovesVolumesAtOnce()
        {
            float music = GameGlobals.musicvolume, effects = GameGlobals.soundeffectsVolume;
            try
            {
                OptionsMenuScreen options = new OptionsMenuScreen();
                game.Show(new BackgroundScreen(), new MainMenuScreen(), options);
                game.Press(options, Keys.Enter);
                ControlsScreen howToPlay = Assert.IsType<ControlsScreen>(game.Top);
                game.Press(howToPlay, Keys.Escape);
                Closed(game, howToPlay);

                game.Frames(2);
                game.Press(options, Keys.Down);
                game.Press(options, Keys.Enter);
                OptionsScreen audio = Assert.IsType<OptionsScreen>(game.Top);
                game.Frames(2);

                // Music is chosen first; each frame that right is held raises it, up to 1.
                GameGlobals.musicvolume = 0.97f;
                for (int i = 0; i < 5; i++)
                    game.Press(audio, Keys.Right);
                Assert.Equal(1f, GameGlobals.musicvolume);
                game.Press(audio, Keys.Left);
                Assert.Equal(0.99f, GameGlobals.musicvolume, 4);
                Assert.Equal(effects, GameGlobals.soundeffectsVolume);

                // Up from Music wraps to Effects; left lowers it, down to 0.
                GameGlobals.soundeffectsVolume = 0.03f;
                game.Press(audio, Keys.Up);
                for (int i = 0; i < 5; i++)
                    game.Press(audio, Keys.Left);
                Assert.Equal(0f, GameGlobals.soundeffectsVolume);
                game.Press(audio, Keys.Right);
                Assert.Equal(0.01f, GameGlobals.soundeffectsVolume, 4);
                Assert.Equal(0.99f, GameGlobals.musicvolume, 4);
                game.Frames(2);

                game.Press(audio, Keys.Escape);
                Closed(game, audio);
                Assert.Same(options, game.Top);
            }
            finally
            {
                GameGlobals.musicvolume = music;
                GameGlobals.soundeffectsVolume = effects;
                game.Run(() => { MusicManager.UpdateMusicVolume(music); MusicManager.UpdateSoundFXVolume(effects); });
            }
        }

        [Fact]
        public void OptionsToggleManualWeaponOnAcceptOnlyAndVibration()
        {
            bool manual = GameGlobals.NoProtection, vibrate = GameGlobals.VibrateController;
            try
            {
                GameGlobals.NoProtection = false;
                GameGlobals.VibrateController = true;
                OptionsMenuScreen options = new OptionsMenuScreen();
                game.Show(new BackgroundScreen(), new MainMenuScreen(), options);
                MenuEntry weapon = Get<MenuEntry>(options, "protectionMenuEntry");
                MenuEntry vibration = Get<MenuEntry>(options, "vibrationMenuEntry");
                Assert.Equal("Manual Weapon (off)", weapon.Text);

                Action<Keys> answer = key =>
                {
                    game.Press(options, Keys.Enter);
                    DialogueScreen leader = Assert.IsType<DialogueScreen>(game.Top);
                    game.Frames(2);
                    game.Press(leader, key);
                    Closed(game, leader);
                };
                game.Press(options, Keys.Down);
                game.Press(options, Keys.Down);
                answer(Keys.Escape);
                Assert.Equal(("Manual Weapon (off)", false), (weapon.Text, GameGlobals.NoProtection));
                answer(Keys.Enter);
                Assert.Equal(("Manual Weapon (on)", true), (weapon.Text, GameGlobals.NoProtection));
                answer(Keys.Enter);
                Assert.Equal(("Manual Weapon (off)", false), (weapon.Text, GameGlobals.NoProtection));

                game.Press(options, Keys.Down);
                game.Press(options, Keys.Enter);
                Assert.Equal(("Vibration (off)", false), (vibration.Text, GameGlobals.VibrateController));
                game.Press(options, Keys.Enter);
                Assert.Equal(("Vibration (on)", true), (vibration.Text, GameGlobals.VibrateController));
            }
            finally
            {
                GameGlobals.NoProtection = manual;
                GameGlobals.VibrateController = vibrate;
            }
        }

        [Fact]
        public void UnpaidHighscoresShowTheDefaultListsOnThreeTabsUnderTheUnlockOffer()
        {
            GameEnums.GameDifficulty difficulty = GameGlobals.gameDifficulty;
            try
            {
                GameGlobals.gameDifficulty = GameEnums.GameDifficulty.Easy;
                List<Highscore> easy = GameGlobals.lstEasyHighscores;
                MainMenuScreen menu = ShowMainMenu(game);
                game.Press(menu, Keys.Down);
                game.Press(menu, Keys.Enter);

                MessageBoxScreen offer = Assert.IsType<MessageBoxScreen>(game.Top);
                Assert.StartsWith("Saving/Loading of Highscores is disabled in Trial Mode.", Get<string>(offer, "message"));
                HighscoreScreen highscores = game.Manager.GetScreens().OfType<HighscoreScreen>().Single();
                game.Frames(3);
                Assert.Same(easy, GameGlobals.lstEasyHighscores);
                Assert.All(new[] { GameGlobals.lstEasyHighscores, GameGlobals.lstMediumHighscores, GameGlobals.lstHardHighscores },
                    list => Assert.Equal(10, list.Count));

                // OK on the offer leads to the Live sign-in message.
                game.Press(offer, Keys.Enter);
                Assert.StartsWith("You will need to sign into XBOX Live", Get<string>(game.Top, "message"));
                game.Press(game.Top, Keys.Escape);
                game.FramesUntil(() => game.Top == highscores);

                int[] tabs = new[] { Keys.LeftAlt, Keys.LeftAlt, Keys.LeftAlt, Keys.RightAlt }
                    .Select(key => { game.Press(highscores, key); game.Frames(1); return Get<int>(highscores, "selectedTabIndex"); }).ToArray();
                Assert.Equal(new[] { 2, 1, 0, 1 }, tabs);
                game.Press(highscores, Keys.Escape);
                Closed(game, highscores);
            }
            finally
            {
                GameGlobals.gameDifficulty = difficulty;
            }
        }

        [Fact]
        public void PaidHighscoresAreWrittenWhenMissingReadWhenThereAndReportedWhenUnreadable()
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), GameGlobals.GameName);
            string file = Path.Combine(folder, GameGlobals.GameHighscoreName);
            bool hadFolder = Directory.Exists(folder);
            byte[] before = File.Exists(file) ? File.ReadAllBytes(file) : null;
            var lists = (GameGlobals.lstEasyHighscores, GameGlobals.lstMediumHighscores, GameGlobals.lstHardHighscores);
            var device = GameGlobals.storageDevice;
            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(Highscores));
            Func<HighscoreScreen> open = () =>
            {
                MainMenuScreen menu = ShowMainMenu(game);
                game.Press(menu, Keys.Down);
                game.Press(menu, Keys.Enter);
                game.Frames(2);
                return game.Manager.GetScreens().OfType<HighscoreScreen>().SingleOrDefault();
            };
            try
            {
                Guide.IsTrialMode = false;
                GameGlobals.storageDevice = null;
                if (File.Exists(file))
                    File.Delete(file);

                // Missing: the device is chosen and the lists are written.
                Assert.NotNull(open());
                Assert.NotNull(GameGlobals.storageDevice);
                using (FileStream stream = File.OpenRead(file))
                {
                    Highscores written = (Highscores)serializer.Deserialize(stream);
                    Assert.Equal(GameGlobals.lstHardHighscores.Select(h => (h.PlayerName, h.Score, h.FactionColor)),
                        written.hardhighscores.Select(h => (h.PlayerName, h.Score, h.FactionColor)));
                }

                // There: the file's lists are read in.
                Highscore mine = new Highscore { PlayerName = "Reader", Score = 42, XP = 7, PlayerRank = "Ensign", FactionColor = GameGlobals.colorFiji };
                using (FileStream stream = File.Create(file))
                    serializer.Serialize(stream, new Highscores { easyhighscores = new List<Highscore> { mine } });
                Assert.NotNull(open());
                Assert.Equal(("Reader", 42L, GameGlobals.colorFiji), (GameGlobals.lstEasyHighscores.Single().PlayerName, GameGlobals.lstEasyHighscores.Single().Score, GameGlobals.lstEasyHighscores.Single().FactionColor));
                Assert.Equal(10, GameGlobals.lstHardHighscores.Count);

                // Unreadable: the problem is shown.
                File.WriteAllText(file, "not highscores");
                open();
                Assert.Contains(game.Manager.GetScreens().OfType<MessageBoxScreen>(),
                    box => Get<string>(box, "message") == "There was a problem Loading Highscores");
            }
            finally
            {
                Guide.IsTrialMode = true;
                GameGlobals.storageDevice = device;
                (GameGlobals.lstEasyHighscores, GameGlobals.lstMediumHighscores, GameGlobals.lstHardHighscores) = lists;
                if (before != null)
                    File.WriteAllBytes(file, before);
                else if (!hadFolder)
                    Directory.Delete(folder, true);
                else if (File.Exists(file))
                    File.Delete(file);
            }
        }

        [Fact]
        public void UnlockGameShowsTheLiveSignInMessageAndLeavesTheGameUnpaid()
        {
            MainMenuScreen menu = ShowMainMenu(game);
            for (int i = 0; i < 3; i++)
                game.Press(menu, Keys.Down);
            game.Press(menu, Keys.Enter);

            MessageBoxScreen live = Assert.IsType<MessageBoxScreen>(game.Top);
            Assert.Equal("You will need to sign into XBOX Live\nto purchase Old Space", Get<string>(live, "message"));
            game.Frames(2);
            game.Press(live, Keys.Enter);
            Closed(game, live);

            Assert.True(Guide.IsTrialMode);
            Assert.Contains(Get<List<MenuEntry>>(menu, "menuEntries"), entry => entry.Text == "Unlock Game");
        }

        [Fact]
        public void CreditsOpensFromTheMainMenuAndCloses()
        {
            MainMenuScreen menu = ShowMainMenu(game);
            Assert.Equal(new[] { "New Game", "Highscores", "Options", "Unlock Game", "Credits", "Quit" },
                Get<List<MenuEntry>>(menu, "menuEntries").Select(entry => entry.Text));
            game.Press(menu, Keys.Up);
            game.Press(menu, Keys.Up);
            game.Press(menu, Keys.Enter);

            CreditsScreen credits = Assert.IsType<CreditsScreen>(game.Top);
            game.Frames(3);
            game.Press(credits, Keys.Enter);
            Closed(game, credits);
            Assert.Same(menu, game.Top);
        }

        [Fact]
        public void QuitAsksFirstThenCancelStaysAndOkEndsTheGame()
        {
            FieldInfo exitRequested = typeof(Game).GetField("_shouldExit", BindingFlags.Instance | BindingFlags.NonPublic);
            MainMenuScreen menu = ShowMainMenu(game);

            game.Press(menu, Keys.Escape);
            MessageBoxScreen box = Assert.IsType<MessageBoxScreen>(game.Top);
            game.Press(box, Keys.Escape);
            Closed(game, box);
            Assert.Same(menu, game.Top);
            Assert.False((bool)exitRequested.GetValue(game.Game));

            game.Press(menu, Keys.Escape);
            box = Assert.IsType<MessageBoxScreen>(game.Top);
            game.Run(() =>
            {
                // OK asks the game to exit at its next frame; the shared game is kept running.
                box.HandleInput(GameFixture.Input(Keys.Enter));
                bool requested = (bool)exitRequested.GetValue(game.Game);
                exitRequested.SetValue(game.Game, false);
                Assert.True(requested);
            });
        }
    }
}
