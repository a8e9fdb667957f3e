#region File Description
//-----------------------------------------------------------------------------
// GameObject.cs
//-----------------------------------------------------------------------------
#endregion

#region Using Statements
using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;
#endregion

namespace Old_Space
{
    /// <summary>
    /// GameObject - Base class for all objects in the game
    /// </summary>
    public abstract class GameObject
    {

        /// <summary>
        /// This stays null until LoadContent runs; Update checks for null, but Draw dereferences
        /// it, so LoadContent must run before the first Draw.
        /// </summary>
        public ModelAsset modelAsset;
        public String Name;

        string modelassetFile;
        Vector3 position;
        /// <summary>
        /// transformMatrix is rebuilt only in the Position setter, from whatever RotationMatrix
        /// holds at that moment; the default rotation is a quarter turn about X.
        /// </summary>
        public Matrix transformMatrix, RotationMatrix = Matrix.CreateRotationX(MathHelper.PiOver2);
        /// <summary>
        /// color is the tint passed to DrawModel in Draw; Velocity starts at zero.
        /// </summary>
        public Vector3 color, Velocity = Vector3.Zero;
        float orientation, rotation, currentSpeed;
        bool isHit;

        #region Properties

        public string ModelAssetFile
        {
            get { return modelassetFile; }
        }

        public Vector3 Position
        {
            get { return position; }
            set
            {
                position = value;

                // Rotation comes first, then translation, so the model turns about its own origin
                // before it moves to the position. A change to Rotation reaches transformMatrix
                // only when Position is set again.
                transformMatrix = RotationMatrix * Matrix.CreateTranslation(value);
            }
        }

        public float Orientation
        {
            get { return orientation; }
            set { orientation = value; }
        }

        public float Rotation
        {
            get { return rotation; }
            set
            {
                // The matrix is rebuilt only when the angle really changes. It is the fixed
                // quarter turn about X followed by a turn of rotation radians about Z.
                if (rotation != value)
                {
                    rotation = value;
                    RotationMatrix = Matrix.CreateRotationX(MathHelper.PiOver2) * Matrix.CreateRotationZ(rotation);
                }
            }
        }

        public float Speed
        {
            get { return currentSpeed; }
            set { currentSpeed = value; }
        }

        /// <summary>
        /// Each subclass supplies its own limit; both FactionBase and Asteroid return 0.
        /// </summary>
        public abstract float MaxSpeed
        {
            get;
        }

        public bool IsHit
        {
            get { return isHit; }
            set { isHit = value; }
        }


        #endregion

        /// <summary>
        /// Base Constructor to create a GameObject from a model asset and a name.
        /// </summary>
        protected GameObject(string ModelAssetName, string name)
        {
            // Only the asset name is stored here; the model itself is loaded later, in
            // LoadContent.
            modelassetFile = ModelAssetName;
            Name = name;
        }

        /// <summary>  
        /// This method loads all the content for models in the game.  
        /// </summary>  
        /// <param name="content">The content manager loads new game content with this instance.</param>  
        public void LoadContent(ContentManager content)
        {
            // Each call builds a new ModelAsset from the stored file name through the given
            // content manager.
            modelAsset = new ModelAsset(ModelAssetFile, content);
        }

        /// <summary>
        /// Virtual method for update, use this to implement base functionality for all objects
        /// and derive objcets for calling it for derived objects.
        /// </summary>
        /// <param name="gameTime"></param>
        public virtual void Update(GameTime gameTime)
        {
            // Animation is skipped while the asset is not loaded, has no model, or has no clips,
            // so Update is safe to call before LoadContent.
            if (modelAsset != null && modelAsset.CrosswalkModel != null && modelAsset.Animations != null && modelAsset.Animations.Count > 0 &&
                modelAsset.Animations.Count > 0)
            {
                // Only the first clip is advanced, by the frame's elapsed time at rate 1.0.
                modelAsset.Animations[0].PlayBack(gameTime.ElapsedGameTime, 1.0f);
            }
        }


        /// <summary>
        /// Virtual method for draw, use this to implement base functionality for all objects
        /// and derive objcets for calling it for derived objects.
        /// </summary>
        /// <param name="gameTime"></param>
        virtual public void Draw(GameTime gameTime)
        {
            // The model and the cached transform are passed by ref, so this draws with the matrix
            // set by the last Position assignment.
            GameGlobals.DrawModel(ref modelAsset.CrosswalkModel, ref transformMatrix, color);
        }
    }
}
