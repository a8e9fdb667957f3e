using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework;

namespace Old_Space
{
    /// <summary>
    /// This covers the how to play screen. It shows the instruction pages one at a time
    /// and lets the player page through them.
    /// </summary>
    class ControlsScreen : GameScreen
    {
        ContentManager content;
        int pageIndex = 1;
        int TotalPages = 5;
        Texture2D backgroundTexture;

        #region textures
        Texture2D texPage1, texPage2, texPage3, texPage4, texPage5;
        #endregion

        /// <summary>
        /// Public constructor.
        /// </summary>
        public ControlsScreen()
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.1);
        }

        /// <summary>
        /// Loads the textures.
        /// </summary>
        public override void LoadContent()
        {
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            texPage1 = content.Load<Texture2D>("Textures/interface/howtoplay");
            texPage2 = content.Load<Texture2D>("Textures/interface/howtoplay2");
            texPage3 = content.Load<Texture2D>("Textures/interface/howtoplay3");
            texPage4 = content.Load<Texture2D>("Textures/interface/howtoplay4");
            texPage5 = content.Load<Texture2D>("Textures/interface/howtoplay5");
        }

        /// <summary>
        /// Unloads the screen's content.
        /// </summary>
        public override void UnloadContent()
        {
            content.Unload();
        }
        /// <summary>
        /// Handles player input.
        /// </summary>
        /// <param name="input">The InputState structure to use.</param>
        public override void HandleInput(InputState input)
        {
            if (input.MenuSelect || input.MenuCancel)
            {
                MusicManager.Play(GameGlobals.soundUIClick);
                ExitScreen();
            }
            if(input.MenuRight)
            {
                MusicManager.Play(GameGlobals.soundUIWhistleNavigate);
                pageIndex++;
                if (pageIndex > TotalPages) pageIndex = TotalPages;
            }
            if (input.MenuLeft)
            {
                MusicManager.Play(GameGlobals.soundUIWhistleNavigate);
                pageIndex--;
                if (pageIndex < 1) pageIndex = 1;
            }
        }

        /// <summary>
        /// Updates the screen.
        /// </summary>
        /// <param name="gameTime">The GameTime.</param>
        /// <param name="otherScreenHasFocus">Whether another screen has input focus.</param>
        /// <param name="coveredByOtherScreen">Whether another screen covers this.</param>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, false);



        }

        /// <summary>
        /// Draws the current how to play page.
        /// </summary>
        /// <param name="gameTime">The GameTime.</param>
        public override void Draw(GameTime gameTime)
        {
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 4);

            SpriteBatch sb = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Rectangle fullscreen = new Rectangle(viewport.Width / 2 - texPage1.Width / 2, viewport.Height / 2 - texPage1.Height / 2, texPage1.Width, texPage1.Height);
            Color color = new Color(GameGlobals.players[0].playerFactionColor.R, GameGlobals.players[0].playerFactionColor.G, GameGlobals.players[0].playerFactionColor.B, TransitionAlpha);

            sb.Begin();
            switch (pageIndex)
            {
                case 1:
                    sb.Draw(texPage1, fullscreen, color);
                    break;
                case 2:
                    sb.Draw(texPage2, fullscreen, color);
                    break;
                case 3:
                    sb.Draw(texPage3, fullscreen, color);
                    break;
                case 4:
                    sb.Draw(texPage4, fullscreen, color);
                    break;
                case 5:
                    sb.Draw(texPage5, fullscreen, color);
                    break;
            }
            sb.End();
        }
    }
}
