/*
 * Checks that the legacy distance service flies a struck ball a plausible distance, that a higher
 * first argument adds distance, and that zero gives zero.
 */
using ClubRecommendationAlgorithm.Services;
using Xunit;

namespace ClubRecommendationAlgorithm.Tests
{
    public class LegacyDistanceCalculationServiceTests
    {
        [Fact]
        public void FliesTheBallFromItsLaunchConditions()
        {
            var service = new LegacyDistanceCalculationService();

            var driver = service.CalculateTotalDistance(70, 12, 2500);
            // Uses the five-argument overload with a faster first value, so it must beat both the
            // carry and total of the shot above.
            var faster = service.CalculateTotalDistance(75, 12, 0, 2500, 0);
            var notStruck = service.CalculateTotalDistance(0, 12, 2500);

            Assert.InRange(driver.Carry, 200, 260);
            Assert.True(driver.Total >= driver.Carry);
            Assert.True(faster.Carry > driver.Carry && faster.Total > driver.Total);
            Assert.Equal(0, notStruck.Carry);
            Assert.Equal(0, notStruck.Total);
        }
    }
}
