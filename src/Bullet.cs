/*
 * Moves one projectile a fixed step up or down per call and keeps its collision rectangle. A
 * player shot rises by bullvelocity on each Update. Once reflecting is set, Update calls changeDir
 * instead, which swaps in the reflected sprite and moves the shot down. Boss shots use UpdateBoss
 * and fall. Ice shots also carry a wide, thin aoeBounds strip that Draw paints under them.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SInv
{
    class Bullet
    {
        public Vector2 bullposition;
        public float bullvelocity;
        public Texture2D bulletSprite, bulletSpriteR;
        Texture2D aoeSprite;
        public Rectangle bounds, aoeBounds;
        public bool reflecting;


        /// <summary>
        /// Loads both the upward and the reflected sprite. aoeSprite stays unset, and Draw only
        /// uses it for the ice texture.
        /// </summary>
        public Bullet(Vector2 position)
        {
            bullposition.X = position.X;
            bullposition.Y = position.Y;
            bullvelocity = 10;

            bulletSprite = Game1.game.Content.Load<Texture2D>("Bullets\\playerBullet");
            bulletSpriteR = Game1.game.Content.Load<Texture2D>("Bullets\\playerBulletR");

        }

        public Bullet(Vector2 position, Texture2D sprite)
        {

            bullposition.X = position.X;
            bullposition.Y = position.Y;
            bullvelocity = 10;

            bulletSprite = sprite;
            aoeSprite = Game1.game.Content.Load<Texture2D>("Bullets\\iceaoe");



        }

        public void Draw(SpriteBatch spriteBatch)
        {
            // This compares texture references. ContentManager returns its cached instance for an
            // asset name it has already loaded, so the test matches bullets built with that ice
            // texture.
            if (bulletSprite == Game1.game.Content.Load<Texture2D>("Bullets\\playerIceBullet"))
            {
                spriteBatch.Draw(aoeSprite, aoeBounds, Color.White);
            }
            spriteBatch.Draw(bulletSprite, bullposition, Color.White);
        }

        public void Update()
        {

            // Both rectangles use the position from before this call's move, so they trail the
            // sprite by one step. aoeBounds reaches 100 px past each side and is 5 px tall: at X
            // 200 with a 10 px sprite it spans X 100 to 310.
            bounds = new Rectangle((int)bullposition.X, (int)bullposition.Y, bulletSprite.Width, bulletSprite.Height);
            aoeBounds = new Rectangle((int)bullposition.X - 100, (int)bullposition.Y, bulletSprite.Width + 200, 5);
            if (!reflecting)
            {
                bullposition = new Vector2(bullposition.X, bullposition.Y - bullvelocity);
            }
            if (reflecting)
            {
                changeDir();
            }
        }

        public void changeDir()
        {

            bulletSprite = bulletSpriteR;
            bullposition = new Vector2(bullposition.X, bullposition.Y + bullvelocity);

            bounds = new Rectangle((int)bullposition.X, (int)bullposition.Y, bulletSpriteR.Width, bulletSpriteR.Height);



        }

        public void UpdateBoss()
        {
            // Sets the speed to 7 on every call. The hit box is shifted 3 px right and 6 px down
            // and made 3 px narrower.
            bullvelocity = 7;
            bounds = new Rectangle((int)bullposition.X + 3, (int)bullposition.Y + 6, bulletSprite.Width - 3, bulletSprite.Height);

            bullposition.Y += bullvelocity;
        }

    }
}
