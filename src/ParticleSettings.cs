/*
 * Holds the values that describe one kind of particle. Each ParticleSystem subclass fills these in
 * from its InitializeSettings override; the base system then reads them when it loads its texture,
 * sizes its pool, spawns particles and draws them. Every Min/Max pair is a range that each new
 * particle picks a random value from. Fields left alone keep the defaults below.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Old_Space
{
    /// <summary>
    /// Settings for one particle system, written by the subclasses' InitializeSettings.
    /// </summary>
    public class ParticleSettings
    {
        #region Texture and pool

        /// <summary>
        /// Asset name of the particle texture, loaded through the game's content manager.
        /// </summary>
        public string TextureName = null;

        /// <summary>
        /// Most particles alive at once. Particles added while the pool is full are dropped.
        /// </summary>
        public int MaxParticles = 100;

        #endregion

        #region Lifetime

        /// <summary>
        /// How long a particle lives when its duration random value is zero.
        /// </summary>
        public TimeSpan Duration = TimeSpan.FromSeconds(1);

        /// <summary>
        /// Shortens lifetimes at random: a particle lives Duration / (1 + r * DurationRandomness)
        /// for a random r from 0 to 1, so 0 gives every particle the full Duration.
        /// </summary>
        public float DurationRandomness = 0;

        #endregion

        #region Motion

        /// <summary>
        /// How much of the velocity passed to AddParticle the particle keeps: 1 moves with the
        /// emitter, 0 ignores it.
        /// </summary>
        public float EmitterVelocitySensitivity = 1;

        /// <summary>
        /// Range of the random speed added in a random direction of the X-Z plane.
        /// </summary>
        public float MinHorizontalVelocity = 0;
        public float MaxHorizontalVelocity = 0;

        /// <summary>
        /// Range of the random speed added along Y.
        /// </summary>
        public float MinVerticalVelocity = 0;
        public float MaxVerticalVelocity = 0;

        /// <summary>
        /// Fraction of its starting velocity a particle has left at the end of its life: 1 keeps
        /// a constant speed, 0 slows it to a stop, and negative values turn it back.
        /// </summary>
        public float EndVelocity = 1;

        /// <summary>
        /// Range of the random offset added to each axis of the spawn position.
        /// </summary>
        public float MinPositionOffset = 0;
        public float MaxPositionOffset = 0;

        #endregion

        #region Appearance

        /// <summary>
        /// Range each particle's tint is picked from. The alpha fades to zero over its life.
        /// </summary>
        public Color MinColor = Color.White;
        public Color MaxColor = Color.White;

        /// <summary>
        /// Range of the spin speed, in radians per second.
        /// </summary>
        public float MinRotateSpeed = 0;
        public float MaxRotateSpeed = 0;

        /// <summary>
        /// Range of the world-space width a particle starts with.
        /// </summary>
        public float MinStartSize = 1;
        public float MaxStartSize = 1;

        /// <summary>
        /// Range of the world-space width a particle ends with.
        /// </summary>
        public float MinEndSize = 1;
        public float MaxEndSize = 1;

        /// <summary>
        /// Blend factors for the particle colour and the colour behind it. The default is plain
        /// alpha blending; SourceAlpha onto One is additive.
        /// </summary>
        public Blend SourceBlend = Blend.SourceAlpha;
        public Blend DestinationBlend = Blend.InverseSourceAlpha;

        #endregion
    }
}
