/*
 * Hands control from the current screens to the next ones. Load tells every current screen to exit
 * and adds a loading screen in their place. Draw sets otherScreensAreGone once this screen is
 * active and alone. The next Update then starts the animation thread if loading is slow, removes
 * this screen, adds the target screens, and finally signals and joins the thread. While the main
 * thread is busy adding those screens, the worker calls Draw about every 33 ms with a synthetic
 * GameTime and clears and presents the device itself, so the spinner keeps moving.
 */
using System;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using System.Diagnostics;

namespace Old_Space
{
    /// <summary>
    /// The loading screen coordinates transitions between the menu system and the
    /// game itself. Normally one screen will transition off at the same time as
    /// the next screen is transitioning on, but for larger transitions that can
    /// take a longer time to load their data, we want the menu system to be entirely
    /// gone before we start loading the game. This is done as follows:
    /// 
    /// - Tell all the existing screens to transition off.
    /// - Activate a loading screen, which will transition on at the same time.
    /// - The loading screen watches the state of the previous screens.
    /// - When it sees they have finished transitioning off, it activates the real
    ///   next screen, which may take a long time to load its data. The loading
    ///   screen will be the only thing displayed while this load is taking place.
    /// </summary>
    class LoadingScreen : GameScreen
    {
        #region Fields

        /// <summary>
        /// Decides both whether a background thread is created and whether Draw renders anything at
        /// all.
        /// </summary>
        bool loadingIsSlow;
        /// <summary>
        /// Set by Draw and read by Update, so the load begins on the first update after a frame in
        /// which this screen is active and alone.
        /// </summary>
        bool otherScreensAreGone; 
        ContentManager content;
        GameScreen[] screensToLoad;
        Thread backgroundThread;
        /// <summary>
        /// A manual-reset event: once Set it stays signalled, which ends the worker loop at its
        /// next wait.
        /// </summary>
        EventWaitHandle backgroundThreadExit;
        /// <summary>
        /// Assigned only for slow loads. DrawLoadAnimation nulls it after a drawing failure, so
        /// later attempts return at once.
        /// </summary>
        GraphicsDevice graphicsDevice;
        /// <summary>
        /// Captured in Update just before the thread starts; GetGameTime offsets its synthetic
        /// times from this value.
        /// </summary>
        GameTime loadStartTime;
        // For the loading spinner animation...
        Texture2D texLoadingAnimation;
        TimeSpan loadAnimationTimer;
        /// <summary>
        /// Index into a horizontal strip of 80 by 80 frames; it wraps to 0 once it passes
        /// numberOfFrames, so it takes values 0 to 15.
        /// </summary>
        int currentFrame = 0;
        int numberOfFrames = 15;
        int frameWidthHeight = 80;
        /// <summary>
        /// Counts calls, not time: the frame advances when TimeCount exceeds TimeBetweenFrames,
        /// which is once every fourth call.
        /// </summary>
        int TimeCount;
        int TimeBetweenFrames = 3;
        Rectangle frameRectangle;
        #endregion

        #region Initialization


        /// <summary>
        /// The constructor is private: loading screens should
        /// be activated via the static Load method instead.
        /// </summary>
        private LoadingScreen(ScreenManager screenManager, bool loadingIsSlow,
                              GameScreen[] screensToLoad)
        {
            this.loadingIsSlow = loadingIsSlow;
            this.screensToLoad = screensToLoad;

            TransitionOnTime = TimeSpan.FromSeconds(0.5);

            // If we don't have to worry about background drawing, we must be
            // the only active screen, in which case we should draw a loading
            // icon to indicate that we are busy doing something. When the
            // loadingIsSlow parameter was true when LoadingScreen::Load was called
            // we load all of the parameters in this constructor.
            //
            // If the loadingIsSlow parameter was false however, then it very 
            // probably means we are switching between screens while a previous 
            // loading screen was up (when we did the loading in the constructor).
            // In this situation the device will already be clear:
            // trying to draw it to present a loading animation will fail because 
            // C#'s XNA throws an exception when using the graphics device after
            // device.Clear has already been called.
            if (loadingIsSlow)
            {
                // If we are going to do some slow loading, launch a background
                // thread that will take care of it while we sit here drawing
                // an animation to keep the user amused.
                backgroundThread = new Thread(BackgroundWorkerThread);
                // Created unsignalled, so the worker keeps animating until Update calls Set.
                backgroundThreadExit = new ManualResetEvent(false);
                // The device is kept here so the worker thread can clear and present it directly.
                graphicsDevice = screenManager.GraphicsDevice;
            }
        }

