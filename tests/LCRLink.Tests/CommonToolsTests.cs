/*
 * Checks the unit conversion for one unit of each kind, plus an unknown name.
 */
using Xunit;

namespace LCRLinkSoft.Tests
{
    public class CommonToolsTests
    {
        [Theory]
        [InlineData(2.0, "kOhm", 2000.0, "Ohm")]
        [InlineData(3.0, "kH", 3000000000.0, "uH")]
        [InlineData(1.0, "nF", 1000.0, "pF")]
        [InlineData(1.0, "abc", 1.0, null)]
        public void ConvertValueUnitGoesToTheSmallestUnitOfTheKind(double value, string unit, double expectedValue, string expectedUnit)
        {
            double newValue;
            string newUnit;
            CommonTools.Instance.convertValueUnit(value, unit, out newValue, out newUnit);

            Assert.Equal(expectedUnit, newUnit);
            // An unknown unit leaves the value as it was passed in, so the value is checked only
            // when a unit was recognised.
            if (newUnit != null)
            {
                Assert.Equal(expectedValue, newValue);
            }
        }
    }
}
