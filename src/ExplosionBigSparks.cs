/*
 * Sets up a ParticleSystem for an explosion's big sparks by filling its settings in the
 * InitializeSettings override: up to 50 particles lasting about two seconds, flung in any
 * direction, between yellow and orange, and growing as they age.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace Old_Space
{
    class ExplosionBigSparks : ParticleSystem
    {
        public ExplosionBigSparks(Game game)
            : base(game)
        {
        }

        protected override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = "ParticleTexture";

            settings.MaxParticles = 50;

            settings.Duration = TimeSpan.FromSeconds(2);

            settings.DurationRandomness = 6;

            settings.EmitterVelocitySensitivity = 0.01f;

            // Both axes range from -8 to 8, so sparks can leave at any angle.
            settings.MinHorizontalVelocity = -8;
            settings.MaxHorizontalVelocity = 8;

            settings.MinVerticalVelocity = -8;
            settings.MaxVerticalVelocity = 8;

            settings.EndVelocity = 1;

            settings.MinColor = new Color(255, 255, 0, 255);
            // The two ends are yellow (255, 255, 0) and orange (255, 128, 0); only green differs
            // between them.
            settings.MaxColor = new Color(255, 128, 0, 255);

            settings.MinRotateSpeed = 0;
            settings.MaxRotateSpeed = 0;

            settings.MinStartSize = .125f;
            settings.MaxStartSize = .25f;

            // End sizes are twice the start sizes (.25-.5 against .125-.25), so each spark grows.
            settings.MinEndSize = .25f;
            settings.MaxEndSize = .5f;

            settings.MinPositionOffset = -3;
            settings.MaxPositionOffset = 3;
        }
    }
}
