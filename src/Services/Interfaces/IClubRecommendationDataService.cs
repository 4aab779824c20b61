using ClubRecommendationAlgorithm.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ClubRecommendationAlgorithm.Services.Interfaces
{
    /// <summary>
    /// The caller's source of clubs and test data. GetClubHeadReferenceIdAsync gives null or blank
    /// for a club it doesn't know.
    /// </summary>
    public interface IClubRecommendationDataService : IOptimalShotDataService
    {
        ValueTask<string> GetClubHeadReferenceIdAsync(string clubReferenceId);
        ValueTask<IDictionary<string, AvgLaunchAngleSpinRate>> GetAvgLaunchAnglesAndSpinRatesAsync(IEnumerable<string> clubHeadReferenceIds);
        ValueTask<IEnumerable<ClubModel>> GetClubCandidatesAsync(GamerInput gamerInput, IEnumerable<DirectionTendency> directionTendencies, IEnumerable<HandicapRange> handicapRanges);
    }
}
