/*
 * Sets up a particle system for large fiery explosion clouds using fixed values. It allows up to
 * 50 smoke-textured particles that live about two seconds, spread in every direction, swell as
 * they age and blend additively.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Old_Space
{
    /// <summary>
    /// Custom particle system for creating an explosion effect. This derives from
    /// the ParticleSystem base class, overriding the InitializeSettings
    /// method to specify the exact values used to get the explosion look.
    /// </summary>
    class ExplosionBig : ParticleSystem
    {
        public ExplosionBig(Game game)
            : base(game)
        {
        }

        protected override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = "SmokeTexture";

            settings.MaxParticles = 50;

            settings.Duration = TimeSpan.FromSeconds(2);
            settings.DurationRandomness = 1;

            // Horizontal and vertical speeds each range from -8 to 8, so particles drift outward
            // in any direction from the burst.
            settings.MinHorizontalVelocity = -8;
            settings.MaxHorizontalVelocity = 8;

            settings.MinVerticalVelocity = -8;
            settings.MaxVerticalVelocity = 8;

            settings.EndVelocity = -.5f;

            // Each particle's colour falls between a dark and a bright orange-brown.
            settings.MinColor = new Color(128,64,32);
            settings.MaxColor = new Color(255, 128, 64);

            settings.MinRotateSpeed = -1;
            settings.MaxRotateSpeed = 1;

            // Particles start at 32 to 64 and end at 128 to 192, so the cloud grows several times
            // larger over its life.
            settings.MinStartSize = 32;
            settings.MaxStartSize = 64;

            settings.MinEndSize = 128;
            settings.MaxEndSize = 192;

            // Use additive blend because explosions are fiery.
            settings.MinPositionOffset = -6;
            settings.MaxPositionOffset = 6;
            settings.SourceBlend = Blend.SourceAlpha;
            settings.DestinationBlend = Blend.One;
        }
    }
}
