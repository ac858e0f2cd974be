using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SInv
{/*
* Creates a randomized background for a star field background 
*/
    class Stars
    {
        /*
         * This stars class is used in the game of Frost Shock and it is used for the background.
         */
        private static Random myrand = new Random();
        public Texture2D star;
        private List<Vector2> starList = new List<Vector2>(); 
        public Stars()
        {
            star = Game1.game.Content.Load<Texture2D>("Planets\\star");
        }
        public void Update()
        {
            // The field is topped up to 400 stars on the first update, so Draw shows nothing
            // before Update has run once.
            while (starList.Count < 400)
            {
                starList.Add(new Vector2(myrand.Next(0,(int)Game1.game.gameScreenSize.X), myrand.Next(0,(int)Game1.game.gameScreenSize.Y)));
            }
            for (int i = 0; i < starList.Count; i++)
            {
                // Every star falls 2 pixels per frame whatever the frame time, so the scroll speed
                // follows the frame rate.
                starList[i] = new Vector2(starList[i].X, starList[i].Y + 2);
                if (starList[i].Y > Game1.game.gameScreenSize.Y)
                {
                    // A star that passes the bottom is recycled to a fresh random X on the top
                    // row, keeping the count at 400.
                    starList[i] = new Vector2(myrand.Next(0,(int)Game1.game.gameScreenSize.X), 0);
                }
            }

        }
        public void Draw(SpriteBatch spritebatch)
        {
            foreach (Vector2 starPosition in starList)
            {
                spritebatch.Draw(star, starPosition, Color.White);
            }
        }

    }
}
