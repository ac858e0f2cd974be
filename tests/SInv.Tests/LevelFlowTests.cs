/*
 * Drives Game1 through whole levels by stepping the iterators each [Fact] hands to Run.Play, then
 * asserting on screen state, bosses, pixels and music. Each scenario yields nested step sequences
 * from Run (taps, waits with a frame limit and a label, fights), so the steps run in order and
 * each assertion sees the game as it stands after them. They cover which boss guards a level and
 * where it stands, pausing and the sign-in prompt, the final fight's phases and the ways back to
 * the menu. Guide.IsTrialMode is set to false before the final-fight scenarios.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace SInv.Tests
{
    /// <summary>How Game1 starts, restarts, pauses and ends levels.</summary>
    public class LevelFlowTests
    {
        /// <summary>
        /// Starts a chosen level from the menu by setting difficulty before pressing A, so levels
        /// beyond the menu's own steps can be reached.
        /// </summary>
        static IEnumerable<object> Begin(Run r, int difficulty)
        {
            r.Screens.difficulty = difficulty;
            yield return r.Tap(Btn.A);
            yield return r.Until(() => r.InPlay, 200, "the countdown");
            // Each level brings 15 aliens per difficulty step, so level 10 should hold 150 and
            // level 11 holds 165.
            Assert.Equal(difficulty * 15, r.Enemies.Count);
        }

        [Fact]
        public void HyclopsGuardsLevelsOneToFiveTribustSixToTenAndBothElevenToFifteen() => Run.Play(Bosses);

        static IEnumerable<object> Bosses(Run r)
        {
            yield return r.StartLevel(5);
            // The level-5 boss is type 1 standing at X 2.
            Assert.Equal(new[] { (1, 2f) }, r.Bosses.Select(b => (b.bossType, b.position.X)));
            yield return r.BackToMenu();
            // Leaving a level for the menu resets difficulty to 1.
            Assert.Equal(1, r.Screens.difficulty);
            yield return Begin(r, 10);
            Assert.Equal(new[] { (2, 2f) }, r.Bosses.Select(b => (b.bossType, b.position.X)));
            yield return r.BackToMenu();
            yield return Begin(r, 11);
            // From level 11 both bosses appear: type 1 at X 2 and type 2 at X 430.
            Assert.Equal(new[] { (1, 2f), (2, 430f) }, r.Bosses.Select(b => (b.bossType, b.position.X)));
            // A restart builds the pair the other way round.
            yield return r.Tap(Btn.Start);
            // Start pauses, Back restarts, and A runs the countdown again.
            yield return r.Tap(Btn.Back);
            yield return r.Tap(Btn.A);
            yield return r.Until(() => r.InPlay, 200, "the countdown");
            Assert.Equal(new[] { (1, 450f), (2, 2f) }, r.Bosses.Select(b => (b.bossType, b.position.X)));
            // A restart keeps the level it was on.
            Assert.Equal(11, r.Screens.difficulty);
        }

        [Fact]
        public void YWhilePausedAsksForSignInAndUnpluggingThePadPauses() => Run.Play(PausedOffers);

        static IEnumerable<object> PausedOffers(Run r)
        {
            yield return r.StartLevel();
            yield return r.Tap(Btn.Start);
            // "Please sign into an Xbox Live Account" at (100, 500) in the play area.
            yield return r.SignInMessage(new Rectangle(440, 560, 400, 30));
            yield return r.Tap(Btn.Start);
            Assert.False(r.Paused);
            // Losing the pad should pause play within 30 steps without any press.
            r.Pad.Detach();
            yield return r.Until(() => r.Paused, 30, "the pause");
        }

        [Fact]
        public void FinalFightCantRestartReflectsHealsAndDeathThenBRestartsTheMenuThemeAtLevelOne() => Run.Play(FinalFight);

        static IEnumerable<object> FinalFight(Run r)
        {
            Guide.IsTrialMode = false;
            yield return r.FinalFight();
            EndBoss ultimo = r.EndBoss;
            yield return r.Until(() => ultimo.bossTime, 200, "Ultimo");
            int life = 0;

            yield return r.Tap(Btn.Start);
            yield return r.Tap(Btn.Back);
            // Back while paused in the final fight does not restart, so play is still going and
            // still paused.
            Assert.True(r.Paused && r.InPlay);
            yield return r.Grab();
            // The refusal is checked by counting red pixels where its text is drawn.
            Assert.True(r.Count(new Rectangle(540, 460, 300, 30), new Color(255, 0, 0)) > 100, "Cant restart final Boss");
            yield return r.Tap(Btn.Start);
            // Unpausing clears the flag behind the red message.
            Assert.False(Run.Private<bool>(r.G, "cantRestart"));

            // Phase 2: a shot into the force field comes back at the ship for 5 (the boss's own
            // shots cost 20 and 10).
            yield return r.Fight(() => ultimo.phase == 2 && !ultimo.phaseChange, 6000, "phase 2");
            Bullet shot = null;
            // Tries up to 20 shots until one is seen reflecting.
            for (int i = 0; i < 20 && (shot == null || !shot.reflecting); i++)
            {
                // Waiting for an empty shot list makes the last bullet after the tap the one just
                // fired.
                yield return r.Until(() => r.Player.mybullets.Count == 0, 120, "the shots to leave");
                // A burnt ship fires nothing, so the tap waits for the burn to end as well as for
                // the force field.
                yield return r.Fight(() => ultimo.forceField && !r.Player.isBurnt, 6000, "the force field", shoot: false);
                life = r.Player.life;
                yield return r.Tap(Btn.A);
                shot = r.Player.mybullets.LastOrDefault();
                if (shot != null)
                    yield return r.Until(() => shot.reflecting || !r.Player.mybullets.Contains(shot), 60, "the shot to land");
            }
            yield return r.Until(() => !r.Player.mybullets.Contains(shot), 60, "the shot to come back");
            // Boss hits of 20 and 10 only add multiples of 10, so the remainder isolates the
            // reflected shot: a drop of 25 gives 5.
            Assert.Equal(5, (life - r.Player.life) % 10);

            // Phase 3: the robot heals 10 a second.
            yield return r.Fight(() => ultimo.phase == 3 && !ultimo.phaseChange, 6000, "phase 3");
            // Own shots must be gone so they cannot lower the robot's life during the measurement.
            yield return r.Until(() => r.Player.mybullets.Count == 0, 120, "the shots to leave");
            int hp = ultimo.life;
            yield return 130;
            // Healing at 10 a second is checked against a range, which leaves room for where the
            // ticks fall in the wait.
            Assert.InRange(ultimo.life - hp, 10, 30);

            // Lagging behind the muzzle, the ship takes every shot.
            for (int i = 0; i < 6000 && !r.Player.isDead; i++)
            {
                // The target trails the muzzle by its private accel times 55; the stick pushes
                // toward it and rests within 3 pixels, so with a target of 300 and the gun at 310
                // it pushes left.
                float lag = ultimo.sweetSpot.Center.X - Run.Private<float>(ultimo, "accel") * 55;
                r.Pad.Stick(Math.Abs(lag - r.Gun) < 3 ? 0 : Math.Sign(lag - r.Gun));
                yield return 1;
            }
            yield return 1;
            Assert.Same(r.Screens.retryLevel, r.Screens.currentBg);
            // From the retry screen, B goes to the main menu at level 1 with the menu theme
            // playing.
            yield return r.Tap(Btn.B);
            yield return 2;
            Assert.Same(r.Screens.mainMenu, r.Screens.currentBg);
            Assert.Equal(1, r.Screens.difficulty);
            Assert.Equal("menuTheme", MediaPlayer.Queue.ActiveSong.Name);
            Assert.Equal(MediaState.Playing, MediaPlayer.State);
        }

        [Fact]
        public void RetryingTheFinalFightIgnoresBInTheCountdownAndAGameOverAfterItBringsBackTheMenuTheme() => Run.Play(FinalRetry);

        static IEnumerable<object> FinalRetry(Run r)
        {
            Guide.IsTrialMode = false;
            yield return r.FinalFight();
            yield return r.Until(() => r.EndBoss.bossTime, 200, "Ultimo");
            // Setting life to 0 kills the ship at once, which leads to the retry screen.
            r.Player.life = 0;
            yield return r.Until(() => r.Screens.currentBg == r.Screens.retryLevel, 300, "the retry screen");
            // B while the retry's countdown runs changes nothing.
            yield return r.Tap(Btn.A);
            yield return r.Tap(Btn.B);
            Assert.True(r.Screens.startTimer);
            // During the retry's countdown difficulty reads 16 and the boss theme stays queued.
            Assert.Equal(16, r.Screens.difficulty);
            Assert.Equal("bossTheme", MediaPlayer.Queue.ActiveSong.Name);
            // The retry drops back to level 15; a game over from there plays the menu theme again.
            yield return r.Until(() => r.InPlay, 200, "the countdown");
            // Once play starts, the level reads 15.
            Assert.Equal(15, r.Screens.difficulty);
            yield return r.BackToMenu();
            Assert.Equal("menuTheme", MediaPlayer.Queue.ActiveSong.Name);
            Assert.Equal(MediaState.Playing, MediaPlayer.State);
        }
    }
}
