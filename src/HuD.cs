using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace SInv
{
    class HuD
    {
        /*
         * This hud class is used for the ice momentum on the play-screen. 
         * The ice momentum is the meter that sits on the top right of the play-screen stating how close the player is to freezing the screen.
         */
        private int icex, icey;
        public Texture2D IceBar, IceBarBorder, IceBarBorderFull, border;
        public Rectangle ibar, ibb; 
        public bool iceIsFull = false;
        public int emptyCheck;

        public HuD()
        {
            IceBar = Game1.game.Content.Load<Texture2D>("HUD\\icebar");
            IceBarBorder = Game1.game.Content.Load<Texture2D>("HUD\\icebarborder");
            IceBarBorderFull = Game1.game.Content.Load<Texture2D>("HUD\\frozenBorder");

            icex = 360;
            icey = 5;
            // The border rectangle sits one pixel up and left of the fill and is one pixel larger,
            // leaving a one pixel edge at the top and left.
            ibb = new Rectangle(icex + 18, icey + 4, IceBar.Width +1, IceBar.Height / 2 + 1);
            emptyCheck = 0;
            border = IceBarBorder;
        }
        public void Update(int kills)
        {
            
            // Each kill fills a tenth of the bar width, so 10 kills fill it; the integer division
            // first drops any remainder, so a width of 205 gives 20 pixels a kill and 200 when
            // full.
            ibar = new Rectangle((icex + 19), (icey + 5), ((IceBar.Width/10) * kills), (IceBar.Height / 2));
            if (kills == 10)
            {
                // Draw always uses IceBarBorder and IceBarBorderFull directly, so this field does
                // not change what is drawn; the full border shows only when iceIsFull is set.
                border = IceBarBorderFull;
            }
        }

        public void Draw(SpriteBatch spritebatch)
        {
            if (iceIsFull == true)
            {
                spritebatch.Draw(IceBarBorderFull, new Vector2(icex, icey), null, Color.White, 0, Vector2.Zero, new Vector2(1, .4f), SpriteEffects.None, 1);
            }
            spritebatch.Draw(IceBarBorder, ibb, Color.White);
            spritebatch.Draw(IceBar, ibar, Color.White);


        }
    }
}
