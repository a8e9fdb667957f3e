/*
 * Builds a game object from a model asset name and a name, places it at the given start position,
 * and holds public turn and velocity fields while reporting a maximum speed of zero.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using XSIXNARuntime;

namespace Old_Space
{
    class BasicModel : GameObject
    {
        public float CurrentRotationInput = 0;
        public float CurrentVelocity = 0;
        public float TurnSpeed = .06f;
        public override float MaxSpeed
        {
            get
            {
                // MaxSpeed stays constant at zero, whatever values the velocity or rotation fields
                // hold.
                return 0;
            }
        }

        //Used when spawning player, not for redeployement!
        public BasicModel(Vector3 startposition, string modelAssetName, string name)
            : base(modelAssetName, name)
            
        {
            this.Position = startposition;
        }
    }
}
