/*
 * Sets up a particle system for short, stationary glowing pulses. Its colour range and particle
 * size come from the constructor. InitializeSettings reads the three fields the constructor
 * stores, so the same class can give pulses of any colour and scale.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Old_Space
{
    /// <summary>
    /// Custom particle system for creating a weapon pulse effect. This derives from
    /// the ParticleSystem base class, overriding the InitializeSettings
    /// method to specify the exact values used to get the weapon pulse look.
    /// </summary>
    class WeaponPulse : ParticleSystem
    {
        Color minColor;
        Color maxColor;
        float particleSize;
        public WeaponPulse(Game game, Color mincolor, Color maxcolor, float size)
            : base(game)
        {
            minColor = mincolor;
            maxColor = maxcolor;
            particleSize = size;
        }

        protected override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = "ParticleFireTexture";

            settings.MaxParticles = 1000;

            // Each particle lives about 0.025 seconds, so a pulse shows as a brief flash rather
            // than a lasting glow.
            settings.Duration = TimeSpan.FromSeconds(.025f);
            settings.DurationRandomness = 1;

            // All horizontal, vertical and end velocities are zero, so particles stay where they
            // are emitted, apart from the ±0.1 position offset.
            settings.MinHorizontalVelocity = 0;
            settings.MaxHorizontalVelocity = 0;

            settings.MinVerticalVelocity = 0;
            settings.MaxVerticalVelocity = 0;

            settings.EndVelocity = 0;

            settings.MinColor = minColor;
            settings.MaxColor =maxColor;

            settings.MinRotateSpeed = -2;
            settings.MaxRotateSpeed = 2;

            // Start and end sizes are both a quarter of the given size, so particles never grow or
            // shrink; a size of 8 gives 2 at both ends.
            settings.MinStartSize = particleSize/4;
            settings.MaxStartSize = particleSize/4;

            settings.MinEndSize = particleSize/4;
            settings.MaxEndSize = particleSize/4;

            settings.MinPositionOffset = -.1f;
            settings.MaxPositionOffset = .1f;
            // Source-alpha over One adds each particle's colour to what is behind it, so
            // overlapping pulses brighten rather than cover each other.
            settings.SourceBlend = Blend.SourceAlpha;
            settings.DestinationBlend = Blend.One;
        }
    }
}
