/*
 * Shows a popup in which the player raises exactly one of five stats by one point, then confirms
 * or undoes it. The constructor copies the player's stats into a working array. HandleInput
 * changes one entry and writes only that entry back to players[0] on confirmation. Draw renders
 * the array, the selected row and the button prompts. Index 0 is Smarts, and every other stat is
 * held at a cap of 5 plus 5 per Smarts point; HandleInput and Draw both recompute this cap from
 * the working array. LoadContent must run before Draw, because it loads the fonts and textures and
 * derives every position from the window texture's size.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;

namespace Old_Space
{
    class StatScreen : GameScreen
    {
        #region Fields
        string message;
        public event EventHandler<EventArgs> Accepted;
        public event EventHandler<EventArgs> Cancelled;
        string acceptText = "Done";
        string increaseText = "Increase Skill";
        string cancelText = "Cancel Choice";
        /// <summary>
        /// Working copy of the player's stats, indexed 0 Smarts, 1 Maneuverability, 2 Attack, 3
        /// Resistance, 4 Technique. Changes stay here until they are accepted.
        /// </summary>
        int[] arrStats = new int[5];
        /// <summary>
        /// True while one point has been added to arrStats[statIndex] but not yet accepted or
        /// cancelled; while true, row navigation is locked.
        /// </summary>
        bool MadeChoice;
        /// <summary>
        /// The selected row, kept within 0 to 4 by the wrapping in HandleInput.
        /// </summary>
        int statIndex;
        int statSmarts;
        int statManeuvering;
        int statAttack;
        int statResistance;
        int statTechnique;
        Texture2D texStatWindow;
        SpriteFont fontSmall;
        SpriteFont fontTitle;
        Color npcColor;
        Color colorDesc = new Color(94, 107, 105);
        Vector2 posWindow;

        Vector2 posSmarts;
        Vector2 posSmartsPoint;
        Vector2 posSmartsDescription;
        string strSmarts = "Smarts";
        /// <summary>
        /// The 5 in this text matches the per-point step in the cap formula 5 + Smarts * 5 used by
        /// HandleInput and Draw.
        /// </summary>
        string strSmartsDesc = "[xp bonus. each point raises\nthe stat cap by " + GameGlobals.statCap + "]";
        
        Vector2 posManeuvering;
        Vector2 posManeuveringPoint;
        Vector2 posManeuveringDescription;
        string strManeuvering = "Maneuvering";
        string strManeuveringDesc = "[evade bonus and an increase\nin speed]";

        
        Vector2 posAttack;
        Vector2 posAttackPoint;
        Vector2 posAttackDescription;
        string strAttack = "Attack";
        string strAttackDesc = "[attack bonus]";

        Vector2 posResistance;
        Vector2 posResistancePoint;
        Vector2 posResistanceDescription;
        string strResistance = "Resistance";
        string strResistanceDesc = "[shield regenerating bonus]";

        Vector2 posTechnique;
        Vector2 posTechniquePoint;
        Vector2 posTechniqueDescription;
        string strTechnique = "Technical";
        string strTechniqueDesc = "[increases fire rate and shield\nregeneration speed]";

        Rectangle rectAButton;
        Rectangle rectBButton;
        Vector2 posAText;
        Vector2 posBText;

        Vector2 posStatTitle;
        Vector2 posStatCapInfo;
        string strStatCapText = "Every stat except for Smarts has a cap of 5.\nYou must put a skill point in Smarts if you want to increase\na stat beyond the cap.";
        Vector2 posStatCapDesc;
        #endregion

        #region Initialization


        public StatScreen()
        {
            IsPopup = true;

            TransitionOnTime = TimeSpan.FromSeconds(0.2);
            TransitionOffTime = TimeSpan.FromSeconds(0.2);

            // The whistle plays when the screen object is constructed, before it is added or its
            // content is loaded.
            MusicManager.Play(GameGlobals.soundUIStatWhistle);

            // Takes a snapshot of the player's stats; changes made to the player elsewhere
            // afterwards are not seen by this screen.
            arrStats[0] = GameGlobals.players[0].Smarts;
            arrStats[1] = GameGlobals.players[0].Maneuverability;
            arrStats[2] = GameGlobals.players[0].Attack;
            arrStats[3] = GameGlobals.players[0].Resistance;
            arrStats[4] = GameGlobals.players[0].Technique;
        }


        #endregion

        #region Events


        #endregion

        #region Gamecode

        /// <summary>
        /// Load state.
        /// </summary>
        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;
            fontSmall = content.Load<SpriteFont>("Content/defaultFont");
            fontTitle = content.Load<SpriteFont>("Content/messageFont");
            texStatWindow = content.Load<Texture2D>("Content/Textures/interface/playerinfowindow");
 
            // These button textures go into shared GameGlobals fields, so loading them here
            // replaces whatever those fields held before.
            GameGlobals.texButtonA = content.Load<Texture2D>("Content/Textures/Buttons/buttonA");
            GameGlobals.texButtonB = content.Load<Texture2D>("Content/Textures/Buttons/buttonB");

            // Centres the window on the point (640, 360); for example, a 600 by 400 texture lands
            // at (340, 160).
            posWindow = new Vector2((GameGlobals.iScreenCenterX - texStatWindow.Width / 2), (360 - texStatWindow.Height / 2));

            // The A icon is 20 by 20, sitting 25 px in from the window's left edge and 50 px above
            // its bottom edge; its label starts 4 px to the right of the icon.
            rectAButton = new Rectangle((int)posWindow.X + 25, (int)posWindow.Y + texStatWindow.Height - 50, 20, 20);
            posAText = new Vector2((rectAButton.X + rectAButton.Width + 4), rectAButton.Y);

            // The B button is placed from the right using the Cancel text's width. Its label
            // starts at rectBButton.X + 24, so the label ends 16 px inside the window's right edge
            // whatever the font.
            int textWidth = (int)fontSmall.MeasureString(cancelText).X;
            rectBButton = new Rectangle((int)posWindow.X + texStatWindow.Width - 40 - textWidth, rectAButton.Y, 20, 20);
            posBText = new Vector2((rectBButton.X + rectBButton.Width + 4), rectBButton.Y);

            
            // Rows start 100 px below the window top and step down 60 px each. Every row has a
            // label, a value column 130 px to the right and a description 30 px further on, all
            // aligned to the Smarts row.
            posSmarts = new Vector2(posWindow.X + 24, posWindow.Y + 100);
            posSmartsPoint = new Vector2(posSmarts.X + 130, posSmarts.Y);
            posSmartsDescription = new Vector2(posSmartsPoint.X + 30, posSmartsPoint.Y);

            posManeuvering = new Vector2(posSmarts.X, (posSmarts.Y + 60));
            posManeuveringPoint = new Vector2(posSmartsPoint.X, posManeuvering.Y);
            posManeuveringDescription = new Vector2(posSmartsDescription.X, posManeuvering.Y);

            posAttack = new Vector2(posSmarts.X, (posManeuvering.Y + 60));
            posAttackPoint = new Vector2(posSmartsPoint.X, posAttack.Y);
            posAttackDescription = new Vector2(posSmartsDescription.X, posAttackPoint.Y);

            posResistance = new Vector2(posSmarts.X, (posAttack.Y + 60));
            posResistancePoint = new Vector2(posSmartsPoint.X, posResistance.Y);
            posResistanceDescription = new Vector2(posSmartsDescription.X, posResistancePoint.Y);

            posTechnique = new Vector2(posSmarts.X, (posResistance.Y + 60));
            posTechniquePoint = new Vector2(posSmartsPoint.X, posTechnique.Y);
            posTechniqueDescription = new Vector2(posSmartsDescription.X, posTechniquePoint.Y);

            // The title lines share the window's horizontal centre of 640 and sit 34 and 64 px
            // below the window top.
            posStatTitle = new Vector2(GameGlobals.iScreenCenterX, posWindow.Y + 34);
            posStatCapInfo = new Vector2(GameGlobals.iScreenCenterX, posStatTitle.Y + 30);
            posStatCapDesc = new Vector2(GameGlobals.iScreenCenterX, posAText.Y - 50);
        }


        /// <summary>
        /// Responds to user input, accepting or cancelling the stat choice.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            // Select works in two steps: the first press adds a point to the selected stat, and
            // the second press commits it.
            if (input.MenuSelect)
            {
                MusicManager.Play(GameGlobals.soundUIClick);
                // A point is pending, so only the selected stat is written back to the player. The
                // other four entries are unchanged copies and are left alone.
                if (MadeChoice)
                {
                    MusicManager.Play(GameGlobals.soundUIWhistleNavigate);
                    switch (statIndex)
                    {
                        case 0:
                            GameGlobals.players[0].Smarts = arrStats[statIndex];
                            break;
                        case 1:
                            GameGlobals.players[0].Maneuverability = arrStats[statIndex];
                            break;
                        case 2:
                            GameGlobals.players[0].Attack = arrStats[statIndex];
                            break;
                        case 3:
                            GameGlobals.players[0].Resistance = arrStats[statIndex];
                            break;
                        case 4:
                            GameGlobals.players[0].Technique = arrStats[statIndex];
                            break;
                    }
  
                    // Accepted is raised before ExitScreen, so handlers already see the player's
                    // updated stat.
                    if (Accepted != null)
                        Accepted(this, EventArgs.Empty);

                    
                    ExitScreen();
                }
                else
                {
                    // A stat other than Smarts goes up only when its value differs from the cap.
                    // With Smarts 1 the cap is 10, so Attack 9 becomes 10, while Attack 10 is
                    // refused and MadeChoice stays false.
                    if (statIndex != 0)
                    {
                        if (arrStats[statIndex] != GameGlobals.statCap + (arrStats[0] * GameGlobals.statCap))
                        {
                            arrStats[statIndex]++;
                            MadeChoice = true;
                        }
                    }
                    else
                    {
                        // Smarts has no cap check and always takes the point.
                        arrStats[statIndex]++;
                        MadeChoice = true;
                    }
                }
            }
            else if (input.MenuCancel)
            {
                // Cancel only undoes a pending point, by taking one off the same index it was
                // added to; with nothing pending it does nothing.
                if (MadeChoice)
                {
                    MusicManager.Play(GameGlobals.soundUIClick);
                    MadeChoice = false;
                    arrStats[statIndex]--;
                    
                }
            }

            // Up and Down move the selection only while no point is pending, wrapping at both
            // ends: Up from 0 goes to 4, and Down from 4 goes to 0. These checks come after the
            // select branch, so the same call that makes a choice already blocks movement.
            if (input.MenuUp && !MadeChoice)
            {
                statIndex--;
                if (statIndex < 0)
                {
                    statIndex = arrStats.Length-1;
                }
            }
            else if (input.MenuDown && !MadeChoice)
            {
                statIndex++;
                if (statIndex > arrStats.Length-1)
                {
                    statIndex = 0;
                }
            }
        }

        /// <summary>
        /// Draws the stat window.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;
            
            // Darken down any other screens that were drawn beneath the popup.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 10);

            // Each colour takes TransitionAlpha as its alpha, so the text and window fade in and
            // out with the screen transition.
            Color textColor = new Color(GameGlobals.colorDefaultText.R, GameGlobals.colorDefaultText.G, GameGlobals.colorDefaultText.B, TransitionAlpha);
            Color factionColor = new Color(GameGlobals.players[0].playerFactionColor.R, GameGlobals.players[0].playerFactionColor.G, GameGlobals.players[0].playerFactionColor.B, TransitionAlpha);
            Color descriptionColor = new Color(colorDesc.R, colorDesc.G, colorDesc.B, TransitionAlpha);
            Color arrowColor = new Color(Color.White.R, Color.White.G, Color.White.B,
                                                TransitionAlpha);

            spriteBatch.Begin();

            // The window texture is tinted with the player's faction colour.
            spriteBatch.Draw(texStatWindow, posWindow, factionColor);

            GameGlobals.DrawCenteredText(spriteBatch, fontTitle, "New SMART Stat Point", posStatTitle, factionColor);
            // The cap is recomputed from the working Smarts value, so a pending Smarts point
            // raises it at once: Smarts 2 shows 15, and a pending third point shows 20.
            int statCap = GameGlobals.statCap + (arrStats[0] * GameGlobals.statCap);
            GameGlobals.DrawCenteredText(spriteBatch, fontSmall, "Stat Cap: " + (statCap), posStatCapInfo, factionColor);

            spriteBatch.DrawString(fontSmall, strSmarts, posSmarts, factionColor);
            spriteBatch.DrawString(fontSmall, strSmartsDesc, posSmartsDescription, descriptionColor);

            spriteBatch.DrawString(fontSmall, strManeuvering, posManeuvering, factionColor);
            spriteBatch.DrawString(fontSmall, strManeuveringDesc, posManeuveringDescription, descriptionColor);

            spriteBatch.DrawString(fontSmall, strAttack, posAttack, factionColor);
            spriteBatch.DrawString(fontSmall, strAttackDesc, posAttackDescription, descriptionColor);
            
            spriteBatch.DrawString(fontSmall, strResistance, posResistance, factionColor);
            spriteBatch.DrawString(fontSmall, strResistanceDesc, posResistanceDescription, descriptionColor);

            spriteBatch.DrawString(fontSmall, strTechnique, posTechnique, factionColor);
            spriteBatch.DrawString(fontSmall, strTechniqueDesc, posTechniqueDescription, descriptionColor);

            // The selected value is drawn in the brighter text colour only while no point is
            // pending. Once a choice is made, every value is drawn in the description grey.
            if (!MadeChoice && statIndex == 0)
            {
                spriteBatch.DrawString(fontSmall, arrStats[0].ToString(), posSmartsPoint, textColor);
            }
            else
            {
                spriteBatch.DrawString(fontSmall, arrStats[0].ToString(), posSmartsPoint, descriptionColor);
            }
            if (!MadeChoice && statIndex == 1)
            {
                spriteBatch.DrawString(fontSmall, arrStats[1].ToString(), posManeuveringPoint, textColor);
            }
            else
            {
                spriteBatch.DrawString(fontSmall, arrStats[1].ToString(), posManeuveringPoint, descriptionColor);
            }
            if (!MadeChoice && statIndex == 2)
            {
                spriteBatch.DrawString(fontSmall, arrStats[2].ToString(), posAttackPoint, textColor);
            }
            else
            {
                spriteBatch.DrawString(fontSmall, arrStats[2].ToString(), posAttackPoint, descriptionColor);
            }
            if (!MadeChoice && statIndex == 3)
            {
                spriteBatch.DrawString(fontSmall, arrStats[3].ToString(), posResistancePoint, textColor);
            }
            else
            {
                spriteBatch.DrawString(fontSmall, arrStats[3].ToString(), posResistancePoint, descriptionColor);
            }
            if (!MadeChoice && statIndex == 4)
            {
                spriteBatch.DrawString(fontSmall, arrStats[4].ToString(), posTechniquePoint, textColor);
            }
            else
            {
                spriteBatch.DrawString(fontSmall, arrStats[4].ToString(), posTechniquePoint, descriptionColor);
            }

            // The A icon is drawn in opaque white on every frame, so it does not fade with the
            // transition.
            spriteBatch.Draw(GameGlobals.texButtonA, rectAButton, Color.White);
            // With a point pending, A reads Done and B offers Cancel. Otherwise A shows Increase
            // Skill only when the selected value differs from the cap, so a capped row shows the A
            // icon with no label.
            if (MadeChoice)
            {
                spriteBatch.DrawString(fontSmall, acceptText, posAText, textColor);
                spriteBatch.Draw(GameGlobals.texButtonB, rectBButton, Color.White);
                spriteBatch.DrawString(fontSmall, cancelText, posBText, textColor);
            }
            else if (arrStats[statIndex] != statCap)
            {
                spriteBatch.DrawString(fontSmall, increaseText, posAText, textColor);
                
            }

            spriteBatch.End();
        }
        #endregion
    }
}
