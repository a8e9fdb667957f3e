/*
 * Runs the intro screen until a main menu shows up. It then checks that exactly a background
 * screen and a main menu remain, in that order.
 */
using System.Linq;
using Old_Space;
using Xunit;

namespace OldSpace.Tests
{
    [Collection("Game")]
    public class StartTests
    {
        readonly GameFixture game;

        public StartTests(GameFixture game)
        {
            this.game = game;
        }

        [Fact]
        public void IntroGivesWayToTheBackgroundAndTheMainMenu()
        {
            game.Show(new IntroScreen());

            game.FramesUntil(() => game.Manager.GetScreens().OfType<MainMenuScreen>().Any());
            game.Frames(2);

            GameScreen[] screens = game.Manager.GetScreens();
            // Index 0 is the bottom of the stack, so the background sits beneath the menu.
            Assert.IsType<BackgroundScreen>(screens[0]);
            Assert.IsType<MainMenuScreen>(screens[1]);
            Assert.Equal(2, screens.Length);
        }
    }
}
