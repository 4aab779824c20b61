using System.Collections.Generic;

namespace ClubRecommendationAlgorithm.Models
{
    /// <summary>
    /// The club candidates left after filtering, with the shaft flex recommended for the player.
    /// </summary>
    internal sealed class ViableCandidatesModel
    {
        /// <summary>
        /// The club candidates left after filtering.
        /// </summary>
        public IEnumerable<ClubModel> CandidateModels { get; set; }

        /// <summary>
        /// The recommended shaft flex, or None when no candidate offers a matching flex.
        /// </summary>
        public ShaftFlex RecommendedShaftFlex { get; set; }
    }
}
