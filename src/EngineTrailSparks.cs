/*
 * Defines a particle system for short-lived engine sparks. Each spark lives around 0.2 seconds,
 * drifts slowly and spins. Its color falls between yellow and orange, and it grows from size 1 to
 * 2–4. At most 300 sparks are alive at once.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Xml.Serialization;

namespace Old_Space
{
    class EngineTrailSparks : ParticleSystem
    {
        public EngineTrailSparks(Game game)
            : base(game)
        {

        }

        protected override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = "ParticleTexture";
            settings.MaxParticles = 300;
            settings.Duration = TimeSpan.FromSeconds(0.2);
            // DurationRandomness of 2 lets each spark's lifetime vary around the 0.2-second
            // Duration, so the sparks do not all vanish on the same frame.
            settings.DurationRandomness = 2;
            settings.EmitterVelocitySensitivity = 0.05f;
            settings.MinHorizontalVelocity = -0.25f;
            settings.MaxHorizontalVelocity = 0.25f;
            settings.MinVerticalVelocity = -0.25f;
            settings.MaxVerticalVelocity = 0.25f;
            settings.MinColor = new Color(255, 255, 0, 255);
            settings.MaxColor = new Color(255, 128, 0, 255);
            settings.MinRotateSpeed = -4;
            settings.MaxRotateSpeed = 4;
            settings.MinStartSize = 1;
            settings.MaxStartSize = 1;
            settings.MinEndSize = 2;
            settings.MaxEndSize = 4;
            settings.MinPositionOffset = -0.1f;
            settings.MaxPositionOffset = 0.1f;

        }
    }
}
