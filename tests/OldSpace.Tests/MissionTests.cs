/*
 * Drives the game's mission, stat-screen, base, map and AI behaviour through a shared GameFixture
 * and checks the results in global state. The static Play class adds helpers for the tests. They
 * step the screen manager at a fixed frame time, send key input, accept the top screen, read
 * private fields by reflection, and build missions or dropped spice. Each test starts a game,
 * overwrites the first player's mission or stats, runs updates until a condition holds, then
 * checks alerts, XP, rank, ship values or the top screen. Globals changed inside a test, such as
 * SpiceHunterInterval, are put back in finally blocks because later tests in the collection see
 * the same state.
 */
using System;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Old_Space;
using Xunit;
using static Old_Space.GameEnums;

namespace OldSpace.Tests
{
    static class Play
    {
        /// <summary>
        /// Runs the screen manager's update alone (no drawing), a 60th of a second each time,
        /// until the condition holds or the limit is reached; play over many seconds stays quick.
        /// </summary>
        internal static void Updates(this GameFixture game, int limit, Func<bool> until = null)
        {
            // 166667 ticks is about 16.67 ms, one 60th of a second. The same GameTime is reused
            // for every step, so total time stays zero and only the elapsed part matters.
            GameTime time = new GameTime(TimeSpan.Zero, TimeSpan.FromTicks(166667));
            game.Run(() =>
            {
                // The condition is checked before each update, so a state that is already reached
                // costs no update; with limit 10, at most 10 updates run.
                for (int i = 0; i < limit && (until == null || !until()); i++)
                    game.Manager.Update(time);
            });
            // The condition is read again after the loop, so using up the limit without reaching
            // the state fails the test instead of passing quietly.
            if (until != null)
                Assert.True(game.Run(until), "the game did not reach the expected state");
        }

        /// <summary>Hands a screen one frame in which the key was let go.</summary>
        internal static void Release(this GameFixture game, GameScreen screen, Keys key)
        {
            InputState input = new InputState();
            // Only the previous-frame keyboard holds the key and the current one is empty, which
            // the screen sees as a key being let go.
            input.LastKeyboardStates[0] = new KeyboardState(key);
            game.Run(() => screen.HandleInput(input));
        }

        /// <summary>Accepts the screen on top and runs the game until that screen has gone.</summary>
        internal static void Accept(this GameFixture game)
        {
            // The top screen is captured before the press, so the wait checks that this very
            // screen has left the manager's list, even when another screen takes its place.
            GameScreen top = game.Top;
            game.Press(top, Keys.Enter);
            // Up to 60 updates, one second of game time, are allowed for the screen to finish
            // exiting.
            game.Updates(60, () => !game.Manager.GetScreens().Contains(top));
        }

        internal static object Field(object o, string name)
        {
            // Private instance fields only. A misspelt name makes GetField return null, and the
            // following GetValue call then throws, failing the test.
            return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        internal static string Alerts()
        {
            // All alert texts are joined with "|", so Assert.Contains can find a phrase in any one
            // of them.
            return string.Join("|", GameGlobals.lstMessageAlerts.Select(a => a.MessageText));
        }

        /// <summary>Drops a spice of another faction where the player's ship is.</summary>
        internal static void DropSpice(Player p)
        {
            // The faction is the next of four, wrapping around: faction 3 gives 0. Dropping it at
            // the ship's position lets the next update pick it up.
            GameGlobals.lstOldSpice.Add(new OldSpice("", (FactionType)(((int)p.playerFaction + 1) % 4), p.ship.Position));
        }

        internal static Mission Mission(MissionGoal goal, string target = "")
        {
            // A quantity of 1 means the single spice from DropSpice is enough for the gather test
            // below.
            return new Mission { missionGoal = goal, TargetName = target, SpiceQuantity = 1, MissionSummary = "" };
        }
    }

    /// <summary>
    /// Tests in the same xUnit collection share the fixture and never run in parallel, which the
    /// shared GameGlobals state requires.
    /// </summary>
    [Collection("Game")]
    public class MissionTests
    {
        readonly GameFixture game;

        public MissionTests(GameFixture game)
        {
            this.game = game;
            // The flag is global and another test may have left it on, so every test here resets
            // it first.
            GameGlobals.ShowTutorial = false;
        }

