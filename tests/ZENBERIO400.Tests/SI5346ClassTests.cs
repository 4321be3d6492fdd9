using ML;
using Xunit;

namespace ZENBERIO400.Tests
{
    public class SI5346ClassTests
    {
        [Fact]
        public void Dec2ratFindsExactFractions()
        {
            SI5346Class.rat fromDecimal = SI5346Class.dec2rat2(0.375m, 44);
            SI5346Class.rat fromDouble = SI5346Class.dec2rat3(6.375, 44);

            Assert.Equal((3L, 8L), (fromDecimal.Xnum, fromDecimal.Xden));
            Assert.Equal((51L, 8L), (fromDouble.Xnum, fromDouble.Xden));
        }

        [Fact]
        public void Dec2ratStopsAtTheBitLimits()
        {
            // Convergents of pi: 22/7, 333/106, 355/113; with 8-bit fields 333 no longer fits.
            SI5346Class.rat fromDecimal = SI5346Class.dec2rat2(3.14159265358979m, 8, 8);
            SI5346Class.rat fromDouble = SI5346Class.dec2rat3(3.14159265358979, 8, 8);

            Assert.Equal((22L, 7L), (fromDecimal.Xnum, fromDecimal.Xden));
            Assert.Equal((22L, 7L), (fromDouble.Xnum, fromDouble.Xden));
        }

        [Fact]
        public void Dec2ratGivesZeroForZeroAndNegativeInput()
        {
            foreach (decimal x in new[] { 0m, -0.5m })
            {
                SI5346Class.rat fromDecimal = SI5346Class.dec2rat2(x, 44);
                SI5346Class.rat fromDouble = SI5346Class.dec2rat3((double)x, 44);

                Assert.Equal((0L, 1L), (fromDecimal.Xnum, fromDecimal.Xden));
                Assert.Equal((0L, 1L), (fromDouble.Xnum, fromDouble.Xden));
            }
        }
    }
}
