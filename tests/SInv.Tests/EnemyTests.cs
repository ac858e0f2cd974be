using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Xunit;

namespace SInv.Tests
{
    /// <summary>The aliens' fall, landing and ram.</summary>
    public class EnemyTests
    {
        [Fact]
        public void AnAlienFallsFasterWithDifficultyLandsCrawlsToTheShipAndRamsItForFive() => Run.Play(LandAndRam);

        static IEnumerable<object> LandAndRam(Run r)
        {
            yield return r.StartLevel(4);
            // One alien low on the right; the rest wait above the top edge.
            for (int i = 0; i < r.Enemies.Count; i++)
                r.Enemies[i].position = new Vector2(50 + 8 * i, -150);
            Enemy alien = r.Enemies[0];
            alien.position = new Vector2(250, 500);
            yield return 1;
            float y = alien.position.Y;
            yield return 10;
            // 0.22 + 4 x 0.011 px a frame at level 4.
            Assert.InRange(alien.position.Y - y, 2.6f, 2.7f);
            yield return r.Until(() => alien.isGrounded, 300, "the landing");
            Assert.Same(alien.groundedSprite, alien.sprite);
            Assert.InRange(alien.position.Y, 600 - 34, 600 - 31);
            float gap = Vector2.Distance(alien.position, r.Player.position);
            yield return 30;
            // 1 px a frame toward the ship, give or take the sideways wobble of up to 0.4 px.
            Assert.InRange(gap - Vector2.Distance(alien.position, r.Player.position), 30 - 12.5f, 30 + 12.5f);
            yield return r.Until(() => !r.Enemies.Contains(alien), 400, "the ram");
            Assert.Equal(295, r.Player.life);
            Assert.Equal(0, r.Player.enemyKilled);
        }
    }
}
