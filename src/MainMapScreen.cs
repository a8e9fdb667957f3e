/*
 * Runs a popup map screen laid out as a four-by-three grid of 256x192 cells, with the top-left
 * cell at (128,72). LoadContent fixes the faction base spots, the target marker and the player
 * marker from shared GameGlobals state. HandleInput moves the highlighted cell with wrap-around,
 * and on confirm it writes the cell centre to GameGlobals.mapTarget and a sector label to
 * GameGlobals.mapTargetSector. Draw renders everything in one sprite batch. The highlight indices
 * are kept in GameGlobals, so the chosen cell is still selected after the screen is closed and
 * reopened.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;


namespace Old_Space
{
    class MainMapScreen : GameScreen
    {

        /// <summary>
        /// Created once in LoadContent and emptied in UnloadContent. The A and B button textures go
        /// through Game.Content instead, so they are not released by this manager.
        /// </summary>
        ContentManager content;


        Texture2D texMainMap; // width=1024 height=768
        Texture2D texMapHighlight;
        Texture2D texFactionBase; // size = 160x150



        SpriteFont fontSmall;
        SpriteFont fontBig;


        Vector2 posMainMap;
        Vector2 posMapHighlight;
        Rectangle rectAButton;

        /// <summary>
        /// Each faction's base spot is worked out once in LoadContent. Its Text partner is the
        /// label point: horizontally centred on the base and 12 px above it.
        /// </summary>
        Vector2 posCyprus;
        Vector2 posCyprusText;
        Vector2 posMatterhorn;
        Vector2 posMatterhornText;
        Vector2 posFiji;
        Vector2 posFijiText;
        Vector2 posDenali;
        Vector2 posDenaliText;

        Rectangle rectTarget;
        Vector2 posTargetText;
        Rectangle rectPlayer;
        Vector2 posPlayerText;
        Rectangle rectAsteroid;
        /// <summary>
        /// This rectangle and posText are reused for every ship and asteroid in Draw, so each frame
        /// draws them without creating new objects.
        /// </summary>
        Rectangle rectPlayers;
        Vector2 posText;
        /// <summary>
        /// This is the size of one grid cell. The map is four cells wide (1024 px) and three cells
        /// high (576 px), and HandleInput and GetSector depend on these sizes.
        /// </summary>
        int highlightWidth = GameGlobals.maphighlightWidth;
        int highlightHeight = GameGlobals.maphighlightHeight;


        public MainMapScreen()
        {
            this.TransitionOnTime = TimeSpan.FromSeconds(0.5);
            this.TransitionOffTime = TimeSpan.FromSeconds(0.5);
            // The screen is marked as a popup and fades over half a second both when it opens and
            // when it closes.
            this.IsPopup = true;
        }


        public override void LoadContent()
        {

            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            fontSmall = content.Load<SpriteFont>("DefaultFont");
            fontBig = content.Load<SpriteFont>("menuFont");


            texFactionBase = content.Load<Texture2D>("Textures/interface/factionbase");
            texMainMap = content.Load<Texture2D>("Textures/interface/mainmap");
            texMapHighlight = content.Load<Texture2D>("Textures/interface/maphighlight");

            GameGlobals.texButtonA = ScreenManager.Game.Content.Load<Texture2D>("Content/Textures/Buttons/buttonA");
            GameGlobals.texButtonB = ScreenManager.Game.Content.Load<Texture2D>("Content/Textures/Buttons/buttonB");

            // Each base is centred in a corner cell. For the 160x150 base, Cyprus sits at (0,0): X
            // = 128 + 128 - 80 = 176 and Y = 72 + 96 - 75 = 93. Matterhorn adds two cell heights,
            // Fiji adds three cell widths, and Denali adds both.
            posCyprus = new Vector2(GameGlobals.safezoneX + (highlightWidth / 2) - (texFactionBase.Width / 2), GameGlobals.safezoneY + (highlightHeight / 2) - (texFactionBase.Height / 2));
            posCyprusText = new Vector2(posCyprus.X + (texFactionBase.Width / 2), posCyprus.Y - 12);
            posMatterhorn = new Vector2(GameGlobals.safezoneX + (highlightWidth / 2) - (texFactionBase.Width / 2), GameGlobals.safezoneY + (highlightHeight / 2) - (texFactionBase.Height / 2) + (highlightHeight * 2));
            posMatterhornText = new Vector2(posMatterhorn.X + (texFactionBase.Width / 2), posMatterhorn.Y - 12);
            posFiji = new Vector2(GameGlobals.safezoneX + (highlightWidth / 2) - (texFactionBase.Width / 2) + (highlightWidth * 3), GameGlobals.safezoneY + (highlightHeight / 2) - (texFactionBase.Height / 2));
            posFijiText = new Vector2(posFiji.X + (texFactionBase.Width / 2), posFiji.Y - 12);
            posDenali = new Vector2(GameGlobals.safezoneX + (highlightWidth / 2) - (texFactionBase.Width / 2) + (highlightWidth * 3), GameGlobals.safezoneY + (highlightHeight / 2) - (texFactionBase.Height / 2) + (highlightHeight * 2));
            posDenaliText = new Vector2(posDenali.X + (texFactionBase.Width / 2), posDenali.Y - 12);

            rectAButton = new Rectangle(0,0,30,30);

            // The 20x20 target marker is centred on the target the player last chose, which is
            // read from GameGlobals.
            rectTarget = new Rectangle((int)GameGlobals.mapTarget.X - 10, (int)GameGlobals.mapTarget.Y - 10, 20, 20);
            posTargetText = new Vector2(rectTarget.X + 10, rectTarget.Y + rectTarget.Height + 6);

            // Ship coordinates are used directly as screen pixels. Y is negated because screen
            // rows grow downward. This 12x12 marker is placed only here, so it does not follow the
            // ship while the map stays open.
            rectPlayer = new Rectangle((int)GameGlobals.players[0].ship.Position.X - 6,(int)(-GameGlobals.players[0].ship.Position.Y) - 6,12,12);
            posPlayerText = new Vector2(rectPlayer.X + 18, rectPlayer.Y);      

            posMainMap = new Vector2(126, 70);
            // The highlight is rebuilt from the stored indices. For example, indices (2,1) give
            // (640,264).
            posMapHighlight = new Vector2(GameGlobals.maphighlightIndexX * highlightWidth + GameGlobals.safezoneX, GameGlobals.maphighlightIndexY * highlightHeight + GameGlobals.safezoneY);
            rectAsteroid = new Rectangle(0, 0, 8, 8);
            rectPlayers = new Rectangle(0, 0, 10, 10);
            posText = Vector2.Zero;
        }


        public override void UnloadContent()
        {
            content.Unload();
        }


        public override void HandleInput(InputState input)
        {
            
            // Highlight Map Location
            if ((input.CurrentKeyboardStates[(int)PlayerIndex.One].IsKeyUp(Keys.Up) && input.LastKeyboardStates[(int)PlayerIndex.One].IsKeyDown(Keys.Up)) ||
                ((input.CurrentGamePadStates[(int)GameGlobals.controllingPlayer].ThumbSticks.Left.Y > 0 && input.LastGamePadStates[(int)GameGlobals.controllingPlayer].ThumbSticks.Left.Y == 0)) ||
                (input.CurrentGamePadStates[(int)GameGlobals.controllingPlayer].DPad.Up == ButtonState.Pressed && input.LastGamePadStates[(int)GameGlobals.controllingPlayer].DPad.Up == ButtonState.Released))
            {
                GameGlobals.maphighlightIndexY -= 1;
                // Rows wrap around, so going up from row 0 lands on row 2, and going down from row
                // 2 lands on row 0.
                if (GameGlobals.maphighlightIndexY < 0)
                    GameGlobals.maphighlightIndexY = 2;
                posMapHighlight.Y = GameGlobals.maphighlightIndexY * highlightHeight + GameGlobals.safezoneY;
            }
            else if ((input.CurrentKeyboardStates[(int)PlayerIndex.One].IsKeyUp(Keys.Down) && input.LastKeyboardStates[(int)PlayerIndex.One].IsKeyDown(Keys.Down)) ||
                ((input.CurrentGamePadStates[(int)GameGlobals.controllingPlayer].ThumbSticks.Left.Y < 0 && input.LastGamePadStates[(int)GameGlobals.controllingPlayer].ThumbSticks.Left.Y == 0)) ||
                (input.CurrentGamePadStates[(int)GameGlobals.controllingPlayer].DPad.Down == ButtonState.Pressed && input.LastGamePadStates[(int)GameGlobals.controllingPlayer].DPad.Down == ButtonState.Released))
            {
                GameGlobals.maphighlightIndexY += 1;
                if (GameGlobals.maphighlightIndexY > 2)
                    GameGlobals.maphighlightIndexY = 0;
                posMapHighlight.Y = GameGlobals.maphighlightIndexY * highlightHeight + GameGlobals.safezoneY;
            }
            else if ((input.CurrentKeyboardStates[(int)PlayerIndex.One].IsKeyUp(Keys.Left) && input.LastKeyboardStates[(int)PlayerIndex.One].IsKeyDown(Keys.Left)) ||
                ((input.CurrentGamePadStates[(int)GameGlobals.controllingPlayer].ThumbSticks.Left.X < 0 && input.LastGamePadStates[(int)GameGlobals.controllingPlayer].ThumbSticks.Left.X == 0)) ||
                (input.CurrentGamePadStates[(int)GameGlobals.controllingPlayer].DPad.Left == ButtonState.Pressed && input.LastGamePadStates[(int)GameGlobals.controllingPlayer].DPad.Left == ButtonState.Released))
            {
                GameGlobals.maphighlightIndexX -= 1;
                // Columns wrap the same way across 0 to 3.
                if (GameGlobals.maphighlightIndexX < 0)
                    GameGlobals.maphighlightIndexX = 3;
                posMapHighlight.X = GameGlobals.maphighlightIndexX * highlightWidth + GameGlobals.safezoneX;
            }
            else if ((input.CurrentKeyboardStates[(int)PlayerIndex.One].IsKeyUp(Keys.Right) && input.LastKeyboardStates[(int)PlayerIndex.One].IsKeyDown(Keys.Right)) ||
                ((input.CurrentGamePadStates[(int)GameGlobals.controllingPlayer].ThumbSticks.Left.X > 0 && input.LastGamePadStates[(int)GameGlobals.controllingPlayer].ThumbSticks.Left.X == 0)) ||
                (input.CurrentGamePadStates[(int)GameGlobals.controllingPlayer].DPad.Right == ButtonState.Pressed && input.LastGamePadStates[(int)GameGlobals.controllingPlayer].DPad.Right == ButtonState.Released))
            {
                GameGlobals.maphighlightIndexX += 1;
                if (GameGlobals.maphighlightIndexX > 3)
                    GameGlobals.maphighlightIndexX = 0;
                posMapHighlight.X = GameGlobals.maphighlightIndexX * highlightWidth + GameGlobals.safezoneX;
            }

            // Select Map Location
            if ((input.CurrentKeyboardStates[(int)PlayerIndex.One].IsKeyUp(Keys.Space) && input.LastKeyboardStates[(int)PlayerIndex.One].IsKeyDown(Keys.Space)) ||
                (input.CurrentGamePadStates[(int)GameGlobals.controllingPlayer].Buttons.A == ButtonState.Released && input.LastGamePadStates[(int)GameGlobals.controllingPlayer].Buttons.A == ButtonState.Pressed))
            {
                // The target becomes the centre of the highlighted cell. Indices (2,1) give
                // (768,360).
                GameGlobals.mapTarget.X = GameGlobals.maphighlightIndexX * highlightWidth + GameGlobals.safezoneX + highlightWidth/2;
                GameGlobals.mapTarget.Y = GameGlobals.maphighlightIndexY * highlightHeight + GameGlobals.safezoneY + highlightHeight/2;
                rectTarget.X = (int)GameGlobals.mapTarget.X - 10;
                rectTarget.Y = (int)GameGlobals.mapTarget.Y - 10;
                posTargetText = new Vector2(rectTarget.X + 10, rectTarget.Y + rectTarget.Height + 6);
                // This must come after mapTarget is set, because GetSector reads it. For (768,360)
                // the result is "Sector 3B".
                GameGlobals.mapTargetSector = GetSector();
            }

            // MenuCancel or releasing M closes the screen.
            if (input.MenuCancel || (input.CurrentKeyboardStates[(int)PlayerIndex.One].IsKeyUp(Keys.M) && input.LastKeyboardStates[(int)PlayerIndex.One].IsKeyDown(Keys.M)))
            {
                ExitScreen();
            }

        }

        /// <summary>
        /// Turns mapTarget into a label made of a column digit from 1 to 4 and a row letter from A
        /// to C. Any other result becomes "?".
        /// </summary>
        string GetSector()
        {
            string retString = "";

            // The 128 map offset is removed before dividing. For X = 768: (768 - 128) / 256 = 2.5,
            // which truncates to 2 and gives "3".
            int xSec = (int)((GameGlobals.mapTarget.X - GameGlobals.safezoneX) / highlightWidth);

            switch (xSec)
            {
                case 0:
                    retString = "1";
                    break;
                case 1:
                    retString = "2";
                    break;
                case 2:
                    retString = "3";
                    break;
                case 3:
                    retString = "4";
                    break;
                default:
                    retString = "?";
                    break;
            }
            // No 72 offset is removed here. For the cell centres used by HandleInput this still
            // gives the right row: 168 / 192 truncates to 0, 360 / 192 to 1 and 552 / 192 to 2.
            int ySec = (int)(GameGlobals.mapTarget.Y / highlightHeight);

            switch (ySec)
            {
                case 0:
                    retString = retString + "A";
                    break;
                case 1:
                    retString = retString + "B";
                    break;
                case 2:
                    retString = retString + "C";
                    break;
                default:
                    retString = retString + "?";
                    break;
            }
            retString = "Sector " + retString;
            return retString;
        }


            public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // The base update always receives false for coveredByOtherScreen, so this screen keeps
            // its transition state even when another screen is drawn over it.
            base.Update(gameTime, otherScreenHasFocus, false);
        }


        public override void Draw(GameTime gameTime)
        {
            ScreenManager.GraphicsDevice.Clear(Color.Black);

            float totalSeconds = (float)gameTime.TotalGameTime.TotalSeconds;

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;

            // Map and highlight are tinted with the player's faction colour, and the alpha is
            // taken from the screen's transition so they fade in and out with it.
            Color fadeColor = new Color(GameGlobals.players[0].playerFactionColor.R, GameGlobals.players[0].playerFactionColor.G, GameGlobals.players[0].playerFactionColor.B, TransitionAlpha);
            Color flashColor = new Color((byte)255, (byte)255, (byte)0, TransitionAlpha);

            float flashPct = (float)gameTime.TotalGameTime.TotalSeconds;

            Vector2 loc = new Vector2(0,0);

            spriteBatch.Begin();

            // Draw map highlight
            spriteBatch.Draw(texMapHighlight, posMapHighlight, fadeColor);

            // Draw Main Map
            spriteBatch.Draw(texMainMap, posMainMap, fadeColor);

            // Draw factions
            spriteBatch.Draw(texFactionBase, posCyprus, GameGlobals.colorCyprus);
            GameGlobals.DrawCenteredText(spriteBatch, fontSmall, "Cyprus", posCyprusText, GameGlobals.colorCyprus);
            spriteBatch.Draw(texFactionBase, posDenali, GameGlobals.colorDenali);
            GameGlobals.DrawCenteredText(spriteBatch, fontSmall, "Denali", posDenaliText, GameGlobals.colorDenali);
            spriteBatch.Draw(texFactionBase, posFiji, GameGlobals.colorFiji);
            GameGlobals.DrawCenteredText(spriteBatch, fontSmall, "Fiji", posFijiText, GameGlobals.colorFiji);
            spriteBatch.Draw(texFactionBase, posMatterhorn, GameGlobals.colorMatterhorn);
            GameGlobals.DrawCenteredText(spriteBatch, fontSmall, "Matterhorn", posMatterhornText, GameGlobals.colorMatterhorn);

            // Draw NPC
            for (int i = 1; i < GameGlobals.players.Count; i++)
            {
                rectPlayers.X = (int)GameGlobals.players[i].ship.Position.X - rectPlayers.Width/2;
                rectPlayers.Y = (int)(-GameGlobals.players[i].ship.Position.Y) - rectPlayers.Height/2;
                posText.X = rectPlayers.X + rectPlayers.Width +4;
                posText.Y = rectPlayers.Y + 2;
                spriteBatch.Draw(texFactionBase, rectPlayers, GameGlobals.players[i].playerFactionColor);
                spriteBatch.DrawString(fontSmall, GameGlobals.players[i].Name, posText, GameGlobals.players[i].playerFactionColor);
            }

            // Draw Asteroids
            for (int i = 0; i < GameGlobals.lstAsteroids.Count; i++)
            {
                rectAsteroid.X = (int)GameGlobals.lstAsteroids[i].Position.X - rectAsteroid.Width / 2;
                rectAsteroid.Y = (int)(-GameGlobals.lstAsteroids[i].Position.Y) - rectAsteroid.Height / 2;
                posText.X = rectAsteroid.X + rectAsteroid.Width + 4;
                posText.Y = rectAsteroid.Y + 2;
                spriteBatch.Draw(texFactionBase, rectAsteroid, Color.DarkGray);
                spriteBatch.DrawString(fontSmall, GameGlobals.lstAsteroids[i].Name, posText, Color.DarkGray);
            }


            // Draw Player
            spriteBatch.Draw(texFactionBase, rectPlayer, GameGlobals.colorDefaultText);
            spriteBatch.DrawString(fontBig, GameGlobals.players[0].Name, posPlayerText, GameGlobals.colorDefaultText);

            // Draw Player's target
            spriteBatch.Draw(texFactionBase, rectTarget, Color.GreenYellow);
            GameGlobals.DrawCenteredText(spriteBatch, fontSmall, "Go Here", posTargetText, GameGlobals.colorDefaultText);

            // Draw "Set Destination" popup and button
            rectAButton.X = (int)(posMapHighlight.X + texMapHighlight.Width / 2 - fontSmall.MeasureString("Set   Target").X);
            rectAButton.Y = (int)(posMapHighlight.Y + 4);
            spriteBatch.Draw(GameGlobals.texButtonA, rectAButton, Color.White);

            // The label is centred on the highlight's centre column and on the button's middle
            // row.
            loc = new Vector2(posMapHighlight.X + (texMapHighlight.Width/2),(rectAButton.Y + (rectAButton.Height/2)));
            GameGlobals.DrawCenteredText(spriteBatch, fontSmall, "Set Destination", loc, GameGlobals.colorDefaultText);

            // Draw Back Button and Back Button popup
            rectAButton.X = (int)(posMainMap.X + texMainMap.Width - 12 - fontSmall.MeasureString("Back").X - rectAButton.Width);
            rectAButton.Y = (int)(posMainMap.Y + texMainMap.Height - rectAButton.Height - 8);

            // "Back" starts 4 px to the right of the button.
            loc = new Vector2(rectAButton.X + 4 + rectAButton.Width, rectAButton.Y + 4);

            spriteBatch.Draw(GameGlobals.texButtonB, rectAButton,Color.White);
            spriteBatch.DrawString(fontSmall,"Back",loc,GameGlobals.colorDefaultText);

            spriteBatch.End();

        }

    }
}
