/*
 * Spawns particles at a steady rate along the path an object moves between frames, and feeds each
 * one to every particle system given to the constructor. Call Update once per frame with the new
 * position. Time that is too short for the next particle is carried over in timeLeftOver, so the
 * rate holds whatever the frame length. Each particle's position is interpolated between the old
 * and new positions, so a fast mover leaves an even trail instead of clumps.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;

namespace Old_Space
{
    public class ParticleEmitter
    {
        private float timeBetweenParticles;
        private Vector3 previousPosition;
        private float timeLeftOver;
        private List<ParticleSystem> particleSystems;

        /// <summary>
        /// Creates a new particle emitter
        /// </summary>
        public ParticleEmitter(float particlesPerSecond, Vector3 initialPosition, params ParticleSystem[] particleSystems)
        {
            this.particleSystems = new List<ParticleSystem>();
            for (int i = 0; i < particleSystems.Length; i++)
            {
                this.particleSystems.Add(particleSystems[i]);
            }
            // This is the spacing between particles in seconds: 20 per second gives 0.05. A rate
            // of zero gives float infinity, so the loop in Update never runs and no particles are
            // emitted.
            timeBetweenParticles = 1.0f / particlesPerSecond;
            previousPosition = initialPosition;
        }

        /// <summary>
        /// Updates the particle emitter
        /// </summary>
        public void Update(GameTime gameTime, Vector3 newPosition)
        {
            if (gameTime == null)
            {
                throw new ArgumentNullException("gameTime");
            }
            float elapsedTime = (float)gameTime.ElapsedGameTime.TotalSeconds;
            // A zero-length frame is skipped so the velocity and mu divisions never divide by
            // zero. The position is still recorded below.
            if (elapsedTime > 0)
            {
                Vector3 velocity = (newPosition - previousPosition) / elapsedTime;
                // For example, with spacing 0.05, 0.02 carried over and a 0.1 s frame, 0.12 s is
                // spent. currentTime starts at -0.02, so particles land at 0.03 (mu 0.3) and 0.08
                // (mu 0.8), and 0.02 carries over again.
                float timeToSpend = timeLeftOver + elapsedTime;
                float currentTime = -timeLeftOver;
                // The comparison is strict, so time exactly equal to one spacing waits for the
                // next frame.
                while (timeToSpend > timeBetweenParticles)
                {
                    currentTime += timeBetweenParticles;
                    timeToSpend -= timeBetweenParticles;
                    float mu = currentTime / elapsedTime;
                    Vector3 pos = Vector3.Lerp(previousPosition, newPosition, mu);
                    for (int i = 0; i < particleSystems.Count; i++)
                    {
                        particleSystems[i].AddParticle(pos, velocity);
                    }
                }
                timeLeftOver = timeToSpend;
            }
            previousPosition = newPosition;
        }
    }
}
