/*
 * Holds the state of one sprite: where it is, how it moves and how it is drawn. Update applies
 * acceleration and then velocity once per call. collidesWith narrows a bounding-box test down to a
 * per-pixel alpha test through intersectPixels, and Draw passes the fields straight to
 * SpriteBatch. The sprite must be set before collidesWith, setCenter or Draw is called.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;

namespace CALBERA
{
    public class GameObject
    {
        public string text;

        public Texture2D sprite;
        public Vector2 position;
        public Color color;
        public float rotation;
        public Vector2 center;
        public float scale;
        public Vector2 acceleration;
        public Vector2 velocity;
        public Color[] colorData;
        public Rectangle rect;
        public float depth;

        public bool alive = true;
        public bool hit = false;

        private SpriteEffects spriteEffects;

        public GameObject(Texture2D sprite, Vector2 position, Vector2 velocity)
        {
            this.text = "";
            this.sprite = sprite;
            this.position = position;
            this.color = Color.White;
            this.rotation = 0;
            this.center = Vector2.Zero;
            this.scale = 1;
            this.acceleration = Vector2.Zero;
            this.velocity = velocity;
            this.spriteEffects = SpriteEffects.None;
        }

        /// <summary>
        /// Leaves every field at its default, so sprite is null, scale is 0 and color is
        /// transparent black. Callers set only the fields they need, as Story_Intro does with
        /// position, velocity, acceleration and color.
        /// </summary>
        public GameObject()
        {
        }

        /// <summary>
        /// Motion is per call, not per second: a velocity of (-0.25, 0) moves the object a quarter
        /// pixel left on each Update, however long the frame was.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            float elapsedTime = (float)gameTime.ElapsedGameTime.TotalSeconds;

            // Basic Physics                
            velocity += acceleration;
            position += velocity;
        }

        /// <summary>
        /// Both boxes take their top-left corner from position and their size from the texture, so
        /// rotation, scale and center play no part in the test.
        /// </summary>
        public bool collidesWith(GameObject gameObject)
        {
            Rectangle rectangleA = new Rectangle((int)position.X, (int)position.Y, sprite.Width, sprite.Height);
            Rectangle rectangleB = new Rectangle((int)gameObject.position.X, (int)gameObject.position.Y, gameObject.sprite.Width, gameObject.sprite.Height);
            
            if (rectangleA.Intersects(rectangleB))
                if (intersectPixels(rectangleA, this, rectangleB, gameObject)) return true;

            return false;
        }

        /// <summary>
        /// Reads both textures in full with GetData on each call, then checks only the overlap of
        /// the two boxes. For example, with A at (0,0) and B at (5,5), both 10x10, the overlap is x
        /// and y 5 to 9. Pixel (6,7) is then index 6+7*10=76 in A and 1+2*10=21 in B. The indexing
        /// assumes each rectangle's width equals its texture width, which collidesWith guarantees.
        /// </summary>
        public bool intersectPixels(Rectangle rectangleA, GameObject gameObjectA, Rectangle rectangleB, GameObject gameObjectB)
        {
            Color[] colorA = new Color[gameObjectA.sprite.Width * gameObjectA.sprite.Height];
            gameObjectA.sprite.GetData<Color>(colorA);

            Color[] colorB = new Color[gameObjectB.sprite.Width * gameObjectB.sprite.Height];
            gameObjectB.sprite.GetData<Color>(colorB);

            int top = Math.Max(rectangleA.Top, rectangleB.Top);
            int bottom = Math.Min(rectangleA.Bottom, rectangleB.Bottom);
            int left = Math.Max(rectangleA.Left, rectangleB.Left);
            int right = Math.Min(rectangleA.Right, rectangleB.Right);

            for (int y = top; y < bottom; y++)
            for (int x = left; x < right; x++)
            {
                Color colorA_ = colorA[(x - rectangleA.Left) +
                                      (y - rectangleA.Top) * rectangleA.Width];
                Color colorB_ = colorB[(x - rectangleB.Left) +
                                        (y - rectangleB.Top) * rectangleB.Width];

                if (colorA_.A != 0 && colorB_.A != 0) // If both colors are not transparent (the alpha channel is not 0), then there is a collision
                                                        return true;
            }

            // If no collision occurred by now, we're clear.
            return false;
        }

        public void setCenter()
        {
            // Integer division, so a 65x40 sprite gets center (32, 20).
            center = new Vector2(sprite.Width / 2, sprite.Height / 2);
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            // center is the origin for both rotation and scaling, and the layer depth passed is
            // always 0.
            spriteBatch.Draw(sprite, position, null, color, rotation, center, scale, spriteEffects, 0f);
        }
    }
}
