/*
 * Setting SELDENO_ReadValues.StabTrimIndicator in units stores a value in Globals.motorSpeeds[1]
 * that falls as units rise (0 gives 47415, 10 gives 30695, 15 gives 23439), and reading it
 * converts back within 0.002 at each quarter unit. Units below 0 or above 15 clamp to the end
 * values, as do stored values beyond them, e.g. 20000 reads as 15. The slot's value is restored in
 * finally.
 */
using Xunit;

namespace JalsaTor.Tests
{
    public class StabTrimIndicatorTests
    {
        [Fact]
        public void IndicatorUnitsMapToTrimServoPwmAndBackClampedAtBothEnds()
        {
            uint kept = Globals.motorSpeeds[1];
            try
            {
                SELDENO_ReadValues.StabTrimIndicator = 0;
                Assert.Equal(47415u, Globals.motorSpeeds[1]);
                SELDENO_ReadValues.StabTrimIndicator = 10;
                Assert.Equal(30695u, Globals.motorSpeeds[1]);
                SELDENO_ReadValues.StabTrimIndicator = 15;
                Assert.Equal(23439u, Globals.motorSpeeds[1]);
                for (float units = 0; units <= 15; units += 0.25f)
                {
                    SELDENO_ReadValues.StabTrimIndicator = units;
                    Assert.Equal(units, SELDENO_ReadValues.StabTrimIndicator, 0.002);
                }

                SELDENO_ReadValues.StabTrimIndicator = -3;
                Assert.Equal(47415u, Globals.motorSpeeds[1]);
                SELDENO_ReadValues.StabTrimIndicator = 20;
                Assert.Equal(23439u, Globals.motorSpeeds[1]);
                Globals.motorSpeeds[1] = 20000;
                Assert.Equal(15f, SELDENO_ReadValues.StabTrimIndicator);
                Globals.motorSpeeds[1] = 50000;
                Assert.Equal(0f, SELDENO_ReadValues.StabTrimIndicator);
            }
            finally
            {
                Globals.motorSpeeds[1] = kept;
            }
        }
    }
}
