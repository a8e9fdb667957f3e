/*
 * Plays the game end to end through the GameFixture. It covers signing in, the first-time
 * questions, difficulty and lives, flying, targeting, firing, shot aiming and hits, breaking
 * asteroids and collecting spice, and pausing and quitting. The Play helper starts a game and
 * answers the leader's dialogues until the gameplay screen is on top. Release sends a key-up
 * frame, and Field reads private state by reflection. Global switches such as ShowTutorial,
 * NoProtection and SpiceHuntersHunting are set inside tests and put back afterwards, because every
 * test class in the "Game" collection shares them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Old_Space;
using Xunit;

namespace OldSpace.Tests
{
    [Collection("Game")]
    public class PlayTests
    {
        readonly GameFixture game;

        public PlayTests(GameFixture game)
        {
            this.game = game;
        }

        /// <summary>
        /// The first entry in the players list is the one the keyboard controls in these tests.
        /// </summary>
        static Player Me => GameGlobals.players[0];

        static object Field(object owner, string name) =>
            owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);

        /// <summary>Hands a screen one frame in which the key was down the last frame and is up now.</summary>
        void Release(GameScreen screen, Keys key) => game.Run(() =>
        {
            InputState input = new InputState();
            input.LastKeyboardStates[0] = new KeyboardState(key);
            screen.HandleInput(input);
        });

        /// <summary>Starts a game without the tutorial and answers the leader's opening dialogues.</summary>
        GameplayScreen Play(int difficultyEntry = 0)
        {
            GameGlobals.ShowTutorial = false;
            GameplayScreen gameplay = game.StartGame(difficultyEntry);
            // Up to five rounds of pressing Enter on a live dialogue and running 15 frames.
            // Dialogues that are already exiting are waited out, not pressed again.
            for (int i = 0; i < 5 && game.Top != gameplay; i++)
            {
                if (game.Top is DialogueScreen dialogue && !dialogue.IsExiting)
                    game.Press(dialogue, Keys.Enter);
                game.Frames(15);
            }
            // Fails if the opening dialogues did not all close within those rounds.
            Assert.Same(gameplay, game.Top);
            return gameplay;
        }

        [Fact]
        public void NewGameSignsInAsksTheFirstTimeQuestionThenLoadsTheChosenDifficulty()
        {
            ((List<SignedInGamer>)Field(Gamer.SignedInGamers, "gamers")).Clear();
            // With the signed-in list emptied, the first Enter signs player one in and leaves the
            // menu on top; only the second Enter starts a new game.
            GameGlobals.controllingPlayer = PlayerIndex.One;
            GameGlobals.ShowTutorial = true;
            MainMenuScreen menu = new MainMenuScreen();
            game.Show(new BackgroundScreen(), menu);

            game.Press(menu, Keys.Enter);
            Assert.True(GameGlobals.PlayerSignedIn(PlayerIndex.One));
            Assert.Same(menu, game.Top);

            game.Press(menu, Keys.Enter);
            DialogueScreen firstTime = Assert.IsType<DialogueScreen>(game.Top);
            game.Press(firstTime, Keys.Enter);
            DialogueScreen goal = Assert.IsType<DialogueScreen>(game.Top);
            Assert.NotSame(firstTime, goal);
            game.Press(goal, Keys.Enter);
            DifficultyScreen difficulty = Assert.IsType<DifficultyScreen>(game.Top);
            Assert.True(GameGlobals.ShowTutorial);
            // The new pilot takes the operating system's user name.
            Assert.Equal(Environment.UserName, Me.Name);

            // One Down from the first entry selects Medium, which sets three lives.
            game.Press(difficulty, Keys.Down);
            game.Press(difficulty, Keys.Enter);
            Assert.Equal(GameEnums.GameDifficulty.Medium, GameGlobals.gameDifficulty);
            Assert.Equal(3, Me.NumberOfLives);
            GameScreen loading = game.Top;
            Assert.Equal("LoadingScreen", loading.GetType().Name);
            game.Frames(10);
            // A non-zero frame count shows that the loading screen is animating, not frozen.
            Assert.NotEqual(0, (int)Field(loading, "currentFrame"));
            game.FramesUntil(() => game.Manager.GetScreens().OfType<GameplayScreen>().Any());
            Assert.Equal(GameEnums.GameState.Playing, GameGlobals.currentGameState);
        }

        [Fact]
        public void NoSkipsTheTutorialAndEachDifficultySetsItsLives()
        {
            // A gamer is already signed in, so the first Enter goes straight to the first-time
            // question, where Escape answers no.
            Guide.ShowSignIn(1, false);
            GameGlobals.controllingPlayer = PlayerIndex.One;
            GameGlobals.ShowTutorial = true;
            MainMenuScreen menu = new MainMenuScreen();
            game.Show(new BackgroundScreen(), menu);
            game.Press(menu, Keys.Enter);
            game.Press(game.Top, Keys.Escape);
            Assert.False(GameGlobals.ShowTutorial);
            Assert.IsType<DifficultyScreen>(game.Top);

            // Entries 0 to 2 give 6, 3 and 1 lives; entry 3 is the fourth item, which closes the
            // screen instead.
            int[] lives = { 6, 3, 1 };
            for (int entry = 0; entry < 4; entry++)
            {
                DifficultyScreen difficulty = new DifficultyScreen();
                // A fresh screen stack for each entry, so the selection always starts at the top.
                game.Show(new BackgroundScreen(), new MainMenuScreen(), difficulty);
                for (int i = 0; i < entry; i++)
                    game.Press(difficulty, Keys.Down);
                game.Press(difficulty, Keys.Enter);
                if (entry < 3)
                {
                    Assert.Equal((GameEnums.GameDifficulty)entry, GameGlobals.gameDifficulty);
                    Assert.Equal(lives[entry], Me.NumberOfLives);
                }
                else
                {
                    Assert.True(difficulty.IsExiting);
                }
            }
        }

        [Fact]
        public void ArrowsFlyTheShipWithTheCameraAndStarsFollowingAndTheHudUpdates()
        {
            GameplayScreen gameplay = Play();
            Vector3 start = Me.ship.Position;
            // The star layer's screen position is read before and after flying to show that it
            // scrolls.
            object stars = Field(gameplay, "sbTop");
            Vector2 starsStart = (Vector2)Field(stars, "screenPos");
            int timeStart = (int)Field(gameplay, "ScoreTimeNumberMilliseconds");

            // Thirty frames, each with Right pressed, move the ship more than 5 units along X.
            for (int i = 0; i < 30; i++)
            {
                game.Press(gameplay, Keys.Right);
                game.Frames(1);
            }

            Assert.True(Me.ship.Position.X > start.X + 5);
            Assert.NotEqual(starsStart, (Vector2)Field(stars, "screenPos"));
            Assert.True((int)Field(gameplay, "ScoreTimeNumberMilliseconds") > timeStart);
            game.Run(() =>
            {
                Vector3 ship = Me.ship.Position;
                // Projects the ship through the current view and projection; staying between 600
                // and 680 pixels shows that the camera followed it.
                Vector2 onScreen = GameGlobals.Get2DPositionFrom3DPosition(ref ship, ref GameGlobals.SASData.View, ref GameGlobals.SASData.Projection);
                Assert.InRange(onScreen.X, 600, 680);
            });

            GameGlobals.ShowTutorial = true;
            GameGlobals.TutorialIndex = 0;
            game.FramesUntil(() =>
            {
                // Only the mission dialogue at tutorial index 0 is answered; the wait ends when
                // the tutorial reaches index 1, within 900 frames.
                if (GameGlobals.TutorialIndex == 0 && game.Top is DialogueScreen mission && !mission.IsExiting)
                    mission.HandleInput(GameFixture.Input(Keys.Enter));
                return GameGlobals.TutorialIndex == 1;
            }, 900);
            Assert.IsType<DialogueScreen>(game.Top);
            // Turned back off so the global flag does not carry over to the next test.
            GameGlobals.ShowTutorial = false;
        }

        [Fact]
        public void AltKeysTargetTheNearestAsteroidAndEnemyAndSpaceOrTheNumpadFires()
        {
            GameplayScreen gameplay = Play();
            Vector3 here = Me.ship.Position;

            // Letting go of Left Alt targets the asteroid nearest, by straight-line distance, to
            // where the ship stood.
            Release(gameplay, Keys.LeftAlt);
            Asteroid rock = GameGlobals.lstAsteroids.OrderBy(a => (a.Position - here).Length()).First();
            Assert.Equal(rock.Name, GameGlobals.PlayerTargetName);
            Assert.Equal(rock.Position, Me.ship.targetPosition);

            // Right Alt picks the nearest ship of another faction and stores its index in the
            // players list.
            Release(gameplay, Keys.RightAlt);
            Player enemy = GameGlobals.players.Where(p => p.playerFaction != Me.playerFaction)
                .OrderBy(p => (p.ship.Position - here).Length()).First();
            Assert.Equal(enemy.ship.Name, GameGlobals.PlayerTargetName);
            Assert.Equal(GameGlobals.players.IndexOf(enemy), Me.ship.PlayerTargetIndex);

            // Space toggles firing: the first press turns it on, and after a shot by player 0
            // appears, the second turns it off.
            game.Press(gameplay, Keys.Space);
            Assert.True(Me.ship.Fired);
            game.FramesUntil(() => GameGlobals.Shots.Shots.Any(s => s.playerindex == 0), 60);
            game.Press(gameplay, Keys.Space);
            Assert.False(Me.ship.Fired);

            // Set only for this block; the finally block clears it so later tests run with the
            // default.
            GameGlobals.NoProtection = true;
            try
            {
                game.Frames(40);
                WeaponFire[] before = GameGlobals.Shots.Shots.ToArray();
                game.Press(gameplay, Keys.NumPad8);
                Assert.True(Me.ship.Fired);
                game.Frames(1);
                // Except removes the shots that existed before, and Single requires exactly one
                // new shot from player 0.
                WeaponFire shot = GameGlobals.Shots.Shots.Except(before).Single(s => s.playerindex == 0);
                // NumPad8 fires straight up the Y axis; a normalized Y above 0.99 allows only a
                // tiny sideways part.
                Assert.True(Vector3.Normalize(shot.Velocity).Y > 0.99f, "the shot goes the way the numpad points");
            }
            finally
            {
                GameGlobals.NoProtection = false;
            }
        }

        [Fact]
        public void AimLeadsAMovingShipAndAManualShotStrikesWhatItReaches()
        {
            Play();
            GameTime frame = new GameTime(TimeSpan.Zero, TimeSpan.FromTicks(166667));
            Player enemy = GameGlobals.players.First(p => p.playerFaction != Me.playerFaction);
            int enemyIndex = GameGlobals.players.IndexOf(enemy);
            game.Run(() =>
            {
                // A ship crossing the line of fire is aimed at ahead of where it is, not behind.
                enemy.ship.Position = Me.ship.Position + new Vector3(30, 0, 0);
                enemy.ship.Velocity = new Vector3(0, 1, 0);
                Me.ship.targetPosition = enemy.ship.Position;
                Me.ship.PlayerTargetIndex = enemyIndex;
                Me.ship.TargetIsHunter = false;
                Me.ship.Fired = false;
                Me.ship.Update(frame);
                Assert.InRange(Me.ship.ShotAngle, 0.0001f, 0.1f);
            });

            Me.Attack = 30;
            enemy.Maneuverability = 0;
            GameGlobals.SpiceHuntersHunting = true;
            GameGlobals.NoProtection = true;
            try
            {
                game.Run(() =>
                {
                    // A shot fired at a hunter that reaches a pilot instead strikes that pilot.
                    foreach (Player other in GameGlobals.players.Where(p => p != Me))
                        other.ship.Position = Me.ship.Position + new Vector3(0, 300, 0);
                    enemy.ship.Position = Me.ship.Position + new Vector3(3, 0, 0);
                    int health = enemy.ship.ShieldsCurrent + enemy.ship.HullCurrent;
                    WeaponFire shot = new WeaponFire();
                    shot.Initialize(Vector3.Zero, 1, 1, 0, Vector3.One, -1, 0, false, true);
                    // The first Update already returns false, and the enemy's shields plus hull
                    // have dropped.
                    Assert.False(shot.Update(frame));
                    Assert.True(enemy.ship.ShieldsCurrent + enemy.ship.HullCurrent < health);

                    // A shot that reaches an asteroid harms that one, not the named target.
                    Asteroid named = GameGlobals.lstAsteroids[0];
                    // Picks an asteroid more than 40 units from every other asteroid and more than
                    // 20 from every ship but the player's, so only it can be reached. First throws
                    // if none qualifies.
                    Asteroid reached = GameGlobals.lstAsteroids.Skip(1).First(a =>
                        GameGlobals.lstAsteroids.All(b => b == a || (b.Position - a.Position).Length() > 40)
                        && GameGlobals.players.Concat(GameGlobals.spicehunters).All(p => p == Me || (p.ship.Position - a.Position).Length() > 20));
                    Me.ship.PlayerTargetName = named.Name;
                    // The ship sits 5 units from the reached asteroid while the named target is
                    // elsewhere.
                    Me.ship.Position = reached.Position + new Vector3(5, 0, 0);
                    int namedHull = named.HullCurrent, reachedHull = reached.HullCurrent;
                    shot = new WeaponFire();
                    shot.Initialize(Vector3.Zero, 1, 1, 0, Vector3.One, 0, -1, false, false);
                    Assert.False(shot.Update(frame));
                    Assert.Equal(namedHull, named.HullCurrent);
                    Assert.True(reached.HullCurrent < reachedHull);
                });
            }
            finally
            {
                GameGlobals.NoProtection = false;
                GameGlobals.SpiceHuntersHunting = false;
            }
        }

        [Fact]
        public void ShotsBreakAnAsteroidIntoSpiceThatIsCollectedByFlyingOverIt()
        {
            GameplayScreen gameplay = Play();
            Me.mission = Tests.Play.Mission(GameEnums.MissionGoal.UpgradeShip);
            // The weakest asteroid of another faction breaks the quickest. The ship stops 70 units
            // away, targets it, and Space starts firing.
            Asteroid rock = GameGlobals.lstAsteroids.Where(a => a.factionType != Me.playerFaction).OrderBy(a => a.HullCurrent).First();
            Me.ship.Velocity = Vector3.Zero;
            Me.ship.Position = rock.Position + new Vector3(70, 0, 0);
            GameGlobals.PlayerTargetName = rock.Name;
            int xp = Me.XP;
            game.Press(gameplay, Keys.Space);

            // Up to 3000 frames for the asteroid to leave the list.
            game.FramesUntil(() => !GameGlobals.lstAsteroids.Contains(rock), 3000);
            // Spice of the rock's faction within 45 units of its last position counts as its drop;
            // there is at least one piece and no more than SpiceCount.
            List<OldSpice> spice = GameGlobals.lstOldSpice.FindAll(s => s.factionType == rock.factionType && (s.pos3D - rock.Position).Length() < 45);
            Assert.InRange(spice.Count, 1, rock.SpiceCount);
            Assert.True(Me.XP > xp);
            // A second Space stops firing before the collection check.
            game.Press(gameplay, Keys.Space);

            OldSpice target = spice[0];
            // Every piece within 20 units of the first is picked up in the same frame, each worth
            // at least 2 XP.
            List<OldSpice> near = spice.FindAll(s => (s.pos3D - target.pos3D).Length() < 20);
            xp = Me.XP;
            Me.ship.Position = target.pos3D;
            game.Frames(1);
            Assert.True(Me.XP >= xp + 2 * near.Count);
            Assert.DoesNotContain(target, GameGlobals.lstOldSpice);
            // Pieces farther away stay in the list, unless another pilot is within 20 units and
            // may have picked them up.
            Assert.All(spice.Except(near).Where(s => GameGlobals.players.All(p => p == Me || (p.ship.Position - s.pos3D).Length() >= 20)),
                s => Assert.Contains(s, GameGlobals.lstOldSpice));
        }

        [Fact]
        public void PauseResumesOpensOptionsAndQuitsToTheMenuWhereANewGameStartsAfresh()
        {
            GameplayScreen gameplay = Play();
            game.Press(gameplay, Keys.Escape);
            GameScreen pause = Assert.IsType<PauseMenuScreen>(game.Top);
            int time = (int)Field(gameplay, "ScoreTimeNumberMilliseconds");
            game.Frames(30);
            // While paused, 30 frames pass without the mission clock moving.
            Assert.Equal(time, (int)Field(gameplay, "ScoreTimeNumberMilliseconds"));

            // Enter on the first pause item resumes play.
            game.Press(pause, Keys.Enter);
            game.FramesUntil(() => game.Top == gameplay);
            game.Press(gameplay, Keys.Escape);
            pause = game.Top;
            // One Down selects Options.
            game.Press(pause, Keys.Down);
            game.Press(pause, Keys.Enter);
            Assert.IsType<OptionsMenuScreen>(game.Top);
            game.Press(game.Top, Keys.Escape);
            game.FramesUntil(() => game.Top == pause);

            // The same pause screen is used again, so this Down starts from the Options row and
            // reaches the quit item, which asks for confirmation in a message box.
            game.Press(pause, Keys.Down);
            game.Press(pause, Keys.Enter);
            game.Press(Assert.IsType<MessageBoxScreen>(game.Top), Keys.Enter);
            Assert.Equal("LoadingScreen", game.Top.GetType().Name);
            game.FramesUntil(() => game.Top is MainMenuScreen);
            // After quitting, the background is back at the bottom of the stack under the main
            // menu.
            Assert.IsType<BackgroundScreen>(game.Manager.GetScreens()[0]);

            // Entry 2 is the hardest difficulty, so the new game has one life and starts again at
            // level 0.
            GameplayScreen again = Play(2);
            Assert.NotSame(gameplay, again);
            Assert.Equal(1, Me.NumberOfLives);
            Assert.Equal(0, Me.LevelIndex);
            game.Frames(60);
            // The new game's clock counts from zero and is running after a second of frames.
            Assert.True((int)Field(again, "ScoreTimeNumberMilliseconds") > 0);
            Assert.False(Me.ship.IsDestroyed);
        }
    }
}
