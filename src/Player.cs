/*
 * Runs the player's ship for one frame: it reads the gamepad, fires regular and ice shots, and
 * resolves every hit between those shots and enemies, minibosses and the end boss. It also applies
 * damage from enemy projectiles and contact, runs the slow and burn timers, the pre-boss warnings
 * and a three-second delay before death. Kills fill an ice meter (tenKills); at ten, countingUp
 * turns off and RightTrigger ice shots become available, each one draining a charge. Draw relies
 * on the rectangles, sprite and warning color that the last Update computed. oldGstate carries the
 * pad state between frames so that presses are edge-triggered.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace SInv
{
    class Player
    {
        /// <summary>
        /// The constructor seeds each list with one bullet at the start position. It waits there,
        /// undrawn, until the matching firing flag is first set.
        /// </summary>
        public List<Bullet> mybullets = new List<Bullet>();
        public List<Bullet> icebullets = new List<Bullet>();
        GamePadState oldGstate, newGstate;
        public bool isfiringReg = false;
        /// <summary>
        /// True while kills fill the ice meter. False means ice shots can be fired.
        /// </summary>
        public bool countingUp = true;
        public bool isfiringSpec = false;
        public bool isSlowed = false;
        public bool isDead = false;
        public PlayerIndex player, padNumber = PlayerIndex.One;
        /// <summary>
        /// tenKills is the ice charge: it rises by one per kill while countingUp and falls by one
        /// per ice shot.
        /// </summary>
        public int accel, enemyKilled, tenKills, life, defaultAccel, defaultLife;
        public Texture2D playerSprite, icebulletSprite, playerFrozenSprite, sprite, hp, hpborder, shipDown, shipBlue, shipBurn, insideShip;
        public Vector2 position, startpos, positionNew;
        public HuD myHud;
        public double warningTime;
        public double slowedTime, laughTime, burnTime;
        public bool levelClear;
        public bool bossTime;
        public bool isBurnt;
        public bool drawShip;
        public bool deadTune;

        public Rectangle PlayerRect, hpRect, hpBRect;
        public SpriteFont myfont;
        SoundEffect fireBullet, warning, alienDie, fireIce, damage, bossVict, fireFire, cantFire;


        bool warningSong, warningVisible;
        Color warnCol;

        /// <summary>
        /// Milliseconds an ice area has overlapped enemies. One counter is shared by all ice
        /// bullets and reset when one is removed.
        /// </summary>
        double waitTime = 0;
        
       
        public Player()
        {
            insideShip = Game1.game.Content.Load<Texture2D>("Boss\\insideShip");
            playerSprite = Game1.game.Content.Load<Texture2D>("Player\\ship");
            shipDown = Game1.game.Content.Load<Texture2D>("Player\\shipDown");
            shipBlue = Game1.game.Content.Load<Texture2D>("Player\\shipBlue");
            shipBurn = Game1.game.Content.Load<Texture2D>("Player\\shipBurn");

            hp = Game1.game.Content.Load<Texture2D>("HUD\\playerHP");
            hpborder = Game1.game.Content.Load<Texture2D>("HUD\\playerHPborder");

            playerFrozenSprite = Game1.game.Content.Load<Texture2D>("Player\\shipFrozen");
            sprite = playerSprite;
            icebulletSprite = Game1.game.Content.Load<Texture2D>("Bullets\\playerIceBullet");
            myfont = Game1.game.Content.Load<SpriteFont>("myfont");
            // X is 11 and Y puts the ship's bottom on the screen's bottom edge. Only X changes
            // later, so position.Y always equals startpos.Y.
            position = new Vector2(11, (Game1.game.gameScreenSize.Y) - playerSprite.Height);
            mybullets.Add(new Bullet(position));
            icebullets.Add(new Bullet(position, icebulletSprite));
            startpos = position;
            enemyKilled = 0;
            tenKills = 0;
            life = 300;
            defaultLife = life;
            accel = 200;
            defaultAccel = accel;

            fireBullet = Game1.game.Content.Load<SoundEffect>("Sounds\\firew");
            cantFire = Game1.game.Content.Load<SoundEffect>("Sounds\\cantFire");            
            fireIce = Game1.game.Content.Load<SoundEffect>("Sounds\\fireF");
            fireFire = Game1.game.Content.Load<SoundEffect>("Sounds\\fireFire");
            alienDie = Game1.game.Content.Load<SoundEffect>("Sounds\\alienDie");
            warning = Game1.game.Content.Load<SoundEffect>("Sounds\\warningB");
            damage = Game1.game.Content.Load<SoundEffect>("Sounds\\damage");
            bossVict = Game1.game.Content.Load<SoundEffect>("Sounds\\bossVict");

            myHud = new HuD();
        }


        public void Update(List<Enemy> myEnemy, GameTime gametime, List<Boss> myBoss, EndBoss endboss)
        {
            // Copied before this frame's stick movement, so firing, snapping shots to the nose and
            // enemy targeting all use the ship's position from before the move.
            positionNew = new Vector2(position.X, position.Y);
            PlayerRect = new Rectangle((int)positionNew.X, (int)positionNew.Y, sprite.Width, sprite.Height);
            hpRect = new Rectangle(PlayerRect.X - 8, (int)position.Y + 15, hp.Width, hp.Height + 5);
            // The border overlay grows with damage taken. With life 240 its height is (300 - 240)
            // / 6 = 10 px, and at full life it is 0.
            hpBRect = new Rectangle(hpRect.X, hpRect.Y, hp.Width, ((defaultLife - life)) / 6);
            newGstate = GamePad.GetState(padNumber);

            myHud.Update(tenKills);

            // Only frames in which the total time passes a whole second show yellow; every other
            // frame shows red.
            if (gametime.TotalGameTime.Seconds != (gametime.TotalGameTime - gametime.ElapsedGameTime).Seconds)
            {
                warnCol = Color.Yellow;
            }
            else
            {
                warnCol = Color.Red;
            }
            // Once dead or clear, the whole gameplay block is skipped, but oldGstate is still
            // updated at the end.
            if (!isDead && !levelClear)
            {
                // The level clears when no minibosses remain and the end boss is dead; both shot
                // lists are emptied.
                if (myBoss.Count == 0 && endboss.isDead)
                {
                    mybullets.Clear();
                    icebullets.Clear();
                    levelClear = true;
                }

                // Fires only on the frame A goes from up to down; holding A fires once.
                if (newGstate.IsButtonDown(Buttons.A) && !oldGstate.IsButtonDown(Buttons.A))
                {
                    if (!isBurnt)
                    {
                        fireBullet.Play(Game1.game.EffectSounds, 0, 0);
                        mybullets.Add(new Bullet(positionNew));
                        isfiringReg = true;
                    }
                    // While burnt, a press only plays the refusal sound and spawns no shot.
                    if (isBurnt)
                    {
                        cantFire.Play(Game1.game.EffectSounds, 0, 0);
                    }

                }

                if(!countingUp)
                {
                    myHud.iceIsFull = true;
                }

                // The blue ship marks a charged ice meter outside boss phases. The slowed, burnt
                // and dying branches below can still override the sprite this frame.
                if (!bossTime && !countingUp)
                {
                    sprite = shipBlue;
                }
                else
                {
                    sprite = playerSprite;
                }

                //icetime
                if (newGstate.IsButtonDown(Buttons.RightTrigger) && !oldGstate.IsButtonDown(Buttons.RightTrigger) && !countingUp)
                {
                    fireIce.Play(Game1.game.EffectSounds, 0, 0);
                    isfiringSpec = true;
                    icebullets.Add(new Bullet(positionNew, icebulletSprite));
                    tenKills--;

                    if (tenKills <= 0)
                    {
                        myHud.iceIsFull = false;
                        countingUp = true;
                    }


                }

                // New shots are created at positionNew, whose Y equals startpos.Y. So any unmoved,
                // unreflected shot is snapped to the nose (center X, 5 px above) just before its
                // first upward step.
                if (isfiringReg)
                {
                    for (int j = 0; j <= mybullets.Count - 1; j++)
                    {
                        if (mybullets[j].bullposition.Y >= startpos.Y && !mybullets[j].reflecting)
                        {
                            mybullets[j].bullposition.X = positionNew.X + sprite.Width / 2;
                            mybullets[j].bullposition.Y = positionNew.Y - 5;

                        }
                        mybullets[j].Update();

                        // A shot is dropped once its bottom edge has risen above Y 0.
                        if (mybullets[j].bullposition.Y + mybullets[j].bulletSprite.Height < 0)
                        {
                            mybullets.RemoveAt(j);

                        }
                    }
                }
                if(isfiringSpec)
                {
                    for (int j = 0; j <= icebullets.Count - 1; j++)
                    {
                        // Ice shots are snapped without the 5 px lift, and there is no reflecting
                        // check.
                        if (icebullets[j].bullposition.Y >= startpos.Y)
                        {
                            icebullets[j].bullposition.X = positionNew.X + sprite.Width / 2;
                            icebullets[j].bullposition.Y = positionNew.Y;

                        }
                        icebullets[j].Update();

                        if (icebullets[j].bullposition.Y + icebullets[j].bulletSprite.Height < 0)
                        {
                            icebullets.RemoveAt(j);

                        }
                    }

                }

                // Each regular shot is tested in this order: the end boss, the force-field
                // reflection, a reflected shot striking the ship, falling off the bottom, enemies,
                // then minibosses. The first hit removes the shot.
                for (int i = 0; i <= mybullets.Count - 1; i++)
                {
                    // The end boss only takes damage while active, outside a phase change and with
                    // no force field up.
                    if (endboss.bossTime && !endboss.phaseChange)
                    {


                        if (!endboss.forceField)
                        {

                            // The sweet spot costs 10 life. The rest of the body costs 1.
                            if (mybullets[i].bounds.Intersects(endboss.sweetSpot))
                            {
                                endboss.life = endboss.life - 10;
                                mybullets.RemoveAt(i--);
                                goto nextShot;
                            }


                            if (mybullets[i].bounds.Intersects(endboss.bounds) && !mybullets[i].bounds.Intersects(endboss.sweetSpot))
                            {
                                endboss.life--;
                                mybullets.RemoveAt(i--);
                                goto nextShot;
                            }
                        }
                    }
                    // A shot touching the end boss while its field is up is flagged; the next
                    // Bullet.Update sends it back down.
                    if (mybullets[i].bounds.Intersects(endboss.bounds) && endboss.forceField == true)
                    {
                        mybullets[i].reflecting = true;
                    }

                    if (mybullets[i].reflecting)
                    {
                        PlayerRect = new Rectangle((int)position.X, (int)position.Y, sprite.Width, sprite.Height);


                        // A reflected shot that reaches the ship costs the player 5 life.
                        if (mybullets[i].bounds.Intersects(PlayerRect))
                        {
                            Game1.game.Window.Title = "sucka";
                            life -= 5;
                            damage.Play(Game1.game.EffectSounds, 0, 0);
                            mybullets.RemoveAt(i--);
                            goto nextShot;
                        }
                    }

                    // Only reflected shots move down, so this drops those that pass the screen's
                    // bottom.
                    if (mybullets[i].bullposition.Y > Game1.game.gameScreenSize.Y)
                    {

                        mybullets.RemoveAt(i--);
                        goto nextShot;
                    }

                    for (int e = 0; e <= myEnemy.Count - 1; e++)
                    {
                        // Grounded enemies are skipped. One shot kills at most one enemy, and the
                        // meter locks at ten until spent.
                        if (mybullets[i].bounds.Intersects(myEnemy[e].bounds) && myEnemy[e].isGrounded == false)
                        {
                            enemyKilled++;
                            if (countingUp == true)
                            {
                                tenKills++;
                            }
                            if (tenKills >= 10)
                            {
                                countingUp = false;
                            }
                            mybullets.RemoveAt(i--);
                            myEnemy.RemoveAt(e);
                            alienDie.Play(Game1.game.EffectSounds, 0, 0);
                            goto nextShot;
                        }

                    }

                    // Minibosses are only hittable once their bossTime is set by the warning
                    // below.
                    foreach (Boss b in myBoss)
                    {
                        if (b.bossTime)
                        {

                            if (mybullets[i].bounds.Intersects(b.sweetSpot))
                            {
                                b.life = b.life - 10;
                                mybullets.RemoveAt(i--);
                                goto nextShot;
                            }


                            if (mybullets[i].bounds.Intersects(b.bounds) && !mybullets[i].bounds.Intersects(b.sweetSpot))
                            {
                                b.life--;
                                mybullets.RemoveAt(i--);
                                goto nextShot;
                            }
                        }
                    }
                    // A removed shot is not tested again; the next one has moved into index i.
                    nextShot: ;
                }
                for (int i = 0; i <= icebullets.Count - 1; i++)
                {
                    for (int e = 0; e <= myEnemy.Count - 1; e++)
                    {
                        // Ice freezes every airborne enemy inside its wide aoeBounds strip. The
                        // shot stays until waitTime exceeds 220 ms, and the time is added once per
                        // overlapped enemy each frame. At about 16.7 ms per frame with one enemy,
                        // that takes 14 frames (13 frames give only 216.7).
                        if (icebullets[i].aoeBounds.Intersects(myEnemy[e].bounds) && myEnemy[e].isGrounded == false)
                        {

                            myEnemy[e].isfrozen = true;
                            waitTime += gametime.ElapsedGameTime.TotalMilliseconds;
                            if (waitTime > 220)
                            {
                                icebullets.RemoveAt(i--);
                                waitTime = 0;
                                goto nextIce;
                            }
                        }
                    }

                    foreach (Boss b in myBoss)
                    {

                        if (b.bossTime)
                        {

                            // Ice hits on minibosses use the bullet's own bounds, not the area: 15
                            // life on the sweet spot, 5 elsewhere.
                            if (icebullets[i].bounds.Intersects(b.sweetSpot))
                            {
                                b.life = b.life - 15;
                                icebullets.RemoveAt(i--);
                                goto nextIce;
                            }


                            if (icebullets[i].bounds.Intersects(b.bounds) && !icebullets[i].bounds.Intersects(b.sweetSpot))
                            {
                                b.life = b.life - 5;
                                icebullets.RemoveAt(i--);
                                goto nextIce;
                            }
                        }
                    }
                    nextIce: ;
                }

                // Enemies are updated from here and aimed at the ship's position from before the
                // move.
                foreach (Enemy e in myEnemy)
                {
                    e.Update(gametime);
                    e.targetPosition = positionNew;

                }

                for (int i = 0; i <= endboss.BossBullets.Count - 1; i++)
                {

                    // Each end boss shot costs 20 life. The life > 0 check only stops hits after
                    // death, so life can go negative: 10 becomes -10.
                    if (endboss.BossBullets[i].bounds.Intersects(PlayerRect))
                    {
                        damage.Play(Game1.game.EffectSounds, 0, 0);
                        endboss.BossBullets.RemoveAt(i);
                        if (life > 0)
                        {
                            life += -20;
                        }
                    }
                }

                foreach (Boss b in myBoss)
                {
                    for (int i = 0; i <= b.BossBullets.Count - 1; i++)
                    {
                        if (b.BossBullets[i].bounds.Intersects(PlayerRect))
                        {
                            damage.Play(Game1.game.EffectSounds, 0, 0);
                            b.BossBullets.RemoveAt(i);
                            if (life > 0)
                            {
                                life += -20;
                            }
                        }
                    }
                }

                // Special shots cost 10 life; the first kind slows the ship and the second burns
                // it.
                for (int i = 0; i <= endboss.specBullet1.Count - 1; i++)
                {
                    if (endboss.specBullet1[i].bounds.Intersects(PlayerRect))
                    {
                        fireIce.Play(Game1.game.EffectSounds, 0, 0);
                        endboss.specBullet1.RemoveAt(i);
                        if (life > 0)
                        {
                            life += -10;
                        }
                        isSlowed = true;
                    }
                }
                for (int i = 0; i <= endboss.specBullet2.Count - 1; i++)
                {
                    if (endboss.specBullet2[i].bounds.Intersects(PlayerRect))
                    {
                        fireFire.Play(Game1.game.EffectSounds, 0, 0);
                        endboss.specBullet2.RemoveAt(i);
                        if (life > 0)
                        {
                            life += -10;
                        }
                        isBurnt = true;
                    }
                }

                foreach (Boss b in myBoss)
                {
                    for (int i = 0; i <= b.icebullets.Count - 1; i++)
                    {
                        if (b.icebullets[i].bounds.Intersects(PlayerRect))
                        {
                            // Boss type 1 plays the ice sound and slows; type 2 plays the fire
                            // sound and burns. Any other type only does damage.
                            if(b.bossType == 1)
                            {
                                fireIce.Play(Game1.game.EffectSounds, 0, 0);
                            }
                            if (b.bossType == 2)
                            {
                                fireFire.Play(Game1.game.EffectSounds, 0, 0); 
                            }
                                b.icebullets.RemoveAt(i);
                            if (life > 0)
                            {
                                life += -10;
                            }
                            if (b.bossType == 1)
                            {
                                isSlowed = true; 
                            }
                            if (b.bossType == 2)
                            {
                                isBurnt = true;
                            }

                        }
                    }
                }
                // Slow and burn are mutually exclusive. This block runs first and clears isBurnt,
                // so a frame that sets both leaves the ship slowed. Slow cuts speed to 50 px/s for
                // 2 seconds of game time.
                if(isSlowed)
                {
                    isBurnt = false;
                    sprite = playerFrozenSprite;
                    accel = 50;
                    slowedTime += gametime.ElapsedGameTime.TotalSeconds;
                    if(slowedTime >= 2)
                    {
                        slowedTime = 0;
                        isSlowed = false;
                        accel = defaultAccel;
                        sprite = playerSprite;
                    }
                }
                // Burn leaves speed alone but blocks firing for 2 seconds.
                if(isBurnt)
                {
                    isSlowed = false;
                    sprite = shipBurn;
                    burnTime += gametime.ElapsedGameTime.TotalSeconds;
                    if(burnTime >= 2)
                    {
                        burnTime = 0;
                        isBurnt = false;
                        sprite = playerSprite;
                    }
                }

                for (int i = 0; i <= myEnemy.Count - 1; i++)
                {
                    // Touching an enemy removes it and costs 5 life.
                    if (myEnemy[i].bounds.Intersects(PlayerRect))
                    {
                        damage.Play(Game1.game.EffectSounds, 0, 0);
                        myEnemy.RemoveAt(i);
                        if (life > 0)
                        {
                            life += -5;
                        }
                    }

                }

                // The stick is read as digital directions. Speed is accel pixels per second: 200
                // normally, 50 while slowed.
                if (newGstate.IsButtonDown(Buttons.LeftThumbstickLeft))
                {
                    position.X -= accel * (float)gametime.ElapsedGameTime.TotalSeconds;
                }


                if (newGstate.IsButtonDown(Buttons.LeftThumbstickRight))
                {
                    position.X += accel * (float)gametime.ElapsedGameTime.TotalSeconds;
                }

                // Keeps a 10 px margin at both edges. On an 800 px screen with a 50 px sprite, X
                // stays between 10 and 740.
                if (position.X <= 10)
                {
                    position.X = 10;
                }
                if (position.X + playerSprite.Width >= Game1.game.gameScreenSize.X - 10)
                {
                    position.X = Game1.game.gameScreenSize.X - playerSprite.Width - 10;
                }

                // When the wave is cleared and minibosses wait, a 3-second warning runs, then
                // every miniboss and this ship enter boss time.
                if (myEnemy.Count == 0 && !bossTime && myBoss.Count > 0)
                {
                    warningTime += gametime.ElapsedGameTime.TotalSeconds;
                    // warningSong is never cleared, and both warnings share it, so the sound plays
                    // at most once per Player.
                    if (!warningSong)
                    {
                        warning.Play(Game1.game.EffectSounds, 0, 0);
                        warningSong = true;
                    }
                    warningVisible = true;

                    if (warningTime >= 3)
                    {
                        warningVisible = false;
                        warningTime = 0;
                        foreach (Boss b in myBoss)
                        {
                            b.bossTime = true;
                        }
                        bossTime = true;

                    }
                }

                // Runs whenever the end boss is alive but not yet active. It shows the ship
                // interior and starts the boss after 3 seconds, sharing warningTime with the block
                // above.
                if (!endboss.isDead && !endboss.bossTime)
                {
                    drawShip = true;
                    warningTime += gametime.ElapsedGameTime.TotalSeconds;
                    if (!warningSong)
                    {
                        warning.Play(Game1.game.EffectSounds, 0, 0);
                        warningSong = true;
                    }
                    warningVisible = true;

                    if (warningTime >= 3)
                    {
                        warningVisible = false;
                        endboss.bossTime = true;
                        warningTime = 0;

                    }
                }

                // At zero life the ship goes down, the shots vanish and every boss is flagged as
                // victorious. After 3 seconds isDead ends all gameplay updates.
                if (life <= 0)
                {
                    laughTime += gametime.ElapsedGameTime.TotalSeconds;
                    
                    sprite = shipDown;
                    mybullets.Clear();
                    icebullets.Clear();
                    foreach (Boss b in myBoss)
                    {
                        b.victory = true;
                    }
                    endboss.victory = true;
                   
                    if (laughTime >= 3)
                    {
                        isDead = true;
                        laughTime = 0;
                    }
                }
                // Only the end boss's victory flag is cleared while the player lives; the
                // minibosses keep theirs.
                if (life > 0)
                {
                    endboss.victory = false;
                }

            }




            // Kept for the next frame's edge checks on A and RightTrigger.
            oldGstate = newGstate;

        }


        public void Draw(SpriteBatch spritebatch)
        {
            // The interior is drawn first, so everything after it appears on top.
            if(drawShip)
            {
                spritebatch.Draw(insideShip, Vector2.Zero, Color.White);
            }
            spritebatch.Draw(hp, hpRect, Color.White);
            // The border is drawn over the bar on a rectangle that grows from the top as life
            // drops, covering the lost part.
            spritebatch.Draw(hpborder, hpBRect, Color.White);
            // Once Update moves a list's bullets (from its first shot on), every one is drawn, the
            // newest included; until then the loaded bullet waits unseen at the start spot.
            for (int i = 0; isfiringReg && i < mybullets.Count; i++)
            {
                mybullets[i].Draw(spritebatch);
            }
            for (int i = 0; isfiringSpec && i < icebullets.Count; i++)
            {
                icebullets[i].Draw(spritebatch);
            }



            spritebatch.Draw(sprite, position, Color.White);
            myHud.Draw(spritebatch);

            // The kill counter sits 145 px in from the right edge.
            spritebatch.DrawString(myfont, " Kills:" + enemyKilled.ToString(), new Vector2(Game1.game.gameScreenSize.X - 145, 30), Color.Red);
            if(warningVisible)
            {
                // The text flashes yellow on frames that cross a whole second and is red
                // otherwise.
                spritebatch.DrawString(myfont, "WARNING", new Vector2((Game1.game.gameScreenSize.X / 2) - 50, 74), warnCol);
            }
        }
    }
}
