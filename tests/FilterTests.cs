/*
 * Checks that a four-slot Standard filter averages only the samples it holds until it is full,
 * then only the latest four, and starts over after ClearSamples.
 */
using Xunit;

namespace JalsaTor.Tests
{
    public class FilterTests
    {
        [Fact]
        public void AverageCoversTheFilledSlotsThenTheWrappedWindow()
        {
            IMovingAverage filter = new Filter(4, Filter.FilterTypesEnum.Standard, DC_motorController.MotorTypes.throttle1Motor);
            filter.AddSample(10);
            filter.AddSample(20);
            // Two samples give (10 + 20) / 2 = 15, not a sum divided by all 4 slots.
            Assert.Equal(15f, filter.Average);
            filter.AddSample(30);
            filter.AddSample(40);
            Assert.Equal(25f, filter.Average);
            filter.AddSample(50);           // overwrites the oldest sample
            filter.AddSample(60);
            // 50 and 60 replace 10 and 20: (30 + 40 + 50 + 60) / 4 = 45.
            Assert.Equal(45f, filter.Average);
            filter.ClearSamples();
            filter.AddSample(8);
            Assert.Equal(8f, filter.Average);
        }
    }
}
