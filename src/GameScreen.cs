using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework; 
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.GamerServices;

namespace SInv
{
    class GameScreen
    {
        #region variables
        // Background Textures, menu options, sprite fonts stored in the Screen class
        public Texture2D start,
                         mainMenu, 
                         options,
                         currentBg,
                         retryLevel,
                         optionSelect,
                         inGameBg,
                         dpad,
                         levelClear,
                         controls,
                         bossEnter;
        // Mission Cmplete sprite and planets are private variables;
        private Texture2D planet1, 
                          planet2, 
                          planet3;
        public double warningTime = 3;
        public double completeTimer = 2;
        public bool startGame = false,
                    gameOver = false,
                    startTimer = false,
                    restartLevel = false,
                    islevelClear = false,
                    nextLevel = false,
                    completeShow = false,
                    stopBeam = false,
                    completeStop = false,
                    final = false;

        public SpriteFont myfont, myfont2;

        private Color mycol;
        public Vector2 selectPos,
                       defaultStart,
                       option2,
                       option3;

        private Vector2 shipStart,
                        shipEnd,
                        bossStart, bossEnd, rayPos;

        private Rectangle srcRect;
        // Texture used for the level complete, animated sprites
        private Texture2D mComplete,
                          shipFly,
                          bossShip,
                          ray,
                          beamShip,
                          vSlide,
                          vChart;
        private GamePadState oldGstate,
                             newGstate;
        public int difficulty;
        private SoundEffect select;
        //last level completer variables
        private float timer = 0f;
        private float interval = 250;
        private int frameCnt = 6;
        private int currFrame = 0;
        private int sprtWidth = 68;
        private int sprtHeight = 84;
        #endregion
        public GameScreen()   // Loading all sprites, textures, sounds and music
        {
            #region variables
            start = Game1.game.Content.Load<Texture2D>("Menus\\start");
            mainMenu = Game1.game.Content.Load<Texture2D>("Menus\\mainMenu");
            bossEnter = Game1.game.Content.Load<Texture2D>("Menus\\finalBoss");
            mComplete = Game1.game.Content.Load<Texture2D>("Menus\\missionComplete");
            controls = Game1.game.Content.Load<Texture2D>("Menus\\controls");

            options = Game1.game.Content.Load<Texture2D>("Menus\\options");
            retryLevel = Game1.game.Content.Load<Texture2D>("Menus\\retry");
            inGameBg = Game1.game.Content.Load<Texture2D>("Menus\\inGamebg");
            optionSelect = Game1.game.Content.Load<Texture2D>("Menus\\optionSelect");
            Victory = Game1.game.Content.Load<Texture2D>("Menus\\Victory");
            dpad = Game1.game.Content.Load<Texture2D>("Menus\\dpad");
            levelClear = Game1.game.Content.Load<Texture2D>("Menus\\levelClear");
            vChart = Game1.game.Content.Load<Texture2D>("Menus\\volumeChart");
            vSlide = Game1.game.Content.Load<Texture2D>("Menus\\volumeSlide");

            myfont = Game1.game.Content.Load<SpriteFont>("myfont");
            myfont2 = Game1.game.Content.Load<SpriteFont>("myfont2");

            shipFly = Game1.game.Content.Load<Texture2D>("Player\\shipFly");
            beamShip = Game1.game.Content.Load<Texture2D>("Player\\beamShip");
            bossShip = Game1.game.Content.Load<Texture2D>("Boss\\bossShip");
            ray = Game1.game.Content.Load<Texture2D>("Boss\\ray");
            exceededSprite = Game1.game.Content.Load<Texture2D>("Menus\\exceedSprite");
            purchaseSprite = Game1.game.Content.Load<Texture2D>("Menus\\purchaseSprite");
            startMenuBg = Game1.game.Content.Load<Texture2D>("Menus\\startMenuBg");
            #endregion
            currentBg = start;
            startGame = false;
            difficulty = 1;

            defaultStart = new Vector2(553, 317);
            option2 = new Vector2(553, 404);
            option3 = new Vector2(553, 491);
            shipEnd = new Vector2(660, 325);
            shipStart = new Vector2(Game1.game.GraphicsDevice.Viewport.Width - shipFly.Width, shipEnd.Y);
            bossStart = new Vector2(329, -167);
            rayPos = new Vector2(479, 248);
            bossEnd = new Vector2(329, 290);
            bossShipPos = bossEnd;
            bossEject = bossShipPos;
            vSlidePos = new Vector2(option2.X + 200 + Volume * 100, option2.Y);
            vChartPos = new Vector2(option2.X + 200, option2.Y);

            selectPos = defaultStart;
            #region loadSound & Planet textures
            select = Game1.game.Content.Load<SoundEffect>("Sounds\\select");

            planet1 = Game1.game.Content.Load<Texture2D>("Planets\\planet1");
            planet2 = Game1.game.Content.Load<Texture2D>("Planets\\planet2");
            planet3 = Game1.game.Content.Load<Texture2D>("Planets\\planet3");
            creditShow = Game1.game.Content.Load<Texture2D>("Menus\\creditShow");
            bossEjectSprite = Game1.game.Content.Load<Texture2D>("Boss\\miniBoss");
            #endregion
            MenuTheme = Game1.game.Content.Load<Song>("Sounds/menuTheme");

            conceptArt.Add(Game1.game.Content.Load<Texture2D>("Menus\\photo1"));
            conceptArt.Add(Game1.game.Content.Load<Texture2D>("Menus\\photo2"));
            conceptArt.Add(Game1.game.Content.Load<Texture2D>("Menus\\photo3"));
            conceptArt.Add(Game1.game.Content.Load<Texture2D>("Menus\\photo4"));
            conceptArt.Add(Game1.game.Content.Load<Texture2D>("Menus\\photo5"));
            conceptArt.Add(Game1.game.Content.Load<Texture2D>("Menus\\photo6"));
            conceptArt.Add(Game1.game.Content.Load<Texture2D>("Menus\\photo7"));
        }
        #region member functions
        // The udpate method that has all the functionality of the menu
        // selecting options and intializing the game
        public void Update(GameTime gametime)
        {
            newGstate = GamePad.GetState(controllingPlayer);

            ActivatePurchaseScreen();
            // linking the controllingPlayer with the user chosen one.. default is player one


            MediaPlayer.Volume = Volume;

            // Tint used for the difficulty text: levels 1-5 get the light blue, 6-10 orange, 11-15
            // red, and anything above 15 (the final boss value 16) dark red.
            if (difficulty <= 5)
            {
                mycol = new Color(57, 173, 227);
            }
            else if (difficulty > 5 && difficulty <= 10)
            {
                mycol = Color.Orange;
            }
            else if (difficulty > 10 && difficulty <= 15)
            {
                mycol = Color.Red;
            }
            else mycol = Color.DarkRed;

            // When this is activated, a timer will start before the game truly starts
            if (startTimer == true)
            {
                // Counts down from 3 seconds while startTimer is set; the rest of the screen logic
                // reads warningTime == 3 as "countdown not yet started".
                warningTime -= gametime.ElapsedGameTime.TotalSeconds;
                //playing the beep after every seconds has elapsed
                // we run into possible issues of the beep being played more than three times
                // because all gamplay functions are updated 60 times per seconds. 
                if (gametime.TotalGameTime.Seconds != (gametime.TotalGameTime - gametime.ElapsedGameTime).Seconds)
                {
                    select.Play(Game1.game.EffectSounds, 0, 0);
                }
            }
            // Once the time has run out, the boolean startgame is true 
            // to start the gameplay in the firstlevel
            if (warningTime <= 0)
            {
                // depending on where the user is in the game, this boolean will handle
                // deciding through which state has screen will be given
                if (currentBg == retryLevel)
                {
                    // if player dies they are restarted in the same level
                    restartLevel = true;
                }
                // These checks are independent ifs, but currentBg holds only one texture, so at
                // most one of the three flags is set per expiry.
                if (currentBg == levelClear)
                {
                    // if next level beat they are taken to the next level
                    nextLevel = true;
                }
                if (currentBg == bossEnter) { final = true; }
                //all of the above booleans are false, we use a warning timer so the player doesnt just jump in 
                //right the game but is giving some preparation
                startTimer = false;
                startGame = true;
                // stopBeep keeps the menu select sound muted after gameplay begins. It is cleared
                // only when the player returns to a menu.
                stopBeep = true;
                warningTime = 3;
            }
            else
            {
                // startGame is true only on the single frame where the countdown finishes. The
                // caller has to latch it if it needs the state to last.
                startGame = false;
            }

            // While the game is not running, moving through the menus plays the select sound
            if (startGame == false && currentBg != start && currentBg != controls && stopBeep == false)
            {
                if 
                    (newGstate.IsButtonDown(Buttons.DPadDown) && !oldGstate.IsButtonDown(Buttons.DPadDown))
                {
                    select.Play(Game1.game.EffectSounds, 0, 0);
                }
                if
                    (newGstate.IsButtonDown(Buttons.DPadUp) && !oldGstate.IsButtonDown(Buttons.DPadUp))
                {
                    select.Play(Game1.game.EffectSounds, 0, 0);
                }
            }
            //boolean to go to next level or restart level
            if (currentBg == retryLevel)
            {
                // if A is pressed -> begin timer -> 3 seconds-> restartlevel boolean= true -> startgame= true
                if
                    (newGstate.Buttons.A == ButtonState.Pressed && !oldGstate.IsButtonDown(Buttons.A))
                {
                    // Difficulty 16 means the final boss level was just played. Retrying it
                    // rewinds the boss cutscene state, otherwise the cutscene would resume from
                    // its finished frame.
                    startTimer = true;
                    // when final boss is over and the player wants to retry
                    if (difficulty == 16)
                    {
                        shipStart = new Vector2(Game1.game.GraphicsDevice.Viewport.Width - shipFly.Width, shipEnd.Y);
                        currFrame = 0;
                        completeShow = false;
                        completeTimer = 2;
                        completeStop = false;
                        timer = 0f;
                        stopBeam = false;
                        bossStart.Y = -167;
                    }
                }
                // if B is pressed go back to main menu
                //but ends the game instead of going to next level
                if (newGstate.Buttons.B == ButtonState.Pressed)
                {
                    if (difficulty == 16 && !startTimer)
                    {
                        shipStart = new Vector2(Game1.game.GraphicsDevice.Viewport.Width - shipFly.Width, shipEnd.Y);
                        currFrame = 0;
                        completeShow = false;
                        completeTimer = 2;
                        completeStop = false;
                        timer = 0f;
                        stopBeam = false;
                        bossStart.Y = -167;
                        // After the final boss the menu theme is restarted from the beginning
                        // instead of resumed, and difficulty drops back to 1. That is also why the
                        // resume below is skipped for 16. As on other levels, B is ignored while
                        // the retry's countdown runs.
                        MediaPlayer.Play(MenuTheme);
                        difficulty = 1;
                    }
                    if (startTimer == false)
                    {
                        startGame = false;  //gameover -> draw mainmenu
                        gameOver = true;
                        stopBeep = false;
                        // Only levels up to 15 paused the menu song, so only those resume it here.
                        if (difficulty <= 15)
                        {
                            MediaPlayer.Resume();
                        }
                    }
                }
            }
            if (currentBg == levelClear)
            {
                islevelClear = true;
                //if A is pressed -> begin timer -> 3 seconds -> nextLevel boolean= true -> startgame= true
                if
                    (newGstate.Buttons.A == ButtonState.Pressed && !oldGstate.IsButtonDown(Buttons.A))
                {
                    // In trial mode MaxTrialDifficulty is 6, so a clear at level 6 or higher
                    // raises the purchase prompt instead of advancing. In the full game it is 15.
                    if (difficulty < MaxTrialDifficulty)
                    {
                        startTimer = true;
                        // The increment happens only on the first A press of a countdown. Further
                        // presses while warningTime is below 3 do not skip levels.
                        if (warningTime == 3)
                        {
                            // level1 = 1, max value = 15
                            if (difficulty <= 14)
                            {
                                difficulty += 1;
                            }
                        }
                    }
                    else
                    {
                        exceededTrialDifficulty = true;
                    }
                }
                if (newGstate.Buttons.B == ButtonState.Pressed)
                {
                    if (startTimer == false)
                    {
                        startGame = false;  //gameover -> draw mainmenu
                        gameOver = true;
                        nextLevel = false;
                        stopBeep = false;
                        MediaPlayer.Resume();
                    }
                }
            }
            //Selecting the player who started the game + act as player 1
            if (currentBg == start)
            {
                // Whichever pad presses Start first becomes controllingPlayer. All later input is
                // read from that pad only.
                for (PlayerIndex index = PlayerIndex.One; index <= PlayerIndex.Four; ++index)
                {
                    if (GamePad.GetState(index).Buttons.Start == ButtonState.Pressed)
                    {
                        controllingPlayer = index;
                        currentBg = mainMenu;
                        MediaPlayer.Play(MenuTheme);
                        break;
                    }
                }
                // Flashes "Press Start" black only on frames that land on an exact multiple of 500
                // ms, so the flash is brief and depends on frame timing.
                if (gametime.TotalGameTime.Milliseconds % 500 == 0)
                {
                    mycol = Color.Black;
                }
                else mycol = new Color(57, 173, 227);
            }
            // in the main menu, there are character options when A is pressed and it can be either the start of the game
            // the options menu, or in later stages can be controls
            if (currentBg == mainMenu)
            {
                // The main menu has just two positions. Moving down is blocked during the start
                // countdown so the highlight cannot leave Start.
                if (newGstate.DPad.Down == ButtonState.Pressed && !startTimer)
                {
                    selectPos = option2;
                }
                if (newGstate.DPad.Up == ButtonState.Pressed)
                {
                    selectPos = defaultStart;
                }
                if (newGstate.Buttons.A == ButtonState.Pressed && !oldGstate.IsButtonDown(Buttons.A))
                {
                    // The A press is checked against selectPos before any later assignment in this
                    // frame, so only one option activates per press.
                    if (selectPos == defaultStart)
                    {
                        startTimer = true;
                    }
                    if (selectPos == option2)
                    {
                        currentBg = options;
                        // The cursor is reset so the options screen opens on the difficulty row.
                        selectPos = defaultStart;
                    }
                }
                if (startTimer == false)
                {
                    if (newGstate.Buttons.X == ButtonState.Pressed && !oldGstate.IsButtonDown(Buttons.X))
                    {
                        currentBg = controls;
                    }
                }
            }
            //difficulty selector here
            if (currentBg == options)
            {
                drawVol = true;
                if (newGstate.Buttons.B == ButtonState.Pressed)
                {
                    currentBg = mainMenu;
                    selectPos = defaultStart;
                }
                if (newGstate.IsButtonDown(Buttons.DPadDown) && !oldGstate.IsButtonDown(Buttons.DPadDown))
                {
                    if (selectPos == defaultStart)
                    {
                        selectPos = option2;
                    }
                    else if (selectPos == option2)
                    {
                        selectPos = option3;
                    }
                }
                // The ifs are checked in order. From option3 the cursor moves only to option2 in
                // one press and never skips straight to defaultStart.
                if (newGstate.DPad.Up == ButtonState.Pressed && !oldGstate.IsButtonDown(Buttons.DPadUp))
                {
                    if (selectPos == defaultStart)
                    {
                        selectPos = defaultStart;
                    }
                    if (selectPos == option2)
                    {
                        selectPos = defaultStart;
                    }
                    if (selectPos == option3)
                    {
                        selectPos = option2;
                    }
                }
                // Difficulty level selection
                if (selectPos == defaultStart)
                {
                    if (newGstate.DPad.Right == ButtonState.Pressed && !oldGstate.IsButtonDown(Buttons.DPadRight))
                    {
                        // Difficulty can be chosen only from 1 up to MaxTrialDifficulty - 1 (5 in
                        // trial, 14 in full). Higher levels are reached only by clearing them.
                        if (difficulty < MaxTrialDifficulty)
                        {
                            difficulty += 1;
                        }
                    }
                    if (newGstate.DPad.Left == ButtonState.Pressed && !oldGstate.IsButtonDown(Buttons.DPadLeft))
                    {
                        if (difficulty > 1)
                        {
                            difficulty -= 1;
                        }
                    }
                }
                if (selectPos == option2)
                {
                    if (newGstate.DPad.Right == ButtonState.Pressed && !oldGstate.IsButtonDown(Buttons.DPadRight))
                    {
                        // Each step is 0.05 volume and 5 pixels, so the 0-1 range spans the
                        // 100-pixel chart: 0.5 volume puts the slider at chart X + 50, matching
                        // the starting position set in the constructor.
                        Volume = MathHelper.Clamp(Volume + 0.05f, 0f, 1f);
                        vSlidePos.X = MathHelper.Clamp(vSlidePos.X + 5, vChartPos.X, vChartPos.X + 100);
                    }
                    if (newGstate.DPad.Left == ButtonState.Pressed && !oldGstate.IsButtonDown(Buttons.DPadLeft))
                    {
                        Volume = MathHelper.Clamp(Volume - 0.05f, 0f, 1f);
                        vSlidePos.X = MathHelper.Clamp(vSlidePos.X - 5, vChartPos.X, vChartPos.X + 100);
                    }
                }
            }
            else { drawVol = false; }
            if (currentBg == options && selectPos == option3)
            {
                showCredits = true;
            }
            else { showCredits = false; }

            if (currentBg == controls)
            {
                if (newGstate.Buttons.B == ButtonState.Pressed && !oldGstate.IsButtonDown(Buttons.B))
                {
                    currentBg = mainMenu;
                }
            }
            if (currentBg == bossEnter)
            {
                // The cutscene runs one pixel per frame for the ship and two for the boss, so its
                // speed depends on frame rate, not elapsed time.
                if (shipStart.X > shipEnd.X)
                {
                    shipStart.X -= 1;
                }
                if (bossStart.Y < bossEnd.Y)
                {
                    bossStart.Y += 2;
                }
                // The 2-second pause starts only after the ship has arrived, and completeStop
                // freezes it once the beam has started.
                if (shipStart.X <= shipEnd.X && !completeStop)
                {
                    completeTimer -= gametime.ElapsedGameTime.TotalSeconds;
                }
                // completion timer starts after the ship has reached its end position
                if (completeTimer <= 0)
                {
                    completeStop = true; // boolean stops completion timer to start again once its ended
                    // used with a timer to know when to switch from animated clip to clip of player ship
                    timer += (float)gametime.ElapsedGameTime.TotalMilliseconds;
                    // Moves one beam frame every 250 ms. After the sixth frame (index 5) the beam
                    // stops and the mission complete banner appears. currFrame is left at 6, so
                    // srcRect then points one cell past the strip.
                    if (timer > interval && !stopBeam)
                    {
                        currFrame++;
                        if (currFrame > frameCnt - 1)
                        {
                            stopBeam = true; // switch from clip to the player ship
                            completeShow = true;
                        }
                        timer = 0;
                    }
                    // handles the animated version of the player beam
                    srcRect = new Rectangle(currFrame * sprtWidth, 0, sprtWidth, sprtHeight);
                }
                if (completeShow && newGstate.Buttons.A == ButtonState.Pressed && !oldGstate.IsButtonDown(Buttons.A))
                {
                    startTimer = true;
                    // As with level clears, only the first A press of the countdown raises 15 to
                    // 16, which marks the final boss level.
                    if (warningTime == 3)
                    {
                        if (difficulty == 15)
                        {
                            difficulty += 1;
                        }
                    }
                }
            }
            //when the player beats the last level they are sent to a victory screen
            //once this is complete the user is given the options to either play
            // come back or restart nthe game
            if (GameDefeated) currentBg = Victory;
            if (currentBg == Victory)
            {
                // since have gotten to the victory screen, default settings are resest to initial condition
                if (GameDefeated)
                {
                    MediaPlayer.Play(MenuTheme);
                }
                GameDefeated = false;
                // The three victory sprites each move until they pass a fixed edge, then stop
                // being drawn.
                if (victoryShipPos.X > 299)
                {
                    drawVictoryShip = true;
                    victoryShipPos.X -= 1;
                }
                else drawVictoryShip = false;
                if (bossShipPos.Y < 720)
                {
                    drawBossShip = true;
                    bossShipPos.Y += 3;
                }
                else drawBossShip = false;
                if (bossEject.Y > 0)
                {
                    bossEject.Y -= 2;
                    drawBossEject = true;
                }
                else drawBossEject = false;
                // A on the victory screen resets every cutscene and victory position to its start,
                // so a new playthrough replays both scenes.
                if (newGstate.Buttons.A == ButtonState.Pressed && !oldGstate.IsButtonDown(Buttons.A))
                {
                    shipStart = new Vector2(Game1.game.GraphicsDevice.Viewport.Width - shipFly.Width, shipEnd.Y);
                    currFrame = 0;
                    completeShow = false;
                    completeTimer = 2;
                    completeStop = false;
                    timer = 0f;
                    stopBeam = false;
                    bossStart.Y = -167;
                    difficulty = 1;
                    currentBg = mainMenu;
                    stopBeep = false;
                    victoryShipPos.X = 1000;
                    bossEject.Y = bossEnd.Y;
                    bossShipPos.Y = bossEnd.Y;
                }
            }
            DrawConceptArt(gametime);
            // Pauses the menu song on the frame gameplay starts. The screens above resume it when
            // the player returns.
            if (startGame == true)
            {
                MediaPlayer.Pause();
            }
            // oldgamepad state is now the new one
            oldGstate = newGstate;
        }
        #endregion

