/*
 * Plays one pad-driven scenario for each of the game's jobs, each through Run.Play, so every test
 * gets a fresh game in a process of its own and static state such as Guide.IsTrialMode cannot
 * carry from one test to another. Each scenario is an iterator: a yielded number waits that many
 * frames, and a yielded Run helper (Tap, Until, Fight, Grab) runs to its end first. Results are
 * read through Run's reflected game fields, the MediaPlayer and the audio cue, and through pixel
 * counts over grabbed 1280x720 frames, where play-area coordinates sit 340 px right of and 60 px
 * below screen coordinates.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace SInv.Tests
{
    /// <summary>One short test for each job the game offers, driven by the pad.</summary>
    public class JobTests
    {
        /// <summary>
        /// Exact pure red, as matched by the pixel counts on the countdown and the level text.
        /// </summary>
        static Color Red = new Color(255, 0, 0);

        [Fact]
        public void Start_StartOnAnyPadMakesItControlAndOpensTheMainMenuWithItsTheme() => Run.Play(Start);

        static IEnumerable<object> Start(Run r)
        {
            yield return r.Until(() => r.Screens != null, 120, "the title screen");
            // A second virtual pad, attached once the title screen is up, shows that Start from a
            // pad other than the harness's own takes control.
            var second = new Pad();
            yield return 30;
            Assert.Same(r.Screens.start, r.Screens.currentBg);
            yield return r.Grab();
            // "Press Start", flashing, over the title backdrop.
            Color backdrop = r.Pixel(10, 10);
            // More than 200 pixels unlike the corner colour in the 250 by 50 box count as the text
            // being drawn.
            Assert.True(r.Count(new Rectangle(520, 495, 250, 50), c => c != backdrop) > 200);
            second.Set(Btn.Start, true);
            yield return 2;
            Assert.Same(r.Screens.mainMenu, r.Screens.currentBg);
            Assert.Equal(PlayerIndex.Two, r.Screens.controllingPlayer);
            Assert.Equal(MediaState.Playing, MediaPlayer.State);
            Assert.Equal("menuTheme", MediaPlayer.Queue.ActiveSong.Name);
        }

        [Fact]
        public void MainMenu_DPadMovesTheCursorXShowsControlsBReturnsBackExits() => Run.Play(MainMenu, exits: true);

        /// <summary>
        /// Runs with exits: true because Back on the main menu quits the game before the script
        /// ends.
        /// </summary>
        static IEnumerable<object> MainMenu(Run r)
        {
            yield return r.Until(() => r.Screens != null, 120, "the title screen");
            yield return r.Tap(Btn.Start);
            yield return r.Tap(Btn.DPadDown);
            Assert.Equal(r.Screens.option2, r.Screens.selectPos);
            yield return r.Tap(Btn.DPadUp);
            Assert.Equal(r.Screens.defaultStart, r.Screens.selectPos);
            yield return r.Tap(Btn.X);
            Assert.Same(r.Screens.controls, r.Screens.currentBg);
            yield return r.Tap(Btn.B);
            Assert.Same(r.Screens.mainMenu, r.Screens.currentBg);
            yield return r.Tap(Btn.Back);
            // This wait can only time out, so the test passes only if the game exits within these
            // 30 frames and leaves the script unfinished, as exits: true requires.
            yield return r.Until(() => false, 30, "the game to exit");
        }

        [Fact]
        public void Options_DifficultyVolumeAndCredits() => Run.Play(Options);

        /// <summary>
        /// Down then A on the main menu opens the options, where the cursor starts again on the
        /// first row.
        /// </summary>
        static IEnumerable<object> Options(Run r)
        {
            yield return r.Until(() => r.Screens != null, 120, "the title screen");
            yield return r.Tap(Btn.Start);
            yield return r.Tap(Btn.DPadDown);
            yield return r.Tap(Btn.A);
            Assert.Same(r.Screens.options, r.Screens.currentBg);
            Assert.Equal(r.Screens.defaultStart, r.Screens.selectPos);
            // Each press moves the difficulty by one: 3 after two rights, then 2 after a left.
            yield return r.Tap(Btn.DPadRight);
            yield return r.Tap(Btn.DPadRight);
            Assert.Equal(3, r.Screens.difficulty);
            yield return r.Tap(Btn.DPadLeft);
            Assert.Equal(2, r.Screens.difficulty);
            yield return r.Tap(Btn.DPadDown);
            // One right press on the volume row must reach the screen's setting, the effect
            // volume, the MediaPlayer and the music category's internal volume array, all at 0.55
            // after two frames, while the difficulty stays at 2.
            yield return r.Tap(Btn.DPadRight);
            yield return 2;
            Assert.Equal(0.55f, r.Screens.Volume, 3);
            Assert.Equal(0.55f, r.G.EffectSounds, 3);
            Assert.Equal(0.55f, MediaPlayer.Volume, 3);
            Assert.Equal(0.55f, Run.Private<float[]>(r.Field<AudioCategory>("music"), "_volume")[0], 3);
            Assert.Equal(2, r.Screens.difficulty);
            yield return r.Tap(Btn.DPadDown);
            yield return r.Grab();
            // The 400 by 200 box holds 80000 pixels; more than 10000 of this colour count as the
            // credits being drawn.
            Assert.True(r.Count(new Rectangle(101, 431, 400, 200), new Color(90, 90, 150)) > 10000, "credits");
            yield return r.Tap(Btn.B);
            Assert.Same(r.Screens.mainMenu, r.Screens.currentBg);
        }

        [Fact]
        public void StartLevel_CountdownThenAliensStarsPlanetsMusicAndHud() => Run.Play(StartLevel);

        /// <summary>
        /// The difficulty is written directly between Start and A, so A opens level 2 instead of
        /// the default.
        /// </summary>
        static IEnumerable<object> StartLevel(Run r)
        {
            yield return r.Until(() => r.Screens != null, 120, "the title screen");
            yield return r.Tap(Btn.Start);
            r.Screens.difficulty = 2;
            yield return r.Tap(Btn.A);
            // Grabbed right after A, while the countdown's red text is up and play has not yet
            // begun.
            yield return r.Grab();
            Assert.True(r.Count(new Rectangle(265, 158, 500, 60), Red) > 100, "Get Ready In: 3");
            Assert.False(r.InPlay);
            yield return r.Until(() => r.InPlay, 200, "the countdown");
            // Level 2 has 30 aliens, against 15 at level 1 and 45 at level 3 in the tests below.
            Assert.Equal(30, r.Enemies.Count);
            Assert.True(r.Cue.IsPlaying);
            // During play the background cue plays while the MediaPlayer's menu music is paused.
            Assert.Equal(MediaState.Paused, MediaPlayer.State);
            float planetY = r.Field<List<Planets>>("testSpace")[0].position.Y;
            yield return 10;
            // About 6 px in ten frames means the first planet falls 0.6 px a frame.
            Assert.InRange(r.Field<List<Planets>>("testSpace")[0].position.Y - planetY, 5.9f, 6.1f);
            yield return r.Grab();
            // The play area starts at (340, 60): stars, level text, HP bar beside the ship and the ice meter's border.
            Assert.True(r.Count(new Rectangle(340, 60, 600, 600), Color.White) > 400, "stars");
            Assert.True(r.Count(new Rectangle(675, 85, 100, 30), Red) > 20, "Level:2");
            Assert.True(r.Count(new Rectangle(343, 615, 6, 45), new Color(0, 255, 80)) > 100, "HP bar");
            Assert.True(r.Count(new Rectangle(718, 69, 201, 11), new Color(90, 90, 90)) > 1000, "ice meter");
            Assert.Equal(new Color(5, 5, 15), r.Pixel(100, 100));
        }

        [Fact]
        public void Fight_StickMovesAFiresKillsFillTheIceMeterAndTheIceShotFreezes() => Run.Play(Fight);

        static IEnumerable<object> Fight(Run r)
        {
            yield return r.StartLevel();
            // Full left for 20 frames pins the ship at X 10, and full right for 200 frames pins it
            // at 540, which is 600 less 50 less the same 10 px margin.
            r.Pad.Stick(-1);
            yield return 20;
            Assert.Equal(10, r.Player.position.X);
            r.Pad.Stick(1);
            yield return 200;
            Assert.Equal(600 - 50 - 10, r.Player.position.X);
            r.Pad.Stick(0);
            yield return r.Fight(() => r.Player.enemyKilled >= 10, 3000, "ten kills");
            // Level 1 starts with 15 aliens, so the list must have lost exactly the killed ones
            // and none to rams.
            Assert.Equal(15 - r.Player.enemyKilled, r.Enemies.Count);
            yield return 1;
            // One frame after the kill count is reached, the ship shows its blue sprite and the
            // ice meter is full.
            Assert.Same(r.Player.shipBlue, r.Player.sprite);
            Assert.True(r.Player.myHud.iceIsFull);
            // Once the last shots have left, the ship steers without firing until an alien is in the ice band's reach.
            yield return r.Until(() => r.Player.mybullets.Count == 0, 120, "the shots to leave");
            Enemy target = null;
            yield return r.Fight(() => (target = r.Enemies.Find(e => !e.isGrounded && e.position.Y > 0 && e.position.Y < 450
                && System.Math.Abs(e.bounds.Center.X - r.Player.PlayerRect.Center.X) < 80)) != null, 3000, "an alien in reach", shoot: false);
            r.Pad.RightTrigger(true);
            yield return 1;
            r.Pad.RightTrigger(false);
            Assert.Equal(9, r.Player.tenKills);
            // The band reaches 100 px past each side of the shot, so an alien beside it freezes.
            yield return r.Until(() => target.isfrozen, 60, "the alien to freeze");
            Assert.Same(target.frozenSprite, target.sprite);
            // The alien is drawn where it is hit: its 40x32 sprite covers most of its bounds.
            yield return r.Grab();
            // Bounds are in play-area coordinates, so they are shifted by (340, 60) to screen
            // pixels before counting.
            Rectangle box = target.bounds;
            box.Offset(340, 60);
            Assert.True(r.Count(box, new Color(170, 220, 255)) > 800, "the frozen alien in its bounds");
            float y = target.position.Y;
            yield return 60;
            // A frozen alien keeps its exact Y for 60 frames.
            Assert.Equal(y, target.position.Y);
            // A thawed alien falls at the base 0.22 px a frame.
            yield return r.Until(() => !target.isfrozen, 90, "the thaw");
            Assert.Same(target.defaultSprite, target.sprite);
            y = target.position.Y;
            yield return 10;
            // Ten frames at 0.22 px make 2.2 px, checked to within 0.05 px.
            Assert.InRange(target.position.Y - y, 2.15f, 2.25f);
        }

        [Fact]
        public void BossFight_WarningThenHyclopsPatrolsFiresTakesDamageAndFliesOff() => Run.Play(BossFight);

        static IEnumerable<object> BossFight(Run r)
        {
            yield return r.StartLevel();
            yield return r.Fight(() => r.Enemies.Count == 0, 3000, "the aliens");
            Boss boss = r.Bosses[0];
            Assert.Equal("Hyclops", boss.name);
            yield return r.Grab();
            // The warning flag is already set while the boss has not yet begun its turn.
            Assert.True(Run.Private<bool>(r.Player, "warningVisible"));
            Assert.False(boss.bossTime);
            yield return r.Until(() => boss.bossTime, 200, "the boss");
            float x = boss.position.X;
            yield return 30;
            // Within 30 frames of bossTime, the boss has moved along X and fired more than one
            // bullet.
            Assert.NotEqual(x, boss.position.X);
            Assert.True(boss.BossBullets.Count > 1);
            yield return r.Fight(() => boss.life <= 0, 3000, "the boss's life");
            yield return r.Until(() => boss.position.Y < 0, 60, "the boss to fly off");
            yield return r.Until(() => r.Screens.currentBg == r.Screens.levelClear, 300, "the level clear");
            // Once it has left the screen, the boss is marked dead and removed from the list.
            Assert.True(boss.isDead);
            Assert.Empty(r.Bosses);
        }

        [Fact]
        public void LevelClear_AStartsTheNextLevelAfterTheCountdown() => Run.Play(LevelClear);

        static IEnumerable<object> LevelClear(Run r)
        {
            yield return r.StartLevel();
            yield return r.Fight(() => r.Screens.currentBg == r.Screens.levelClear, 4000, "the level clear");
            yield return r.Tap(Btn.A);
            // A on the clear screen starts the countdown timer and raises the difficulty to 2 at
            // once.
            Assert.True(r.Screens.startTimer);
            Assert.Equal(2, r.Screens.difficulty);
            yield return r.Until(() => r.InPlay, 200, "the countdown");
            Assert.Equal(30, r.Enemies.Count);
            // The new level restores life to 300 and brings back a type 1 boss.
            Assert.Equal(300, r.Player.life);
            Assert.Equal(1, r.Bosses[0].bossType);
        }

        [Fact]
        public void Death_ShipDownWhileBossesGloatThenRetryRestartsTheLevel() => Run.Play(Death);

        static IEnumerable<object> Death(Run r)
        {
            yield return r.StartLevel(3);
            // With 5 life and an alien placed 10 px above the ship, one ram costing 5 ends the
            // ship within 30 frames.
            r.Player.life = 5;
            Enemy alien = r.Enemies[0];
            alien.position = r.Player.position - new Vector2(0, 10);
            yield return r.Until(() => r.Player.life <= 0, 30, "the ram");
            yield return 2;
            Assert.Same(r.Player.shipDown, r.Player.sprite);
            Assert.True(r.Bosses[0].victory);
            // Play is still running 150 frames after the ship goes down, and the retry screen
            // follows within the next 60.
            yield return 150;
            Assert.True(r.InPlay);
            yield return r.Until(() => r.Screens.currentBg == r.Screens.retryLevel, 60, "the retry screen");
            Assert.False(r.InPlay);
            yield return r.Tap(Btn.A);
            yield return r.Until(() => r.InPlay, 200, "the countdown");
            Assert.Equal(3, r.Screens.difficulty);
            Assert.Equal(45, r.Enemies.Count);
            Assert.Equal(300, r.Player.life);
        }

        [Fact]
        public void Pause_StartOrBResumesBackRestartsTheLevel() => Run.Play(Pause);

        static IEnumerable<object> Pause(Run r)
        {
            yield return r.StartLevel();
            yield return r.Tap(Btn.Start);
            Assert.True(r.Paused);
            // While paused, the first alien's Y stays the same across the frames Grab waits for.
            float y = r.Enemies[0].position.Y;
            yield return r.Grab();
            Assert.Equal(y, r.Enemies[0].position.Y);
            Assert.True(r.Count(new Rectangle(540, 260, 200, 150), new Color(140, 70, 0)) > 25000, "trial pause image");
            yield return r.Tap(Btn.Start);
            Assert.False(r.Paused);
            // Start then B resumes just as Start does, while Start then Back leaves play for the
            // retry screen.
            yield return r.Tap(Btn.Start);
            yield return r.Tap(Btn.B);
            Assert.False(r.Paused);
            yield return r.Tap(Btn.Start);
            yield return r.Tap(Btn.Back);
            Assert.False(r.Paused);
            Assert.False(r.InPlay);
            Assert.Same(r.Screens.retryLevel, r.Screens.currentBg);
            yield return r.Tap(Btn.A);
            yield return r.Until(() => r.InPlay, 200, "the countdown");
            // Retry from the pause menu restarts level 1 with its 15 aliens.
            Assert.Equal(15, r.Enemies.Count);
        }

        [Fact]
        public void Trial_PurchaseOfferSignInAndTheLimitAfterLevelSix() => Run.Play(Trial);

        static IEnumerable<object> Trial(Run r)
        {
            yield return r.Until(() => r.Screens != null, 120, "the title screen");
            yield return r.Tap(Btn.Start);
            yield return r.Grab();
            Assert.True(r.Count(new Rectangle(122, 510, 200, 80), new Color(0, 160, 0)) > 15000, "purchase sprite");
            yield return r.SignInMessage(new Rectangle(298, 572, 500, 30));
            Assert.False(r.Screens.ShowLiveMessage);
            // Level 6, the highest the trial's options allow.
            yield return r.StartLevel(6);
            yield return r.Fight(() => r.Screens.currentBg == r.Screens.levelClear, 6000, "the level clear");
            yield return r.Tap(Btn.A);
            // At the trial's limit, A starts no countdown; a large prompt covers the play area
            // instead.
            Assert.False(r.Screens.startTimer);
            yield return r.Grab();
            Assert.True(r.Count(new Rectangle(352, 160, 576, 300), new Color(150, 40, 0)) > 100000, "trial limit prompt");
            yield return r.Tap(Btn.B);
            yield return 2;
            Assert.Same(r.Screens.mainMenu, r.Screens.currentBg);
            Assert.Equal(1, r.Screens.difficulty);
        }

        [Fact]
        public void FinalBoss_EntrySceneThreePhasesThenVictory() => Run.Play(FinalBoss);

        static IEnumerable<object> FinalBoss(Run r)
        {
            // Leaves trial mode so the options reach level 15; each test runs in its own process,
            // so this static setting reaches no other test.
            Guide.IsTrialMode = false;
            yield return r.FinalFight();
            // Clearing level 15 has raised the difficulty to 16 for the final fight.
            Assert.Equal(16, r.Screens.difficulty);
            yield return 2;
            // Two frames in, the background cue is paused and the boss theme loops on the
            // MediaPlayer.
            Assert.True(r.Cue.IsPaused);
            Assert.Equal("bossTheme", MediaPlayer.Queue.ActiveSong.Name);
            Assert.True(MediaPlayer.IsRepeating);
            EndBoss ultimo = r.EndBoss;
            yield return r.Until(() => ultimo.bossTime, 200, "Ultimo");
            yield return r.Fight(() => ultimo.phase == 2, 6000, "phase 2");
            yield return r.Fight(() => ultimo.phase == 3, 6000, "phase 3");
            Assert.Equal(278, ultimo.bounds.Width);
            yield return r.Fight(() => !r.InPlay, 6000, "the victory");
            yield return 1;
            Assert.Same(Run.Private<Texture2D>(r.Screens, "Victory"), r.Screens.currentBg);
            // The private currConc counter must rise by exactly one over 200 frames of the victory
            // screen.
            int art = Run.Private<int>(r.Screens, "currConc");
            yield return 200;
            Assert.Equal(art + 1, Run.Private<int>(r.Screens, "currConc"));
            yield return r.Tap(Btn.A);
            Assert.Same(r.Screens.mainMenu, r.Screens.currentBg);
            Assert.Equal(1, r.Screens.difficulty);
        }

        [Fact]
        public void SoundAndMusic_MenuThemeAndBackgroundCueFollowThePlay() => Run.Play(SoundAndMusic);

        static IEnumerable<object> SoundAndMusic(Run r)
        {
            yield return r.StartLevel();
            Assert.Equal(MediaState.Paused, MediaPlayer.State);
            Assert.True(r.Cue.IsPlaying && !r.Cue.IsPaused);
            // Leaving for the menu swaps the sounds, resuming the menu music and pausing the cue;
            // A from the menu then starts level 1 and swaps them back.
            yield return r.BackToMenu();
            Assert.Equal(MediaState.Playing, MediaPlayer.State);
            Assert.True(r.Cue.IsPaused);
            yield return r.Tap(Btn.A);
            yield return r.Until(() => r.InPlay, 200, "the countdown");
            yield return 2;
            Assert.True(r.Cue.IsPlaying && !r.Cue.IsPaused);
            Assert.Equal(MediaState.Paused, MediaPlayer.State);
        }
    }
}