        [Fact]
        public void TheLeadersMissionsCompleteOrFailWithXpAndPromotion()
        {
            GameplayScreen play = game.StartGame();
            Player p = GameGlobals.players[0];
            DialogueScreen given = Assert.IsType<DialogueScreen>(game.Top);
            Assert.Equal(MissionStatus.InProgress, p.mission.missionStatus);
            // The dialogue must show exactly the mission's own text, read from the private message
            // field.
            Assert.Equal(p.mission.MissionText, Play.Field(given, "message"));
            game.Accept();

            // The fifth completed mission promotes the pilot and sends him to the base.
            p.mission = Play.Mission(MissionGoal.GatherSpice);
            // Four earlier completions are set directly instead of being played.
            p.RankProgress = 4;
            string rank = p.FactionRank;
            Play.DropSpice(p);
            game.Updates(10, () => p.mission.missionGoal == MissionGoal.UpgradeShip);
            // 252 is the 250 mission XP plus at least 2 for the collected spice.
            Assert.True(p.XP >= 252);
            Assert.Contains("Completed Mission 250 XP", Play.Alerts());
            Assert.Equal(1, p.LevelIndex);
            Assert.NotEqual(rank, p.FactionRank);
            // The promotion dialogue names the new rank after a line break.
            Assert.Contains("promoting you to\n" + p.FactionRank, (string)Play.Field(game.Top, "message"));
            game.Accept();

            // Y at the base upgrades the ship, which completes the mission.
            game.Press(play, Keys.Y);
            Assert.Equal(MissionStatus.Completed, p.mission.missionStatus);
            // Twice the 10 hull points that the repair test restores at the base.
            Assert.Equal(20, p.ship.HullMax);
            // The goal changes only when the leader hands out the next mission, whose dialogue is
            // then on top.
            game.Updates(10, () => p.mission.missionGoal != MissionGoal.UpgradeShip);
            Assert.IsType<DialogueScreen>(game.Top);
            game.Accept();

            // A mission whose asteroid is gone fails, and the leader gives another.
            p.mission = Play.Mission(MissionGoal.DestroyAsteroid, "gone");
            // The XP before the failure is saved to show that the 250 completion XP is not
            // awarded.
            int xp = p.XP;
            // No asteroid is named "gone". Replacing the failed mission changes the target name,
            // which ends the wait.
            game.Updates(10, () => p.mission.TargetName != "gone");
            Assert.Contains("Mission Failed", Play.Alerts());
            Assert.True(p.XP < xp + 250);
            Assert.IsType<DialogueScreen>(game.Top);
        }

        [Fact]
        public void EnemiesDestroyedByThePlayerCountTowardHisMission()
        {
            GameplayScreen play = game.StartGame();
            game.Accept();
            Player p = GameGlobals.players[0];
            p.mission = Play.Mission(MissionGoal.DestroyEnemies);
            p.mission.EnemyGoal = 1;
            // The first pilot of another faction. FindIndex gives -1 when there is none, and the
            // indexing on the next line then throws.
            int enemy = GameGlobals.players.FindIndex(u => u.playerFaction != p.playerFaction);
            Ship target = GameGlobals.players[enemy].ship;
            target.Position = p.ship.Position + new Vector3(0, 30, 0);
            // With no shields, one hull point and no speed, a single hit 30 units away destroys
            // the target.
            target.ShieldsMax = 0;
            target.HullMax = 1;
            target.Speed = 0;
            GameGlobals.PlayerTargetName = target.Name;
            // Fired is left on so the player's ship keeps shooting at the named target during the
            // updates.
            p.ship.Fired = true;
            // Up to 600 updates, ten seconds of game time.
            game.Updates(600, () => p.mission.missionGoal != MissionGoal.DestroyEnemies);
            Assert.True(target.IsDestroyed);
            Assert.Contains("Completed Mission", Play.Alerts());
        }

        [Fact]
        public void EveryThousandXpTheSmartStatScreenRaisesOneStat()
        {
            game.StartGame();
            game.Accept();
            Player p = GameGlobals.players[0];
            // One point below 1000, so the spice picked up next crosses the threshold that opens
            // the stat screen.
            p.XP = 999;
            Play.DropSpice(p);
            game.Updates(10, () => game.Top is StatScreen);
            StatScreen stat = (StatScreen)game.Top;

            // The first pick is backed out of with Escape. The pick one row lower is confirmed
            // with a second Enter. The assertions show that the escaped pick changed nothing,
            // while the confirmed one raised Attack by one and closed the screen.
            game.Press(stat, Keys.Down);
            game.Press(stat, Keys.Enter);
            game.Press(stat, Keys.Escape);
            game.Press(stat, Keys.Down);
            game.Press(stat, Keys.Enter);
            game.Press(stat, Keys.Enter);
            Assert.Equal(0, p.Maneuverability);
            Assert.Equal(1, p.Attack);
            Assert.True(stat.IsExiting);
        }

        [Fact]
        public void StatsBeyondTheCapNeedAPointInSmarts()
        {
            game.StartGame();
            Player p = GameGlobals.players[0];
            // With no Smarts, an Attack of 5 cannot be raised further.
            p.Smarts = 0;
            p.Attack = 5;
            // The screen is pushed directly rather than earned through XP.
            StatScreen stat = new StatScreen();
            game.Run(() => game.Manager.AddScreen(stat));
            // Two rows down is Attack; the double Enter leaves it at 5 and the screen stays open.
            game.Press(stat, Keys.Down);
            game.Press(stat, Keys.Down);
            game.Press(stat, Keys.Enter);
            game.Press(stat, Keys.Enter);
            Assert.Equal(5, p.Attack);
            Assert.False(stat.IsExiting);
            // Two rows back up is Smarts, which accepts the point.
            game.Press(stat, Keys.Up);
            game.Press(stat, Keys.Up);
            game.Press(stat, Keys.Enter);
            game.Press(stat, Keys.Enter);
            Assert.Equal(1, p.Smarts);
        }

