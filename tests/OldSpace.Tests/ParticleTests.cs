/*
 * Checks the particle manager's pools directly on the fixture's game, reading each system's
 * private count through MenuTests.Get. One test fills the asteroid explosion pool, then steps game
 * time past the shortest and longest particle lifetimes to watch particles retire. The other sends
 * one weapon pulse per faction and checks that each pulse lands in its own system.
 */
using System;
using Microsoft.Xna.Framework;
using Old_Space;
using XSIXNARuntime;
using Xunit;

namespace OldSpace.Tests
{
    [Collection("Game")]
    public class ParticleTests
    {
        readonly GameFixture game;

        public ParticleTests(GameFixture game)
        {
            this.game = game;
        }

        [Fact]
        public void AnExplosionFillsItsPoolAndItsParticlesRetireWhenTheirLifeIsOver()
        {
            game.Run(() =>
            {
                // A new manager per test, so every count starts at zero.
                ParticleManager particles = new ParticleManager(game.Game);
                particles.Initialize();
                // A camera container is set because Draw is called later in the test.
                particles.Camera = new XSISASContainer();
                ParticleSystem debris = MenuTests.Get<AsteroidExplosion>(particles, "asteroidExplosion");

                particles.CreateAsteroidExplosion(Vector3.Zero);
                // 256 are added to a pool of 50: the pool fills and the rest are dropped.
                Assert.Equal(50, MenuTests.Get<int>(debris, "count"));

                // Lifetimes run from 0.5 s to 2 s (Duration 2 s, DurationRandomness 3).
                particles.Update(new GameTime(TimeSpan.FromSeconds(0.4), TimeSpan.FromSeconds(0.4)));
                particles.Draw(new GameTime(TimeSpan.FromSeconds(0.4), TimeSpan.Zero));
                Assert.Equal(50, MenuTests.Get<int>(debris, "count"));

                // At 1.3 s total, particles whose lifetimes fall between 0.5 and 1.3 s have
                // retired and the longer-lived ones remain, so the count is strictly between 0 and
                // 50.
                particles.Update(new GameTime(TimeSpan.FromSeconds(1.3), TimeSpan.FromSeconds(0.9)));
                int left = MenuTests.Get<int>(debris, "count");
                Assert.InRange(left, 1, 49);

                // 2.1 s is past the 2 s longest lifetime, so the pool is empty.
                particles.Update(new GameTime(TimeSpan.FromSeconds(2.1), TimeSpan.FromSeconds(0.8)));
                Assert.Equal(0, MenuTests.Get<int>(debris, "count"));
            });
        }

        [Fact]
        public void EachFactionsWeaponPulseGoesToItsOwnSystem()
        {
            game.Run(() =>
            {
                ParticleManager particles = new ParticleManager(game.Game);
                particles.Initialize();
                string[] pulses = { "weaponPulseCyprus", "weaponPulseDenali", "weaponPulseFiji", "weaponPulseMatterhorn" };
                // Pulses accumulate: after faction f, systems 0 to f hold one particle each and
                // the rest hold none. For faction 1, that is counts 1, 1, 0, 0.
                for (int faction = 0; faction < 4; faction++)
                {
                    particles.CreateWeaponPulse(Vector3.Zero, faction);
                    for (int i = 0; i < 4; i++)
                        Assert.Equal(i <= faction ? 1 : 0, MenuTests.Get<int>(MenuTests.Get<ParticleSystem>(particles, pulses[i]), "count"));
                }
            });
        }
    }
}
