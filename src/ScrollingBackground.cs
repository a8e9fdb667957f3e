using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
namespace Old_Space
{
    class ScrollingBackground
    {
        private Vector2 screenPos, origin, textureSize;
        private Texture2D texBackground;
        private int screenHeight, screenWidth;

        /// <summary>
        /// Loads the new scrolling background texture
        /// </summary>
        /// <param name="graphics">GraphicsDevice param</param>
        /// <param name="backgroundTexture">The new scrolling texture</param>
        public void Load(GraphicsDevice graphics, Texture2D backgroundTexture)
        {
            texBackground = backgroundTexture;
            screenHeight = graphics.Viewport.Height;
            screenWidth = graphics.Viewport.Width;

            origin = new Vector2(0, 0.0f);
            screenPos = new Vector2(0, 0.0f);
            textureSize = new Vector2(texBackground.Width, 0);
        }
        /// <summary>
        /// Method to update the scrolling background
        /// </summary>
        /// <param name="deltaX">The added X incrament</param>
        /// <param name="deltaY">The added Y incrament</param>
        public void Update(float deltaX, float deltaY)
        {
            screenPos.X += deltaX;
            screenPos.X = screenPos.X % texBackground.Width;

            screenPos.Y += deltaY;
            screenPos.Y = screenPos.Y % texBackground.Height;

           
        }
        /// <summary>
        /// Draws the scrolling background
        /// </summary>
        /// <param name="batch">Spritebatch of the object calling this method - this</param>
        public void Draw(SpriteBatch batch)
        {
            //Draws the texture on screen
            if (screenPos.X < screenWidth)
            {
                batch.Draw(texBackground, screenPos, null, Color.White, 0.0f, origin, 1f, SpriteEffects.None, 0.0f);
            }
            //Draws the wrapped copy one texture width to the left
            batch.Draw(texBackground, screenPos - textureSize, null, Color.White, 0.0f, origin, 1.0f, SpriteEffects.None, 0.0f);
        }
    }
}
