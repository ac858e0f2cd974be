using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace SInv
{
    /// <summary>
    /// Final boss. Update runs movement, firing and animation only while bossTime is set and no
    /// phase change is under way. Three phases: phase 1, phase 2 (may get a force field) and phase
    /// 3 (assembled robot that heals).
    /// </summary>
    class EndBoss
    {
        public Vector2 position;                        // position of boss
        public Vector2 positionNew;                     // Position AFTER accel
        public Vector2 startpos;                        // Starting positon of boss same as Vector2 position 
        public Rectangle bounds;                        // Bound box for boss
        public Rectangle sweetSpot;                     // Spot where all bullets are fired from
        public Rectangle hpRect;                        // Rect for current hp bar
        public Rectangle hpBRect;                       // Rect for hp border
        public Texture2D sprite;                        // Collection of pictures for boss
        public Texture2D defaultSprite;                 // Default sprite
        public Texture2D bossbulletSprite;              // Default bullet sprite  
        public Texture2D specBullet1Sprite;             // Ice ball bullet
        public Texture2D specBullet2Sprite;             // Fire ball bullet
        public Texture2D hp;                            // Hp
        public Texture2D hpborder;                      // Hp border
        public Texture2D field;                         // Defensive field for phase 2
        public Texture2D insideShip;                    // Pic of inside ship to set partialize bg

        /// <summary>
        /// Starts true, so the boss counts as dead until it has been brought in and has left the
        /// screen in phase 3.
        /// </summary>
        public bool isDead = true;                      // Is boss dead
        public bool isfiringReg;                        // Is using default bullet
        public bool isfiringSpec;                       // Is using ice balls
        public bool bossTime;                           // Is boss up
        public bool roarTime;                           // Roar sound
        public bool runSong;                            // Cry when ded 
        public bool victory;                            // Set by level 3 when both invaders are dead
        public bool laughTime;                          // laugh out loud sound
        public bool isfiringSpec2;                      // Fire ball time 
        public bool phaseChange;                        // If is pahse two, change to boss phase 3(assemble)
        public bool forceField;                         // If is in phase two, its provided with a force field
        public double loadBullet;                       // Default bullet fire load
        public double fireBullet;                       // Default bullet fire rate
        /// <summary>
        /// Seconds spent in the current phase change. It is reset to 0 when the change ends.
        /// </summary>
        public double phaseTime;

        public int defaultLife;                         // Default life
        public int life;                                // Life

        private float accel = 1;                        // Initial accel
        private float defaultAccel;                     // Default accel for after assembly

        public SpriteFont myfont;                       // Font used for "Ultimo"

        public SoundEffect Roar;                        // Sounds for ultimo
        public SoundEffect cry;
        public SoundEffect hyclopsRoar;
        public SoundEffect hyclopsDown;
        public SoundEffect tribustRoar;
        public SoundEffect tribustDown;
        public SoundEffect tribustVict;
        public SoundEffect hyclopsVict;
        public SoundEffect vict;

        public int probOfFreeze;                        // probability of freezing ONCE;
        /// <summary>
        /// With defaultLife 1000 this is Math.Round(1000 / 108) = 9, so a full bar is 1000 / 9 =
        /// 111 px wide and a bar at 500 hp is 55 px.
        /// </summary>
        public int barSize;                             // hp divided by 108 to set it to fit image

        private Color bossCol;                          // Colour of boss change while it sends ice bullets, red w/ fire, blue w/ ice
        private Texture2D robot;                        // All sprites for phase 3 combined into one
        private Texture2D piece1;                       // Individual sprite 1
        private Texture2D piece2;                       // Individual sprite 2
        private Texture2D piece3;                       // Individual sprite 3
        private Texture2D piece4;                       // Individual sprite 4
        private Vector2 p1;                             // Position of each piece
        private Vector2 p2;
        private Vector2 p3;
        private Vector2 p4;

        
        public int phase;
        
        private bool robotTime;                         // is it phase 3

        private Rectangle srcRect;                      // Rectangle of frames inside sprite
        private float timer = 0f;                       // initialize timer 
        private float interval = 250f;                  // need 250 ms to go to next frame
        private int sprtWidth;                          // individual width of frame
        private int sprtHeight;                         // individual height of frame
        private int frameCnt = 3;                       // how many frames in sprite
        private int currFrame = 0;                      // starting frame is first one
        
        private Rectangle srcRect2;                     // same as above
        private float timer2 = 0f;                      // but this one is for force field
        private float interval2 = 250f;                 // in ms, when to switch frames
        private int frameCnt2 = 2;                      // frame count for field
        private int currFrame2 = 0;                     // starting frame# for field
        private int fieldWidth = 158;                   // width of one frame of field sprite
        private int fieldHeight = 157;                  // height of one frame of field sprite

        private Rectangle srcRect3;                     // same thing as above
        private float timer3 = 0f;                      // initialize timer
        private float interval3 = 250f;                 // Need 250ms to change to next frame
        private int frameCnt3 = 2;                      // how many frames in sprite
        private int currFrame3 = 0;                     // starting frame is is first one
        private int robotWidth = 278;                   // width of one frame
        private int robotHeight = 218;                  // height of one frame

        public string name;                             // Boss name

        private Color specialCol;                       // Colour if using ice balls
        /// <summary>
        /// The sign is flipped on every wall bounce in phase 3, so it always matches the current
        /// direction.
        /// </summary>
        private float phase3accel = 2;                  // accel for phase 3 

        public List<Bullet> BossBullets = new List<Bullet>();           // Bullets list for default
        public List<Bullet> specBullet1 = new List<Bullet>();           // Ice ball list
        public List<Bullet> specBullet2 = new List<Bullet>();           // Fire ball list

        private SoundEffect phase2;                     // Phase 2 alarn
        private SoundEffect phase3;                     // Phase 3 alarm
        private bool phase2play;                        // played yet?
        private bool phase3play;                        // played yet?
        
        /// <summary>
        /// Loads every texture, sound and font through Game1.game.Content, so Game1.game must exist
        /// before the boss is built.
        /// </summary>
        public EndBoss()
        {
            phase = 1;
            // Load phase generic
            hp = Game1.game.Content.Load<Texture2D>("HUD\\bossHP");
            hpborder = Game1.game.Content.Load<Texture2D>("HUD\\bossHPborder");
            field = Game1.game.Content.Load<Texture2D>("Boss\\forceField");

            // Set pos
            position = new Vector2(2, 25);
            startpos = position;
            // Each list starts with one bullet at the start position.
            BossBullets.Add(new Bullet(position));
            bossTime = false;

            // Set hp
            life = 1000;
            defaultLife = life;
            defaultAccel = accel;
            bossCol = Color.White;
            specBullet1Sprite = Game1.game.Content.Load<Texture2D>("Bullets\\bossIceBullet");
            specBullet2Sprite = Game1.game.Content.Load<Texture2D>("Bullets\\bossFireBullet");
            bossbulletSprite = Game1.game.Content.Load<Texture2D>("Bullets\\bossBullet");
            Roar = Game1.game.Content.Load<SoundEffect>("Sounds\\finalEnter");
            cry = Game1.game.Content.Load<SoundEffect>("Sounds\\finalDie");
            vict = Game1.game.Content.Load<SoundEffect>("Sounds\\finalVictory");
            phase2 = Game1.game.Content.Load<SoundEffect>("Sounds\\phase2");
            // One sound is stored in two fields.
            phase3 = hyclopsVict = Game1.game.Content.Load<SoundEffect>("Sounds\\phase3");

            sprtWidth = 108;                // Noob can Change frame size if sprite is changed
            sprtHeight = 131;               // Or else the sprite will not be rendered correctly
            name = "Ultimo";

            
            defaultSprite = Game1.game.Content.Load<Texture2D>("Boss\\finalBoss");                  // sprite for phase 1
            piece1 = Game1.game.Content.Load<Texture2D>("Boss\\robot1");                            // Head sprite for phase 3
            piece2 = Game1.game.Content.Load<Texture2D>("Boss\\robot2");                            // Body sprite for phase 3, flipped for robot piece 4
            piece3 = Game1.game.Content.Load<Texture2D>("Boss\\robot3");                            // Leg sprite for phase 3, flipped for robot piece 2
            piece4 = Game1.game.Content.Load<Texture2D>("Boss\\robot4");                            // Other body piece sprite for phase 3
            robot = Game1.game.Content.Load<Texture2D>("Boss\\phase3");                             // Combined sprite of three

            // The pieces start just off screen: piece 1 left, piece 2 right, pieces 3 and 4 below.
            // assemble moves them in from there.
            p1 = new Vector2(-139, 25);                                                             // if sprite changes these values will need to be changed
            p2 = new Vector2(Game1.game.gameScreenSize.X + 139, 25);                                // so that it looks good
            p4 = new Vector2(300, Game1.game.gameScreenSize.Y + 139);
            p3 = new Vector2(300 - piece3.Width, Game1.game.gameScreenSize.Y + 139);
            // Integer division later on uses this value as a divisor, so it must stay above zero.
            // That means defaultLife must be at least 54.
            barSize = (int)Math.Round((double)defaultLife / 108); // Set bar size to hp to fit in image

            specialCol = Color.Blue;                                                                // Special attack will be special bullets

            // Specail bullet lists for ice and fire balls ONLY
            specBullet1.Add(new Bullet(position, specBullet1Sprite));
            specBullet2.Add(new Bullet(position, specBullet2Sprite));

            myfont = Game1.game.Content.Load<SpriteFont>("myfont");
            sprite = defaultSprite;                 // Set default sprite 
        }
        
        /// <summary>
        /// Called once per frame. The hp rectangles are rebuilt first so the bar follows the boss
        /// even while bossTime is off.
        /// </summary>
        public void Update(GameTime gametime)               // Update  boss
        {
            // The bar sits 2 px under the full texture height and is life / barSize wide. At 0
            // life or less the width is 0 or negative.
            hpRect = new Rectangle((int)position.X, (int)position.Y + sprite.Height + 2, life / barSize, hp.Height);        // Rect for hp changes with sprite
            hpBRect = new Rectangle(hpRect.X, hpRect.Y, defaultLife / barSize, hp.Height);                                  // Border rect same size as above
            
            if (bossTime && !phaseChange)                                           // if boss time and not changing phase
            {
                // first boss entrance
                if(victory)                                                         // if above both invaders dead
                {
                    if(!laughTime)
                    {
                        vict.Play(Game1.game.EffectSounds,0,0);                      // victory song
                        BossBullets.Clear();
                        specBullet1.Clear();
                        laughTime = true;
                    }
                }

                 if(!roarTime)                                                      // just an initial roar
                 {
                     Roar.Play(Game1.game.EffectSounds,0,0);                        // Roar
                     roarTime = true;
                 }
                // Death in phase 3 drifts the boss up 1 px per frame. bossTime and isDead change
                // only once the whole sprite is above y = 0.
                if(life <= 0 && phase >= 3)                                         // if dead and is in phase three, speed off screen
                {
                    if (!runSong)                                                   // if hasn't cried yet do so.
                    {                             
                        cry.Play(Game1.game.EffectSounds, 0, 0);
                        runSong = true;
                    }
                    accel = 0;                                                      // no accel
                    BossBullets.Clear();                                            // clear bullets
                    specBullet1.Clear();
                    position.Y -= 1;
                    if(position.Y < -sprite.Height)                                 // if off screen, DED!!!!
                    {
                        bossTime = false;
                        isDead = true;
                    }
                }
                // In phases 1 and 2, reaching zero hands control to changePhase. Life is not reset
                // here.
                if(life <= 0 && phase < 3)                                          // If life is zero, intitialize phase change
                {
                    phaseChange = true;
                }

                if (phase == 2)                                                     // if phase two, change this and that
                {
                    // probOfFreeze is 0..99, so values 0..39 (40%) give a field. This range
                    // overlaps the ice range and part of the fire range.
                    if (probOfFreeze < 40)                                          // trigger a force field with a certain prob
                    {
                        forceField = true;
                    }
                    else
                    {
                        forceField = false;
                    }
                }
                if (phase != 2)                                                     // if not in phase 2
                {
                    forceField = false;
                }

                // Frame size, texture and animation state switch to the robot sheet on every
                // phase-3 frame. While it lives, accel is set from phase3accel here, which is why
                // phase3accel's sign has to follow the bounces.
                if (phase == 3)                                                     // if made it to phase 3 then assembly!!!!! oh yeah!
                {
                    robotTime = true;                                               // robot is here
                    // Set each sprite to meet robot conditions
                    timer = timer2;
                    currFrame = currFrame3;
                    sprtHeight = robotHeight;
                    sprtWidth = robotWidth;
                    srcRect = srcRect3;
                    frameCnt = frameCnt3;
                    sprite = robot;
                    if (life > 0)
                        accel = phase3accel;
                    // Healing happens on the frame in which the total game time passes a whole
                    // second, adding 10 hp capped at defaultLife.
                    if (gametime.TotalGameTime.Seconds != (gametime.TotalGameTime - gametime.ElapsedGameTime).Seconds)            // And heal 10 hp for every second that passes
                    {
                        // A boss at 0 life does not heal, so the death sequence above is not
                        // undone.
                        if(life > 0 && life < defaultLife)
                        {
                            life += 10;
                        }
                        if (life > defaultLife)
                            life = defaultLife;            
                    }
                }
                else                                                                // if not robot time, don't be robot time
                {
                    robotTime = false;
                }


                // Where boss moves
                positionNew = new Vector2(position.X, position.Y);                  // Position of boss
                // These are running totals of elapsed milliseconds. They are never reset, so the
                // modulo checks below pass only on frames where the total is an exact multiple.
                loadBullet += gametime.ElapsedGameTime.Milliseconds;                // Load for default bullets
                fireBullet += gametime.ElapsedGameTime.Milliseconds;                // Fire rate for default bullets             
                
                bounds = new Rectangle((int)position.X, (int)position.Y, sprtWidth, sprtHeight);               // Re create bousnds box for boss
                // The middle half of the frame, e.g. width 108 gives X + 27 and width 54. Bullets
                // are centred on it.
                sweetSpot = new Rectangle(bounds.X + sprtWidth/4, bounds.Y, sprtWidth/2 , sprtHeight);          // Create sweet rect
                position.X += accel;                                                                            // Move accel
                // Bounce when the left edge reaches 0 or the right edge reaches the viewport width
                // minus the frame width.
                if (position.X <= 0 || position.X >= Game1.game.GraphicsDevice.Viewport.Width - sprtWidth)     // Bounce on walls
                {
                    accel = -accel;
                    if(phase == 3)                                                                              // If robot, twice as fast
                    {
                        phase3accel = -phase3accel;
                    }

                }
                // One bullet of each type is added at once, so all three lists grow together
                // whether or not that type is firing.
                if (loadBullet % 200 == 0)                                                                      // Constantly add bullets.
                {
                    BossBullets.Add(new Bullet(positionNew, bossbulletSprite));
                    specBullet1.Add(new Bullet(positionNew, specBullet1Sprite));
                    specBullet2.Add(new Bullet(positionNew, specBullet2Sprite));
                }
                // After the first time this passes, isfiringReg stays true, since nothing here
                // sets it back.
                if(fireBullet % 500 == 0)
                {
                    isfiringReg = true;
                }
                if(fireBullet % 1000 == 0)
                {
                    // Re-rolled 0..99. This single value picks both the elemental attack below and
                    // the phase-2 force field.
                    probOfFreeze = myrand.Next(0, 100);    // probablity of trigger special attack
                }
                if(isfiringReg)
                {
                    for (int i = 0; i < BossBullets.Count - 1; i++)                                                  // While firing destroy bullets when off screen or when collide
                    {
                        // A bullet still at or above the boss's start height is treated as new and
                        // is moved under the boss before it flies.
                        if (BossBullets[i].bullposition.Y <= startpos.Y )
                        {
                            BossBullets[i].bullposition.X = sweetSpot.X + sweetSpot.Width / 2 - bossbulletSprite.Width / 2 ;
                            BossBullets[i].bullposition.Y = positionNew.Y + sprtHeight;
                        }

                        BossBullets[i].UpdateBoss();
                        if (BossBullets[i].bullposition.Y > Game1.game.GraphicsDevice.Viewport.Height)
                        {
                            BossBullets.RemoveAt(i--);
                        }
                    }
                }
                // 0..30 gives ice (31 values), 31..60 fire (30 values), 61..99 neither. The boss
                // is tinted to match.
                if(probOfFreeze <= 30)                                                                              // if prob less than 30 then fire ice bullets(freeze)
                {
                    isfiringSpec = true;
                    isfiringSpec2 = false;
                    bossCol = specialCol;                                                                           // change boss colour to signify elemental attack
                }
                if (probOfFreeze > 30 && probOfFreeze <= 60)                                                        // if greater than 30 but less than or = to 60, fire fire bullets(bleed)
                {
                    isfiringSpec2 = true;
                    isfiringSpec = false;
                    bossCol = Color.Red;                                                                            // change boss colourt to signify elemental attack
                }
                if(probOfFreeze > 60)                                                                               // if greater than 60, nothing!
                {
                    isfiringSpec = false;
                    isfiringSpec2 = false;
                    bossCol = Color.White;                                                                          // This one is constant
                }
                // Only the active element's bullets are moved. The other list is left in place and
                // trimmed by the loops below.
                if(isfiringSpec)                                                                                    // Destroy boss bullets when off screen
                {
                    for(int i = 0; i < specBullet1.Count - 1; i++)
                    {
                        if(specBullet1[i].bullposition.X > positionNew.X + sprtWidth/2 || specBullet1[i].bullposition.X < positionNew.X + sprtWidth)
                        {
                            if(!isfiringSpec)
                            {
                                specBullet1.RemoveAt(i);
                            }
                        }

                        if (specBullet1[i].bullposition.Y <= startpos.Y)
                        {
                            specBullet1[i].bullposition.X = sweetSpot.X + sweetSpot.Width / 2 - specBullet1Sprite.Width / 2;
                            specBullet1[i].bullposition.Y = positionNew.Y + sprtHeight;
                        }
                        

                        specBullet1[i].UpdateBoss();
                        if(specBullet1[i].bullposition.Y > Game1.game.GraphicsDevice.Viewport.Height)
                        {
                            specBullet1.RemoveAt(i--);
                        }
                    
                    }
                }
                if(isfiringSpec2)
                {
                    for(int i = 0; i < specBullet2.Count - 1; i++)
                    {
                        if (specBullet2[i].bullposition.X > positionNew.X + sprtWidth/2 || specBullet2[i].bullposition.X < positionNew.X + sprtWidth)
                        {
                            if(!isfiringSpec2)
                            {
                                specBullet2.RemoveAt(i);
                            }
                        }
                        if (specBullet2[i].bullposition.Y <= startpos.Y)
                        {
                            specBullet2[i].bullposition.X = sweetSpot.X + sweetSpot.Width / 2 - specBullet2Sprite.Width / 2;
                            specBullet2[i].bullposition.Y = positionNew.Y + sprtHeight;
                        }

                        specBullet2[i].UpdateBoss();
                        if (specBullet2[i].bullposition.Y > Game1.game.GraphicsDevice.Viewport.Height)
                        {
                            specBullet2.RemoveAt(i--);
                        }
                    }
                }
                // Trims the element that is not currently firing.
                for(int i = 0; i < specBullet1.Count - 1; i++)
                {
                    if(!isfiringSpec)
                    {
                        if (specBullet1[i].bullposition.X > positionNew.X + sprtWidth / 2 || specBullet1[i].bullposition.X < positionNew.X + sprtWidth)
                        {
                            specBullet1.RemoveAt(i);
                        }
                    }
                }
                for (int i = 0; i < specBullet2.Count - 1; i++)
                {
                    if(!isfiringSpec2)
                    {
                        if (specBullet2[i].bullposition.X > positionNew.X + sprtWidth / 2 || specBullet2[i].bullposition.X < positionNew.X + sprtWidth)
                        {
                            specBullet2.RemoveAt(i);
                        }
                    }
                }

                // Below is photographic elements, all about switching frames

                timer += (float)gametime.ElapsedGameTime.TotalMilliseconds;                                     // Change frame after given time
                // Advances one frame every 250 ms and wraps after frameCnt frames.
                if (timer > interval)
                {
                    currFrame++;
                    if (currFrame > frameCnt - 1)
                        currFrame = 0;
                    timer = 0f;
                }
                // Uses sprtWidth, so this also picks the right strip once the robot sheet sizes
                // are swapped in.
                srcRect = new Rectangle(currFrame * sprtWidth, 0, sprtWidth, sprtHeight);                       // New rectangle when frame change
                timer2 += (float)gametime.ElapsedGameTime.TotalMilliseconds;                                    // Same thing as above 
                if (timer2 > interval2)
                {
                    currFrame2++;
                    if (currFrame2 > frameCnt2 - 1)
                        currFrame2 = 0;
                    timer2 = 0f;
                }
                srcRect2 = new Rectangle(currFrame2 * fieldWidth, 0, fieldWidth, fieldHeight);                 // But this is different,
                                                                                                              // It is for the force field in phase 2
                timer3 += (float)gametime.ElapsedGameTime.TotalMilliseconds;
                // Steps the robot animation even before phase 3, so the sheet is already mid-cycle
                // when it is first shown.
                if (timer3 > interval2)
                {
                    currFrame3++;
                    if (currFrame3 > frameCnt3 - 1)
                        currFrame3 = 0;
                    timer3 = 0f;
                }
                srcRect3 = new Rectangle(currFrame3 * robotWidth, 0, robotWidth, robotHeight);                    // This last one does the same thing as 2 but for the robot sprite
            }
            // Runs outside the bossTime check, and every frame of the change. It keeps all bullet
            // lists empty for the whole transition.
            if (phaseChange)                                                                                        // When life = 0 and not last phase then this is called
            {
                BossBullets.Clear();
                specBullet1.Clear();                                                                                // Reset bullets
                specBullet2.Clear();
                changePhase(gametime);                                                                              // Move to next phase
            }
        }
        /// <summary>
        /// Called every frame while phaseChange is set. It recentres the boss and sets life to 500
        /// each time, while defaultLife stays 1000, so later phases start with a half bar. After 2
        /// seconds of accumulated time the phase goes up by one.
        /// </summary>
        private void changePhase(GameTime gametime)                                         // Called when phase is changed, takes 2 seconds
        {
            position = new Vector2(Game1.game.gameScreenSize.X / 2 - sprtWidth / 2, position.Y);   // Move to middle of screen
            life = 500;
            if (phase == 1)
            {
                // Played once, guarded by phase2play, even though this method runs on many frames.
                if (!phase2play)                                                                    // Play alarm for phase two only
                {
                    phase2.Play(Game1.game.EffectSounds, 0, 0);
                    phase2play = true;
                }
            }
            
            
            phaseTime += gametime.ElapsedGameTime.TotalSeconds;
            // Entered on the change from phase 2 to phase 3. The pieces slide together during
            // those 2 seconds.
            if(phase >= 2)
            {
                if (!phase3play)                                                                    // Play alarm for phase three only
                {
                    phase3.Play(Game1.game.EffectSounds, 0, 0);
                    phase3play = true;
                }
                assemble();                                                                         // Pieces come together while changing to phase 3
            }
            if(phaseTime >= 2)
            {
                phaseChange = false;
                phase++;
                phaseTime = 0;
            }
        }
        /// <summary>
        /// Moves the pieces in order, 25 px per call, with each step waiting for the one before to
        /// reach its stop. Piece 1 slides right until its right edge is at x = 300, then piece 2
        /// slides left to x = 300. Next, piece 3 rises until it sits under piece 1, and last piece
        /// 4 rises until it sits under piece 2. From p1.X = -139 the first step alone takes several
        /// calls.
        /// </summary>
        void assemble()                                                                             // Just makes the pieces come together
        {
            if (p1.X < 300 - piece1.Width)
            {
                p1.X += 25;
                // Clamps the last step so the piece does not overshoot its place.
                if (p1.X >= 300 - piece1.Width)
                {
                    p1.X = 300 - piece1.Width;                                                      // Stay in designated spot
                    
                }
                
            }

            // Not an else branch, so piece 2 starts moving on the same call in which piece 1
            // lands.
            if (p1.X >= 300 - piece1.Width)
            {
                p2.X -= 25;
                if (p2.X <= 300)
                {
                    p2.X = 300;
                }
            }

            if (p2.X <= 300)
            {
                p3.Y -= 25;
                if(p3.Y <= p1.Y + piece1.Height)
                {
                    p3.Y = p1.Y + piece1.Height;
                }
            }

            if(p3.Y <= p1.Y + piece1.Height)
            {
                p4.Y -= 25;
                if(p4.Y <= p2.Y + piece2.Height)
                {
                    p4.Y = p2.Y + piece2.Height;
                }
            }
        }

        /// <summary>
        /// Drawing order: hp border, hp bar, name, boss, bullets, field, then loose pieces. Each
        /// one is drawn over the ones before it.
        /// </summary>
        public void Draw(SpriteBatch spritebatch)
        {
            if(bossTime)
            {
                spritebatch.Draw(hpborder, hpBRect, Color.White);                       // Draw bars, one after the other
                spritebatch.Draw(hp, hpRect, Color.White);
                spritebatch.DrawString(myfont, name, new Vector2(position.X + 20, position.Y - 20), Color.LimeGreen );

                // The frame is drawn at sprtWidth x sprtHeight with the current element tint.
                spritebatch.Draw(sprite, new Rectangle((int)position.X,                 // Draw sprite with the user's constraints
                    (int)position.Y,
                    sprtWidth, sprtHeight), srcRect, bossCol);                          

                if(isfiringReg)
                {
                    for (int i = 0; i < BossBullets.Count - 1; i++)                     // Draw bullets when in use
                    {                            
                        BossBullets[i].Draw(spritebatch);
                    }
                }
                if(isfiringSpec)
                {
                    for(int i = 0; i < specBullet1.Count - 1; i++)                      // Ice ball
                    {
                        specBullet1[i].Draw(spritebatch);
                    }
                }
                if(isfiringSpec2)
                {
                    for(int i = 0; i < specBullet2.Count - 1; i++)                      // Fire ball
                    {
                        specBullet2[i].Draw(spritebatch);
                    }
                }
                if(forceField)                                                          // Force Field!
                {
                    // Drawn 24 px left of the boss at 30% opacity, so the boss stays visible
                    // behind it.
                    spritebatch.Draw(field, new Rectangle((int)(position.X - 24), (int)position.Y, fieldWidth, fieldHeight),
                        srcRect2, Color.White*0.3F); 
                }
                // Before phase 3 the pieces are drawn at their current positions. In phases 1 and
                // 2 those positions are off screen. During the change they are seen sliding
                // together.
                if(!robotTime)
                {
                    spritebatch.Draw(piece1, p1, Color.White);                          // Draw four separate pieces as opposed to one to prevent weird sprite fitting errors
                    spritebatch.Draw(piece2, p2, Color.White);
                    spritebatch.Draw(piece3, p3, Color.White);
                    spritebatch.Draw(piece4, p4, Color.White);
                }
            }
        }
        /// <summary>
        /// One shared generator for all bosses. It is used only for the probOfFreeze roll.
        /// </summary>
        static Random myrand = new Random();
    }
}
