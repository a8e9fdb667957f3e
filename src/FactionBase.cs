#region File Description
//-----------------------------------------------------------------------------
// FactionBase.cs
//-----------------------------------------------------------------------------
#endregion

#region Using Statements
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
#endregion

namespace Old_Space
{
    /// <summary>
    /// FactionBase - The base station of a faction
    /// </summary>
    class FactionBase : GameObject
    {
        /// <summary>
        /// Each city model is drawn with its own transformMatrix in Draw, after the station itself.
        /// </summary>
        public List<BasicModel> lstCityModels;

        private Vector3 posTempV3;
        private Vector2 posTempV2;
        private Vector2 posNameText;

        /// <summary>
        /// A base station never moves, so its speed limit is zero.
        /// </summary>
        public override float MaxSpeed
        {
            get { return 0; }
        }

        public FactionBase(Vector3 startposition, string modelAssetName, string name)
            : base(modelAssetName, name)
        {
            // Going through the Position setter builds transformMatrix, which Draw needs.
            Position = startposition;
            lstCityModels = new List<BasicModel>();
        }

        public override void Update(GameTime gameTime)
        {
            posTempV3 = Position;
            // The station's world position is projected to screen coordinates using the shared
            // view and projection matrices.
            posTempV2   = GameGlobals.Get2DPositionFrom3DPosition(ref posTempV3, ref GameGlobals.SASData.View, ref GameGlobals.SASData.Projection);
            posNameText.X = posTempV2.X;
            // The name label sits 100 pixels below the projected centre; a station projected to
            // (640, 360) gets its label at (640, 460).
            posNameText.Y = posTempV2.Y + 100;

            // The base call advances the model's first animation clip.
            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);

            // Every city model is drawn with the same black tint, whatever the station's own
            // color.
            Vector3 cubeColor = new Vector3(0,0,0);

            for (int i = 0; i < lstCityModels.Count; i++)
            {
                GameGlobals.DrawModel(ref lstCityModels[i].modelAsset.CrosswalkModel, ref lstCityModels[i].transformMatrix, cubeColor);
            }
            // The name is hidden while the end-game animation plays.
            if (GameGlobals.currentGameState != GameEnums.GameState.EndGameAnimation)
            {
                // The text is drawn in its own Begin/End pair, after the 3D models, so the label
                // appears on top of them.
                GameGlobals.spriteBatch.Begin();
                GameGlobals.DrawCenteredText(GameGlobals.spriteBatch, GameGlobals.gameFont, Name, posNameText, GameGlobals.players[0].playerFactionColor);
                GameGlobals.spriteBatch.End();
            }
        }
    }
}
