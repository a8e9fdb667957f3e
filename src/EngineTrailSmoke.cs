using System;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework;

namespace Old_Space
{
    /// <summary>
    /// Custom particle system for creating the engine trail smoke effect.
    /// </summary>
    class EngineTrailSmoke : ParticleSystem
    {
        public EngineTrailSmoke(Game game)
            : base(game)
        { }
        protected override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = "SmokeTexture";

            settings.MaxParticles = 300;

            settings.Duration = TimeSpan.FromSeconds(0.2);
            settings.DurationRandomness = 3;

            // Engine trail smoke usually doesn't move around with the emitter (ideally)
            settings.EmitterVelocitySensitivity = 0.2f;

            settings.MinHorizontalVelocity = 0;
            settings.MaxHorizontalVelocity = 0;

            settings.MinVerticalVelocity = 0;
            settings.MaxVerticalVelocity = 0;
            

            //Set the transparency lower, to be more transparent
            settings.MinColor = new Color(64, 64, 64, 192);
            settings.MaxColor = new Color(128, 128, 128, 192);

            settings.MinRotateSpeed = -1;
            settings.MaxRotateSpeed = 1;

            

            settings.MinStartSize = 4;
            settings.MaxStartSize = 8;

            settings.MinEndSize = 8;
            settings.MaxEndSize = 12;

            // Particle2D's for Explosions look best with small random offsets
            settings.MinPositionOffset = -1;
            settings.MaxPositionOffset = 1;
        }
    }
}
