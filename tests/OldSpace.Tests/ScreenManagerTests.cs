/*
 * Tests the screen manager through a shared game fixture: each test pushes screens with Show,
 * advances a number of frames and then checks each screen's IsActive and ScreenState. The xUnit
 * "Game" collection gives these tests one shared fixture instance and keeps them from running in
 * parallel with other tests in that collection.
 */
using System.Linq;
using Microsoft.Xna.Framework.Input;
using Old_Space;
using Xunit;

namespace OldSpace.Tests
{
    [Collection("Game")]
    public class ScreenManagerTests
    {
        readonly GameFixture game;

        public ScreenManagerTests(GameFixture game)
        {
            this.game = game;
        }

        [Fact]
        public void OnlyTheTopScreenIsActiveAndOnlyAFullScreenHidesTheOnesBelow()
        {
            DifficultyScreen below = new DifficultyScreen();
            DifficultyScreen full = new DifficultyScreen();
            game.Show(below, full);
            game.Frames(40);
            Assert.True(full.IsActive);
            Assert.False(below.IsActive);
            Assert.Equal(ScreenState.Hidden, below.ScreenState);

            below = new DifficultyScreen();
            MessageBoxScreen popup = new MessageBoxScreen("popup");
            game.Show(below, popup);
            game.Frames(40);
            Assert.True(popup.IsActive);
            Assert.False(below.IsActive);
            // The popup takes IsActive, but the screen under it stays in the Active state because
            // a popup does not hide what is below it.
            Assert.Equal(ScreenState.Active, below.ScreenState);
        }

        [Fact]
        public void AnExitingScreenTransitionsOffBeforeItIsRemoved()
        {
            MessageBoxScreen box = new MessageBoxScreen("bye");
            game.Show(new BackgroundScreen(), box);
            game.Frames(20);

            game.Run(() => box.ExitScreen());
            game.Frames(1);
            // One frame after ExitScreen the box is still listed but in TransitionOff, so removal
            // waits for the transition.
            Assert.Equal(ScreenState.TransitionOff, box.ScreenState);
            Assert.Contains(box, game.Manager.GetScreens());

            // This waits at most 60 frames for removal. The final check confirms the transition
            // ran to its end first.
            game.FramesUntil(() => !game.Manager.GetScreens().Contains(box), 60);
            Assert.True(box.TransitionPosition >= 1);
        }

        [Fact]
        public void MenuActionsFireOnTheFirstFrameOfAPressOnlyButHoldsLast()
        {
            InputState input = GameFixture.Input(Keys.Enter, Keys.Left);
            Assert.True(input.MenuSelect);
            Assert.True(input.MenuLeft);
            Assert.True(input.MenuLeftHold);

            // Copying the current keyboard state into the last one acts like the same keys being
            // held for another frame.
            input.LastKeyboardStates[0] = input.CurrentKeyboardStates[0];
            Assert.False(input.MenuSelect);
            Assert.False(input.MenuLeft);
            Assert.True(input.MenuLeftHold);
            Assert.False(input.MenuRightHold);
        }
    }
}
