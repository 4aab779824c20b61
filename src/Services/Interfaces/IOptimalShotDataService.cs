using ClubRecommendationAlgorithm.Models;
using System.Threading.Tasks;

namespace ClubRecommendationAlgorithm.Services.Interfaces
{
    /// <summary>
    /// Gives the optimal shot for a head speed (in meters per second) and angle of attack (in degrees).
    /// </summary>
    public interface IOptimalShotDataService
    {
        ValueTask<OptimalShot> GetOptimalShotAsync(double headSpeedMps, double angleOfAttackDeg);
    }
}
