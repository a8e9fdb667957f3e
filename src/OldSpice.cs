/*
 * Draws a texture at the screen point where a 3D position projects, using the shared View and
 * Projection in GameGlobals.SASData. LoadContent must run first, because it loads the texture and
 * sizes the drawing rectangle from it. Update then only moves that rectangle's X and Y as the
 * camera changes, and Draw opens and closes its own sprite batch.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;


namespace Old_Space
{
    class OldSpice
    {
        internal Texture2D texPicture;
        string texturename; 
        Rectangle rectPosition;
        internal Vector3 pos3D;
        Vector2 tmpV2;
        float rotation;
        internal GameEnums.FactionType factionType;
        
        
        public OldSpice(string textureName, GameEnums.FactionType factionType, Vector3 origin)
        {
            this.texturename = textureName;
            this.factionType = factionType;
            this.pos3D = origin;
            // The NextDouble result is used as radians by SpriteBatch.Draw, so the tilt is a
            // random angle below one radian that stays fixed for the sprite's lifetime.
            this.rotation = (float)GameGlobals.randomGen.NextDouble();
        }


        public void LoadContent(ContentManager content)
        {
            texPicture = content.Load<Texture2D>(texturename);
            tmpV2 = GameGlobals.Get2DPositionFrom3DPosition(ref pos3D, ref GameGlobals.SASData.View, ref GameGlobals.SASData.Projection);
            // The width and height come from the texture and are set only here, so Update never
            // resizes the sprite. The int casts truncate the projected point.
            rectPosition = new Rectangle((int)tmpV2.X,(int)tmpV2.Y,texPicture.Width, texPicture.Height);
        }


        public void Update(GameTime gameTime)
        {
            tmpV2 = GameGlobals.Get2DPositionFrom3DPosition(ref pos3D, ref GameGlobals.SASData.View, ref GameGlobals.SASData.Projection);
            rectPosition.X = (int)tmpV2.X;
            rectPosition.Y = (int)tmpV2.Y;
        }


        public void Draw(GameTime gameTime)
        {
            GameGlobals.spriteBatch.Begin();
            // With Vector2.Zero as the origin, the sprite turns about its top-left corner, which
            // is the projected point. This call must not run inside another open Begin on the same
            // batch, because XNA throws on a second Begin.
            GameGlobals.spriteBatch.Draw(texPicture, rectPosition, null, Color.White, rotation, Vector2.Zero, SpriteEffects.None, 0);
            GameGlobals.spriteBatch.End();
        }


    }
}
