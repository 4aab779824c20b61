using System.Collections.Generic;

namespace ClubRecommendationAlgorithm.Models
{
    /// <summary>
    /// The player's club and launch data that recommendations are generated from; speeds are in
    /// meters per second and distances in meters.
    /// </summary>
    public class GamerInput
    {
        public string ClubReferenceId { get; set; }
        public double Loft_deg { get; set; }
        public int? NumberOfDesiredPredictions { get; set; }
        public bool IncludeGamerClubInResults { get; set; }
        public double BallSpeed_mps { get; set; }
        public double ClubSpeed_mps { get; set; }
        public double LaunchAngle_deg { get; set; }
        public double TotalSpin_rpm { get; set; }
        public double Azimuth_deg { get; set; }
        public double SpinAxis_deg { get; set; }
        public double OfflineDistance_m { get; set; }
        public MainVariable MainVariable { get; set; }
        public AestheticPreference AestheticPreference { get; set; }
        public int Handicap { get; set; }
        public Gender Gender { get; set; }
        public IEnumerable<string> ExcludedBrands { get; set; }
    }
}
