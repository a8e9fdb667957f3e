/*
 * Sets up a particle system for the fire of an explosion: up to 50 orange-red puffs drawn with the
 * smoke texture. Each puff lives briefly, spins slowly and grows a little as it ages. Additive
 * blending makes overlapping puffs brighten.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Old_Space
{
    /// <summary>
    /// Custom particle system for creating the fire part of an explosion.
    /// </summary>
    class ExplosionFire : ParticleSystem
    {
        public ExplosionFire(Game game)
            : base(game)
        { }

        protected override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = "SmokeTexture";

            settings.MaxParticles = 50;

            settings.Duration = TimeSpan.FromSeconds(0.4);

            settings.DurationRandomness = 1;

            settings.MinHorizontalVelocity = -10;
            settings.MaxHorizontalVelocity = 1.0f;

            settings.MinVerticalVelocity = -1.0f;
            settings.MaxVerticalVelocity = 1.0f;

            settings.EndVelocity = 1.0f;

            // Each particle's tint falls between these two colours, which range from dark to
            // bright orange.
            settings.MinColor = new Color(128, 64, 32);
            settings.MaxColor = new Color(255, 128, 64);

            settings.MinRotateSpeed = -1;
            settings.MaxRotateSpeed = 1;

            // Start sizes of 4–6 against end sizes of 6–8 mean each puff swells over its life.
            settings.MinStartSize = 4;
            settings.MaxStartSize = 6;

            settings.MinEndSize = 6;
            settings.MaxEndSize = 8;

            // A small random offset of up to 1.5 either way scatters the puffs around the spawn
            // point.
            settings.MinPositionOffset = -1.5f;
            settings.MaxPositionOffset = 1.5f;

            // Use additive blending.
            settings.SourceBlend = Blend.SourceAlpha;
            // With SourceAlpha onto One, each particle's colour is added to what is already drawn,
            // so dense overlaps trend toward white.
            settings.DestinationBlend = Blend.One;
        }
    }
}