        /// <summary>
        /// Load state.
        /// </summary>
        public override void LoadContent()
        {
            // A separate ContentManager rooted at Content, created only once even if LoadContent
            // runs again; for that reason the asset name below has no Content prefix.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            texLoadingAnimation = content.Load<Texture2D>("Textures\\loadinganimation");
            // frameRectangle starts on frame 0; only its X changes later, so frame 3 selects X
            // 240.
            frameRectangle = new Rectangle(currentFrame * frameWidthHeight, 0, frameWidthHeight, frameWidthHeight);
        }
        /// <summary>
        /// Activates the loading screen.
        /// </summary>
        public static void Load(ScreenManager screenManager, bool loadingIsSlow,
                                params GameScreen[] screensToLoad)
        {
            // Tell all the current screens to transition off.
            foreach (GameScreen screen in screenManager.GetScreens())
                screen.ExitScreen();

            {
                // Create and activate the loading screen.
                LoadingScreen loadingScreen = new LoadingScreen(screenManager,
                                                                loadingIsSlow,
                                                                screensToLoad);
                // The loading screen is added after the exits are requested, so the old screens
                // transition off while it transitions on over 0.5 seconds.
                screenManager.AddScreen(loadingScreen);
            }
        }
        #endregion

        #region Update and Draw
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                    bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            // Advances the spinner on each update using the same every-fourth-call rule as Draw.
            TimeCount++;
            if (TimeCount > TimeBetweenFrames)
            {
                TimeCount = 0;
                currentFrame++;
                if (currentFrame > numberOfFrames)
                {
                    currentFrame = 0;
                }
            }
            // If all the previous screens have finished transitioning
            // off, it is time to actually perform the load.
            if (otherScreensAreGone)
            {
                if (backgroundThread != null)
                {
                    // loadStartTime must be set before Start, because the worker reads it in
                    // GetGameTime.
                    loadStartTime = gameTime;
                    backgroundThread.Start();
                }

                // This screen removes itself before adding the targets, so they take its place in
                // the screen list.
                ScreenManager.RemoveScreen(this);

                foreach (GameScreen screen in screensToLoad)
                {
                    // Null entries in screensToLoad are skipped.
                    if (screen != null)
                    {
                        ScreenManager.AddScreen(screen);
                    }
                }

                if (backgroundThread != null)
                {
                    // Signal the background thread to exit, and wait for it.
                    backgroundThreadExit.Set();
                    // Join blocks until the worker has left its loop, so its last Clear and
                    // Present finish before this method returns.
                    backgroundThread.Join();
                    backgroundThreadExit.Close();
                }
                // Resetting elapsed time keeps the long load from showing up as one large elapsed
                // step in the next frame.
                ScreenManager.Game.ResetElapsedTime();
            }
        }

