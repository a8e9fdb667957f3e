// Stands in for XSIXNARuntime, the Softimage XSI model runtime for XNA, which is not served:
// the SAS container (camera, point lights, model/view/projection matrices handed to effects)
// and the animation data an XSI content processor put in Model.Tag. The models here are
// placeholder meshes built by MonoGame's model processor with BasicEffect, so Model.Tag holds
// no XSIAnimationData and the animation types only have to be plain and safe.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace XSIXNARuntime
{
    public class XSISASCamera
    {
        public Vector3 Position;
        // X is the near clipping plane distance, Y the far one.
        public Vector2 NearFarClipping;
    }

    public class XSISASPointLight
    {
        public Vector4 Color;
        public Vector4 Position;
        public float Range;
    }

    // Callers set the public fields (Model, View and Projection are fields because callers pass
    // them by ref), then call ComputeModel / ComputeViewAndProjection; SetEffectParameterValue
    // hands effects the values as they were at the last compute.
    public class XSISASContainer
    {
        public XSISASCamera Camera = new XSISASCamera();
        public List<XSISASPointLight> PointLights = new List<XSISASPointLight>();
        public Matrix Model = Matrix.Identity;
        public Matrix View = Matrix.Identity;
        public Matrix Projection = Matrix.Identity;

        private Matrix model = Matrix.Identity;
        private Matrix view = Matrix.Identity;
        private Matrix projection = Matrix.Identity;

        public void ComputeModel()
        {
            model = Model;
        }

        // A perspective Projection is rebuilt with the camera's near and far clipping planes,
        // keeping its field of view and aspect ratio; View is used as it was set.
        public void ComputeViewAndProjection()
        {
            float near = Camera.NearFarClipping.X;
            float far = Camera.NearFarClipping.Y;
            if (Projection.M34 == -1.0f && Projection.M11 > 0 && Projection.M22 > 0 && near > 0 && far > near)
            {
                float fieldOfView = 2.0f * (float)Math.Atan(1.0 / Projection.M22);
                float aspectRatio = Projection.M22 / Projection.M11;
                Projection = Matrix.CreatePerspectiveFieldOfView(fieldOfView, aspectRatio, near, far);
            }
            view = View;
            projection = Projection;
        }

        // Sets an effect parameter named like one of the container's values from that value;
        // a null parameter (the effect has none of that name) or one the container holds no
        // value for is left alone.
        public void SetEffectParameterValue(EffectParameter parameter)
        {
            if (parameter == null)
            {
                return;
            }
            switch (parameter.Name)
            {
                case "Model":
                    parameter.SetValue(model);
                    break;
                case "View":
                    parameter.SetValue(view);
                    break;
                case "Projection":
                    parameter.SetValue(projection);
                    break;
                case "lightpos0":
                    if (PointLights.Count > 0)
                    {
                        SetVector(parameter, PointLights[0].Position);
                    }
                    break;
                case "lightcol0":
                    if (PointLights.Count > 0)
                    {
                        SetVector(parameter, PointLights[0].Color);
                    }
                    break;
            }
        }

        private static void SetVector(EffectParameter parameter, Vector4 value)
        {
            if (parameter.ColumnCount == 3)
            {
                parameter.SetValue(new Vector3(value.X, value.Y, value.Z));
            }
            else
            {
                parameter.SetValue(value);
            }
        }
    }

    // The skinning data of an XSI model. ResolveBones ties it to the model's bones;
    // ComputeBoneTransforms takes the model's absolute bone transforms as the bone matrices.
    public class XSIAnimationData
    {
        private Dictionary<string, XSIAnimationContent> runtimeAnimationContentDictionary = new Dictionary<string, XSIAnimationContent>();
        private Matrix[] boneTransforms;

        public Dictionary<string, XSIAnimationContent> RuntimeAnimationContentDictionary
        {
            get { return runtimeAnimationContentDictionary; }
        }

        public Matrix[] BoneTransforms
        {
            get { return boneTransforms; }
        }

        public void ResolveBones(Model model)
        {
            boneTransforms = new Matrix[model.Bones.Count];
        }

        public void ComputeBoneTransforms(Matrix[] transforms)
        {
            if (boneTransforms == null)
            {
                return;
            }
            Array.Copy(transforms, boneTransforms, Math.Min(transforms.Length, boneTransforms.Length));
        }
    }

    // One animation clip. No clip carries keys here, so playing one moves no bone; it only
    // advances the clip's time once the clip is bound to a model.
    public class XSIAnimationContent
    {
        private Model model;
        private TimeSpan time;

        public void BindModelBones(Model model)
        {
            this.model = model;
        }

        public void PlayBack(TimeSpan elapsed, float speed)
        {
            if (model == null)
            {
                return;
            }
            time += TimeSpan.FromTicks((long)(elapsed.Ticks * speed));
        }
    }
}
