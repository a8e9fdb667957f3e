/*
 * Draws the menu backdrop: three star layers, the title, the faction selector with shoulder-button
 * icons, a "How to Play" prompt and a ticker of tips along the bottom. LoadContent loads textures
 * and fonts, works out every position from texture sizes and screen globals, and queues the
 * opening tips. It also stores button and faction-leader textures in GameGlobals. Update runs the
 * ticker through its phases on currentMessage: fade in, hold, fade out, pause, then the next
 * queued tip or a random one from GameGlobals.tutorialInfo. Draw tints most elements with player
 * 0's faction colour at the screen's transition alpha.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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
    /// The background screen sits behind all the other menu screens.
    /// It draws a background image that remains fixed in place regardless
    /// of whatever transitions the screens on top of it may be doing.
    /// </summary>
    class BackgroundScreen : GameScreen
    {
        /// <summary>
        /// Created in LoadContent and released in UnloadContent; the title font, button and leader
        /// textures go through the game's shared Content instead, so UnloadContent does not release
        /// them.
        /// </summary>
        ContentManager content;
        SpriteFont fontSmall, menuTitleFont;
        Texture2D texMessage, texStars1, texStars2, texStars3, texTitle;
        Vector2 posTitle, posChangeFaction, posFactionName, posMessageTicker;
        Rectangle rectLB, rectRB, rectY;
        Vector2 posYButtonText;

        string m_strFactionName;
        ScrollingBackground sbBottom, sbMiddle, sbTop;
        /// <summary>
        /// Time spent in the current ticker phase; it is reset to zero when a tip is picked and
        /// when a tip starts fading out.
        /// </summary>
        TimeSpan tsMessageTicking;
        List<MessageText> lstMessages = new List<MessageText>();
        MessageText currentMessage;
        /// <summary>
        /// Pause in seconds with no tip on screen, compared against TimeSpan.Seconds, which is the
        /// whole-seconds part only.
        /// </summary>
        int TimeBetweenMessages = 4;
        #region background drawing

        

        /// <summary>
        /// Constructor.
        /// </summary>
        public BackgroundScreen()
        {
            // These durations drive TransitionAlpha, which Draw uses to fade the backdrop in and
            // out.
            TransitionOnTime = TimeSpan.FromSeconds(0.5f);
            TransitionOffTime = TimeSpan.FromSeconds(0.5f);
            
        }


        /// <summary>
        /// Loads the images and fonts.
        /// </summary>
        public override void LoadContent()
        {
            // Reuses the manager if LoadContent runs again, so only one is ever created per
            // screen.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");
            // Loaded with a "Content/" prefixed path through the game-wide manager, unlike the
            // fonts and textures below.
            menuTitleFont = ScreenManager.Game.Content.Load<SpriteFont>("Content/menuFont");
            
            fontSmall = content.Load<SpriteFont>("DefaultFont");

            //Replace the background with the same background as the menu screen
            texStars1 = content.Load<Texture2D>("Textures/stars1");
            texStars2 = content.Load<Texture2D>("Textures/stars2");
            texStars3 = content.Load<Texture2D>("Textures/stars3");
            texTitle = content.Load<Texture2D>("Textures/oldspace title");
            texMessage = content.Load<Texture2D>("Textures/messageticker");

            //Create and load scrolling backgrounds
            sbBottom = new ScrollingBackground();
            sbMiddle = new ScrollingBackground();
            sbTop = new ScrollingBackground();

            // Each layer records the viewport size at load time, which its Draw uses to decide
            // whether the main copy is on screen.
            sbBottom.Load(ScreenManager.Game.GraphicsDevice, texStars1);
            sbMiddle.Load(ScreenManager.Game.GraphicsDevice, texStars2);
            sbTop.Load(ScreenManager.Game.GraphicsDevice, texStars3);


            // Centred horizontally: with a centre of 640 and a 400 px title, X = 640 - 200 = 440;
            // Y sits at the safe-zone top.
            posTitle = new Vector2(GameGlobals.iScreenCenterX - texTitle.Width / 2, GameGlobals.safezoneY) ;
            // The strip's bottom edge ends 2 px below the screen's bottom, since its top is
            // iScreenHeight - Height + 2.
            posMessageTicker = new Vector2(GameGlobals.iScreenCenterX - texMessage.Width / 2, GameGlobals.iScreenHeight - texMessage.Height+2);
            // X is the screen centre because these points are passed to DrawCenteredText; the
            // label sits 30 px under the title and the faction name 30 px under the label.
            posChangeFaction = new Vector2(GameGlobals.iScreenCenterX, posTitle.Y + texTitle.Height + 30);
            posFactionName = new Vector2(posChangeFaction.X, posChangeFaction.Y + 30);

            #region message ticker load up
            // Tips in this list are shown in order, each removed from the front as it is picked.
            MessageText mTemp = new MessageText();
            mTemp.Message = "There are 4 factions to choose from.";
            lstMessages.Add(mTemp);
            mTemp = new MessageText();
            mTemp.Message = "The game ends when you are able to take the Faction Leader into Makeout Nebula.";
            lstMessages.Add(mTemp);
            mTemp = new MessageText();
            mTemp.Message = "";
            lstMessages.Add(mTemp);
            mTemp = new MessageText();
            mTemp.Message = "Attacking other pilots without getting SMART points first can be detrimental.";
            lstMessages.Add(mTemp);
            mTemp = new MessageText();
            mTemp.Message = "Each faction has different rank names.";
            lstMessages.Add(mTemp);
            mTemp = new MessageText();
            mTemp.Message = "The higher the rank you obtain the more dangerous the battles will become.";
            lstMessages.Add(mTemp);
            mTemp = new MessageText();
            mTemp.Message = "The SMART System lets you customize the strengths of your pilot.";
            lstMessages.Add(mTemp);
            mTemp = new MessageText();
            mTemp.Message = "Work your way up the ranks of the Factions to gain better base ships.";
            lstMessages.Add(mTemp);
            mTemp = new MessageText();
            mTemp.Message = "Head to your base when your ship has taken a beating to repair it";
            lstMessages.Add(mTemp);        
            #endregion
            // Starting at 5 seconds, which is past TimeBetweenMessages, makes the first tip appear
            // on the first Update.
            tsMessageTicking = new TimeSpan(0, 0, 5);

            // Stored in GameGlobals rather than in fields of this screen.
            GameGlobals.texButtonLB = ScreenManager.Game.Content.Load<Texture2D>("Content/Textures/Buttons/buttonLB");
            GameGlobals.texButtonRB = ScreenManager.Game.Content.Load<Texture2D>("Content/Textures/Buttons/buttonRB");
            GameGlobals.texButtonY = ScreenManager.Game.Content.Load<Texture2D>("Content/Textures/Buttons/buttonY");
            rectLB = new Rectangle(0, (int)posFactionName.Y - 18, 30, 30);
            rectRB = new Rectangle(0, (int)posFactionName.Y - 18, 30, 30);
            // LB sits 8 px left of the space a name as wide as "Matterhorn" needs; with centre 640
            // and a 200 px measured width, X = 640 - 100 - 30 - 8 = 502.
            rectLB.X = (int)(posFactionName.X - menuTitleFont.MeasureString("Matterhorn").X / 2f - rectLB.Width - 8);
            // Mirrors LB about the name's centre: 502 + (640 - 502) * 2 - 30 = 748, leaving 108 px
            // on each side of 640.
            rectRB.X = (int)(rectLB.X + (posFactionName.X - rectLB.X) * 2 - rectRB.Width);
            // The Y icon sits 24 px above the ticker strip, with its label 4 px to its right.
            rectY = new Rectangle(130, (int)posMessageTicker.Y - 24, 20, 20);
            posYButtonText = new Vector2(rectY.X + rectY.Width + 4, rectY.Y);

            // Faction leader portraits, loaded here into GameGlobals.
            GameGlobals.texCyprusLeader = ScreenManager.Game.Content.Load<Texture2D>("Content/Textures/Daca nomaw");
            GameGlobals.texDenaliLeader = ScreenManager.Game.Content.Load<Texture2D>("Content/Textures/naira");
            GameGlobals.texMatterhornLeader = ScreenManager.Game.Content.Load<Texture2D>("Content/Textures/neva suora");
            GameGlobals.texFijiLeader = ScreenManager.Game.Content.Load<Texture2D>("Content/Textures/fijileader");
        }

        /// <summary>
        /// Unloads the content.
        /// </summary>
        public override void UnloadContent()
        {
            // Releases only assets loaded through this screen's own manager.
            content.Unload();
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // Passing false for coveredByOtherScreen stops the base class from treating the
            // backdrop as hidden while menus sit on top of it.
            base.Update(gameTime, otherScreenHasFocus, false);
            // Only the milliseconds part of the frame's elapsed time is added, which is the whole
            // frame at normal frame rates.
            tsMessageTicking = tsMessageTicking.Add(new TimeSpan(0, 0, 0, 0, gameTime.ElapsedGameTime.Milliseconds));

            #region update the message ticker logic
            // Hold phase: with TimeToShow at 10, the tip starts fading once 10 whole seconds have
            // passed. This check runs before the fade branches, so the timer restarts here.
            if (currentMessage != null && tsMessageTicking.Seconds >= currentMessage.TimeToShow) // if the duration is reached then start fading the text
            {
                tsMessageTicking = new TimeSpan(0);
                currentMessage.killMessage = true;

            }
            else
            {
                byte b;
                if (currentMessage != null && currentMessage.killMessage == true) // if time has expired then fade the text
                {
                    // Fade-out lowers alpha by 5 per Update; from 255 it drops below 10 after 50
                    // updates.
                    b = (byte)(currentMessage.color.A - 5);
                    currentMessage.color = new Color(currentMessage.color.R, currentMessage.color.G, currentMessage.color.B, b);
                    if (currentMessage.color.A < 10)
                    {
                        // Clearing the tip starts the pause. Because the timer was reset when
                        // fading began, the 4-second pause counts from that point.
                        currentMessage = null; // dispose of the message
                    }

                }
                else if (currentMessage != null)
                {
                    // Fade-in: a new tip starts at alpha 10 and gains 5 per Update, 10, 15 … 255,
                    // clamped to Defaultcolor's alpha.
                    if (currentMessage.color.A != currentMessage.Defaultcolor.A)
                    {
                        b = (byte)(currentMessage.color.A + 5);
                        if (b >= currentMessage.Defaultcolor.A)
                            b = currentMessage.Defaultcolor.A;

                        currentMessage.color = new Color(currentMessage.color.R, currentMessage.color.G, currentMessage.color.B, b);
                    }
                }
                else if (currentMessage == null && tsMessageTicking.Seconds >= TimeBetweenMessages)
                {
                    tsMessageTicking = new TimeSpan(0);
                    // Once the queued tips run out, each new random tip is added and taken
                    // straight away, so the list stays empty.
                    if (lstMessages.Count > 0) // if messages exist then show the first one and remove it from the queue
                    {
                        currentMessage = lstMessages[0];
                        lstMessages.RemoveAt(0);
                    }
                    else // otherwise create a new one
                    {
                        MessageText mTemp = new MessageText();
                        // Picks an index from 0 to Length - 1 of GameGlobals.tutorialInfo.
                        mTemp.Message = GameGlobals.tutorialInfo[GameGlobals.randomGen.Next(GameGlobals.tutorialInfo.Length)];
                        lstMessages.Add(mTemp);
                        currentMessage = lstMessages[0];
                        lstMessages.RemoveAt(0);
                    }
                }

            }
            #endregion
        }

        /// <summary>
        /// Draws the background screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch sb = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Rectangle fullscreen = new Rectangle(0, 0, viewport.Width, viewport.Height);

            // Elements tinted with this alpha fade with the screen's transition.
            byte fade = TransitionAlpha;
            // Player 0's faction colour with its alpha replaced by the transition fade.
            Color color = new Color(GameGlobals.players[0].playerFactionColor.R, GameGlobals.players[0].playerFactionColor.G, GameGlobals.players[0].playerFactionColor.B, fade);

            sb.Begin();
            // Drawn bottom layer first so higher layers overlap it. Their Update is not called in
            // this file, so the stars stay where they were loaded.
            sbBottom.Draw(sb);
            sbMiddle.Draw(sb);
            sbTop.Draw(sb);

            sb.Draw(texTitle, posTitle, color);
            sb.Draw(texMessage, posMessageTicker, color);

            // The label uses the selected-menu colour at full opacity, so it does not fade with
            // the transition.
            GameGlobals.DrawCenteredText(sb, fontSmall, "Change Starting Faction", posChangeFaction, GameGlobals.colorSelectedMenuText);
            sb.Draw(GameGlobals.texButtonLB, rectLB, color);
            GameGlobals.DrawCenteredText(sb, menuTitleFont, GameGlobals.players[0].FactionName, posFactionName, color);
            sb.Draw(GameGlobals.texButtonRB, rectRB, color);
            // A grey of equal channels keeps the button's own colours and fades only its
            // brightness.
            sb.Draw(GameGlobals.texButtonY, rectY, new Color(fade,fade,fade));
            sb.DrawString(fontSmall, "How to Play", posYButtonText, color);
			// A tip is drawn only from the moment it is picked until fade-out clears it.
			if(currentMessage != null)
				GameGlobals.DrawCenteredText(sb, fontSmall, currentMessage.Message, currentMessage.StartPosition, currentMessage.color);
            sb.End();
        }


        #endregion
    }

    /// <summary>
    /// This class is for the tutorial messages that show at the bottom of
    /// the screen. It is only meant to hold the information required for the messages. The
    /// messages are drawn in the code above
    /// </summary>
    public class MessageText
    {
        public string Message;
        /// <summary>
        /// Centre-bottom point, 20 px above the screen's bottom edge; X is a centre because
        /// DrawCenteredText draws it.
        /// </summary>
        public Vector2 StartPosition = new Vector2(GameGlobals.iScreenCenterX, GameGlobals.iScreenHeight-20);// where the text will appear
        /// <summary>
        /// Starts nearly transparent at alpha 10 so Update can fade it in toward Defaultcolor's
        /// alpha.
        /// </summary>
        public Color color = new Color(GameGlobals.colorDefaultText.R, GameGlobals.colorDefaultText.G, GameGlobals.colorDefaultText.B, (byte)10);// the color and transparency of the text
        public Color Defaultcolor = GameGlobals.colorDefaultText; // the default color that the mesage should show up
        /// <summary>
        /// Whole seconds of hold time, compared against tsMessageTicking.Seconds.
        /// </summary>
        public int TimeToShow = 10;// the length of time the message will stay on screen
        public bool scrolling;
        /// <summary>
        /// Set when the hold time ends; it switches Update from fade-in to fade-out.
        /// </summary>
        public bool killMessage;
        public bool MissionMessage;
    }
}
