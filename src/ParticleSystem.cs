/*
 * Base for every particle effect in the game. A subclass only fills in a ParticleSettings from
 * InitializeSettings; this class does the rest on the CPU. AddParticle puts a particle in a
 * fixed-size pool, Update ages the pool and retires particles past their lifetime, and Draw turns
 * each live particle into a camera-facing textured quad drawn with a BasicEffect. Live particles
 * stay packed at the front of the pool in the order they were added, so alpha-blended systems
 * draw oldest first and nothing is allocated per frame. The ParticleManager drives each system
 * directly; systems are not added to Game.Components themselves.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using XSIXNARuntime;

namespace Old_Space
{
    /// <summary>
    /// A pool of particles that move, grow, spin and fade, drawn as billboards.
    /// </summary>
    public abstract class ParticleSystem : DrawableGameComponent
    {
        #region Fields

        ParticleSettings settings = new ParticleSettings();

        /// <summary>
        /// Live particles are particles[0] to particles[count - 1], oldest first. Each keeps its
        /// spawn position, velocity, birth time and four random bytes in Random: R picks the
        /// lifetime, G the size, B the spin speed and A the tint.
        /// </summary>
        ParticleVertex[] particles;
        int count;

        /// <summary>
        /// Seconds of game time since the system started; birth times are read against it.
        /// </summary>
        float currentTime;

        /// <summary>
        /// Four corners per pool slot, rebuilt each Draw, and a fixed two-triangle index list.
        /// </summary>
        VertexPositionColorTexture[] vertices;
        short[] indices;

        Texture2D texture;
        BasicEffect effect;
        BlendState blendState;

        static Random random = new Random();

        #endregion

        #region Properties

        /// <summary>
        /// The camera whose View and Projection the particles are drawn with. Nothing is drawn
        /// until it is set.
        /// </summary>
        public XSISASContainer Camera { get; set; }

        #endregion

        #region Initialization

        protected ParticleSystem(Game game)
            : base(game)
        {
        }

        /// <summary>
        /// Lets a subclass fill in the settings. Called from Initialize, after the subclass
        /// constructor has run.
        /// </summary>
        protected abstract void InitializeSettings(ParticleSettings settings);

        /// <summary>
        /// Reads the settings and sizes the pool, then lets the base class call LoadContent.
        /// </summary>
        public override void Initialize()
        {
            InitializeSettings(settings);

            int max = settings.MaxParticles;
            particles = new ParticleVertex[max];
            vertices = new VertexPositionColorTexture[max * 4];
            indices = new short[max * 6];

            // Texture coordinates and indices never change, so they are filled in once here.
            for (int i = 0; i < max; i++)
            {
                int v = i * 4;
                vertices[v].TextureCoordinate = new Vector2(0, 0);
                vertices[v + 1].TextureCoordinate = new Vector2(1, 0);
                vertices[v + 2].TextureCoordinate = new Vector2(1, 1);
                vertices[v + 3].TextureCoordinate = new Vector2(0, 1);

                int n = i * 6;
                indices[n] = (short)v;
                indices[n + 1] = (short)(v + 1);
                indices[n + 2] = (short)(v + 2);
                indices[n + 3] = (short)v;
                indices[n + 4] = (short)(v + 2);
                indices[n + 5] = (short)(v + 3);
            }

            base.Initialize();
        }

        /// <summary>
        /// Loads the texture named in the settings and builds the effect and blend state.
        /// </summary>
        protected override void LoadContent()
        {
            texture = Game.Content.Load<Texture2D>("Content/" + settings.TextureName);

            effect = new BasicEffect(GraphicsDevice);
            effect.TextureEnabled = true;
            effect.VertexColorEnabled = true;
            effect.Texture = texture;

            blendState = new BlendState();
            blendState.ColorSourceBlend = settings.SourceBlend;
            blendState.AlphaSourceBlend = settings.SourceBlend;
            blendState.ColorDestinationBlend = settings.DestinationBlend;
            blendState.AlphaDestinationBlend = settings.DestinationBlend;
        }

        #endregion

        #region Adding particles

        /// <summary>
        /// Adds one particle at position. The velocity is scaled by EmitterVelocitySensitivity,
        /// then a random horizontal speed in a random direction of the X-Z plane and a random
        /// vertical speed along Y are added. Nothing is added while the pool is full.
        /// </summary>
        public void AddParticle(Vector3 position, Vector3 velocity)
        {
            if (count >= particles.Length)
            {
                return;
            }

            velocity *= settings.EmitterVelocitySensitivity;

            float horizontalVelocity = RandomBetween(settings.MinHorizontalVelocity, settings.MaxHorizontalVelocity);
            double horizontalAngle = random.NextDouble() * MathHelper.TwoPi;
            velocity.X += horizontalVelocity * (float)Math.Cos(horizontalAngle);
            velocity.Z += horizontalVelocity * (float)Math.Sin(horizontalAngle);
            velocity.Y += RandomBetween(settings.MinVerticalVelocity, settings.MaxVerticalVelocity);

            position.X += RandomBetween(settings.MinPositionOffset, settings.MaxPositionOffset);
            position.Y += RandomBetween(settings.MinPositionOffset, settings.MaxPositionOffset);
            position.Z += RandomBetween(settings.MinPositionOffset, settings.MaxPositionOffset);

            particles[count].Position = position;
            particles[count].Velocity = velocity;
            particles[count].Random = new Color(random.Next(256), random.Next(256), random.Next(256), random.Next(256));
            particles[count].Time = currentTime;
            count++;
        }

        static float RandomBetween(float min, float max)
        {
            return MathHelper.Lerp(min, max, (float)random.NextDouble());
        }

        /// <summary>
        /// A particle lives Duration shortened by its random R value and DurationRandomness.
        /// </summary>
        float Lifetime(ref ParticleVertex particle)
        {
            return (float)settings.Duration.TotalSeconds / (1 + particle.Random.R / 255f * settings.DurationRandomness);
        }

        #endregion

        #region Update and Draw

        /// <summary>
        /// Advances the clock and retires particles that have outlived their lifetime, moving
        /// the survivors down so the pool stays packed and in order.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            currentTime += (float)gameTime.ElapsedGameTime.TotalSeconds;

            int alive = 0;
            for (int i = 0; i < count; i++)
            {
                if (currentTime - particles[i].Time < Lifetime(ref particles[i]))
                {
                    if (alive != i)
                    {
                        particles[alive] = particles[i];
                    }
                    alive++;
                }
            }
            count = alive;

            base.Update(gameTime);
        }

        /// <summary>
        /// Builds one quad per live particle, facing the camera, and draws them in one call
        /// with the settings' blend state, reading but not writing depth.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            if (count == 0 || Camera == null)
            {
                return;
            }

            Matrix view = Camera.View;
            // The view matrix's first two columns are the camera's right and up in world space.
            Vector3 right = new Vector3(view.M11, view.M21, view.M31);
            Vector3 up = new Vector3(view.M12, view.M22, view.M32);

            for (int i = 0; i < count; i++)
            {
                ParticleVertex particle = particles[i];
                float age = currentTime - particle.Time;
                float normalizedAge = MathHelper.Clamp(age / Lifetime(ref particle), 0, 1);

                // Speed changes linearly from 1 to EndVelocity times the start over the life, so
                // the distance covered is its integral.
                Vector3 position = particle.Position + particle.Velocity * (age * (1 + (settings.EndVelocity - 1) * normalizedAge * 0.5f));

                float sizeRandom = particle.Random.G / 255f;
                float startSize = MathHelper.Lerp(settings.MinStartSize, settings.MaxStartSize, sizeRandom);
                float endSize = MathHelper.Lerp(settings.MinEndSize, settings.MaxEndSize, sizeRandom);
                float halfSize = MathHelper.Lerp(startSize, endSize, normalizedAge) * 0.5f;

                float rotation = MathHelper.Lerp(settings.MinRotateSpeed, settings.MaxRotateSpeed, particle.Random.B / 255f) * age;
                float cos = (float)Math.Cos(rotation) * halfSize;
                float sin = (float)Math.Sin(rotation) * halfSize;
                Vector3 across = right * cos + up * sin;
                Vector3 down = right * sin - up * cos;

                Color color = Color.Lerp(settings.MinColor, settings.MaxColor, particle.Random.A / 255f);
                color.A = (byte)(color.A * (1 - normalizedAge));

                int v = i * 4;
                vertices[v].Position = position - across - down;
                vertices[v + 1].Position = position + across - down;
                vertices[v + 2].Position = position + across + down;
                vertices[v + 3].Position = position - across + down;
                vertices[v].Color = color;
                vertices[v + 1].Color = color;
                vertices[v + 2].Color = color;
                vertices[v + 3].Color = color;
            }

            GraphicsDevice device = GraphicsDevice;
            BlendState oldBlendState = device.BlendState;
            DepthStencilState oldDepthStencilState = device.DepthStencilState;
            RasterizerState oldRasterizerState = device.RasterizerState;

            device.BlendState = blendState;
            device.DepthStencilState = DepthStencilState.DepthRead;
            device.RasterizerState = RasterizerState.CullNone;

            effect.View = view;
            effect.Projection = Camera.Projection;
            effect.CurrentTechnique.Passes[0].Apply();
            device.DrawUserIndexedPrimitives(PrimitiveType.TriangleList, vertices, 0, count * 4, indices, 0, count * 2);

            device.BlendState = oldBlendState;
            device.DepthStencilState = oldDepthStencilState;
            device.RasterizerState = oldRasterizerState;

            base.Draw(gameTime);
        }

        #endregion
    }
}
