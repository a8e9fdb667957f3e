/*
 * Sets up small yellow-to-orange sparks for asteroid explosions: up to 50, each lasting around a
 * second with wide random variation. They drift slowly in all directions and spin fast. Every
 * spark shrinks from size 4 to 2, and no blend mode is set here.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace Old_Space
{
    class AsteroidExplosionSparks: ParticleSystem
    {
        public AsteroidExplosionSparks(Game game)
            : base(game)
        { }

        protected override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = "ParticleTexture";

            settings.MaxParticles = 50;

            settings.Duration = TimeSpan.FromSeconds(1);

            settings.DurationRandomness = 2;

            settings.EmitterVelocitySensitivity = 0.01f;

            // Horizontal and vertical ranges are both ±2, so the sparks spread evenly around the
            // spawn point.
            settings.MinHorizontalVelocity = -2;
            settings.MaxHorizontalVelocity = 2;

            settings.MinVerticalVelocity = -2;
            settings.MaxVerticalVelocity = 2;

            settings.MinColor = new Color(255, 255, 0, 255);
            settings.MaxColor = new Color(255, 128, 0, 255);

            settings.MinRotateSpeed = -4;
            settings.MaxRotateSpeed = 4;

            // With min equal to max, every spark starts at exactly 4 and ends at exactly 2.
            settings.MinStartSize = 4;
            settings.MaxStartSize = 4;

            settings.MinEndSize = 2;
            settings.MaxEndSize = 2;

            // An offset of ±0.1 keeps the sparks almost on the exact spawn point.
            settings.MinPositionOffset = -0.1f;
            settings.MaxPositionOffset = 0.1f;
        }
    }
}
