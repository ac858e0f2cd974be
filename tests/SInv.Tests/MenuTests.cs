/*
 * Checks the title menu and options screen by stepping key taps through Run.Play and reading the
 * menu's public and private fields and the grabbed screen. Limits finds difficulty held at 6 and
 * volume held between 0 and 1, with the slider moving 100 pixels across that range. It also checks
 * that Up steps back one row at a time. Full sets Guide.IsTrialMode to false, then checks that no
 * purchase option is drawn and that difficulty reaches 15.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Xunit;

namespace SInv.Tests
{
    /// <summary>The main menu and options screen.</summary>
    public class MenuTests
    {
        static IEnumerable<object> Taps(Run r, Btn button, int times)
        {
            // Repeats one button tap a given number of times as a single nested step.
            for (int i = 0; i < times; i++)
                yield return r.Tap(button);
        }

        static IEnumerable<object> OpenOptions(Run r)
        {
            yield return r.Until(() => r.Screens != null, 120, "the title screen");
            // Start leaves the title screen; Down then A picks the second menu row, the options.
            yield return r.Tap(Btn.Start);
            yield return r.Tap(Btn.DPadDown);
            yield return r.Tap(Btn.A);
        }

        [Fact]
        public void TrialOptionsKeepDifficultyWithinOneToSixVolumeWithinZeroToOneAndUpStepsOneRow() => Run.Play(Limits);

        static IEnumerable<object> Limits(Run r)
        {
            yield return OpenOptions(r);
            // Eight presses past the limit should stop difficulty at 6; eight more left stop it at
            // 1.
            yield return Taps(r, Btn.DPadRight, 8);
            Assert.Equal(6, r.Screens.difficulty);
            yield return Taps(r, Btn.DPadLeft, 8);
            Assert.Equal(1, r.Screens.difficulty);
            yield return r.Tap(Btn.DPadDown);
            // The chart position is the slider's left end: volume 0 puts the slider at chart.X and
            // volume 1 at chart.X + 100.
            Vector2 chart = Run.Private<Vector2>(r.Screens, "vChartPos");
            yield return Taps(r, Btn.DPadRight, 12);
            Assert.Equal(1f, r.Screens.Volume);
            Assert.Equal(chart.X + 100, Run.Private<Vector2>(r.Screens, "vSlidePos").X);
            yield return Taps(r, Btn.DPadLeft, 25);
            Assert.Equal(0f, r.Screens.Volume);
            Assert.Equal(chart.X, Run.Private<Vector2>(r.Screens, "vSlidePos").X);
            yield return r.Tap(Btn.DPadDown);
            yield return r.Tap(Btn.DPadUp);
            // Down then Up lands back on the second option row, and one more Up reaches the
            // default start row.
            Assert.Equal(r.Screens.option2, r.Screens.selectPos);
            yield return r.Tap(Btn.DPadUp);
            Assert.Equal(r.Screens.defaultStart, r.Screens.selectPos);
        }

        [Fact]
        public void TheFullGameOpensAllFifteenLevelsAndOffersNoPurchase() => Run.Play(Full);

        static IEnumerable<object> Full(Run r)
        {
            Guide.IsTrialMode = false;
            yield return r.Until(() => r.Screens != null, 120, "the title screen");
            yield return r.Tap(Btn.Start);
            yield return r.Grab();
            // No pixels in the purchase offer's green appear in that area when the game is not a
            // trial.
            Assert.Equal(0, r.Count(new Rectangle(122, 510, 200, 80), new Color(0, 160, 0)));
            yield return r.Tap(Btn.DPadDown);
            yield return r.Tap(Btn.A);
            // Twenty Right taps stop at 15, the full game's last level.
            yield return Taps(r, Btn.DPadRight, 20);
            Assert.Equal(15, r.Screens.difficulty);
        }
    }
}
