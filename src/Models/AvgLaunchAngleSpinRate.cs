namespace ClubRecommendationAlgorithm.Models
{
    /// <summary>
    /// A model to capture raw launch angle & spin rate parameters, usually in reference to some expected goal.
    /// </summary>
    /// <remarks>Intentionally a struct, since the model is very basic & can benefit from performance up through the call stack.</remarks>
    public struct AvgLaunchAngleSpinRate
    {
        /// <summary>
        /// Null values are read as zero by the scoring code.
        /// </summary>
        public AvgLaunchAngleSpinRate(double? avgLaunchAngleDeg, double? avgSpinRateRpm)
        {
            AvgLaunchAngleDeg = avgLaunchAngleDeg;
            AvgSpinRateRpm = avgSpinRateRpm;
        }

        /// <summary>
        /// The average launch angle (in degrees).
        /// </summary>
        public double? AvgLaunchAngleDeg { get; set; }

        /// <summary>
        /// The average spin rate, in revolutions per minute (RPM).
        /// </summary>
        public double? AvgSpinRateRpm { get; set; }
    }
}
