using System.Collections.Generic;

namespace ClubRecommendationAlgorithm.Models
{
    /// <summary>
    /// A model that captures a single point in time of overall information used to come to club recommendation conclusions.
    /// </summary>
    internal sealed class CandidateScoresModel
    {
        /// <summary>
        /// A list containing all of the scored club heads included in the result set.
        /// </summary>
        public List<ScoredClubHeadModel> ScoredClubHeads { get; set; }

        /// <summary>
        /// An instance of a <see cref="ShaftFlex"/> representing the recommended shaft flex for the <see cref="GamerInput"/> supplied.
        /// </summary>
        public ShaftFlex RecommendedShaftFlex { get; set; }
    }
}
