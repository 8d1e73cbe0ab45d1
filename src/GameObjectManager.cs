using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace CALBERA
{
    /// <summary>
    /// Object manager
    /// </summary>
    public class GameObjectManager
    {
        /// <summary>
        /// List of objects
        /// </summary>
        public List<GameObject> objects;

        /// <summary>
        /// Count down for next creation
        /// </summary>
        public double countDown;

        /// <summary>
        /// Index of Game Object
        /// </summary>
        public int index;

        /// <summary>
        /// Pre-sizes the list to hold capacity objects; index is left at its default of 0.
        /// </summary>
        public GameObjectManager(int capacity)
        {
            objects = new List<GameObject>(capacity);
        }

        /// <summary>
        /// Constructor of Game Object Manager
        /// </summary>
        public GameObjectManager()
        {
            objects = new List<GameObject>();
            index = 0;
        }

        /// <summary>
        /// Clean the object that is no longer alive
        /// </summary>
        public void CleanUp()
        {
            // Count() is read on every pass because removals shrink the list.
            for (int i = 0; i < objects.Count(); i++)
            {
                if (objects[i].alive == false)
                {
                    objects.RemoveAt(i);
                    // Steps back after RemoveAt so the element that shifted into slot i is checked
                    // too; without this, two dead objects in a row would leave the second one in
                    // the list.
                    i--;
                }
            }
        }

        /// <summary>
        /// Update
        /// </summary>
        public void Update()
        { }

        /// <summary>
        /// Draw, calling all object's draw functions
        /// </summary>
        /// <param name="spriteBatch">the sprite batch</param>
        public void Draw(SpriteBatch spriteBatch)
        {
            // Draws in list order, so objects added later are drawn over earlier ones within the
            // same batch.
            foreach (GameObject obj in objects)
                obj.Draw(spriteBatch);
        }
    }

}
