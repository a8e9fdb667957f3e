/*
 * Shows a small popup for adjusting music and effects volume, anchored at a caller-given point
 * that becomes its lower-left corner. Up and down switch between the two rows; holding left or
 * right steps the chosen global volume by 0.01 within 0-1 and passes it to MusicManager at once;
 * cancel closes the screen. Draw reads the same global volumes each frame to size two bars, so the
 * bars always match the levels sent to the audio.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Old_Space
{
    class OptionsScreen : GameScreen
    {
          #region Fields
        /// <summary>
        /// Horizontal padding for the labels and the Back button; vPad is the vertical one and also
        /// serves as the bars' right margin.
        /// </summary>
        private const int hPad = 32;
        
        private const int vPad = 16;

        GraphicsDeviceManager graphics;

        // Textures
        Texture2D bgTexture;
        Texture2D adjustTexture;
        /// <summary>
        /// A ContentManager owned by this screen; only the blank texture comes from it and
        /// UnloadContent releases it, while the other textures come from the game's shared manager.
        /// </summary>
        ContentManager content;


        float selectionFade;
        float effectsSelectionFade;

        /// <summary>
        /// 0 selects Music, 1 selects Effects.
        /// </summary>
        int SelectedIndex;

        int xStartPos;
        int yStartPos;

        Rectangle backgroundRect;
        /// <summary>
        /// Reused for both bars: Draw rewrites its width and Y before drawing each one.
        /// </summary>
        Rectangle adjustRect;

        Vector2 musicPos;
        Vector2 effectsPos;

        #endregion

        #region Initialization
  
        /// <summary>
        /// The given point becomes the lower-left corner of the popup, because LoadContent places
        /// the 120-pixel-tall background above it.
        /// </summary>
        public OptionsScreen(int xRectPos, int yRectPos)
        {
            TransitionOnTime = TimeSpan.FromSeconds(.5);
            TransitionOffTime = TimeSpan.FromSeconds(.2);
           
            this.IsPopup = true;

            this.xStartPos = xRectPos;
            this.yStartPos = yRectPos;
        }


        public override void LoadContent()
        {
            // Created only once, so a later LoadContent reuses the same manager.
            if (content == null)
            {
                content = new ContentManager(ScreenManager.Game.Services, "Content");
            }

            adjustTexture = content.Load<Texture2D>("blank");

         
            bgTexture = ScreenManager.Game.Content.Load<Texture2D>("Content/Textures/interfacewindow");
            // Load the textures            
            GameGlobals.texButtonA = ScreenManager.Game.Content.Load<Texture2D>("Content/Textures/Buttons/buttonA");
            GameGlobals.texButtonB = ScreenManager.Game.Content.Load<Texture2D>("Content/Textures/Buttons/buttonB");

            // For a start point of (100, 500) the background is (100, 380, 250, 120), Music sits
            // at (132, 396) and Effects 30 pixels lower at (132, 426).
            backgroundRect = new Rectangle(xStartPos, yStartPos - 120, 250, 120);

            musicPos = new Vector2(backgroundRect.X + hPad, backgroundRect.Y + vPad);
            effectsPos = new Vector2(musicPos.X, musicPos.Y + 30);

            // Bars end vPad pixels from the right edge and start audioWidth to the left of that;
            // the width is the volume's share of audioWidth.
            adjustRect = new Rectangle(backgroundRect.X + backgroundRect.Width - vPad - GameGlobals.audioWidth, (int)musicPos.Y, (int)(GameGlobals.audioWidth * GameGlobals.musicvolume), 20);
        }
        public override void UnloadContent()
        {
            content.Unload();
           
        }
        #endregion

        #region Handle Input

        /// <summary>
        /// Responds to user input, changing the selected entry and accepting
        /// or cancelling the menu.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            // Up from Music wraps to Effects and down from Effects wraps to Music; the else chain
            // means a call that moves the selection does not also change a volume.
            if (input.MenuUp)
            {
                this.SelectedIndex--;
                if (SelectedIndex < 0)
                    SelectedIndex = 1;
            }
            else if (input.MenuDown)
            {
                this.SelectedIndex++;
                if (SelectedIndex > 1)
                    SelectedIndex = 0;
            }
            else
            {
                // Each call that reports the hold moves the volume by .01, so 0 to 1 takes 100
                // such calls; Clamp keeps it within 0-1 at either end.
                if (input.MenuLeftHold)
                {
                    switch (SelectedIndex)
                    {
                        case 0: // Music
                            GameGlobals.musicvolume = MathHelper.Clamp(GameGlobals.musicvolume - .01f, 0f, 1f);
                            // The new value reaches the audio category right away, so the change
                            // is heard while the input is held.
                            MusicManager.UpdateMusicVolume(GameGlobals.musicvolume);
                            break;
                        case 1:
                            GameGlobals.soundeffectsVolume = MathHelper.Clamp(GameGlobals.soundeffectsVolume - .01f, 0f, 1f);
                            MusicManager.UpdateSoundFXVolume(GameGlobals.soundeffectsVolume);
                            break;                     
                    }
                }
                else if (input.MenuRightHold)
                {
                    switch (SelectedIndex)
                    {
                        case 0: // Music
                            GameGlobals.musicvolume = MathHelper.Clamp(GameGlobals.musicvolume + .01f, 0f, 1f);
                            MusicManager.UpdateMusicVolume(GameGlobals.musicvolume);
                            break;
                        case 1:
                            GameGlobals.soundeffectsVolume = MathHelper.Clamp(GameGlobals.soundeffectsVolume + .01f, 0f, 1f);
                            MusicManager.UpdateSoundFXVolume(GameGlobals.soundeffectsVolume);
                            break;                     
                    }
                }
            }




            if (input.MenuCancel)
            {            
                ExitScreen();
            }     
        }
        #endregion

        #region Update and Draw


        /// <summary>
        /// Updates the menu.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // Passes false for coveredByOtherScreen, so the base update never treats this screen
            // as covered.
            base.Update(gameTime, otherScreenHasFocus, false);


            // Update the selection fade timer every frame.
            float fadeSpeed = (float)gameTime.ElapsedGameTime.TotalSeconds * 4;

            // Update the selection weight for the currently selected item.
            if (SelectedIndex == 0)
            {
                selectionFade = Math.Min(selectionFade + fadeSpeed, 1);
                effectsSelectionFade = Math.Min(effectsSelectionFade - fadeSpeed, 0);                
            }           
            else
            {
                effectsSelectionFade = Math.Min(effectsSelectionFade + fadeSpeed, 1);
                selectionFade = Math.Min(selectionFade - fadeSpeed, 0);
            }
        }


        /// <summary>
        /// Draws the menu.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
          
            Color FrameColor = new Color(GameGlobals.players[0].playerFactionColor.R, GameGlobals.players[0].playerFactionColor.G, GameGlobals.players[0].playerFactionColor.B, TransitionAlpha);
            Color colorSelected = new Color((byte)255, (byte)255, (byte)0, TransitionAlpha);
            
            // calculate transitions
            double time = gameTime.TotalGameTime.TotalSeconds;

            // Sin ranges from -1 to 1, so pulsate runs 0-2 and scale 1.0-1.1, repeating about
            // every 1.05 seconds (2π/6).
            float pulsate = (float)Math.Sin(time * 6) + 1;
            float scale = 1 + pulsate * 0.05f;

            Vector2 Origin = new Vector2(0, 0);

            spriteBatch.Begin();
            spriteBatch.Draw(bgTexture, backgroundRect, FrameColor);            

            // The chosen row is drawn yellow and pulsing, scaled about its top-left corner; the
            // other row uses the frame color.
            if (SelectedIndex == 0)
            {
                spriteBatch.DrawString(ScreenManager.Font, "Music", musicPos, colorSelected, 0, Origin, scale, SpriteEffects.None, 0);
                spriteBatch.DrawString(ScreenManager.Font, "Effects", effectsPos, FrameColor);
            }            
            else
            {
                spriteBatch.DrawString(ScreenManager.Font, "Music", musicPos, FrameColor);
                spriteBatch.DrawString(ScreenManager.Font, "Effects", effectsPos, colorSelected, 0, Origin, scale, SpriteEffects.None, 0);
            }
            
            // Bar widths are recomputed from the globals every frame, so held input shows at once;
            // at volume 0.5 the bar is half of audioWidth.
            adjustRect.Width = (int)(GameGlobals.audioWidth * GameGlobals.musicvolume);
            adjustRect.Y = (int)musicPos.Y;
            spriteBatch.Draw(adjustTexture, adjustRect, FrameColor);
         
            adjustRect.Width = (int)(GameGlobals.audioWidth * GameGlobals.soundeffectsVolume);
            adjustRect.Y = (int)effectsPos.Y;
            spriteBatch.Draw(adjustTexture, adjustRect, FrameColor);

            // A 40x40 B button near the lower-right corner, its left edge 46 pixels in from the
            // right side and its top 44 above the bottom, with "Back" right-aligned 2 pixels to
            // its left.
            Rectangle rectBButton = new Rectangle(backgroundRect.X + backgroundRect.Width - hPad - 14, backgroundRect.Y + backgroundRect.Height - 44, 40, 40);
            Vector2 posBText = new Vector2(rectBButton.X - 2 - ScreenManager.Font.MeasureString("Back").X, rectBButton.Y);

            spriteBatch.Draw(GameGlobals.texButtonB, rectBButton, FrameColor);
            spriteBatch.DrawString(ScreenManager.Font, "Back", posBText, FrameColor);

            spriteBatch.End();
        }

        #endregion
    }
}
