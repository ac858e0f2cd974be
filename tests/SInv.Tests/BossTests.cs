/*
 * Plays a level-1 level in a child process and clears the aliens, then checks that the first
 * boss's special shot slows the ship until the slow wears off. Four single shots follow, plain or
 * ice, each aimed at the middle or near an edge of the boss, and each must take exactly its listed
 * life. Clearing the level and pressing B must return to the main menu with the difficulty back at
 * 1 and one fresh boss.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace SInv.Tests
{
    /// <summary>The bosses' attacks and the damage the ship's shots do to them.</summary>
    public class BossTests
    {
        [Fact]
        public void HyclopsSlowsTheShipAndTakesTenOrOneFromShotsFifteenOrFiveFromIceThenBReturnsToTheMenu() => Run.Play(Hyclops);

        static IEnumerable<object> Hyclops(Run r)
        {
            yield return r.StartLevel();
            yield return r.Fight(() => r.Enemies.Count == 0, 3000, "the aliens");
            Assert.False(r.Player.countingUp);
            Boss boss = r.Bosses[0];
            yield return r.Until(() => boss.bossTime, 200, "the boss");
            yield return r.UnderFire(boss, () => r.Player.isSlowed);
            Assert.Equal(50, r.Player.accel);
            Assert.Same(r.Player.playerFrozenSprite, r.Player.sprite);
            yield return r.Until(() => !r.Player.isSlowed, 130, "the slow to wear off");
            Assert.Equal(200, r.Player.accel);

            // The first ice shot also launches the loaded one; both go where the boss is not.
            yield return r.Fight(() => Math.Abs(boss.bounds.Center.X - 300) > 150, 900, "the boss to go aside", shoot: false);
            // Aim clamps these points to the nearest spot 10 px off a wall, so the ice shots fly
            // up the side away from the boss.
            yield return r.Aim(() => boss.bounds.Center.X > 300 ? 20 : 500);
            r.Pad.RightTrigger(true);
            yield return 1;
            r.Pad.RightTrigger(false);
            yield return r.Until(() => r.Player.icebullets.Count == 0, 120, "the ice shots to leave");

            // One shot at a time, led to where the sweet spot (the middle half) or the body will be.
            var shots = new[] { (ice: false, at: 0.5f, cost: 10), (ice: false, at: 0.1f, cost: 1), (ice: true, at: 0.5f, cost: 15), (ice: true, at: 0.1f, cost: 5) };
            foreach (var shot in shots)
            {
                int width = shot.ice ? 10 : 6;
                // Gun is the shot's left edge, so half the shot's width comes off; with a 100 px
                // wide boss, at 0.1 puts the shot's centre 40 px left of the led centre.
                Func<float> aim = () => Run.Lead(boss.bounds, Run.Private<float>(boss, "accel")) + (shot.at - 0.5f) * boss.bounds.Width - width / 2;
                do
                {
                    yield return r.Fight(() => !r.Player.isSlowed && boss.position.X > 150 && boss.position.X < 300, 1200, "the boss away from the walls", shoot: false);
                    yield return r.Aim(aim);
                }
                while (boss.position.X < 50 || boss.position.X > 415);
                int life = boss.life;
                if (shot.ice)
                    r.Pad.RightTrigger(true);
                else
                    r.Pad.Set(Btn.A, true);
                yield return 1;
                // Taken on the frame after the press, while the shot is still in flight, for the
                // failure message.
                string diag = $"tk={r.Player.tenKills} n={r.Player.icebullets.Count}/{r.Player.mybullets.Count} gun={r.Gun} boss={boss.bounds} accel={Run.Private<float>(boss, "accel")} slowed={r.Player.isSlowed}";
                r.Pad.RightTrigger(false);
                r.Pad.Set(Btn.A, false);
                yield return r.Until(() => r.Player.mybullets.Count + r.Player.icebullets.Count == 0, 120, "the shot to land");
                // The check is exact, so a miss or an extra hit fails; with the boss at 500, the
                // middle plain shot must leave 490.
                Assert.True(life - shot.cost == boss.life, diag + " life " + boss.life + " " + boss.bounds);
            }

            yield return r.Fight(() => r.Screens.currentBg == r.Screens.levelClear, 3000, "the level clear");
            yield return r.Tap(Btn.B);
            yield return 2;
            Assert.Same(r.Screens.mainMenu, r.Screens.currentBg);
            // Leaving for the menu resets the level to 1 and rebuilds the boss list with a single
            // boss of 500 life and type 1.
            Assert.Equal(1, r.Screens.difficulty);
            Boss fresh = Assert.Single(r.Bosses);
            Assert.Equal(500, fresh.life);
            Assert.Equal(1, fresh.bossType);
        }
    }
}
