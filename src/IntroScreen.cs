/*
 * Shows a centered logo as the first screen, fading it in over half a second. It then replaces
 * itself with the background and main menu, either after 120 updates or as soon as the player
 * presses select or cancel. Both paths set ExitingScreen before calling ExitScreen, so the
 * follow-on screens are added only once. The logo comes from a private ContentManager that
 * UnloadContent releases.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace Old_Space
{
    class IntroScreen : GameScreen
    {
        ContentManager content;
        ContentManager contentDisposable;
        Texture2D logoTexture;
        int TimeCount = 0;
        /// <summary>
        /// Counted in Update calls, not seconds: the screen leaves on the 121st update.
        /// </summary>
        int TimeToShow = 120;
        bool ExitingScreen = false;

        public IntroScreen()
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0);
        }

        public override void LoadContent()
        {
            if (content == null)
            {
                content = GameGlobals.content;
            }
            if (contentDisposable == null)
            {
                // A separate manager lets UnloadContent free the logo without unloading assets
                // held by the shared GameGlobals.content.
                contentDisposable = new ContentManager(ScreenManager.Game.Services, "Content");
            }
            logoTexture = contentDisposable.Load<Texture2D>("Textures/soldebexlogo");
        }

        public override void UnloadContent()
        {
            contentDisposable.Unload();
        }

        public override void HandleInput(InputState input)
        {
            if (input.MenuSelect || input.MenuCancel)
            {
                if (!ExitingScreen)
                {
                    this.ScreenManager.AddScreen(new BackgroundScreen());
                    this.ScreenManager.AddScreen(new MainMenuScreen());
                    ExitingScreen = true;
                    ExitScreen();
                }
            }
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // Passing false for coveredByOtherScreen keeps the base class from treating this
            // screen as covered, so its transition and the timer below keep running.
            base.Update(gameTime, otherScreenHasFocus, false);

            TimeCount++;

            if (TimeCount > TimeToShow && !ExitingScreen)
            {
                this.ScreenManager.AddScreen(new BackgroundScreen());
                this.ScreenManager.AddScreen(new MainMenuScreen());
                ExitingScreen = true;
                ExitScreen();
            }
        }


        #region Draw

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;

            //Draw the logo
            Rectangle rLogo = new Rectangle(viewport.Width / 2 - logoTexture.Width / 2,
                                                viewport.Height / 2 - logoTexture.Height / 2,
                                                logoTexture.Width, logoTexture.Height);

                                                    // Using TransitionAlpha for all three color channels
                                                    // darkens the logo toward black during the
                                                    // transition instead of making it transparent.
                                                    byte c = TransitionAlpha;
                                                    spriteBatch.Begin();
                                                    spriteBatch.Draw(logoTexture, rLogo, new Color(c, c, c));
                                                    spriteBatch.End();

        }

        #endregion
    }
}
