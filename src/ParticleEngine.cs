/*
 * Keeps a list of particles that startParticles fills and Update ages and culls. Each new particle
 * gets a random texture, angle and spin, plus a motion, tint, scale and lifetime chosen by mode at
 * the moment it is made. Update also hands the current mode to every live particle each frame.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace CALBERA
{
    /// <summary>
    /// Emits particles at EmitterLocation; mode ("rocket", "powerup", "rainbow") sets how they look
    /// and move.
    /// </summary>
    public class ParticleEngine
    {
        public Vector2 EmitterLocation;
        /// <summary>
        /// Any value other than "rocket" or "powerup", null included, falls to the default branch.
        /// </summary>
        public string mode;

        List<Particle> particles = new List<Particle>();
        List<Texture2D> textures;
        Random random = new Random();

        public ParticleEngine(List<Texture2D> textures, Vector2 location)
        {
            this.textures = textures;
            EmitterLocation = location;
        }

        /// <summary>
        /// Adds count particles at once, all at the current EmitterLocation; a count of zero or
        /// less adds none.
        /// </summary>
        public void startParticles(int count)
        {
            for (int i = 0; i < count; i++)
                particles.Add(NewParticle());
        }

        Particle NewParticle()
        {
            // textures must hold at least one texture: on an empty list Next(0) returns 0 and the
            // indexing throws.
            Texture2D texture = textures[random.Next(textures.Count)];
            float angle = R() * MathHelper.TwoPi;
            // A spin in [-0.1, 0.1): an R() of 0.75 gives (1.5 - 1) * 0.1 = 0.05.
            float angularVelocity = (R() * 2 - 1) * 0.1f;
            Vector2 velocity;
            Color color;
            float size;
            int ttl;

            switch (mode)
            {
                case "rocket":
                    // Exhaust streams back and down from the nozzle, tinted white to orange.
                    velocity = new Vector2(-3f - 4f * R(), 1f + 2f * R());
                    color = new Color(1f, 0.6f + 0.4f * R(), 0.6f * R());
                    size = 0.3f + 0.2f * R();
                    // A lifetime of 15 to 34, since Next(20) returns 0 to 19.
                    ttl = 15 + random.Next(20);
                    break;
                case "powerup":
                    // A burst outward in every direction.
                    float burst = 1f + 5f * R();
                    velocity = new Vector2((float)Math.Cos(angle) * burst, (float)Math.Sin(angle) * burst);
                    color = new Color(R(), R(), R());
                    size = 0.2f + 0.3f * R();
                    ttl = 20 + random.Next(30);
                    break;
                default:
                    // The rainbow is left behind the ship as the world scrolls; it keeps its size.
                    velocity = new Vector2(-10f, R() - 0.5f);
                    color = new Color(R(), R(), R());
                    size = 0.2f + 0.2f * R();
                    ttl = 10 + random.Next(15);
                    break;
            }

            return new Particle(texture, EmitterLocation, velocity, angle, angularVelocity, color, size, ttl);
        }

        float R()
        {
            return (float)random.NextDouble();
        }

        public void Update()
        {
            // Walks backwards so RemoveAt does not shift particles that are still to be visited.
            for (int i = particles.Count - 1; i >= 0; i--)
            {
                particles[i].Update(mode);
                if (particles[i].TTL <= 0)
                    particles.RemoveAt(i);
            }
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            foreach (Particle particle in particles)
                particle.Draw(spriteBatch);
        }
    }
}