        [Fact]
        public void YAtTheBaseRepairsAndMOpensTheMapWhoseSelectionIsTheTarget()
        {
            GameplayScreen play = game.StartGame();
            game.Accept();
            Ship ship = GameGlobals.players[0].ship;
            // At the starting position near the base, Y restores the hull from 2 to 10.
            ship.HullCurrent = 2;
            game.Press(play, Keys.Y);
            Assert.Equal(10, ship.HullCurrent);
            // Sixty units to the side is out of the base's reach, so Y leaves the hull at 2.
            ship.Position += new Vector3(60, 0, 0);
            ship.HullCurrent = 2;
            game.Press(play, Keys.Y);
            Assert.Equal(2, ship.HullCurrent);

            // The highlight starts at cell (0,0), so the arrow moves are counted from a known
            // cell.
            GameGlobals.maphighlightIndexX = 0;
            GameGlobals.maphighlightIndexY = 0;
            game.Release(play, Keys.M);
            MainMapScreen map = Assert.IsType<MainMapScreen>(game.Top);
            game.Release(map, Keys.Up);
            game.Release(map, Keys.Right);
            game.Release(map, Keys.Space);
            // One Up and one Right from (0,0) select the cell named Sector 2C, and Space stores
            // its name and position as the target.
            Assert.Equal("Sector 2C", GameGlobals.mapTargetSector);
            Assert.Equal(new Vector3(512, 552, 0), GameGlobals.mapTarget);
            game.Press(map, Keys.Escape);
            Assert.True(map.IsExiting);

            // Letting go of the D-pad's up opens it too.
            InputState pad = new InputState();
            // The D-pad up is held in the previous frame only; the current state is left at its
            // default, so the button reads as released.
            pad.LastGamePadStates[(int)GameGlobals.controllingPlayer] = new GamePadState(new GamePadThumbSticks(), new GamePadTriggers(),
                new GamePadButtons(), new GamePadDPad(ButtonState.Pressed, ButtonState.Released, ButtonState.Released, ButtonState.Released));
            game.Run(() => play.HandleInput(pad));
            Assert.IsType<MainMapScreen>(game.Top);
            // A new map screen opens, not the one that exited.
            Assert.NotSame(map, game.Top);
        }

        [Fact]
        public void AiPilotsAndSpiceHuntersActOnTheirOwn()
        {
            game.StartGame();
            game.Accept();
            Player[] players = GameGlobals.players.ToArray();
            players[0].mission = Play.Mission(MissionGoal.UpgradeShip);
            // Each pilot's faction base with Z zeroed by the (1,1,0) product. This is where every
            // pilot starts and where a destroyed one comes back.
            Vector3[] start = players.Select(u => GameGlobals.lstFactions[(int)u.playerFaction].Position * new Vector3(1, 1, 0)).ToArray();
            // Ten seconds of game time with no player input.
            game.Updates(600);
            for (int i = 1; i < players.Length; i++)
            {
                Assert.NotNull(players[i].mission);
                Assert.NotEqual(start[i], players[i].ship.Position);
            }
            // At least one AI pilot has earned XP on its own.
            Assert.Contains(players, u => u != players[0] && u.XP > 0);

            // A destroyed pilot comes back at his base after three seconds, with a new mission.
            Player ai = players[1];
            // Zero hull counts as destroyed; the wait allows up to 300 updates, five seconds, for
            // the return.
            ai.ship.HullCurrent = 0;
            Mission old = ai.mission;
            game.Updates(300, () => !ai.ship.IsDestroyed);
            Assert.Equal(start[1], ai.ship.Position);
            Assert.NotSame(old, ai.mission);

            // An interval of 0 lets the hunters start at once; the finally block restores 3 for
            // the tests that follow.
            GameGlobals.SpiceHunterInterval = 0;
            try
            {
                game.Updates(5, () => GameGlobals.SpiceHuntersHunting);
            }
            finally
            {
                GameGlobals.SpiceHunterInterval = 3;
            }
            Player hunter = GameGlobals.spicehunters[0];
            Assert.False(hunter.ship.IsDestroyed);
            Vector3 from = hunter.ship.Position;
            // Whatever screen is on top once hunting begins is accepted before the hunter's
            // movement is checked.
            game.Accept();
            game.Updates(60);
            Assert.NotEqual(from, hunter.ship.Position);
        }
    }
}
