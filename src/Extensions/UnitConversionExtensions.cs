namespace ClubRecommendationAlgorithm.Extensions
{
    /// <summary>
    /// Converts metric values to the imperial units the recommendation rules are written in.
    /// </summary>
    public static class UnitConversionExtensions
    {
        private const double MetersPerYard = 0.9144;
        private const double MetersPerSecondPerMilePerHour = 0.44704;

        public static double MetersToYards(this double meters)
        {
            return meters / MetersPerYard;
        }

        public static double MetersPerSecondToMilesPerHour(this double metersPerSecond)
        {
            return metersPerSecond / MetersPerSecondPerMilePerHour;
        }
    }
}
