namespace ClubRecommendationAlgorithm.Models
{
    /// <summary>
    /// The launch angle and spin rate that fly farthest for a given head speed and angle of attack.
    /// </summary>
    public class OptimalShot
    {
        /// <summary>
        /// The optimal launch angle (in degrees).
        /// </summary>
        public double LaunchAngleDeg { get; set; }

        /// <summary>
        /// The optimal spin rate, in revolutions per minute (RPM).
        /// </summary>
        public double SpinRateRpm { get; set; }
    }
}
