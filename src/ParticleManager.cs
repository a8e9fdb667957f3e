/*
 * Owns the game's particle systems and gives gameplay code one place to spawn effects: explosions,
 * asteroid debris, engine-trail emitters and faction weapon pulses. The constructor builds the
 * systems and registers them in one list. As a game component, the manager then forwards
 * Initialize, Update and Draw to every listed system in list order, and the Camera setter pushes
 * one camera to all of them. The Create methods only queue particles into a chosen system, with a
 * fixed count per effect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using XSIXNARuntime;

namespace Old_Space
{
    public class ParticleManager : DrawableGameComponent
    {

        ExplosionFire explosionFire;
        ExplosionBig explosionBig;
        ExplosionBigSparks explosionBigSparks;
        EngineTrailSmoke engineTrailSmoke;
        EngineTrailSparks engineTrailSparks;
        AsteroidExplosion asteroidExplosion;
        AsteroidExplosionSparks asteroidExplosionSparks;

        WeaponPulse weaponPulseCyprus;
        WeaponPulse weaponPulseDenali;
        WeaponPulse weaponPulseFiji;
        WeaponPulse weaponPulseMatterhorn;

        /// <summary>
        /// Sets the iteration order for Initialize, Update, Draw and the Camera setter, so systems
        /// later in the list are drawn after earlier ones.
        /// </summary>
        List<ParticleSystem> particleSystems;

        private XSISASContainer camera;
        public XSISASContainer Camera
        {
            get { return camera; }
            set 
            { 
                // Only systems already in the list receive the camera. All eleven are added in the
                // constructor, so any set after construction reaches each of them.
                camera = value;
                for (int i = 0; i < particleSystems.Count; i++)
                {
                    particleSystems[i].Camera = camera;
                }
            }
        }

        public ParticleManager(Game game)
            : base(game)
        {
            particleSystems = new List<ParticleSystem>();
            
            // The systems are built with GameGlobals.game rather than the game argument, so that
            // global must already be set when the manager is constructed.
            explosionFire = new ExplosionFire(GameGlobals.game);
            explosionBig = new ExplosionBig(GameGlobals.game);
            explosionBigSparks = new ExplosionBigSparks(GameGlobals.game);
            asteroidExplosion = new AsteroidExplosion(GameGlobals.game);
            asteroidExplosionSparks = new AsteroidExplosionSparks(GameGlobals.game);
            engineTrailSmoke = new EngineTrailSmoke(GameGlobals.game);
            engineTrailSparks = new EngineTrailSparks(GameGlobals.game);
            weaponPulseCyprus = new WeaponPulse(GameGlobals.game, GameGlobals.colorCyprusMin, GameGlobals.colorCyprus, 8);
            weaponPulseDenali = new WeaponPulse(GameGlobals.game, GameGlobals.colorDenaliMin, GameGlobals.colorDenali, 8);
            weaponPulseFiji = new WeaponPulse(GameGlobals.game, GameGlobals.colorFijiMin, GameGlobals.colorFiji, 8);
            weaponPulseMatterhorn = new WeaponPulse(GameGlobals.game, GameGlobals.colorMatterhornMin, GameGlobals.colorMatterhorn, 8);

            particleSystems.Add(explosionFire);
            particleSystems.Add(explosionBig);
            particleSystems.Add(explosionBigSparks);
            particleSystems.Add(asteroidExplosion);
            particleSystems.Add(asteroidExplosionSparks);
            particleSystems.Add(engineTrailSmoke);
            particleSystems.Add(engineTrailSparks);
            particleSystems.Add(weaponPulseCyprus);
            particleSystems.Add(weaponPulseDenali);
            particleSystems.Add(weaponPulseFiji);
            particleSystems.Add(weaponPulseMatterhorn);
        }

        public override void Initialize()
        {
            // Go through all our particle systems and Initialize.
            for (int i = 0; i < particleSystems.Count; i++)
            {
                // Each system is initialized before base.Initialize, which in XNA goes on to call
                // LoadContent.
                particleSystems[i].Initialize();
            }
            
            base.Initialize();
        }

        protected override void LoadContent()
        {
            base.LoadContent();
        }

        public override void Update(GameTime gameTime)
        {
            // update all our particle systems
            for (int i = 0; i < particleSystems.Count; i++)
            {
                particleSystems[i].Update(gameTime);
            }

            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {

            for (int i = 0; i < particleSystems.Count; i++)
            {
                particleSystems[i].Draw(gameTime);
            }

            base.Draw(gameTime);
        }

        // big explosion
        public void CreateBigExplosion(Vector3 position)
        {
            // Adds 128 fire particles and 256 sparks, all at one point with a zero velocity passed
            // in, so each call adds 384 particles.
            for (int i = 0; i < 128; i++)
            {
                explosionBig.AddParticle(position, Vector3.Zero);
            }

            for (int i = 0; i < 256; i++)
            {
                explosionBigSparks.AddParticle(position, Vector3.Zero);
            }
        }

        public ParticleEmitter CreateEngineEmitter(Vector3 position)
        {
            // Returns a new emitter on each call, tied to engineTrailSparks with the value 128.
            // The manager keeps no reference to it, so the caller holds it.
            return new ParticleEmitter(128.0f, position, engineTrailSparks);
        }

        /// <summary>
        /// Velocity is normalized so only its direction counts: (0, 0, -5) becomes (0, 0, -1). It
        /// is a copy of the caller's struct, so the caller's vector is unchanged. A zero vector has
        /// no direction, and normalizing it divides by a zero length.
        /// </summary>
        public void CreateExplosion(Vector3 position, Vector3 velocity)
        {
            // the explosions direction is away from we hit
            velocity.Normalize();

            // All 256 fire particles share the same position and unit velocity.
            for (int i = 0; i < 256; i++)
            {
                explosionFire.AddParticle(position, velocity);
            }
        }

        public void CreateAsteroidExplosion(Vector3 position)
        {
            // Adds 256 debris particles and 128 sparks, 384 in all, each with a zero velocity
            // passed in.
            for (int i = 0; i < 256; i++)
            {
                asteroidExplosion.AddParticle(position, Vector3.Zero);
            }

            for (int i = 0; i < 128; i++)
            {
                asteroidExplosionSparks.AddParticle(position, Vector3.Zero);
            }
            
        }

        public void CreateWeaponPulse(Vector3 position, int faction)
        {
            // The loop body runs once, so each call adds one particle.
            for (int i = 0; i < 1; i++)
            {
                // Faction numbers follow GameEnums.FactionType: 0 Cyprus, 1 Denali, 2 Fiji, 3
                // Matterhorn. Any other value, such as 4 for Nebula or 5 for SpiceHunter, adds
                // nothing.
                switch (faction)
                {
                    case 0:
                        // cyprus
                        weaponPulseCyprus.AddParticle(position, Vector3.Zero);
                        break;
                    case 1:
                        // denali
                        weaponPulseDenali.AddParticle(position, Vector3.Zero);
                        break;
                    case 2:
                        // fiji
                        weaponPulseFiji.AddParticle(position, Vector3.Zero);
                        break;
                    case 3:
                        // matterhorn
                        weaponPulseMatterhorn.AddParticle(position, Vector3.Zero);
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
