/*
 * Result of a recommendation request: the ordered recommendation rows and the recommended shaft
 * flex.
 */
using System.Collections.Generic;

namespace ClubRecommendationAlgorithm.Models
{
    public class ClubRecommendationResponse
    {
        public IEnumerable<ClubRecommendationModel> ClubRecommendations { get; set; }
        public ShaftFlex RecommendedShaftFlex { get; set; }
    }
}
