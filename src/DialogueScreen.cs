/*
 * Popup dialogue that shows a character's name in their colour, a portrait, a message and optional
 * accept and refuse prompts on a talk-window texture. LoadContent works out the whole layout once,
 * centred on (640, 360), and Draw only places items at those positions. Select raises Accepted and
 * cancel raises Cancelled; either one then closes the screen. The caller subscribes to these
 * events to act on the choice.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;


namespace Old_Space
{
    class DialogueScreen : GameScreen
    {
        /// <summary>
        /// Starting each event with an empty delegate lets it be raised without a null check when
        /// nobody has subscribed.
        /// </summary>
        public event EventHandler<EventArgs> Accepted = delegate { };
        public event EventHandler<EventArgs> Cancelled = delegate { };

        string message;
        string npcName;
        string acceptText;
        string refuseText;

        Color npcColor;

        Texture2D texTalkWindow;
        Texture2D texNPCPicture;

        SpriteFont fontSmall;
        SpriteFont fontTitle;

        Vector2 posWindow;
        Vector2 posNpcName;
        Vector2 posNpcPicture;
        Vector2 posText;

        Rectangle rectAButton;
        Rectangle rectBButton;
        Vector2 posAText;
        Vector2 posBText;

        public DialogueScreen(string npcName, Color npcColor, Texture2D texNPCPicture, string message, string acceptText, string refuseText)
        {
            this.message = message;
            this.acceptText = acceptText;
            this.npcColor = npcColor;
            this.npcName = npcName;
            this.refuseText = refuseText;
            this.texNPCPicture = texNPCPicture;

            IsPopup = true;

            TransitionOnTime = TimeSpan.FromSeconds(0.2);
            TransitionOffTime = TimeSpan.FromSeconds(0.2);

            // The whistle plays when the screen is built, not when it first appears.
            MusicManager.Play(GameGlobals.soundUIMessageWhistle);
        }
        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;
            fontSmall = content.Load<SpriteFont>("Content/defaultFont");
            fontTitle = content.Load<SpriteFont>("Content/messageFont");
            
            texTalkWindow = content.Load<Texture2D>("Content/Textures/interface/talkwindow");

            // These button textures go into shared globals that MessageBoxScreen also loads and
            // reads.
            GameGlobals.texButtonA = content.Load<Texture2D>("Content/Textures/Buttons/buttonA");
            GameGlobals.texButtonB = content.Load<Texture2D>("Content/Textures/Buttons/buttonB");

            // Centres the window on a 1280×720 layout using integer halves. A 600×300 window lands
            // at (340, 210).
            posWindow = new Vector2(GameGlobals.iScreenCenterX - texTalkWindow.Width / 2, 360 - texTalkWindow.Height / 2);

            // The A prompt sits 16 px in from the left and 38 px above the bottom. With the
            // example window that is (356, 472), and its label starts 4 px to the right.
            rectAButton = new Rectangle((int)posWindow.X + 16, (int)posWindow.Y + texTalkWindow.Height - 38, 20, 20);
            posAText = new Vector2(rectAButton.X + rectAButton.Width + 4, rectAButton.Y);

            // An empty refuse text measures as zero width, so the B button hugs the right side.
            int measureWithB = 0;
            if (refuseText.Length > 0)
            {
                measureWithB = (int)fontSmall.MeasureString(refuseText).X;
            }

            // The B button is right-aligned by its label width. With a 60 px label the button is
            // at x = 340 + 600 − 40 − 60 = 840, and the label spans 864–924, ending 16 px inside
            // the right edge.
            rectBButton = new Rectangle((int)posWindow.X + texTalkWindow.Width - 40 - measureWithB, rectAButton.Y, 20, 20);
            posBText = new Vector2(rectBButton.X + rectBButton.Width + 4, rectBButton.Y);

            // The name is centred on x = 640, 20 px below the window top. The portrait goes 30 px
            // below that.
            posNpcName = new Vector2(GameGlobals.iScreenCenterX, posWindow.Y + 20);
            posNpcPicture = new Vector2(posWindow.X + 14, posNpcName.Y + 30);
            // The message starts 8 px right of the portrait, so the portrait texture must be set
            // before LoadContent runs.
            posText = new Vector2(posNpcPicture.X + texNPCPicture.Width + 8, posNpcPicture.Y - 2);
        }
        public override void HandleInput(InputState input)
        {
            // Select is tested first, so if both inputs arrive in one frame the dialogue is
            // accepted.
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

            // Darken down any other screens that were drawn beneath the popup.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 10);
            // Text and window colours carry TransitionAlpha, so they fade with the screen's
            // transition. The fade behind uses only 2/10, so 255 dims the background by 51.
            Color normalText = new Color(GameGlobals.colorDefaultText.R, GameGlobals.colorDefaultText.G, GameGlobals.colorDefaultText.B, TransitionAlpha);
            Color playerFaction = new Color(GameGlobals.players[0].playerFactionColor.R, GameGlobals.players[0].playerFactionColor.G, GameGlobals.players[0].playerFactionColor.B, TransitionAlpha);
            Color npcFaction = new Color(npcColor.R, npcColor.G, npcColor.B, TransitionAlpha);

            spriteBatch.Begin();
            spriteBatch.Draw(texTalkWindow, posWindow, playerFaction);
            GameGlobals.DrawCenteredText(spriteBatch, fontTitle, npcName, posNpcName, npcFaction);
            // The portrait and button icons use opaque white, so they do not fade during
            // transitions.
            spriteBatch.Draw(texNPCPicture, posNpcPicture, Color.White);

            spriteBatch.DrawString(fontSmall, message, posText, normalText);
            // An empty prompt string hides that button. HandleInput does not check these strings,
            // so select and cancel still raise their events.
            if (acceptText.Length > 0)
            {
                spriteBatch.Draw(GameGlobals.texButtonA,rectAButton,Color.White);
                spriteBatch.DrawString(fontSmall, acceptText, posAText, normalText);
            }
            if (refuseText.Length > 0)
            {
                spriteBatch.Draw(GameGlobals.texButtonB, rectBButton, Color.White);
                spriteBatch.DrawString(fontSmall, refuseText, posBText, normalText);
            }
            spriteBatch.End();
        }
    }
}
