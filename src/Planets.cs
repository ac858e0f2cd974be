/*
 * Background decoration that drifts down 0.6 px per Update, with no scaling by frame time. Once it
 * passes the bottom edge, it respawns above the screen with a new random tint and scale. All
 * instances draw from one shared static Random.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SInv
{
    class Planets
    {
        public Vector2 position;
        public Texture2D sprite;
        public float scale;
        public Color colors;

        List<Vector2> starList = new List<Vector2>();
        static Random myrand = new Random();

        public Planets(Texture2D spr)
        {
           colors = new Color(myrand.Next(0, 255), myrand.Next(0, 255), myrand.Next(0, 255));
            sprite = spr;
            // Next excludes its upper bound, so 3 to 9 gives a scale of 0.6 to 1.8. A respawn uses
            // 3 to 14, which gives 0.6 to 2.8.
            scale = (myrand.Next(3, 10))/5f;

            position = new Vector2(myrand.Next(-50, (int)Game1.game.gameScreenSize.X - 50), myrand.Next(-1200, -160));
            
        }

        public void Update()
        {
            position.Y += 0.6f;

           if(position.Y > Game1.game.gameScreenSize.Y)
            {
                position = new Vector2(myrand.Next(-50, (int)Game1.game.gameScreenSize.X - 50), myrand.Next(-1200, -160));
                colors = new Color(myrand.Next(0, 255), myrand.Next(0, 255), myrand.Next(0, 255));
                scale = (myrand.Next(3, 15)) / 5f;
            }
        } 
        public void Draw(SpriteBatch spritebatch)
        {
            spritebatch.Draw(sprite, position, null, colors, 0, Vector2.Zero, scale, SpriteEffects.None, 0);
        }
    }
}
