/*
 * Sets up a smoke particle system for exploding asteroids by filling in its settings from the
 * ParticleSystem base. It holds no state of its own, and InitializeSettings only writes values
 * into the settings object it is handed. The smoke is a grey range of 64 to 128 at a constant
 * alpha of 192, and every particle ends larger than it starts, since the end sizes of 15 to 25 all
 * exceed the start sizes of 5 to 10.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;

namespace Old_Space
{
    class AsteroidExplosion : ParticleSystem
    {
        public AsteroidExplosion(Game game) : base(game)
        {
        }

        protected override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = "SmokeTexture";

            settings.MaxParticles = 50;

            settings.Duration = TimeSpan.FromSeconds(2);

            settings.DurationRandomness = 3;

            settings.EmitterVelocitySensitivity = 0.1f;

            settings.MinHorizontalVelocity = -1;
            settings.MaxHorizontalVelocity = 1;

            settings.MinVerticalVelocity = -1;
            settings.MaxVerticalVelocity = 1;

            settings.MinColor = new Color(64, 64, 64, 192);
            settings.MaxColor = new Color(128, 128, 128, 192);

            settings.MinRotateSpeed = -1;
            settings.MaxRotateSpeed = 1;

            settings.MinStartSize = 5;
            settings.MaxStartSize = 10;

            settings.MinEndSize = 15;
            settings.MaxEndSize = 25;

            settings.MinPositionOffset = -3;
            settings.MaxPositionOffset = 3;

        }
    }
}
