using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Old_Space;
using Xunit;
using static Old_Space.GameEnums;

namespace OldSpace.Tests
{
    [Collection("Game")]
    public class EndingTests
    {
        readonly GameFixture game;

        public EndingTests(GameFixture game)
        {
            this.game = game;
            GameGlobals.ShowTutorial = false;
        }

        string TopMessage()
        {
            return (string)Play.Field(game.Top, "message");
        }

        [Fact]
        public void LosingTheLastLifeEndsWithTheLeadersFarewell()
        {
            game.StartGame(2);
            game.Accept();
            Player p = GameGlobals.players[0];
            Assert.Equal(1, p.NumberOfLives);
            p.mission = Play.Mission(MissionGoal.UpgradeShip);
            p.ship.HullCurrent = 0;
            game.Updates(300, () => game.Top is DialogueScreen);
            Assert.Equal(0, p.NumberOfLives);
            Assert.False(p.ship.IsDestroyed);
            game.Accept();

            p.mission = Play.Mission(MissionGoal.UpgradeShip);
            p.ship.HullCurrent = 0;
            game.Updates(300, () => game.Top is DialogueScreen);
            Assert.StartsWith("You have failed me", TopMessage());
            game.Press(game.Top, Keys.Enter);
            game.FramesUntil(() => game.Top is MainMenuScreen);
        }

        [Fact]
        public void TheLeaderTakenToMakeoutNebulaEndsTheGameWithCredits()
        {
            GameplayScreen play = game.StartGame();
            game.Accept();
            Player p = GameGlobals.players[0];
            p.LevelIndex = 7;
            p.RankProgress = 39;
            p.mission = Play.Mission(MissionGoal.GatherSpice);
            Play.DropSpice(p);
            game.Updates(10, () => p.mission.missionGoal == MissionGoal.PickupLeader);
            Assert.EndsWith("pick\nme up", TopMessage());
            game.Accept();
            game.Press(play, Keys.Y);
            game.Updates(10, () => p.mission.missionGoal == MissionGoal.HeadToMakeoutNebula);
            Assert.Equal("I want to go to Makeout\nNebula with you.", TopMessage());
            game.Accept();

            p.ship.Position = GameGlobals.lstFactions[4].Position;
            game.Updates(60, () => game.Top is DialogueScreen);
            Assert.StartsWith("Mmmmm very nice", TopMessage());
            game.Accept();
            Assert.StartsWith("Saving/Loading of Highscores is disabled in Trial Mode.", (string)Play.Field(game.Top, "message"));
            game.Press(game.Top, Keys.Escape);
            game.Updates(2000, () => GameGlobals.lstMessageAlerts.Any(a => a.MessageText == GameGlobals.endingCredits[0]));
            Assert.Equal(GameState.EndGameAnimation, GameGlobals.currentGameState);
            game.Frames(1);
            game.Updates(6000, () => game.Top is LoadingScreen);
            game.FramesUntil(() => game.Top is MainMenuScreen);
        }

        [Fact]
        public void APaidWinWritesTheNewHighscoreAndShowsIt()
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), GameGlobals.GameName);
            string file = Path.Combine(folder, GameGlobals.GameHighscoreName);
            bool hadFolder = Directory.Exists(folder);
            byte[] before = File.Exists(file) ? File.ReadAllBytes(file) : null;
            List<Highscore> easy = GameGlobals.lstEasyHighscores.ToList();
            Guide.IsTrialMode = false;
            try
            {
                if (before != null)
                    File.Delete(file);
                game.StartGame();
                game.Accept();
                Player p = GameGlobals.players[0];
                p.mission = Play.Mission(MissionGoal.HeadToMakeoutNebula);
                p.ship.Position = GameGlobals.lstFactions[4].Position;
                game.Updates(60, () => game.Top is DialogueScreen);
                game.Accept();
                game.Updates(5, () => game.Top is HighscoreScreen);
                Assert.Equal("NEW HIGHSCORE", Play.Field(game.Top, "title"));
                Assert.Equal(p.Name, GameGlobals.lstEasyHighscores[0].PlayerName);
                Assert.Contains("<PlayerName>" + p.Name + "</PlayerName>", File.ReadAllText(file));
            }
            finally
            {
                Guide.IsTrialMode = true;
                GameGlobals.lstEasyHighscores = easy;
                if (before != null)
                    File.WriteAllBytes(file, before);
                else if (!hadFolder)
                    Directory.Delete(folder, true);
                else if (File.Exists(file))
                    File.Delete(file);
            }
        }
    }
}
