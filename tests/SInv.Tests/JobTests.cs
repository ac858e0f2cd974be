using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Xunit;

namespace SInv.Tests
{
    /// <summary>One short test for each job the game offers, driven by the pad.</summary>
    public class JobTests
    {
        [Fact]
        public void Start_TitleScreenThenStartMakesThatPadControlAndOpensMainMenu()
        {
            Run.Play(Start);
        }

        static IEnumerable<object> Start(Run r)
        {
            yield return r.Until(() => r.Screens != null, 120, "the title screen");
            yield return 30;
            Assert.Same(r.Screens.start, r.Screens.currentBg);
            yield return r.Grab();
            // "Press Start" in the title's light blue.
            Assert.True(r.Count(new Rectangle(520, 495, 200, 40), new Color(57, 173, 227)) > 50);
            yield return r.Tap(Btn.Start);
            Assert.Same(r.Screens.mainMeuu, r.Screens.currentBg);
            Assert.Equal(PlayerIndex.One, r.Screens.controllingPlayer);
        }
    }
}
