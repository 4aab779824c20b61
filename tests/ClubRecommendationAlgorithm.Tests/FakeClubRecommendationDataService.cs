/*
 * Stands in for the recommendation data service in tests: a test seeds candidates, shot averages
 * and head-id mappings, then reads back what the code under test asked for. AddCandidate keeps
 * Candidates and TestShots in step, so each added head id has a shot. Candidate queries pile up in
 * call order, while only the latest optimal-shot query is kept.
 */
using ClubRecommendationAlgorithm.Models;
using ClubRecommendationAlgorithm.Services.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ClubRecommendationAlgorithm.Tests
{
    /// <summary>
    /// The caller's data service as a test gives it: the candidates and test shots it is handed, and
    /// a record of the candidate queries and optimal shot asked for.
    /// </summary>
    internal sealed class FakeClubRecommendationDataService : IClubRecommendationDataService
    {
        public Dictionary<string, string> ClubHeadReferenceIds { get; } = new Dictionary<string, string>();
        public Dictionary<string, AvgLaunchAngleSpinRate> TestShots { get; } = new Dictionary<string, AvgLaunchAngleSpinRate>();
        public List<ClubModel> Candidates { get; } = new List<ClubModel>();
        public List<(DirectionTendency[] DirectionTendencies, HandicapRange[] HandicapRanges)> Queries { get; } = new List<(DirectionTendency[], HandicapRange[])>();
        public OptimalShot OptimalShot { get; } = new OptimalShot { LaunchAngleDeg = 13.5, SpinRateRpm = 2300 };
        public (double HeadSpeedMps, double AngleOfAttackDeg) OptimalShotQuery { get; private set; }

        public void AddCandidate(string headReferenceId, string brand, string model, ShaftFlex? flex, double launchAngleDeg, double spinRateRpm)
        {
            // Ids count from 1 in insertion order, so the third candidate gets Id 3; a null flex
            // leaves the club without a shaft, and reusing a head id adds another candidate but
            // overwrites its shot.
            var clubHead = new ClubHeadModel { Id = Candidates.Count + 1, ReferenceId = headReferenceId, Brand = brand, Model = model, StatedLoft = 10 };
            Candidates.Add(new ClubModel { ReferenceId = "club-" + headReferenceId, ClubHead = clubHead, ClubShaft = flex.HasValue ? new ClubShaftModel { Flex = flex.Value } : null });
            TestShots[headReferenceId] = new AvgLaunchAngleSpinRate(launchAngleDeg, spinRateRpm);
        }

        public ValueTask<string> GetClubHeadReferenceIdAsync(string clubReferenceId)
        {
            // A null club id is looked up as an empty key, and an unmapped id yields null instead
            // of throwing.
            return new ValueTask<string>(ClubHeadReferenceIds.GetValueOrDefault(clubReferenceId ?? ""));
        }

        public ValueTask<IDictionary<string, AvgLaunchAngleSpinRate>> GetAvgLaunchAnglesAndSpinRatesAsync(IEnumerable<string> clubHeadReferenceIds)
        {
            // Throws if an id has no entry in TestShots or appears twice in the input.
            return new ValueTask<IDictionary<string, AvgLaunchAngleSpinRate>>(clubHeadReferenceIds.ToDictionary(x => x, x => TestShots[x]));
        }

        public ValueTask<IEnumerable<ClubModel>> GetClubCandidatesAsync(GamerInput gamerInput, IEnumerable<DirectionTendency> directionTendencies, IEnumerable<HandicapRange> handicapRanges)
        {
            // Copying to arrays keeps the record fixed if the caller's sequences change later;
            // gamerInput is not recorded.
            Queries.Add((directionTendencies.ToArray(), handicapRanges.ToArray()));
            return new ValueTask<IEnumerable<ClubModel>>(Candidates.ToList());
        }

        public ValueTask<OptimalShot> GetOptimalShotAsync(double headSpeedMps, double angleOfAttackDeg)
        {
            OptimalShotQuery = (headSpeedMps, angleOfAttackDeg);
            return new ValueTask<OptimalShot>(OptimalShot);
        }
    }
}
