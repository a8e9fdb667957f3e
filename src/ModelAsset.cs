/*
 * Loads a model through a ContentManager and gathers every animation stored in its Tag as
 * XSIAnimationData. Each animation is bound to the model's bones, and the animation data's bones
 * are then resolved against the same model.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

using XSIXNARuntime;

namespace Old_Space
{
    public class ModelAsset
    {
        public Model CrosswalkModel; 

        public int AnimationIndex;
        public int OldAnimationIndex;
        public List<XSIAnimationContent> Animations;
        public string FilePath;

        public ModelAsset(string AssetPath, ContentManager content)
        {                        
            // Loading runs before FilePath is assigned, so if Load throws, construction fails and
            // no path is recorded.
            LoadContent(AssetPath, content);
            this.FilePath = AssetPath;
        }

        public void LoadContent(string AssetPath, ContentManager content)
        {
            CrosswalkModel = content.Load<Model>(AssetPath);

            // A new list is created on each LoadContent call, so reloading replaces the earlier
            // animations instead of adding to them.
            Animations = new List<XSIAnimationContent>();

            //load animations, we load all in case we want to switch later
            XSIAnimationData animData = CrosswalkModel.Tag as XSIAnimationData;
            // If the Tag holds no XSIAnimationData, the animation list stays empty.
            if (animData != null)
            {
                foreach (KeyValuePair<string, XSIAnimationContent> animContentPair in animData.RuntimeAnimationContentDictionary)
                {
                    animContentPair.Value.BindModelBones(CrosswalkModel);
                    Animations.Add(animContentPair.Value);
                }
                animData.ResolveBones(CrosswalkModel);
            }
        }
    }
}