        public override void Draw(GameTime gameTime)
        {
            // Active means this screen has finished transitioning on; a screen count of 1 means
            // every other screen has been removed.
            if ((ScreenState == ScreenState.Active) &&
                (ScreenManager.GetScreens().Length == 1))
            {
                otherScreensAreGone = true;
            }

            // Without a slow load nothing is drawn, leaving the screen blank during the short
            // hand-off.
            if (loadingIsSlow)
            {
                SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
                SpriteFont font = ScreenManager.Font;

                const string message = "Loading";

                // Center the loading icon in the message text.
                Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
                Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);
                Vector2 textSize = font.MeasureString(message);
                // The text is centred horizontally, then its Y is set to 72 px plus one line above
                // the bottom; on a 720-high viewport with 20 px line spacing that gives Y 628.
                Vector2 textPosition = (viewportSize - textSize) / 2;

                textPosition.Y = viewport.Height - GameGlobals.safezoneY - font.LineSpacing;

                // The spinner sits half a frame (40 px) to the right of the text's end and 40 px
                // above the text's top.
                Vector2 loadingPosition = new Vector2(textPosition.X + textSize.X + frameWidthHeight/2, textPosition.Y - (frameWidthHeight/2));
                
                // Only the text fades with TransitionAlpha; the spinner is drawn in opaque white.
                Color color = new Color((byte)255, (byte)255, (byte)255, TransitionAlpha);

                // Animate the loading spinner.
                loadAnimationTimer += gameTime.ElapsedGameTime;
                int loadingAnimFrame = (int)(loadAnimationTimer.TotalSeconds * 5) % 10;

                // Update frameRectangle (current frame of the sprite animation to be drawn).
                TimeCount++;
                if (TimeCount > TimeBetweenFrames)
                {
                    TimeCount = 0;
                    currentFrame++;
                    if (currentFrame > numberOfFrames)
                    {
                        currentFrame = 0;
                    }
                }
                // Moves the source rectangle to the current frame in the strip; for example, frame
                // 5 uses X 400.
                frameRectangle.X = currentFrame * frameWidthHeight;

                spriteBatch.Begin();
                spriteBatch.DrawString(font, message, textPosition, color);
                spriteBatch.Draw(texLoadingAnimation, loadingPosition, frameRectangle, Color.White, 0,
                            Vector2.Zero, 1.0f, SpriteEffects.None, 0);
                spriteBatch.End();
            }
        }

        #endregion

        #region Threading

        /// <summary>
        /// Entry point for the background thread.
        /// </summary>
        void BackgroundWorkerThread()
        {
            // Each pass of the loop measures the time since the previous pass, starting from this
            // timestamp.
            long lastTime = Stopwatch.GetTimestamp();

            // Keep animating until we are told to shut down.
            while (!backgroundThreadExit.WaitOne(33, false))
            {
                // WaitOne returns false after a 33 ms timeout, so this loop draws about 30 times a
                // second. Once the exit event is set, WaitOne returns true and the thread ends.
                GameTime gameTime = GetGameTime(ref lastTime);

                DrawLoadAnimation(gameTime);
            }
        }

        /// <summary>
        /// Constructs a fake GameTime for the background animation.
        /// </summary>
        GameTime GetGameTime(ref long lastTime)
        {
            long currentTime = Stopwatch.GetTimestamp();
            long delta = currentTime - lastTime;
            lastTime = currentTime;

            // Converts Stopwatch ticks to TimeSpan ticks: with a Frequency of 3,000,000, a delta
            // of 99,000 becomes 330,000 ticks, which is 33 ms.
            TimeSpan deltaSpan = TimeSpan.FromTicks(delta * TimeSpan.TicksPerSecond /
                                                    Stopwatch.Frequency);

            // The total is loadStartTime plus this one interval, not a running sum; the
            // elapsed value is the interval itself.
            return new GameTime(loadStartTime.TotalGameTime + deltaSpan,
                                deltaSpan);
        }

        /// <summary>
        /// Helper to draw the loading animation from the background thread.
        /// </summary>
        void DrawLoadAnimation(GameTime gameTime)
        {
            // Skips drawing when the device was never assigned, has been disposed, or was nulled
            // after an earlier failure.
            if ((graphicsDevice == null) || graphicsDevice.IsDisposed)
                return;

            try
            {
    
                // The worker clears and presents the device itself, because the main thread is
                // inside Update adding screens and does not present frames meanwhile.
                graphicsDevice.Clear(Color.Black);

                Draw(gameTime);

                graphicsDevice.Present();
            }
            catch
            {
                // If anything went wrong (for instance the resource manager changed
                // or we run out of video memory), we won't be able to draw
                // the loading animation. Rather than crashing, just give up.
                // The main loading code will carry on as best it can,
                // loading resources with the currently allocated amount of memory.
                graphicsDevice = null;
            }
        }
        #endregion
    }
}
