#region Using Statements
using System.Collections.Generic;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
#endregion

namespace Old_Space
{
    /// <summary>
    /// A game component for updating and drawing bullets.
    /// </summary>
    public class WeaponFireManager : Microsoft.Xna.Framework.DrawableGameComponent
    {
        #region Fields


        /// <summary>
        /// List of the 'shot' objects--they store the position and velocity of
        /// each individual shot.
        /// </summary>
        List<WeaponFire> shots;

        /// <summary>
        /// A reference to the particles used by the shots, so we can cause
        /// collision explosion effects.
        /// </summary>
        ParticleManager particles;

        #endregion

        #region Initialization

        /// <summary>
        /// The constructor takes a reference to the main game and the particle
        /// manager, stores references to them, and sets up the bullets.
        /// </summary>
        public WeaponFireManager(Game game, ParticleManager particles)
            : base(game)
        {
            shots = new List<WeaponFire>();
            this.particles = particles;
        }


        #endregion

        #region Accessors

        /// <summary>
        /// A public property to let other code read our list of bullets.
        /// </summary>
        public List<WeaponFire> Shots { get { return shots; } }



        WeaponFire proj;
        /// <summary>
        /// Fire a shot in the direction given.
        /// </summary>
        public void FireShot(Model shot, Vector3 velocity, float duration, float damage, int playerIndex, Vector3 shotColor, int asteroidIndex, int playerTargetIndex, bool ishunter, bool targetishunter)
        {
            proj = new WeaponFire();
                        
            proj.Initialize(
                    velocity,
                    damage,
                    duration,
                    playerIndex,
                    shotColor,
                    asteroidIndex,
                    playerTargetIndex,
                    ishunter,
                    targetishunter
                    );

            proj.LoadContent(Game, shot);
            shots.Add(proj);

        }

        #endregion

        #region Update and Draw

        /// <summary>
        /// Update all living shots, and remove expired shots from the list.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            Vector3 boom;
            // Update the shots.
            for (int i = 0; i < shots.Count; i++)
            {
                if (!shots[i].Update(gameTime))
                {
                    //Explosion effect
                    boom = shots[i].Position;
                    if (shots[i].ShowExplosion == true)
                    {
                        Vector3 vp = shots[i].Position - GameGlobals.players[0].ship.Position;
                        if (vp.Length() < 110)
                        {
                            particles.CreateExplosion(boom, shots[i].Velocity);
                            MusicManager.Play(GameGlobals.soundExplosionWeapon);
                        }
                    }

                    //Fire the ship explosion
                    if (shots[i].ShowBigExplosion == true)
                    {
                        Vector3 vp = shots[i].Position - GameGlobals.players[0].ship.Position;
                        if (vp.Length() < 200)
                        {
                            particles.CreateBigExplosion(shots[i].Target);
                            MusicManager.Play(GameGlobals.soundExplosionShip);
                        }
                    }
                    //fire the asteroid explosion
                    else if (shots[i].ShowAsteroidExplosion == true)
                    {
                        Vector3 vp = shots[i].Position - GameGlobals.players[0].ship.Position;
                        if (vp.Length() < (110))
                        {
                            particles.CreateAsteroidExplosion(shots[i].Target);
                            MusicManager.Play(GameGlobals.soundExplosionAsteroid);
                        }
                    }

                    shots.RemoveAt(i);
                    i--;
                }
            }

        }


        /// <summary>
        /// Draw each shot near the player's ship.
        /// </summary>
        public void Draw(GameTime gameTime)
        {
            foreach (WeaponFire shot in shots)
            {
                if ((shot.Position - GameGlobals.players[0].ship.Position).Length() < (200))
                {
                    shot.Draw(gameTime);
                }
            }

        }

        #endregion
    }
}