        #region Draw Concept Art
        /// <summary>
        /// Shows each concept image for about 3 seconds and wraps from the last image back to the
        /// first. Leaving the victory screen rewinds to image 0.
        /// </summary>
        private void DrawConceptArt(GameTime gameTime)
        {
            if (currentBg == Victory)
            {
                concTime += gameTime.ElapsedGameTime.Milliseconds;
                if (concTime > 3000)
                {
                    // currConc is kept below the list count, so the index used in Draw stays
                    // valid.
                    if (currConc < conceptArt.Count)
                    {
                        currConc++;
                    }
                    if (currConc >= conceptArt.Count)
                    {
                        currConc = 0;
                    }
                    concTime = 0;
                }
            }
            else
            {
                currConc = 0;
                concTime = 0;
            }
        }
        #endregion
        #region Activate PurchaseScreen
        private void ActivatePurchaseScreen()
        {
            if (Microsoft.Xna.Framework.GamerServices.Guide.IsTrialMode)
            {
                // B dismisses the trial limit prompt and returns to the main menu the same way B
                // does on the level-clear screen.
                if (exceededTrialDifficulty)
                {
                    if (newGstate.Buttons.B == ButtonState.Pressed && !oldGstate.IsButtonDown(Buttons.B))
                    {
                        drawPurchasePopUp = false;
                        if (startTimer == false)
                        {
                            startGame = false;  //gameover -> draw mainmenu
                            gameOver = true;
                            nextLevel = false;
                            stopBeep = false;
                            MediaPlayer.Resume();
                        }
                        exceededTrialDifficulty = false;
                    }
                    // The flag is set again after the B handler, so it remains true on the frame
                    // the prompt is dismissed.
                    drawPurchasePopUp = true;
                }
                if (newGstate.Buttons.Y == ButtonState.Pressed && !oldGstate.IsButtonDown(Buttons.Y))
                {
                    // The marketplace is offered only from the main menu or while the trial limit
                    // prompt is up.
                    if (currentBg == mainMenu || exceededTrialDifficulty)
                    {
                        //trial version is being played so create a purchase message
                        try
                        {
                            Guide.ShowMarketplace(controllingPlayer);
                        }
                        catch
                        {
                            Guide.ShowSignIn(1, false);
                            if (Guide.IsVisible)
                            {
                                ShowLiveMessage = true;
                            }
                        }
                    }
                }
            }
            else
            {
                // if game is complete then reset the popup screens, and update the difficulty levels
                // in the main menu options screen
                exceededTrialDifficulty = false;
                drawPurchasePopUp = false;
                // Once the game is no longer in trial mode, the full 15 levels are unlocked and
                // any trial prompt is cleared.
                MaxTrialDifficulty = 15;
            }
            if (!Guide.IsVisible)
            {
                ShowLiveMessage = false;
            }

        }
        #endregion
        public PlayerIndex GetControllingPad()
        {
            return controllingPlayer;
        }
        // the final method, draw, in the screen, which handles the drawing of the backgrounds
        // as well as the necessary conditions to draw the sprites on the main menu such as 
        // Difficulty and selection sprite
        public void Draw(SpriteBatch spriteBatch)
        {
            if (currentBg != inGameBg)
            {
                // inGameBg is the marker for gameplay. On every other screen the background is
                // stretched to the viewport, with a faint start-menu overlay except on the title
                // and boss screens.
                spriteBatch.Draw(currentBg, new Rectangle(0, 0, Game1.game.GraphicsDevice.Viewport.Width, Game1.game.GraphicsDevice.Viewport.Height), Color.White);
                if (currentBg != start && currentBg != bossEnter)
                    spriteBatch.Draw(startMenuBg, Vector2.Zero, Color.White * 0.2f);
            }
            // The selection cursor is drawn only on the main menu and options screens.
            if (currentBg != start && currentBg != retryLevel && currentBg != inGameBg && currentBg != levelClear && currentBg != controls && currentBg != bossEnter && currentBg != Victory)
            {
                spriteBatch.Draw(optionSelect, selectPos, Color.White);
            }
            if (currentBg == start)
            {
                spriteBatch.Draw(startMenuBg, Vector2.Zero, Color.White);
                spriteBatch.DrawString(myfont, "Press Start", new Vector2(525, 499), mycol, 0, Vector2.Zero, 1.5f, SpriteEffects.None, 0f);
            }
            if (startTimer == true)
            {
                spriteBatch.DrawString(myfont2, "Get Ready In: " + Math.Ceiling(warningTime).ToString(), new Vector2(265, 158), Color.Red, 0, Vector2.Zero, 1f, SpriteEffects.None, 0f);
                spriteBatch.DrawString(myfont, "Difficulty Level " + difficulty.ToString(), new Vector2(555, 145), mycol);
            }
            if (currentBg == options)
            {
                spriteBatch.Draw(dpad, new Vector2(defaultStart.X + 235, defaultStart.Y), Color.White);
                spriteBatch.DrawString(myfont, difficulty.ToString() + "/15", new Vector2(defaultStart.X + 273, defaultStart.Y - 8), mycol);
                spriteBatch.Draw(vChart, vChartPos, Color.White);
                spriteBatch.Draw(vSlide, vSlidePos, Color.White);
                // if credit button selected, show the created credits
                if (showCredits == true)
                {
                    spriteBatch.Draw(creditShow, new Vector2(101, 431), Color.White);
                }
            }
            if (currentBg == bossEnter)
            {
                // by default, we Draw the ship, 
                if (completeTimer > 0)
                {
                    spriteBatch.Draw(shipFly, shipStart, Color.White);
                }
                else  //to show the beaming enter of the player ship
                {
                    spriteBatch.Draw(beamShip, shipStart, srcRect, Color.White);
                }
                spriteBatch.Draw(bossShip, bossStart, Color.White);

                // while the ship is being beamed up, draw the ray
                if (completeStop == true && !stopBeam)
                {
                    spriteBatch.Draw(ray, rayPos, Color.White * 0.5f);
                }
                // after game is complete show this
                if (completeShow == true)
                {
                    spriteBatch.Draw(mComplete, new Vector2(955, 593), Color.White);
                }
            }
            if (currentBg == Victory)
            {
                if (drawVictoryShip)
                {
                    spriteBatch.Draw(shipFly, victoryShipPos, Color.White);
                }
                if (drawBossEject)
                {
                    spriteBatch.Draw(bossEjectSprite, bossEject, Color.White);
                }
                if (drawBossShip)
                {
                    spriteBatch.Draw(bossShip, bossShipPos, Color.White);
                }
                spriteBatch.Draw(conceptArt[currConc], new Vector2(850, 186), Color.White);
            }
            // if the user does not have the full game activated...
            if (Guide.IsTrialMode)
            {
                // only if the user has beat the maximum trial level
                if (exceededTrialDifficulty)
                {
                    //send this message
                    spriteBatch.Draw(exceededSprite, new Vector2(352, 160), Color.White);
                }
                // if the user is in the main menu..offer them the chance to unlock the full game
                if (currentBg == mainMenu)
                {
                    spriteBatch.Draw(purchaseSprite, new Vector2(122, 510), Color.White);
                }
            }
        }
        #region Variables

