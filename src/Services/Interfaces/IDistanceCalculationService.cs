using ClubRecommendationAlgorithm.Models;

namespace ClubRecommendationAlgorithm.Services.Interfaces
{
    /// <summary>
    /// Approximates carry and total distance, in meters, from launch conditions.
    /// </summary>
    public interface IDistanceCalculationService
    {
        CarryAndTotalDistance CalculateTotalDistance(double ballSpeedMps, double launchAngleDeg, double spinRpm, int numberPoints = 2000);
        CarryAndTotalDistance CalculateTotalDistance(double ballSpeedMps, double launchAngleDeg, double azimuthDeg, double spinRpm, double spinAxisDeg, int numberPoints = 2000);
    }
}
