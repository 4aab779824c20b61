using ClubRecommendationAlgorithm.Models;
using System.Threading.Tasks;

namespace ClubRecommendationAlgorithm.Services.Interfaces
{
    /// <summary>
    /// Generates club head recommendations and a shaft flex for a player.
    /// </summary>
    public interface IClubRecommendationAlgorithmService
    {
        ValueTask<ClubRecommendationResponse> GenerateClubRecommendationsAsync(GamerInput gamerInput, SortBy sortBy = SortBy.TotalDistance);
    }
}
