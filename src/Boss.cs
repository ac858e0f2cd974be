/*
 * Runs one of two boss enemies chosen by a type number: the constructors load the art, sounds and
 * health-bar scale for that type, and Update and Draw do nothing until the public bossTime flag is
 * set to true, since this class only ever sets it back to false. While it is active, each Update
 * bounces the boss sideways and advances two bullet lists, regular and special, on millisecond
 * counters. Update also rolls whether the special attack is on, steps a three-frame animation, and
 * handles defeat or victory. Draw then renders the health bar, name, current frame and whichever
 * bullet lists are firing.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Xml.Serialization;

namespace SInv
{
    class Boss
    {
        /// <summary>
        /// Top-left corner of the boss in screen pixels; X moves by accel each update and Y only
        /// drops while dying.
        /// </summary>
        public Vector2 position;
        /// <summary>
        /// Copy of position taken each update before the sideways move, used as the spawn and reset
        /// point for bullets.
        /// </summary>
        public Vector2 positionNew;
        /// <summary>
        /// Spawn position from the constructor; a bullet whose Y is at or above this row is treated
        /// as unlaunched and is moved under the boss.
        /// </summary>
        public Vector2 startpos;
        public Rectangle bounds;
        /// <summary>
        /// Middle half of the boss's width, used as the point that bullets are centred on.
        /// </summary>
        public Rectangle sweetSpot;
        public Rectangle hpRect;
        public Rectangle hpBRect;

        public int bossType = 0;

        public bool isfiringReg = false;
        public bool isfiringSpec = false;
        /// <summary>
        /// Gates all of Update and Draw; it is cleared once the dead boss has risen off the top of
        /// the screen.
        /// </summary>
        public bool bossTime = false;
        public bool roarTime = false;
        public bool isDead = false;
        public bool runSong = false;
        public bool victory = false;
        public bool laughTime = false;

        /// <summary>
        /// Milliseconds accumulated while active, tested with modulo in Update to time bullet
        /// spawning (loadBullet), firing and special rolls (fireBullet).
        /// </summary>
        public double loadBullet = 0;
        public double fireBullet = 0;
        public int life;
        public int defaultLife;
        float defaultAccel;
        private float timer = 0;
        private float interval = 250;
        private int frameCnt = 3;
        private int currFrame = 0;

        public Texture2D sprite, defaultSprite, bossbulletSprite, icebulletSprite, hp, hpborder;
        public SpriteFont myfont;
        public SoundEffect Roar, cry, hyclopsRoar, hyclopsDown, tribustRoar, tribustDown, tribustVict, hyclopsVict, vict;
        /// <summary>
        /// probOfFreeze is a roll from 0 to 99; its default of 0 means the special attack is on
        /// until the first roll. barSize is the life-per-pixel divisor for the health bar.
        /// </summary>
        public int probOfFreeze, barSize, difficulty;
        Color bossCol;
        private Rectangle srcRect;
        int sprtWidth, sprtHeight;
        /// <summary>
        /// Horizontal speed in pixels per update; its sign is the direction and is flipped at the
        /// screen edges.
        /// </summary>
        float accel = 1;
        static Random myrand = new Random();
        public string name;
        Color specialCol;

        public List<Bullet> BossBullets = new List<Bullet>();
        public List<Bullet> icebullets = new List<Bullet>();

        /// <summary>
        /// Builds a boss of type 1 (Hyclops) or 2 (Tribust) at X 2. Only these types set sprite,
        /// barSize and the sounds, and Update divides by barSize and reads sprite.Height, so the
        /// type must be 1 or 2.
        /// </summary>
        public Boss(int type)
        {
            hp =  Game1.game.Content.Load<Texture2D>("HUD\\bossHP");
            hpborder = Game1.game.Content.Load<Texture2D>("HUD\\bossHPborder");
            bossType = type;
            position = new Vector2(2, 25);
            startpos = position;
            // Seeds the regular list with one bullet at the spawn position.
            BossBullets.Add(new Bullet(position));
            bossTime = false;
            life = 500;
            defaultLife = life;
            defaultAccel = accel;
            hyclopsRoar = Game1.game.Content.Load<SoundEffect>("Sounds\\hyclops");
            hyclopsDown = Game1.game.Content.Load<SoundEffect>("Sounds\\hyclopsDown");
            tribustRoar = Game1.game.Content.Load<SoundEffect>("Sounds\\tribust");
            tribustDown = Game1.game.Content.Load<SoundEffect>("Sounds\\tribustDown");
            tribustVict = Game1.game.Content.Load<SoundEffect>("Sounds\\tribustVict");
            hyclopsVict = Game1.game.Content.Load<SoundEffect>("Sounds\\bossVict");
            bossCol = Color.White;

            if (bossType == 1)
            {
                icebulletSprite = Game1.game.Content.Load<Texture2D>("Bullets\\bossIceBullet");
                bossbulletSprite = Game1.game.Content.Load<Texture2D>("Bullets\\bossBullet");
                Roar = Game1.game.Content.Load<SoundEffect>("Sounds\\hyclops");
                cry = Game1.game.Content.Load<SoundEffect>("Sounds\\hyclopsDown");
                vict = hyclopsVict = Game1.game.Content.Load<SoundEffect>("Sounds\\bossVict");
                sprtWidth = 135;
                sprtHeight = 134;
                name = "Hyclops";
                defaultSprite = Game1.game.Content.Load<Texture2D>("Boss\\boss1");
                // 500 / 135 is about 3.70, which rounds to 4, so a full health bar is 500 / 4 =
                // 125 pixels wide.
                barSize = (int)Math.Round(defaultLife / 135f);
                specialCol = Color.Blue;
            }

            if (bossType == 2)
            {
                icebulletSprite = Game1.game.Content.Load<Texture2D>("Bullets\\bossFireBullet");
                bossbulletSprite = Game1.game.Content.Load<Texture2D>("Bullets\\bossBullet");
                Roar = Game1.game.Content.Load<SoundEffect>("Sounds\\tribust");
                cry = Game1.game.Content.Load<SoundEffect>("Sounds\\tribustDown");
                vict = Game1.game.Content.Load<SoundEffect>("Sounds\\tribustVict");
                sprtWidth = 165;
                sprtHeight = 133;
                name = "Tribust";
                defaultSprite = Game1.game.Content.Load<Texture2D>("Boss\\boss2");
                // 500 / 165 is about 3.03, which rounds to 3, so a full bar is 500 / 3 = 166
                // pixels wide.
                barSize = (int)Math.Round(defaultLife / 165f);
                specialCol = Color.Red;
            }
            // Runs after the type branches so that the seed special bullet gets the texture that
            // type just loaded.
            icebullets.Add(new Bullet(position, icebulletSprite));
            myfont = Game1.game.Content.Load<SpriteFont>("myfont");
            sprite = defaultSprite;
        }

        /// <summary>
        /// Same setup as the other constructor, except the boss starts at the given X.
        /// </summary>
        public Boss(int type, int xpos)
        {
            bossType = type;
            hp = Game1.game.Content.Load<Texture2D>("HUD\\bossHP");
            hpborder = Game1.game.Content.Load<Texture2D>("HUD\\bossHPborder");
            position = new Vector2(xpos, 25);
            startpos = position;
            BossBullets.Add(new Bullet(position));
            bossTime = false;
            life = 500;
            defaultLife = life;
            defaultAccel = accel;
            bossCol = Color.White;
            hyclopsRoar = Game1.game.Content.Load<SoundEffect>("Sounds\\hyclops");
            hyclopsDown = Game1.game.Content.Load<SoundEffect>("Sounds\\hyclopsDown");
            tribustRoar = Game1.game.Content.Load<SoundEffect>("Sounds\\tribust");
            tribustDown = Game1.game.Content.Load<SoundEffect>("Sounds\\tribustDown");
            tribustVict = Game1.game.Content.Load<SoundEffect>("Sounds\\tribustVict");
            hyclopsVict = Game1.game.Content.Load<SoundEffect>("Sounds\\bossVict");
            bossCol = Color.White;

            if (bossType == 1)
            {
                specialCol = Color.Blue;
                icebulletSprite = Game1.game.Content.Load<Texture2D>("Bullets\\bossIceBullet");
                bossbulletSprite = Game1.game.Content.Load<Texture2D>("Bullets\\bossBullet");
                Roar = Game1.game.Content.Load<SoundEffect>("Sounds\\hyclops");
                cry = Game1.game.Content.Load<SoundEffect>("Sounds\\hyclopsDown");
                vict = hyclopsVict = Game1.game.Content.Load<SoundEffect>("Sounds\\bossVict");
                sprtWidth = 135;
                sprtHeight = 134;
                name = "Hyclops";
                defaultSprite = Game1.game.Content.Load<Texture2D>("Boss\\boss1");
                barSize = (int)Math.Round(defaultLife / 135f);
            }

            if (bossType == 2)
            {
                specialCol = Color.Red;
                icebulletSprite = Game1.game.Content.Load<Texture2D>("Bullets\\bossFireBullet");
                bossbulletSprite = Game1.game.Content.Load<Texture2D>("Bullets\\bossBullet");
                Roar = Game1.game.Content.Load<SoundEffect>("Sounds\\tribust");
                cry = Game1.game.Content.Load<SoundEffect>("Sounds\\tribustDown");
                vict = Game1.game.Content.Load<SoundEffect>("Sounds\\tribustVict");
                sprtWidth = 165;
                sprtHeight = 133;
                name = "Tribust";
                defaultSprite = Game1.game.Content.Load<Texture2D>("Boss\\boss2");
                barSize = (int)Math.Round(defaultLife / 165f);
            }

            icebullets.Add(new Bullet(position, icebulletSprite));
            myfont = Game1.game.Content.Load<SpriteFont>("myfont");
            sprite = defaultSprite;
        }

        /// <summary>
        /// Advances the boss by one frame. Only the health-bar rectangles are updated while
        /// bossTime is false.
        /// </summary>
        public void Update(GameTime gametime)
        {
            // The fill is life / barSize pixels wide and the border spans the full defaultLife, so
            // the fill shrinks inside the border as life falls; for Hyclops, 250 life gives 62 of
            // 125 pixels.
            hpRect = new Rectangle((int)position.X, (int)position.Y + sprite.Height + 2, life / barSize, hp.Height);
            hpBRect = new Rectangle(hpRect.X, hpRect.Y, defaultLife / barSize, hp.Height);

            if (bossTime == true)
            {
                if (victory == true)
                {
                    // laughTime guards the victory sound and bullet clearing so they happen once,
                    // not every frame while victory stays set.
                    if (laughTime == false)
                    {
                        vict.Play(Game1.game.EffectSounds, 0, 0);
                        BossBullets.Clear();
                        icebullets.Clear();
                        laughTime = true;
                    }
                }
                // roarTime makes the roar play only on the first active update. The first argument
                // is the volume, and pitch and pan are 0.
                if (roarTime == false)
                {
                    Roar.Play(Game1.game.EffectSounds, 0, 0);
                    roarTime = true;
                }
                // Once life reaches zero, the cry plays once, the boss stops moving sideways, all
                // bullets are dropped, and it rises 1 pixel per update until fully above the
                // screen. It is then marked dead and deactivated.
                if (life <= 0)
                {
                    if (runSong == false)
                    {
                        cry.Play(Game1.game.EffectSounds, 0, 0);
                        runSong = true;
                    }
                    accel = 0;
                    BossBullets.Clear();
                    icebullets.Clear();
                    position.Y -= 1;
                    // This uses the texture height, not the frame height, so the boss must rise by
                    // the whole sheet's height before it counts as gone.
                    if (position.Y < -sprite.Height)
                    {
                        bossTime = false;
                        isDead = true;
                    }
                }
                positionNew = new Vector2(position.X, position.Y);
                loadBullet += gametime.ElapsedGameTime.Milliseconds;
                fireBullet += gametime.ElapsedGameTime.Milliseconds;
                bounds = new Rectangle((int)position.X, (int)position.Y, sprtWidth, sprtHeight);
                // For the 135-pixel Hyclops frame, this starts 33 pixels in and is 67 wide.
                sweetSpot = new Rectangle(bounds.X + (sprtWidth / 4), bounds.Y, sprtWidth / 2, sprtHeight);
                position.X += accel;
                // The bounce is checked after moving, so the boss can step up to one accel past an
                // edge before it turns back.
                if (position.X <= 0 || position.X >= Game1.game.GraphicsDevice.Viewport.Width - sprtWidth)
                {
                    accel = -accel;
                }
                // This is an exact modulo test on the running total, so it passes only on updates
                // where the total lands on a multiple of 200; if every update added 20 ms, it
                // would pass on every tenth update.
                if (loadBullet % 200 == 0)
                {
                    BossBullets.Add(new Bullet(positionNew, bossbulletSprite));
                    icebullets.Add(new Bullet(positionNew, icebulletSprite));
                }
                // isfiringReg is never cleared here, so once the total first hits a multiple of
                // 500, regular bullets keep updating and drawing.
                if (fireBullet % 500 == 0)
                {
                    isfiringReg = true;
                }
                // A new roll happens on multiples of 1000 ms; rolls of 0 to 20 (21 of 100 values)
                // turn the special attack on until the next roll.
                if (fireBullet % 1000 == 0)
                {
                    probOfFreeze = myrand.Next(0, 100);
                }
                if (isfiringReg == true)
                {
                    for (int i = 0; i < BossBullets.Count - 1; i++)
                    {
                        // An unlaunched bullet is placed so it is horizontally centred on the
                        // sweet spot, just below the boss's frame, and then falls from there.
                        if (BossBullets[i].bullposition.Y <= startpos.Y)
                        {
                            BossBullets[i].bullposition.X = sweetSpot.X + (sweetSpot.Width / 2) - (bossbulletSprite.Width / 2);
                            BossBullets[i].bullposition.Y = positionNew.Y + sprtHeight;
                        }
                        BossBullets[i].UpdateBoss();
                        if (BossBullets[i].bullposition.Y > Game1.game.GraphicsDevice.Viewport.Height)
                        {
                            // The index is decremented so that the element shifted into slot i is
                            // not skipped.
                            BossBullets.RemoveAt(i--);
                        }
                    }
                }
                if (probOfFreeze <= 20)
                {
                    isfiringSpec = true;
                    // The boss is tinted blue or red while the special attack is on, and white
                    // otherwise.
                    bossCol = specialCol;
                }
                else
                {
                    isfiringSpec = false;
                    bossCol = Color.White;
                }
                if (isfiringSpec == true)
                {
                    for (int i = 0; i < icebullets.Count - 1; i++)
                    {
                        if ((icebullets[i].bullposition.X > positionNew.X + (sprtWidth / 2)) || (icebullets[i].bullposition.X < positionNew.X + sprtWidth))
                        { 
                            if (isfiringSpec == false)
                            {
                                icebullets.RemoveAt(i);
                            }
                        }
                        if (icebullets[i].bullposition.Y <= startpos.Y)
                        {
                            // Special bullets use the same launch placement as regular ones, but
                            // are centred using the special bullet's texture width.
                            icebullets[i].bullposition.X = sweetSpot.X + (sweetSpot.Width / 2) - (icebulletSprite.Width / 2);
                            icebullets[i].bullposition.Y = positionNew.Y + sprtHeight;
                        }
                        icebullets[i].UpdateBoss();
                        if (icebullets[i].bullposition.Y > Game1.game.GraphicsDevice.Viewport.Height)
                        {
                            icebullets.RemoveAt(i--);
                        }
                    }
                }
                for (int i = 0; i < icebullets.Count - 1; i++)
                {
                    if (isfiringSpec == false)
                    {
                        if ((icebullets[i].bullposition.X > positionNew.X + (sprtWidth / 2)) || (icebullets[i].bullposition.X < positionNew.X + sprtWidth))
                        {
                            icebullets.RemoveAt(i);
                        }
                    }
                }

                // Frame timing: after more than 250 ms, the frame advances and wraps from 2 back
                // to 0, and the timer is reset.
                timer += (float)gametime.ElapsedGameTime.TotalMilliseconds;
                if (timer > interval)
                {
                    currFrame++;
                    if (currFrame > frameCnt - 1)
                    {
                        currFrame = 0;
                    }
                    timer = 0;//reset
                }
                // Frames sit side by side in one row of the sheet, so frame n starts at n ×
                // sprtWidth.
                srcRect = new Rectangle(currFrame * sprtWidth, 0, sprtWidth, sprtHeight);
            }
        }

        /// <summary>
        /// Draws nothing unless bossTime is set. The border is drawn before the fill so that the
        /// fill shows on top of it.
        /// </summary>
        public void Draw(SpriteBatch spritebatch)
        {
            if (bossTime == true)
            {
                spritebatch.Draw(hpborder, hpBRect, Color.White);
                spritebatch.Draw(hp, hpRect, Color.White);
                // The name is drawn 20 pixels right of and 20 pixels above the boss's corner.
                spritebatch.DrawString(myfont, name, new Vector2(position.X + 20, position.Y - 20), Color.LimeGreen);
                // Only the current animation frame (srcRect) is copied from the sheet, scaled to
                // the frame size and tinted by bossCol.
                spritebatch.Draw(sprite, new Rectangle((int)position.X, (int)position.Y, sprtWidth, sprtHeight), srcRect, bossCol);
                // Each bullet list is drawn only while its firing flag is on, matching the
                // conditions under which Update moves it.
                if (isfiringReg == true)
                {
                    for (int i = 0; i < BossBullets.Count - 1; i++)
                    {
                        BossBullets[i].Draw(spritebatch);
                    }
                }
                if (isfiringSpec == true)
                {
                    for (int i = 0; i < icebullets.Count - 1; i++)
                    {
                        icebullets[i].Draw(spritebatch);
                    }
                }
            }
        }
    }
}
