/*
 * Shows the credits as a popup panel over the screens beneath it, and closes it, raising Accepted,
 * when the player selects or cancels. LoadContent loads the panel texture and the shared button-A
 * texture and fixes the panel size. Draw re-centres the panel in the current viewport every frame,
 * stacks centred text lines down from its top and draws the OK prompt at its bottom-left.
 * HandleInput ends the screen. LoadContent must run before Draw, since Draw uses bgTexture and
 * GameGlobals.texButtonA.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Old_Space
{
    class CreditsScreen : GameScreen
    {
        #region Fields

        Texture2D bgTexture;
        String title;
        Rectangle bgRect;
        Vector2 startNamePos;

        #endregion

        #region Events

        /// <summary>
        /// Raised once when the popup is dismissed by either select or cancel, before ExitScreen is
        /// called, so subscribers cannot tell which input closed it.
        /// </summary>
        public event EventHandler<EventArgs> Accepted;

        #endregion

        #region Initialization


        public CreditsScreen()
        {
            IsPopup = true;
            // Fade in and fade out each take 0.2 seconds. Draw uses TransitionAlpha as the alpha
            // of the panel and text colours, so they fade with it.
            TransitionOnTime = TimeSpan.FromSeconds(0.2);
            TransitionOffTime = TimeSpan.FromSeconds(0.2);

        }


        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;

            bgTexture = content.Load<Texture2D>("Content/Textures/interfacebackground");
            // Stores the loaded texture in the shared GameGlobals field, replacing whatever it
            // held, so other code reading texButtonA sees this asset afterwards.
            GameGlobals.texButtonA = content.Load<Texture2D>("Content/Textures/Buttons/xboxControllerButtonA");
            
            // Only the 700 by 440 size matters here, because Draw overwrites X and Y every frame.
            bgRect = new Rectangle(0, 0, 700, 440);
        }


        public override void HandleInput(InputState input)
        {
            if (input.MenuSelect || input.MenuCancel)
            {
                // Raise the accepted event, then exit the message box.
                if (Accepted != null)
                    Accepted(this, EventArgs.Empty);

                ExitScreen();
            }
        }

        public override void Draw(GameTime gameTime)
        {

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;

            // Darken down any other screens that were drawn beneath the popup.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);

            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;

            // Center the background in the viewport.
            bgRect.X = (viewport.Width - bgRect.Width) / 2;
            // For a 1280 by 720 viewport this gives X = 290 and Y = 140; integer division drops
            // the half pixel when a difference is odd.
            bgRect.Y = (viewport.Height - bgRect.Height) / 2;

            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);

            // The first line's centre sits half a line below a point 16 pixels under the panel
            // top, because DrawCenteredText treats the position as the text centre, not its
            // top-left.
            Vector2 titlePosition = new Vector2(viewport.Width / 2, bgRect.Y + 16 + font.LineSpacing / 2);

            Color titleColor = new Color(255, 255, 255, (int)TransitionAlpha);
            Color subTitleColor = new Color(200, 200, 250, (int)TransitionAlpha);

            // Draw the background rectangle.
            spriteBatch.Begin();
            spriteBatch.Draw(bgTexture, bgRect, titleColor);
            DrawCenteredText(font, "Credits", titlePosition, new Color(0,255,0, (int)TransitionAlpha), spriteBatch);
            // Each later line moves down by LineSpacing, or by two spacings to leave a blank gap
            // between groups.
            titlePosition.Y += font.LineSpacing * 2;
            DrawCenteredText(font, "Sound Effects, Music, Graphics,", titlePosition, subTitleColor, spriteBatch);
            titlePosition.Y += font.LineSpacing;
            DrawCenteredText(font, "Modelling and Game Created By", titlePosition, subTitleColor, spriteBatch);
            titlePosition.Y += font.LineSpacing;
            DrawCenteredText(font, "Alex Marlow", titlePosition, titleColor, spriteBatch);
            titlePosition.Y += font.LineSpacing * 2;
            DrawCenteredText(font, "In game Music by", titlePosition, subTitleColor, spriteBatch);
            titlePosition.Y += font.LineSpacing;
            DrawCenteredText(font, "Sam Keller", titlePosition, titleColor, spriteBatch);

            // The 40 by 40 button icon sits 32 pixels in from the panel's left edge and 16 pixels
            // above its bottom edge.
            Rectangle rect = new Rectangle(bgRect.X + 32,bgRect.Y + bgRect.Height - 40 - 16,40,40);
            // The label starts right of the icon's left edge by the measured width of the string
            // "OK" itself, and 2 pixels lower than the icon's top.
            Vector2 stringPos = new Vector2(rect.X + font.MeasureString("OK").X, rect.Y + 2);
          
            // The icon is drawn in opaque white, so unlike the text and panel it does not follow
            // TransitionAlpha.
            spriteBatch.Draw(GameGlobals.texButtonA, rect, Color.White);
            spriteBatch.DrawString(font, "OK", stringPos, titleColor);
            
            spriteBatch.End();

        }

        /// <summary>
        /// Centres text on the given position by subtracting half its measured size, truncated to
        /// whole pixels, and draws nothing for null or empty text. For example, text measuring 200
        /// by 30 at (640, 171) is drawn from (540, 156).
        /// </summary>
        public void DrawCenteredText(SpriteFont font, string text, Vector2 position, Color color, SpriteBatch spriteBatch)
        {
            if (String.IsNullOrEmpty(text))
                return;

            Vector2 strSize = font.MeasureString(text);

            Vector2 pos = new Vector2(position.X - (int)(strSize.X / 2), position.Y - (int)(strSize.Y / 2));

            // Layer depth is 1 minus Y over 720, e.g. 0.5 at Y = 360, so lower text gets a smaller
            // depth; depth only affects order when the batch sorts by depth.
            spriteBatch.DrawString(font, text, pos, color, 0.0f, Vector2.Zero, 1, new SpriteEffects(), 1.0f - (position.Y / GameGlobals.iScreenHeight));
        }

        #endregion

    }
}
