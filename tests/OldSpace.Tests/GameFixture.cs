using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using Microsoft.Xna.Framework.Input;
using Old_Space;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace OldSpace.Tests
{
    /// <summary>
    /// Starts the game once, as Program does, and runs everything that touches it on the one
    /// thread that owns its window and graphics device.
    /// </summary>
    public sealed class GameFixture : IDisposable
    {
        readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        readonly Thread thread;
        Game1 game;

        public GameFixture()
        {
            thread = new Thread(() =>
            {
                foreach (Action action in work.GetConsumingEnumerable())
                    action();
            });
            thread.Start();
            Run(() =>
            {
                game = new Game1();
                game.RunOneFrame();
            });
        }

        internal Game1 Game => game;

        internal ScreenManager Manager => game.Components.OfType<ScreenManager>().Single();

        internal GameScreen Top => Manager.GetScreens().Last();

        /// <summary>Runs an action on the game's thread and waits for it.</summary>
        internal void Run(Action action)
        {
            Exception error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                work.Add(() =>
                {
                    try { action(); }
                    catch (Exception e) { error = e; }
                    finally { done.Set(); }
                });
                done.Wait();
            }
            if (error != null)
                throw new AggregateException(error);
        }

        internal T Run<T>(Func<T> func)
        {
            T result = default(T);
            Run(() => { result = func(); });
            return result;
        }

        /// <summary>Runs whole frames of the game loop: update, then draw.</summary>
        internal void Frames(int count)
        {
            Run(() =>
            {
                for (int i = 0; i < count; i++)
                    game.RunOneFrame();
            });
        }

        /// <summary>Runs frames until the condition holds, failing after the given number.</summary>
        internal void FramesUntil(Func<bool> condition, int limit = 600)
        {
            Run(() =>
            {
                for (int i = 0; i < limit && !condition(); i++)
                    game.RunOneFrame();
            });
            Assert.True(Run(condition), "the game did not reach the expected state");
        }

        /// <summary>
        /// Hands one frame's input to a screen, as the screen manager does: the given keys are
        /// down this frame and were up the last.
        /// </summary>
        internal void Press(GameScreen screen, params Keys[] keys)
        {
            Run(() => screen.HandleInput(Input(keys)));
        }

        internal static InputState Input(params Keys[] keys)
        {
            InputState input = new InputState();
            input.CurrentKeyboardStates[0] = new KeyboardState(keys);
            return input;
        }

        /// <summary>Removes every screen, then adds the given ones, each loaded as the game does.</summary>
        internal void Show(params GameScreen[] screens)
        {
            Run(() =>
            {
                foreach (GameScreen screen in Manager.GetScreens())
                    Manager.RemoveScreen(screen);
                foreach (GameScreen screen in screens)
                    Manager.AddScreen(screen);
            });
        }

        /// <summary>
        /// Starts a new game from the difficulty menu (its first entry, Easy, unless another is
        /// given) and runs frames until the gameplay screen is up.
        /// </summary>
        internal GameplayScreen StartGame(int difficultyEntry = 0)
        {
            DifficultyScreen difficulty = new DifficultyScreen();
            Show(new BackgroundScreen(), new MainMenuScreen(), difficulty);
            for (int i = 0; i < difficultyEntry; i++)
                Press(difficulty, Keys.Down);
            Press(difficulty, Keys.Enter);
            FramesUntil(() => Manager.GetScreens().OfType<GameplayScreen>().Any());
            Frames(2);
            return Manager.GetScreens().OfType<GameplayScreen>().Single();
        }

        public void Dispose()
        {
            Run(() => game.Dispose());
            work.CompleteAdding();
            thread.Join();
        }
    }

    [CollectionDefinition("Game")]
    public class GameCollection : ICollectionFixture<GameFixture>
    {
    }
}
