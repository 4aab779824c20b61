namespace ClubRecommendationAlgorithm.Models
{
    /// <summary>
    /// One launch variable's score for a candidate club head, set field by field while scoring.
    /// </summary>
    internal sealed class ScoreModel
    {
        /// <summary>
        /// The candidate's average from testing.
        /// </summary>
        public double AverageFromTesting { get; set; }

        /// <summary>
        /// The candidate's average less the player's club's average.
        /// </summary>
        public double PotentialGain { get; set; }

        /// <summary>
        /// The player's own value plus the potential gain.
        /// </summary>
        public double GainDelta { get; set; }

        /// <summary>
        /// The score of the gain delta, between 0 and 1.
        /// </summary>
        public double CalculatedScore { get; set; }
    }
}
