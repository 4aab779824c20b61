namespace ClubRecommendationAlgorithm.Models
{
    /// <summary>
    /// A candidate club head with its launch angle and spin rate scores, total score and distances
    /// (in meters).
    /// </summary>
    internal sealed class ScoredClubHeadModel
    {
        /// <summary>
        /// Creates an instance of <see cref="ScoredClubHeadModel"/> for the specified club head, with empty scores.
        /// </summary>
        public ScoredClubHeadModel(ClubHeadModel clubHead)
        {
            ClubHead = clubHead;
        }

        /// <summary>
        /// The club head being scored.
        /// </summary>
        public ClubHeadModel ClubHead { get; }

        /// <summary>
        /// The launch angle score, in degrees.
        /// </summary>
        public ScoreModel LaunchAngleScore { get; } = new ScoreModel();

        /// <summary>
        /// The spin rate score, in revolutions per minute (RPM).
        /// </summary>
        public ScoreModel SpinRatesScore { get; } = new ScoreModel();

        /// <summary>
        /// The launch angle and spin rate scores, weighted together.
        /// </summary>
        public double TotalScore { get; set; }

        /// <summary>
        /// The approximated total distance, in meters.
        /// </summary>
        public double TotalDistance { get; set; }

        /// <summary>
        /// The approximated carrying distance, in meters.
        /// </summary>
        public double CarryDistance { get; set; }
    }
}
