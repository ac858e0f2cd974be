/*
 * Runs the game loop: a GameScreen object handles menus and level flags, while this class spawns,
 * updates and draws the player, enemies, bosses and backdrop for the level set by
 * testScreens.difficulty. Update first polls the controlling gamepad for pause input. When the
 * game is not paused, it copies the menu volume to sound effects, the XACT music category and
 * MediaPlayer. It then uses its own startGame flag and the screen's startGame, restartLevel,
 * nextLevel, final and gameOver flags to move between menus, level play, retry and the final boss.
 * Draw paints the full-window screens first and then the level inside a centred 600x600 viewport.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace SInv
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;

        /// <summary>
        /// Assigned in the constructor so the single running instance can be reached statically;
        /// Draw reads gameScreenSize through it.
        /// </summary>
        public static Game1 game;

        /// <summary>
        /// Size of the play area in pixels; Draw uses it as the viewport for every in-level sprite.
        /// </summary>
        public Vector2 gameScreenSize;
        /// <summary>
        /// Top-left corner of the play area within the back buffer, centred by the constructor:
        /// ((1280-600)/2, (720-600)/2) = (340, 60).
        /// </summary>
        public Vector2 gameScreenPos;

        public Texture2D bg;

        /// <summary>
        /// Replaced with a fresh Player whenever a level is rebuilt, the final fight starts, the
        /// game is over or the game is beaten.
        /// </summary>
        Player testPlayer;
        /// <summary>
        /// Filled with difficulty*15 enemies when a level starts; cleared on death, level clear,
        /// restart from pause or entry to the final fight.
        /// </summary>
        List<Enemy> testEnemy = new List<Enemy>();
        /// <summary>
        /// Gates whether the bgMusic cue may be played or resumed; set false after clearing a level
        /// above 15 so the cue stays paused.
        /// </summary>
        bool playSong = true;
        /// <summary>
        /// True while a level is being played, which is separate from testScreens.startGame. Draw
        /// renders the play area only while it is set.
        /// </summary>
        bool startGame;

        /// <summary>
        /// Holds one or two Boss objects; a count of exactly 1 at level start means the list still
        /// needs to be set up for the current difficulty.
        /// </summary>
        List<Boss> testBoss = new List<Boss>();
        /// <summary>
        /// Only fought at difficulty 16; below that, Update marks it dead every frame.
        /// </summary>
        EndBoss endboss;

        List<Planets> testSpace = new List<Planets>();
        GameScreen testScreens;
        /// <summary>
        /// Public copy of the menu volume, refreshed on each unpaused frame.
        /// </summary>
        public float EffectSounds = 1;
        Stars testStars;

        // for music

        AudioEngine engine;
        SoundBank soundBank;
        WaveBank waveBank;
        /// <summary>
        /// Obtained once in Initialize and then paused and resumed, not fetched again.
        /// </summary>
        Cue cue;

        SpriteFont myfont;
        Song bossTheme;

        AudioCategory music;

        Random myrand = new Random();

        // pause game body
        bool Paused;
        /// <summary>
        /// Current and previous pad states; comparing them turns a held button into a single press.
        /// </summary>
        GamePadState nGs;
        GamePadState oGs;
        Texture2D pauseTrial;
        Texture2D pauseNormal;

        //testing
        Color bgCol = Color.White;
        int colorTime = 0;
        /// <summary>
        /// Set when Back is pressed while paused on the final level, and cleared once unpaused;
        /// Draw shows a message while it is true.
        /// </summary>
        bool cantRestart;

       public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            // The back buffer is 1280x720; Draw restores a viewport of this size before drawing
            // the full-window screens.
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;
            Content.RootDirectory = "Content";

            game = this;

            gameScreenSize = new Vector2(600, 600);
            gameScreenPos = new Vector2((graphics.PreferredBackBufferWidth - gameScreenSize.X) / 2, (graphics.PreferredBackBufferHeight - gameScreenSize.Y) / 2);

            // Guide calls in CheckIfPaused and Draw (trial mode, marketplace, sign-in) need this
            // gamer services component to be registered.
            this.Components.Add(new GamerServicesComponent(this));
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            testPlayer = new Player();
            testScreens = new GameScreen();
            
            // Seeds the boss list with one boss so the count == 1 test at the first level start
            // rebuilds it for the chosen difficulty.
            testBoss.Add(new Boss(1));

            // The planets and audio load here, before base.Initialize, which is the point where
            // LoadContent runs.
            testSpace.Add(new Planets(Content.Load<Texture2D>("Planets\\planet1")));
            testSpace.Add(new Planets(Content.Load<Texture2D>("Planets\\planet3")));
            testSpace.Add(new Planets(Content.Load<Texture2D>("Planets\\planet2")));
            testStars = new Stars();

            endboss = new EndBoss();

            // XACT needs the engine created before its sound bank and wave bank; engine.Update
            // must then run every frame for cues to advance.
            engine = new AudioEngine("Content/Sounds/myMusic.xgs");
            soundBank = new SoundBank(engine, "Content/Sounds/Sound Bank.xsb");
            waveBank = new WaveBank(engine, "Content/Sounds/Wave Bank.xwb");

            cue = soundBank.GetCue("bgMusic");
            // The boss theme is a MediaPlayer Song, separate from the XACT cue, and plays only in
            // the final fight.
            bossTheme = Content.Load<Song>("Sounds/bossTheme");

            // The "Music" category lets Update scale the XACT music volume with the menu setting.
            music = engine.GetCategory("Music");

            pauseNormal = Content.Load<Texture2D>("Menus/pauseNormal");
            pauseTrial = Content.Load<Texture2D>("Menus/pauseTrial");

            base.Initialize();
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);

            bg = Content.Load<Texture2D>("tranbg");

            myfont = Content.Load<SpriteFont>("myfont");
       }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            // While the window is inactive, all game logic is skipped; if a level is running,
            // Paused is set so play resumes paused.
            if (this.IsActive)
            {
                // Runs before the Paused test so Start or B can still unpause.
                CheckIfPaused();
                if (!Paused)
                {

                    //Calling testScreens Update, that updates the menu screen stuff
                    testScreens.Update(gameTime);
                    //Kinda Testing some stuff, but turns the testScreens Volume(in Options) into usable stuff
                    EffectSounds = testScreens.Volume;
                    // The same 0-based menu volume drives the XACT music category and MediaPlayer
                    // on each unpaused frame.
                    music.SetVolume(testScreens.Volume);
                    MediaPlayer.Volume = testScreens.Volume;

                    //If your in a menu
                    if (testScreens.startGame) //starting game at main menu
                    {
                        //makes the background an ingame background
                        testScreens.currentBg = testScreens.inGameBg;

                        //Playing background music, working on cue so it doesnt start over.
                        if (!cue.IsPlaying)
                        {
                            // A fresh start only happens when the cue is neither playing nor
                            // paused; a paused cue goes through Resume below, so playback
                            // continues instead of starting over.
                            if (playSong && !cue.IsPaused)
                            {
                                cue.Play();
                            }
                        }
                        if (cue.IsPaused && playSong)
                        {
                            cue.Resume();
                        }

                        // Level setup runs once, because startGame is set at the end of this block
                        // and blocks repeats on later frames.
                        if (!startGame) // This is what spawn the enemies in level 1
                        {
                            // Levels 11 to 15 have two bosses: a lone boss gets a partner of the
                            // other type at x = 600 - 170 = 430. For example, [Boss(1)] becomes
                            // [Boss(1), Boss(2, 430)].
                            if (testScreens.difficulty > 10 && testScreens.difficulty <= 15)
                            {
                                if (testBoss.Count == 1)
                                {
                                    if (testBoss[0].bossType == 1)
                                    {
                                        for (int i = 0; i < 1; i++)
                                        {
                                            testBoss.Add(new Boss(2, (int)gameScreenSize.X - 170));

                                        }
                                    }
                                    else
                                    {
                                        for (int i = 0; i < 1; i++)
                                        {
                                            testBoss.Add(new Boss(1, (int)gameScreenSize.X - 170));
                                        }
                                    }
                                }
                            }
                            // Levels 6 to 10 replace a lone boss with a single Boss(2). The ranges
                            // are disjoint, so only one of these three blocks acts on a frame.
                            if (testScreens.difficulty > 5 && testScreens.difficulty <= 10)
                            {
                                if (testBoss.Count == 1)
                                {
                                    testBoss.Clear();
                                    for (int i = 0; i < 1; i++)
                                    {
                                        testBoss.Add(new Boss(2));

                                    }
                                }
                            }
                            // Levels 1 to 5 replace a lone boss with a single Boss(1).
                            if (testScreens.difficulty <= 5)
                            {
                                if (testBoss.Count == 1)
                                {
                                    testBoss.Clear();
                                    for (int i = 0; i < 1; i++)
                                    {
                                        testBoss.Add(new Boss(1));
                                    }
                                }
                            }

                            //testing see if we can spawn enemies off of difficulty
                            for (int i = 0; i < testScreens.difficulty * 15; i++)
                            {
                                // The enemy count grows with the level: difficulty 3 gives 45
                                // enemies. ContentManager caches the alien texture after the first
                                // Load, so later calls return the same asset.
                                testEnemy.Add(new Enemy(Content.Load<Texture2D>("Enemy\\alien1"), testScreens.difficulty));
                            }
                            startGame = true;
                        }


                    }

                    // Runs in the same frame as the setup above, so a new level is updated
                    // immediately.
                    if (startGame) //ingame stuff
                    {

                        testScreens.currentBg = testScreens.inGameBg;

                        // The player update receives the enemies, bosses and end boss together
                        // each frame.
                        testPlayer.Update(testEnemy, gameTime, testBoss, endboss);


                        //exactlly what player are you going to be conrtolling
                        testPlayer.padNumber = testScreens.controllingPlayer;

                        //Updating some objects
                        foreach (Boss b in testBoss)
                        {
                            // Bosses update after the player.
                            b.Update(gameTime);
                        }
                        endboss.Update(gameTime);
                        testStars.Update();

                        foreach (Planets p in testSpace)
                        {
                            p.Update();
                        }

                        // if player dies
                        if (testPlayer.isDead)
                        {
                            // When the player dies, the retry screen is shown and the level ends;
                            // the remove loop and clear test below then see an empty boss list.
                            testScreens.currentBg = testScreens.retryLevel;
                            startGame = false;
                            testEnemy.Clear();
                            testBoss.Clear();

                        }
                        if (testScreens.difficulty < 16)
                        {
                            // Forcing the end boss dead below difficulty 16 makes the clear test
                            // below depend only on the ordinary bosses.
                            endboss.isDead = true;
                        }

                        //for the boss list
                        for (int i = 0; i < testBoss.Count; i++)
                        {
                            // Bosses reporting isDead are removed from the list.
                            if (testBoss[i].isDead)
                            {
                                testBoss.RemoveAt(i);

                            }
                        }

                        //when all enemys& bosses are dead
                        if (testBoss.Count <= 0 && !testPlayer.isDead && endboss.isDead)
                        {
                            // A level counts as cleared when no bosses remain and the end boss is
                            // dead; remaining enemies do not block it. After a level above 15 the
                            // bgMusic cue is paused, level 15 leads to the boss-entry screen, and
                            // lower levels show level clear.
                            if (testScreens.difficulty > 15)
                            {
                                playSong = false;
                                cue.Pause();
                            }
                            if (testScreens.difficulty == 15)
                            {
                                testScreens.currentBg = testScreens.bossEnter;
                            }
                            if (testScreens.difficulty <= 14)
                            {
                                testScreens.currentBg = testScreens.levelClear;
                            }



                            // Ending the level and emptying both lists hands control to the menu
                            // flags in the next block.
                            startGame = false;
                            testEnemy.Clear();
                            testBoss.Clear();
                        }
                    }
                    //clear screen, then move to main menu
                    if (!startGame)
                    {
                        // The screen's final flag starts the end-boss fight. This can only happen
                        // while no level is running, and startGame is set at the end so it happens
                        // once.
                        if (testScreens.final)
                        {
                            if (!testPlayer.isDead)
                            {
                                // A living end boss means the fight is not yet won, so the player
                                // is reset; at difficulty 16 the other lists are emptied and the
                                // end boss is revived.
                                if (endboss.life > 0)
                                {
                                    testPlayer = new Player();
                                    if (testScreens.difficulty == 16)
                                    {
                                        testEnemy.Clear();
                                        testBoss.Clear();
                                        endboss.isDead = false;
                                    }

                                }

                                // The boss theme plays through MediaPlayer on repeat, alongside
                                // the paused XACT cue.
                                MediaPlayer.Play(bossTheme);
                                MediaPlayer.IsRepeating = true;
                                startGame = true;
                            }
                        }
                        // Restart and next level share one rebuild, because the screens have
                        // already set the difficulty to the level to play.
                        if (testScreens.restartLevel || testScreens.nextLevel)
                        {
                            testPlayer = new Player();
                            // The rebuild mirrors the first-start rules, but fills bosses directly
                            // since the lists were cleared: levels 11 to 15 get Boss(1) at x = 600
                            // - 150 = 450 plus Boss(2).
                            if (testScreens.difficulty > 10 && testScreens.difficulty <= 15)
                            {
                                for (int i = 0; i < 1; i++)
                                {
                                    testBoss.Add(new Boss(1, (int)gameScreenSize.X - 150));
                                    testBoss.Add(new Boss(2));

                                }
                            }
                            if (testScreens.difficulty > 5 && testScreens.difficulty <= 10)
                            {
                                for (int i = 0; i < 1; i++)
                                {
                                    testBoss.Add(new Boss(2));

                                }

                            }
                            if (testScreens.difficulty <= 5)
                            {
                                for (int i = 0; i < 1; i++)
                                {
                                    testBoss.Add(new Boss(1));

                                }

                            }


                            for (int i = 0; i < testScreens.difficulty * 15; i++)
                            {
                                testEnemy.Add(new Enemy(Content.Load<Texture2D>("Enemy\\alien1"), testScreens.difficulty));
                            }
                            // If the final flag is still set during a rebuild, the end boss is
                            // reset to dead and the difficulty drops to 15, so play resumes at
                            // level 15.
                            if (testScreens.final)
                            {
                                endboss = new EndBoss();
                                endboss.isDead = true;
                                testScreens.difficulty = 15;
                                testScreens.final = false;
                            }
                            startGame = true;
                            // Clearing the screen's request flags makes this rebuild run only once
                            // per request.
                            testScreens.restartLevel = false;
                            testScreens.nextLevel = false;
                            testScreens.islevelClear = false;
                        }
                        if (testScreens.gameOver)
                        {
                            // Game over returns to the main menu and resets the player and the
                            // final-fight state.
                            testScreens.currentBg = testScreens.mainMenu;
                            testPlayer = new Player();
                            testScreens.gameOver = false;
                            startGame = false;
                            testScreens.final = false;
                            // The level resets to 1 only when it is 15 or lower; a difficulty
                            // above 15 is kept.
                            if (testScreens.difficulty <= 15)
                            {
                                testScreens.difficulty = 1;
                            }
                            endboss = new EndBoss();
                            endboss.isDead = true;

                            // making the music resume from regular music
                            playSong = true;
                            // Pausing the cue with playSong true lets the next level start resume
                            // bgMusic through the Resume branch.
                            cue.Pause();
                            // A boss theme left from a retried final fight gives way to the menu
                            // theme.
                            if (MediaPlayer.Queue.ActiveSong == bossTheme)
                            {
                                MediaPlayer.Play(Content.Load<Song>("Sounds/menuTheme"));
                            }

                            // Restores the single-boss seed that the count == 1 test at the next
                            // level start expects.
                            testBoss.Add(new Boss(1));
                            testScreens.islevelClear = false;
                        }
                    }
                    // stuff after game is beaten
                    if (testScreens.final && startGame)
                    {
                        // If the end boss dies after the final fight has started, the game is
                        // beaten: GameDefeated is raised for the screens and the state is reset as
                        // on game over.
                        if (endboss.isDead)
                        {
                            testScreens.GameDefeated = true;
                            testScreens.final = false;
                            startGame = false;
                            testPlayer = new Player();
                            playSong = true;
                            testBoss.Add(new Boss(1));
                            testScreens.islevelClear = false;
                            endboss = new EndBoss();
                            endboss.isDead = true;
                        }
                    }
                    // make sure that all cue sounds are able to work
                    engine.Update();
                }// end pause if statement here
            }//end active window if statement here
            else
                if (startGame) Paused = true;

            //testing 
            Window.Title = bgCol.ToString();
            
            // Game components such as the gamer services component update here, even while paused
            // or inactive.
            base.Update(gameTime);
        }

        /// <summary>
        /// Polls the pad chosen on the menu. Each rising edge is detected by comparing against oGs,
        /// which is stored only at the end. Steps run in order: Back exits from the main menu,
        /// Start toggles pause, a disconnect pauses, B resumes, trial users can open the
        /// marketplace, and Back restarts the level from pause.
        /// </summary>
        private void CheckIfPaused()
        {
            nGs = GamePad.GetState(testScreens.controllingPlayer);


            //functional on all menu screens that turn game off
            // On the main menu, Back exits the game. During a pause, Back restarts the level
            // (handled further down).
            if (nGs.Buttons.Back == ButtonState.Pressed)
            {
                // Back exits only while the main menu is showing, and acts as soon as the button
                // is held, not only on a new press.
                if (testScreens.currentBg == testScreens.mainMenu)
                    Exit();
            }
            //end

            //Pausing the game with start button
            if (nGs.IsButtonDown(Buttons.Start) && !oGs.IsButtonDown(Buttons.Start))
            {
                // Start pauses only during a level; any other press clears Paused, which also
                // resumes a paused level.
                if (startGame && !Paused)
                {
                    Paused = true;
                }
                else
                {
                    Paused = false;
                }
            }

            //If controller suddenly become unplugged, game will pause
            if (!nGs.IsConnected)
            {
                // Losing the pad pauses a running level, so play does not continue without input.
                if (startGame)
                    Paused = true;
            }

            if (Paused)
            {
                // B resumes only on a new press, so a held B does not unpause again right after
                // Start pauses.
                if (nGs.Buttons.B == ButtonState.Pressed && !oGs.IsButtonDown(Buttons.B)) //if you want to return to  game, (reset pause)
                {
                    Paused = false;
                }

                // Trial players can press Y to open the marketplace for the controlling pad.
                if (Guide.IsTrialMode)
                {
                    if (nGs.Buttons.Y == ButtonState.Pressed && !oGs.IsButtonDown(Buttons.Y))
                    {
                        try
                        {
                            Guide.ShowMarketplace(testScreens.GetControllingPad());
                        }
                        catch
                        {
                            // If the marketplace call throws, a one-pane sign-in prompt that
                            // accepts local profiles is shown; the sign-in message is flagged only
                            // if the guide actually opened.
                            Guide.ShowSignIn(1, false);
                            if (Guide.IsVisible)
                            {
                                testScreens.ShowLiveMessage = true;
                            }
                        }
                    }
                }
                // Once the guide closes, the sign-in message is hidden again.
                if (!Guide.IsVisible) //figuring out if 1)signed in 2)signin screen off
                {
                    testScreens.ShowLiveMessage = false;
                }
            }

            //Testing, to see if it restarts the level
            if (nGs.IsButtonDown(Buttons.Back) && !oGs.IsButtonDown(Buttons.Back))
            {
                // Back during a paused level returns to the retry screen and clears the level for
                // levels up to 15; level 16 only raises cantRestart.
                if (Paused && startGame)
                {
                    if (testScreens.difficulty <= 15)
                    {
                        testScreens.currentBg = testScreens.retryLevel;
                        startGame = false;
                        testEnemy.Clear();
                        testBoss.Clear();
                        Paused = false;
                    }
                    else
                    {
                        cantRestart = true;
                    }
                }
            }
            // The cannot-restart message lasts only while paused.
            if (!Paused)
            {
                cantRestart = false;
            }

            // Saving this frame's state here makes every edge test above compare against the
            // previous frame.
            oGs = nGs;
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            // The frame is drawn in two passes: first the whole back buffer for backgrounds and
            // menus, then only the play area.
            GraphicsDevice.Clear(Color.Black);
            Viewport viewPort = graphics.GraphicsDevice.Viewport;

            viewPort.X = 0;
            viewPort.Y = 0;
            viewPort.Width = graphics.PreferredBackBufferWidth;
            viewPort.Height = graphics.PreferredBackBufferHeight;
            graphics.GraphicsDevice.Viewport = viewPort;
            spriteBatch.Begin();
            // The in-game background fills the window, tinted with bgCol; the screens then draw
            // over it.
            spriteBatch.Draw(testScreens.inGameBg, new Vector2(0, 0), bgCol);
            //Calling testScreens for drawing its over everything
            testScreens.Draw(spriteBatch);

            // On menus the sign-in message is drawn at window coordinates (298, 572).
            if (!startGame)// if you have not signed into Xbox Live
            {
                if (testScreens.ShowLiveMessage)
                {
                    spriteBatch.DrawString(Content.Load<SpriteFont>("myfont"), "Please sign in to an Xbox Live Account", new Vector2(298, 572), Color.Red);
                }
            }
            spriteBatch.End();   

            // In the second pass the viewport is 600x600 at (340, 60), so the positions below are
            // relative to the play area's corner.
            if (startGame)
            {

                //Inship Scene Draw
                viewPort.X = (int)gameScreenPos.X;
                viewPort.Y = (int)gameScreenPos.Y;
                viewPort.Width = (int)gameScreenSize.X;
                viewPort.Height = (int)gameScreenSize.Y;
                graphics.GraphicsDevice.Viewport = viewPort;
                spriteBatch.Begin();

                // Draw order sets the layering, back to front: stars, planets, enemies, bosses,
                // player, end boss, then level text and overlays.
                testStars.Draw(spriteBatch);

                foreach (Planets p in testSpace)
                {
                    p.Draw(spriteBatch);
                }

                for (int enemyCount = 0; enemyCount < testEnemy.Count; enemyCount++)
                {
                    testEnemy[enemyCount].Draw(spriteBatch);
                }

                for (int BossCount = 0; BossCount < testBoss.Count; BossCount++)
                {
                    testBoss[BossCount].Draw(spriteBatch);
                }
                testPlayer.Draw(spriteBatch);
                endboss.Draw(spriteBatch);


                //Draw the strings here
                spriteBatch.DrawString(myfont, "Level:" + testScreens.difficulty.ToString(), new Vector2(game.gameScreenSize.X - 265, 30), Color.Red);

                //Pausing the game, in here is the menu image and text
                if (Paused)
                {
                    // The pause image is drawn at (200, 200) inside the play area, which is (540,
                    // 260) on screen, with a different image in trial mode.
                    if (Guide.IsTrialMode)
                    {
                        spriteBatch.Draw(pauseTrial, new Vector2(200, 200), Color.White);
                    }
                    else
                    {
                        spriteBatch.Draw(pauseNormal, new Vector2(200, 200), Color.White);
                    }
                }

                //show if not signed in
                if (testScreens.ShowLiveMessage)
                {
                    // The in-level sign-in message uses play-area coordinates, unlike the menu
                    // version drawn above.
                    spriteBatch.DrawString(Content.Load<SpriteFont>("myfont"), "Please sign into an Xbox Live Account", new Vector2(100, 500), Color.Red);
                }

                if (cantRestart)
                {
                    // Shown while cantRestart is set by a Back press during a paused final level.
                    spriteBatch.DrawString(Content.Load<SpriteFont>("myfont"), "Cant restart final Boss", new Vector2(200, 400), Color.Red);
                }
                spriteBatch.End();
            }
            // base.Draw runs after both passes, with the viewport still set to the play area.
            base.Draw(gameTime);
        }
    }
}
