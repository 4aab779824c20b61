/*
 * Flat result row for one recommended club head, copying the head's details, its launch angle and
 * spin scores, total score, average test values and predicted distances.
 */
namespace ClubRecommendationAlgorithm.Models
{
    public class ClubRecommendationModel
    {
        public long ClubHeadId { get; set; }
        public string ClubHeadReferenceId { get; set; }
        public string ClubHeadBrand { get; set; }
        public string ClubHeadModel { get; set; }
        public double? StatedLoft { get; set; }
        public double LaunchAnglePotentialGain { get; set; }
        /// <summary>
        /// Measured launch angle plus the potential gain, i.e. the launch angle predicted with this
        /// head; the launch angle score is computed from it.
        /// </summary>
        public double LaunchAngleGainDelta { get; set; }
        public double LaunchAngleScore { get; set; }
        public double SpinRatePotentialGain { get; set; }
        public double SpinRateGainDelta { get; set; }
        public double SpinRateScore { get; set; }
        public double TotalScore { get; set; }
        public double TotalDistance { get; set; }
        public double AverageLaunchAngleDeg { get; set; }
        public double AverageSpinRateRpm { get; set; }
        public double CarryDistance { get; set; }
    }
}
