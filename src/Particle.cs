/*
 * Holds one sprite particle's state, advances it one step per Update call and draws it centered
 * and rotated. Update decrements TTL and applies velocity and angular velocity on every call, and
 * the mode string decides whether Size shrinks. Draw reads the current values, so a frame shows
 * the state from the latest Update.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace CALBERA
{
	public class Particle
	{
		public Texture2D Texture { get; set; }
		public Vector2 Position { get; set; }
		public Vector2 Velocity { get; set; }
		public float Angle { get; set; }
		public float AngularVelocity { get; set; }
		public Color Color { get; set; }
		public float Size { get; set; }
		/// <summary>
		/// Decreases by one on each Update; nothing in this class acts when it reaches zero.
		/// </summary>
		public int TTL  { get; set; }

		public Particle (Texture2D texture, Vector2 position, Vector2 velocity, float angle, float angularVelocity, Color color, float size, int ttl)
		{
			this.Texture = texture;
			this.Position = position;
			this.Velocity = velocity;
			this.Angle = angle;
			this.AngularVelocity = angularVelocity;
			this.Color = color;
			this.Size = size;
			this.TTL = ttl;
		}

		public void Update (string mode)
		{
			TTL--;
			Position += Velocity;
			Angle += AngularVelocity;
            switch (mode)
            {
                // The rocket and powerup modes shrink Size by 0.015 per step with a floor of 0.03.
                // Starting from 0.1, Size goes 0.085, 0.07, 0.055, 0.04, then 0.025, which is
                // clamped to 0.03 on the fifth step.
                case "rocket":
                    Size -= .015f;
                    if (Size < .03f)
                    {
                        Size = .03f;
                    }
                    break;
                case "powerup":
                    Size -= .015f;
                    if (Size < .03f)
                    {
                        Size = .03f;
                    }
                    break;
                // The rainbow mode and any unrecognized mode leave Size unchanged.
                case "rainbow":
                    break;
                default:
                    break;
            }
		}

        public void Draw(SpriteBatch spriteBatch)
		{
			Rectangle sourceRectangle = new Rectangle (0, 0, Texture.Width, Texture.Height);
			// Putting the origin at the texture center makes Angle rotate, and Size scale, around
			// Position.
			Vector2 origin = new Vector2 (Texture.Width / 2, Texture.Height / 2);

			spriteBatch.Draw(Texture, Position, sourceRectangle, Color, Angle, origin, Size, SpriteEffects.None, 0f);
		}
	}
}
