/*
 * Popup confirmation box: the message is centred in the viewport on a background tinted with the
 * first player's faction colour, with an OK prompt and an optional Cancel prompt below. Select
 * raises Accepted, cancel raises Cancelled, and either one closes the screen. Draw recomputes the
 * layout every frame from the message size. It reads the A-button texture height, so LoadContent
 * must have filled the shared button textures first.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Old_Space
{
    /// <summary>
    /// A popup message box screen, used to display "are you sure?"style confirmation messages.
    /// </summary>
    class MessageBoxScreen : GameScreen
    {
        #region Fields

        string message;
        Texture2D gradientTexture;
        SpriteFont fontSmall;
        /// <summary>
        /// This only controls whether the Cancel prompt is drawn. HandleInput raises Cancelled on
        /// cancel input either way.
        /// </summary>
        bool IncludeCancel;

        #endregion

        #region Events

        /// <summary>
        /// Empty starting delegates let HandleInput raise these events with no subscribers.
        /// </summary>
        public event EventHandler<EventArgs> Accepted = delegate { };
        public event EventHandler<EventArgs> Cancelled = delegate { };

        #endregion

        /// <summary>
        /// Constructor automatically includes the standard
        /// "A=ok, B=cancel" usage text prompt.
        /// </summary>
        public MessageBoxScreen(string message)
            : this(message, true)
        { }


        /// <summary>
        /// Constructor lets the caller specify whether to include the standard
        /// "A=ok, B=cancel" usage text prompt.
        /// </summary>
        public MessageBoxScreen(string message, bool IncludeCancelButton)
        {
            IncludeCancel = IncludeCancelButton;
            this.message = message;

            IsPopup = true;

            TransitionOnTime = TimeSpan.FromSeconds(0.2);
            TransitionOffTime = TimeSpan.FromSeconds(0.2);
        }


        /// <summary>
        /// Loads graphics content for this screen.
        /// </summary>
        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;

            // This font is used only for the "OK" and "Cancel" labels. The message uses
            // ScreenManager.Font.
            fontSmall = content.Load<SpriteFont>("Content/messageFont");

            gradientTexture = content.Load<Texture2D>("Content/Textures/interfacewindow");
            // Writes the shared button-texture globals, which Draw reads for both size and
            // drawing.
            GameGlobals.texButtonA = content.Load<Texture2D>("Content/Textures/Buttons/buttonA");
            GameGlobals.texButtonB = content.Load<Texture2D>("Content/Textures/Buttons/buttonB");
        }

        public override void HandleInput(InputState input)
        {
            // Select is tested before cancel, so a frame with both counts as accepted.
            if (input.MenuSelect)
            {
                MusicManager.Play(GameGlobals.soundUIClick);
                MusicManager.Play(GameGlobals.soundUIWhistleNavigate);
                // Raise the accepted event, then exit the message box.
                Accepted(this, EventArgs.Empty);
                ExitScreen();
            }

            else if (input.MenuCancel)
            {
                MusicManager.Play(GameGlobals.soundUIClick);
                Cancelled(this, EventArgs.Empty);
                ExitScreen();
            }
        }


        /// <summary>
        /// Draws the message box.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            // The message is measured and drawn in this same font, so the centring matches what
            // appears.
            SpriteFont font = ScreenManager.Font;

            // Darken down any other screens that were drawn beneath the popup.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);

            // Center the message text in the viewport.
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);
            Vector2 textSize = font.MeasureString(message);
            // With a 1280×720 viewport and 400×40 text, the text starts at (440, 340).
            Vector2 textPosition = (viewportSize - textSize) / 2;

            // The background includes a border somewhat larger than the text itself.

            Rectangle backgroundRectangle = new Rectangle((int)textPosition.X - 32, (int)textPosition.Y - 20,
                (int)textSize.X + 64, (int)textSize.Y + 60 + GameGlobals.texButtonA.Height);
            
            // Widening moves only the right edge, so a short message's box extends further right
            // than left. A 200 px message gives 264, which is raised to 330.
            if (backgroundRectangle.Width < 330)
            {
                backgroundRectangle.Width = 330;
            }
            

            // Fade the popup alpha during transitions.
            Color normalText = new Color(GameGlobals.colorDefaultText.R, GameGlobals.colorDefaultText.G, GameGlobals.colorDefaultText.B, TransitionAlpha);
            // Both colours take TransitionAlpha so the box and text fade in and out. The button
            // icons use opaque white.
            Color playerFaction = new Color(GameGlobals.players[0].playerFactionColor.R, GameGlobals.players[0].playerFactionColor.G, GameGlobals.players[0].playerFactionColor.B, TransitionAlpha);

            // Draw the background rectangle.
            spriteBatch.Begin();
            spriteBatch.Draw(gradientTexture, backgroundRectangle, playerFaction);
            spriteBatch.DrawString(font, message, textPosition, normalText);

            // Draw the buttons for OK and (optionally) Cancel

            Rectangle rectOKButton = new Rectangle(backgroundRectangle.X + 32, backgroundRectangle.Y + backgroundRectangle.Height - GameGlobals.texButtonA.Height - 20, 30, 30);
            // With the example box (408, 320, 464, 130) and a 30 px A texture, the OK button lands
            // at (440, 400) and its label at (474, 402).
            Vector2 OKtextPosition = new Vector2(rectOKButton.X + rectOKButton.Width + 4, rectOKButton.Y + 2);
            spriteBatch.Draw(GameGlobals.texButtonA, rectOKButton, Color.White);
            spriteBatch.DrawString(fontSmall, "OK", OKtextPosition, normalText);

            if (IncludeCancel)
            {
                // Reuses the OK rectangle and label position, changing only X, so Cancel sits on
                // the same row. The label starts at X + 34 and therefore always ends 30 px inside
                // the box's right edge, whatever its width.
                rectOKButton.X = backgroundRectangle.X + backgroundRectangle.Width - rectOKButton.Width - 32 - (int)fontSmall.MeasureString("Cancel").X - 2;
                OKtextPosition.X = rectOKButton.X + 4 + rectOKButton.Width;
                spriteBatch.Draw(GameGlobals.texButtonB, rectOKButton, Color.White);
                spriteBatch.DrawString(fontSmall, "Cancel", OKtextPosition, normalText);
            }


            spriteBatch.End();
        }
    }
}
