using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Xunit;

namespace SInv.Tests
{
    /// <summary>The ship's shots, hits and states.</summary>
    public class PlayerTests
    {
        [Fact]
        public void ALoneShotIsDrawnAndKillingWithTheLastShotLeavesTheOtherAliens() => Run.Play(LastShot);

        static IEnumerable<object> LastShot(Run r)
        {
            yield return r.StartLevel();
            // Every alien waits above the top edge, out of the shots' reach.
            for (int i = 0; i < r.Enemies.Count; i++)
                r.Enemies[i].position = new Vector2(50 + 30 * i, -150);
            // Nothing fired yet: away from the start spot, no loaded shot is drawn where it waits.
            yield return r.Aim(() => 150);
            yield return r.Grab();
            Assert.Equal(0, r.Count(new Rectangle(341, 580, 80, 60), c => c == new Color(255, 255, 0) || c == new Color(0, 255, 255)));
            // The first press also launches the loaded shot; both leave at the top.
            yield return r.Tap(Btn.A);
            yield return r.Until(() => r.Player.mybullets.Count == 0, 120, "the first shots to leave");
            Enemy alien = r.Enemies[0];
            alien.position = new Vector2(r.Gun - 17, 250);
            yield return r.Tap(Btn.A);
            Assert.Single(r.Player.mybullets);
            yield return r.Grab();
            Assert.True(r.Count(new Rectangle(340, 60, 600, 540), new Color(255, 255, 0)) >= 90, "the shot");
            yield return r.Until(() => r.Player.enemyKilled == 1, 60, "the kill");
            yield return 2;
            Assert.Empty(r.Player.mybullets);
            Assert.Equal(14, r.Enemies.Count);
            Assert.DoesNotContain(alien, r.Enemies);
            Assert.Equal(1, r.Player.tenKills);
        }

        [Fact]
        public void TribustsFireShotBurnsTheShipSoAFiresNothingForTwoSeconds() => Run.Play(Burn);

        static IEnumerable<object> Burn(Run r)
        {
            yield return r.StartLevel(6);
            yield return r.Fight(() => r.Enemies.Count == 0, 6000, "the aliens");
            Boss tribust = r.Bosses[0];
            Assert.Equal("Tribust", tribust.name);
            yield return r.Until(() => tribust.bossTime, 200, "the boss");
            yield return r.UnderFire(tribust, () => r.Player.isBurnt);
            Assert.Same(r.Player.shipBurn, r.Player.sprite);
            int shots = r.Player.mybullets.Count;
            yield return r.Tap(Btn.A);
            Assert.Equal(shots, r.Player.mybullets.Count);
            // Away from the boss's next shots while the burn wears off.
            float away = tribust.position.X > 250 ? 20 : 500;
            yield return r.Aim(() => away);
            yield return r.Until(() => !r.Player.isBurnt, 130, "the burn to end");
            yield return r.Tap(Btn.A);
            Assert.Equal(shots + 1, r.Player.mybullets.Count);
        }
    }
}
