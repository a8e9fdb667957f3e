#region File Description
//-----------------------------------------------------------------------------
// Asteroid.cs
//-----------------------------------------------------------------------------
#endregion

#region Using Statements
using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
#endregion

namespace Old_Space
{
    /// <summary>
    /// Asteroid - An asteroid in space
    /// </summary>
    class Asteroid : GameObject
    {
        /// <summary>
        /// These public fields are not read anywhere in this class.
        /// </summary>
        public float CurrentRotationInput, CurrentVelocity, TurnSpeed = 0.06f;
        /// <summary>
        /// Writing this field directly skips the HullCurrent setter, so the asteroid is not flagged
        /// as destroyed even when the value reaches zero.
        /// </summary>
        public int hullCurrent = 10;
        int  hullMax = 10;
        BoundingSphere bSphere;
        bool destroyed;

        private Vector2 posShipHull;
        private Rectangle rectShipHull;

        private Vector3 posTempV3;
        private Vector2 posTempV2;
        private Vector2 posNameText;

        public String Sector;
        public int SpiceCount;
        public bool IsChokePoint;
        internal GameEnums.FactionType factionType;

        // temporaryValue
        float tempValue = 0;

        public override float MaxSpeed
        {
            get { return 0; }
        }

        #region Properties

        /// <summary>
        /// Computes a world aligned bounding sphere for the asteroid
        /// </summary>
        public BoundingSphere BSphere
        {
            get
            {
                // The centre is refreshed from Position on every read, while the radius comes from
                // the mesh sphere copied in LoadContent.
                bSphere.Center = Position;
                return bSphere;
            }
        }

        public bool IsDestroyed
        {
            get { return destroyed; }
        }

        public int HullMax
        {
            get { return hullMax; }
            set
            {
                hullMax = value;
                // Setting the maximum also refills the hull through HullCurrent, so a maximum of 0
                // or less marks the asteroid destroyed at once.
                HullCurrent = value;
            }
        }

        public int HullCurrent
        {
            get { return hullCurrent; }
            set
            {
                hullCurrent = value;
                // Nothing here sets destroyed back to false, so a destroyed asteroid stays
                // destroyed even if its hull is later raised.
                if (hullCurrent <= 0)
                {
                    destroyed = true;
                }
            }
        }

        #endregion


        public Asteroid(Vector3 startposition, string modelAssetName, string name)
            : base(modelAssetName, name)
        {
            Position = startposition;
            destroyed = false;
            // GameGlobals.texBar must already be loaded when an asteroid is constructed, because
            // the bar rectangle takes its size from that texture.
            rectShipHull = new Rectangle(0, 0, GameGlobals.texBar.Width, GameGlobals.texBar.Height);

        }

        public virtual void LoadContent()
        {
            // This needs modelAsset, so it must run after the base LoadContent(content); only the
            // first mesh's bounding sphere is used.
            bSphere = modelAsset.CrosswalkModel.Meshes[0].BoundingSphere;
        }


        public override void Update(GameTime gameTime)
        {

            posTempV3 = Position;
            posTempV2 = GameGlobals.Get2DPositionFrom3DPosition(ref posTempV3, ref GameGlobals.SASData.View, ref GameGlobals.SASData.Projection);

            // The hull fraction scales the bar; 7 of 10 hull points gives 0.7.
            tempValue = (float)HullCurrent / HullMax;
            // The bar is centred on the projected point: its left edge is half the border width to
            // the left, and it sits 30 pixels below.
            posShipHull.X = posTempV2.X - GameGlobals.texBarBorder.Width / 2;
            posShipHull.Y = posTempV2.Y + 30;

            rectShipHull.X = (int)posShipHull.X;
            rectShipHull.Y = (int)posShipHull.Y;
            // Only the width shrinks with damage; with a 100-pixel border and 0.7 hull, the fill
            // is 70 pixels wide and keeps texBar's height.
            rectShipHull.Width = (int)(GameGlobals.texBarBorder.Width * tempValue);

            posNameText.X = posTempV2.X;
            // The name goes below the bar's top edge, at 2 pixels plus one label line spacing.
            posNameText.Y = rectShipHull.Y + 2 + GameGlobals.labelFont.LineSpacing;
             
            base.Update(gameTime);
        }
        

        public override void Draw(GameTime gameTime)
        {
            // The asteroid and its overlay are drawn unless the player's mission has the
            // HeadToMakeoutNebula goal and is completed; with no mission at all, it is always
            // drawn.
            if( GameGlobals.players[0].mission == null || GameGlobals.players[0].mission.missionGoal != GameEnums.MissionGoal.HeadToMakeoutNebula ||
                GameGlobals.players[0].mission.missionStatus != GameEnums.MissionStatus.Completed)
            {
                base.Draw(gameTime);

                GameGlobals.spriteBatch.Begin();

                // The fill is drawn before the border so the border frames it.
                GameGlobals.spriteBatch.Draw(GameGlobals.texBar, rectShipHull, GameGlobals.colorHealth);
                GameGlobals.spriteBatch.Draw(GameGlobals.texBarBorder, posShipHull, GameGlobals.players[0].playerFactionColor);
                GameGlobals.DrawCenteredText(GameGlobals.spriteBatch, GameGlobals.labelFont, Name, posNameText, GameGlobals.players[0].playerFactionColor);

                GameGlobals.spriteBatch.End();
            }
        }
    }
}