        /// <summary>
        /// Shared with MediaPlayer.Volume every frame and kept between 0 and 1 by the options
        /// screen.
        /// </summary>
        public float Volume = 0.5f;
        public PlayerIndex controllingPlayer = PlayerIndex.One;
        private Vector2 vSlidePos;
        private Vector2 vChartPos;
        public bool ShowLiveMessage = false;
        List<Texture2D> conceptArt = new List<Texture2D>();
        private Texture2D startMenuBg, creditShow;
        private Vector2 bossShipPos;
        private Vector2 victoryShipPos = new Vector2(1000, 300);
        private bool drawVictoryShip = false;
        private bool drawBossShip = false;
        private Vector2 bossEject;
        private bool drawBossEject = false;
        private bool exceededTrialDifficulty;
        private bool drawPurchasePopUp;
        private Texture2D exceededSprite, purchaseSprite;
        /// <summary>
        /// Trial cap on levels. Raised to 15 when the game runs as the full version.
        /// </summary>
        private int MaxTrialDifficulty = 6;
        #endregion

        bool stopBeep;
        public bool GameDefeated = false;
        //the texture for victory to be loaded in
        private Texture2D Victory, bossEjectSprite;
        private Song MenuTheme;
        private int currConc = 0;
        int concTime = 0;
        private bool showCredits = false;
        private bool drawVol;
    }
}
