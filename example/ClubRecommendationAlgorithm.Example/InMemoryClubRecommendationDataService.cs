/*
 * Serves an in-memory catalog of seven drivers and a six-row optimal shot table to the
 * recommendation service through its data-service interface. Every lookup scans the one club list:
 * by club reference ID, by club head reference ID, or by tendency and handicap range. Optimal
 * shots come from the nearest table row, and every method returns an already completed ValueTask.
 */
using ClubRecommendationAlgorithm.Models;
using ClubRecommendationAlgorithm.Services.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ClubRecommendationAlgorithm.Example
{
    /// <summary>
    /// The caller's data: a handful of drivers, each with its direction tendency, handicap range and
    /// average launch and spin from testing, and a small table of optimal shots.
    /// </summary>
    public class InMemoryClubRecommendationDataService : IClubRecommendationDataService
    {
        /// <summary>
        /// Head reference IDs stay unique because Club appends the ID (club 1 gives
        /// "head-apex-9-1", club 2 "head-apex-9-2"). This matters because ToDictionary in
        /// GetAvgLaunchAnglesAndSpinRatesAsync throws on a duplicate key.
        /// </summary>
        private readonly List<(ClubModel Club, DirectionTendency Tendency, HandicapRange Range, AvgLaunchAngleSpinRate TestShot)> _clubs = new List<(ClubModel, DirectionTendency, HandicapRange, AvgLaunchAngleSpinRate)>
        {
            (Club(1, "Summit", "Apex 9", ShaftFlex.S), DirectionTendency.Straight, HandicapRange._11to15, new AvgLaunchAngleSpinRate(12.8, 2550)),
            (Club(2, "Summit", "Apex 9", ShaftFlex.X), DirectionTendency.Straight, HandicapRange._0to10, new AvgLaunchAngleSpinRate(12.1, 2450)),
            (Club(3, "Summit", "Ridge", ShaftFlex.R), DirectionTendency.StraightLeft, HandicapRange._16to20, new AvgLaunchAngleSpinRate(14.0, 3000)),
            (Club(4, "Harbor", "Tide LS", ShaftFlex.S), DirectionTendency.StraightRight, HandicapRange._11to15, new AvgLaunchAngleSpinRate(11.2, 2300)),
            (Club(5, "Harbor", "Tide", ShaftFlex.S), DirectionTendency.Straight, HandicapRange._11to15, new AvgLaunchAngleSpinRate(13.4, 2700)),
            (Club(6, "Kestrel", "K-1", ShaftFlex.R), DirectionTendency.Left, HandicapRange._20plus, new AvgLaunchAngleSpinRate(15.1, 3200)),
            (Club(7, "Kestrel", "K-2", ShaftFlex.S), DirectionTendency.StraightLeft, HandicapRange._11to15, new AvgLaunchAngleSpinRate(12.4, 2850))
        };

        /// <summary>
        /// Rows cover 40, 45 and 50 m/s, each at -3 and +3 degrees of attack, and nothing is
        /// interpolated between them.
        /// </summary>
        private readonly (double HeadSpeedMps, double AngleOfAttackDeg, double LaunchAngleDeg, double SpinRateRpm)[] _optimalShots =
        {
            (40, -3, 12.5, 3100), (40, 3, 15.5, 2600),
            (45, -3, 11.5, 2800), (45, 3, 14.5, 2300),
            (50, -3, 10.5, 2500), (50, 3, 13.5, 2100)
        };

        /// <summary>
        /// Builds every reference ID from the ID, so club 4 gets "club-4", "head-tide-ls-4" and
        /// "shaft-4". Every head states a 10.5 degree loft.
        /// </summary>
        private static ClubModel Club(long id, string brand, string model, ShaftFlex flex)
        {
            return new ClubModel
            {
                Id = id,
                ReferenceId = "club-" + id,
                ClubHead = new ClubHeadModel { Id = id, ReferenceId = "head-" + model.ToLowerInvariant().Replace(' ', '-') + "-" + id, Brand = brand, Model = model, StatedLoft = 10.5 },
                ClubShaft = new ClubShaftModel { Id = id, ReferenceId = "shaft-" + id, Flex = flex }
            };
        }

        public ValueTask<string> GetClubHeadReferenceIdAsync(string clubReferenceId)
        {
            // A club reference ID that isn't listed yields an empty string, not null; "club-4"
            // yields "head-tide-ls-4".
            return new ValueTask<string>(_clubs.Select(x => x.Club).FirstOrDefault(x => x.ReferenceId == clubReferenceId)?.ClubHead.ReferenceId ?? "");
        }

        public ValueTask<IDictionary<string, AvgLaunchAngleSpinRate>> GetAvgLaunchAnglesAndSpinRatesAsync(IEnumerable<string> clubHeadReferenceIds)
        {
            // Requested IDs that aren't in the catalog are simply absent from the dictionary.
            // Contains runs once per club, so a lazy sequence is enumerated up to seven times.
            IDictionary<string, AvgLaunchAngleSpinRate> testShots = _clubs.Where(x => clubHeadReferenceIds.Contains(x.Club.ClubHead.ReferenceId)).ToDictionary(x => x.Club.ClubHead.ReferenceId, x => x.TestShot);
            return new ValueTask<IDictionary<string, AvgLaunchAngleSpinRate>>(testShots);
        }

        public ValueTask<IEnumerable<ClubModel>> GetClubCandidatesAsync(GamerInput gamerInput, IEnumerable<DirectionTendency> directionTendencies, IEnumerable<HandicapRange> handicapRanges)
        {
            // A club must match both a listed tendency and a listed range, so an empty list gives
            // no candidates. The player input plays no part here. ToList fixes the result so it is
            // not re-queried.
            var candidates = _clubs.Where(x => directionTendencies.Contains(x.Tendency) && handicapRanges.Contains(x.Range)).Select(x => x.Club).ToList();
            return new ValueTask<IEnumerable<ClubModel>>(candidates);
        }

        public ValueTask<OptimalShot> GetOptimalShotAsync(double headSpeedMps, double angleOfAttackDeg)
        {
            // Squared distance mixes m/s and degrees unscaled. For 45 m/s at 0 degrees, rows
            // (45,-3) and (45,3) both score 9; OrderBy is stable, so the first listed wins and
            // gives 11.5 degrees and 2800 rpm.
            var nearest = _optimalShots.OrderBy(x => (x.HeadSpeedMps - headSpeedMps) * (x.HeadSpeedMps - headSpeedMps) + (x.AngleOfAttackDeg - angleOfAttackDeg) * (x.AngleOfAttackDeg - angleOfAttackDeg)).First();
            return new ValueTask<OptimalShot>(new OptimalShot { LaunchAngleDeg = nearest.LaunchAngleDeg, SpinRateRpm = nearest.SpinRateRpm });
        }
    }
}
