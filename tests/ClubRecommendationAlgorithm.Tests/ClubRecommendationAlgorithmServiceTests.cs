/*
 * Tests ClubRecommendationAlgorithmService with a fake data service and the legacy distance
 * calculator. Each test builds its own fake, either through CreateDataService or directly, and
 * then checks two things: the response, and the queries the fake recorded. Together they cover
 * sort orders, argument checks, gain and score values, estimating an unknown club from its loft,
 * query widening, direction and handicap filters, shaft flex choice, and passing the optimal shot
 * through.
 */
using ClubRecommendationAlgorithm.Models;
using ClubRecommendationAlgorithm.Services;
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace ClubRecommendationAlgorithm.Tests
{
    public class ClubRecommendationAlgorithmServiceTests
    {
        /// <summary>
        /// Lets the tests give club speeds in mph; 107 mph is 47.83328 m/s.
        /// </summary>
        private const double MetersPerSecondPerMilePerHour = 0.44704;

        private static FakeClubRecommendationDataService CreateDataService()
        {
            var dataService = new FakeClubRecommendationDataService();
            // Maps the player's club to head-own, so the player's averages come from testing
            // rather than from the loft.
            dataService.ClubHeadReferenceIds["club-own"] = "head-own";
            dataService.AddCandidate("head-own", "Own", "Own 1", ShaftFlex.X, 12, 2600);
            dataService.AddCandidate("head-a", "Alpha", "A 1", ShaftFlex.X, 13.5, 2400);
            // head-a2 repeats head-a's brand, model and averages. The expected lists hold only
            // head-a, so only one of the pair may come back.
            dataService.AddCandidate("head-a2", "Alpha", "A 1", ShaftFlex.X, 13.5, 2400);
            // Against the player's 12 degrees, 11.04 gives a gain of -0.96, which is asserted
            // below as -1.0 after rounding.
            dataService.AddCandidate("head-b", "Bravo", "B 1", ShaftFlex.X, 11.04, 2800);
            dataService.AddCandidate("head-c", "Charlie", "C 1", ShaftFlex.X, 14.2, 2200);
            dataService.AddCandidate("head-d", "Delta", "D 1", ShaftFlex.X, 10, 3100);
            // This brand is listed in ExcludedBrands in CreateInput and never appears in an
            // expected result.
            dataService.AddCandidate("head-e", "Excluded", "E 1", ShaftFlex.X, 13, 2500);
            return dataService;
        }

        private static GamerInput CreateInput()
        {
            // The player's launch of 12 and spin of 2600 equal head-own's averages. Each gain
            // delta therefore equals the player's value plus the candidate's gain, which makes the
            // Bravo numbers easy to trace.
            return new GamerInput
            {
                ClubReferenceId = "club-own",
                Loft_deg = 10.5,
                BallSpeed_mps = 70,
                ClubSpeed_mps = 107 * MetersPerSecondPerMilePerHour,
                LaunchAngle_deg = 12,
                TotalSpin_rpm = 2600,
                AestheticPreference = AestheticPreference.NotAtAll,
                Handicap = 12,
                Gender = Gender.Male,
                ExcludedBrands = new[] { "Excluded" }
            };
        }

        private static ClubRecommendationAlgorithmService CreateService(FakeClubRecommendationDataService dataService)
        {
            return new ClubRecommendationAlgorithmService(dataService, new LegacyDistanceCalculationService());
        }

        /// <summary>
        /// In the third row the expected heads are null, so only the count of 2 is checked.
        /// </summary>
        [Theory]
        [InlineData(false, null, new[] { "head-a", "head-b", "head-c", "head-d" })]
        [InlineData(true, null, new[] { "head-own", "head-a", "head-b", "head-c", "head-d" })]
        [InlineData(false, 2, null)]
        public async Task RecommendsByTotalDistance(bool includeGamerClub, int? numberOfDesiredPredictions, string[] expectedHeads)
        {
            var input = CreateInput();
            input.IncludeGamerClubInResults = includeGamerClub;
            input.NumberOfDesiredPredictions = numberOfDesiredPredictions;

            var response = await CreateService(CreateDataService()).GenerateClubRecommendationsAsync(input);
            var recommendations = response.ClubRecommendations.ToList();

            Assert.Equal(ShaftFlex.X, response.RecommendedShaftFlex);
            // Every recommendation must carry the ball some distance, and its total must be at
            // least its carry.
            Assert.All(recommendations, x => Assert.True(x.CarryDistance > 0 && x.TotalDistance >= x.CarryDistance));
            // Comparing with a descending re-sort proves the list is already ordered by total
            // distance.
            Assert.Equal(recommendations.OrderByDescending(x => x.TotalDistance).Select(x => x.ClubHeadReferenceId), recommendations.Select(x => x.ClubHeadReferenceId));
            if (expectedHeads is null)
            {
                Assert.Equal(numberOfDesiredPredictions, recommendations.Count);
                return;
            }
            // Both sides are sorted, so only membership is compared and not order.
            Assert.Equal(expectedHeads.OrderBy(x => x), recommendations.Select(x => x.ClubHeadReferenceId).OrderBy(x => x));

            // Gain deltas are the player's values plus the candidate's gain over the player's club,
            // the launch gain rounded, and the distance is flown from them.
            var bravo = recommendations.Single(x => x.ClubHeadReferenceId == "head-b");
            Assert.Equal(11.0, bravo.AverageLaunchAngleDeg);
            Assert.Equal(-1.0, bravo.LaunchAnglePotentialGain);
            Assert.Equal(11.0, bravo.LaunchAngleGainDelta);
            // The expected score is below 1e-21, and the 1e-30 tolerance makes this an essentially
            // exact match.
            Assert.Equal(1 / (1 + Math.Exp(5 * (11 - 1.25))), bravo.LaunchAngleScore, 1e-30);
            Assert.Equal(2800, bravo.AverageSpinRateRpm);
            Assert.Equal(200, bravo.SpinRatePotentialGain);
            Assert.Equal(2800, bravo.SpinRateGainDelta);
            // The expected distance flies the player's 70 m/s ball speed with Bravo's gain deltas
            // (11 degrees, 2800 rpm), with azimuth and spin axis 0.
            Assert.Equal(new LegacyDistanceCalculationService().CalculateTotalDistance(70, 11, 0, 2800, 0).Total, bravo.TotalDistance);
        }

        [Fact]
        public async Task RecommendsByTotalScoreAndRejectsBadArguments()
        {
            var service = CreateService(CreateDataService());

            var recommendations = (await service.GenerateClubRecommendationsAsync(CreateInput(), SortBy.TotalScore)).ClubRecommendations.ToList();

            Assert.Equal(4, recommendations.Count);
            Assert.Equal(recommendations.OrderByDescending(x => x.TotalScore).Select(x => x.ClubHeadReferenceId), recommendations.Select(x => x.ClubHeadReferenceId));
            // For this data the score order differs from the distance order, so a sort that
            // ignored sortBy would fail here.
            Assert.NotEqual(recommendations.OrderByDescending(x => x.TotalDistance).Select(x => x.ClubHeadReferenceId), recommendations.Select(x => x.ClubHeadReferenceId));
            // AsTask turns the ValueTask into a Task so ThrowsAsync can await it. A null input
            // must throw ArgumentNullException.
            await Assert.ThrowsAsync<ArgumentNullException>(() => service.GenerateClubRecommendationsAsync(null).AsTask());
            // 99 is not a defined SortBy value.
            await Assert.ThrowsAsync<InvalidEnumArgumentException>(() => service.GenerateClubRecommendationsAsync(CreateInput(), (SortBy)99).AsTask());
        }

        /// <summary>
        /// Rows pair a loft with the spin rate expected for an unknown club. The launch estimate is
        /// loft plus one, so loft 9.5 gives 10.5, Bravo's launch gain is 11.04 - 10.5 = 0.54,
        /// rounded to 0.5, and its spin gain is 2800 - 2400 = 400.
        /// </summary>
        [Theory]
        [InlineData(8.5, 2000)]
        [InlineData(9.5, 2400)]
        [InlineData(10.5, 2800)]
        [InlineData(11, 3200)]
        public async Task EstimatesAnUnknownClubFromItsLoft(double loftDeg, double expectedSpinRpm)
        {
            var input = CreateInput();
            input.ClubReferenceId = "unknown";
            input.Loft_deg = loftDeg;

            var recommendations = (await CreateService(CreateDataService()).GenerateClubRecommendationsAsync(input)).ClubRecommendations;

            var bravo = recommendations.Single(x => x.ClubHeadReferenceId == "head-b");
            Assert.Equal(Math.Round(11.04 - (loftDeg + 1), 1), bravo.LaunchAnglePotentialGain);
            Assert.Equal(2800 - expectedSpinRpm, bravo.SpinRatePotentialGain);
            // head-own comes back even though IncludeGamerClubInResults is false, because the
            // unknown club is not linked to head-own.
            Assert.Contains(recommendations, x => x.ClubHeadReferenceId == "head-own");
        }

        /// <summary>
        /// Two candidates force a second query and three need only one, so fewer than three
        /// triggers exactly one wider query.
        /// </summary>
        [Theory]
        [InlineData(2, 2)]
        [InlineData(3, 1)]
        public async Task WidensTheQueryWhenTooFewCandidates(int candidateCount, int expectedQueries)
        {
            var dataService = new FakeClubRecommendationDataService();
            for (var i = 0; i < candidateCount; i++)
            {
                // Models and launch averages differ per index, so no two candidates duplicate each
                // other.
                dataService.AddCandidate("head-" + i, "Brand", "Model " + i, ShaftFlex.X, 12 + i, 2500);
            }

            await CreateService(dataService).GenerateClubRecommendationsAsync(CreateInput());

            Assert.Equal(expectedQueries, dataService.Queries.Count);
            if (expectedQueries == 2)
            {
                // The wider query lists every tendency and every handicap range except None.
                Assert.Equal(new[] { DirectionTendency.Right, DirectionTendency.StraightRight, DirectionTendency.Straight, DirectionTendency.StraightLeft, DirectionTendency.Left }, dataService.Queries[1].DirectionTendencies);
                Assert.Equal(new[] { HandicapRange._0to10, HandicapRange._11to15, HandicapRange._16to20, HandicapRange._20plus }, dataService.Queries[1].HandicapRanges);
            }
        }

        /// <summary>
        /// Negative offline distances ask for right-leaning tendencies and positive ones for
        /// left-leaning ones. Zero asks for the three central tendencies, and ±20 asks for only
        /// two.
        /// </summary>
        [Theory]
        [InlineData(-30, new[] { DirectionTendency.Right, DirectionTendency.StraightRight })]
        [InlineData(-20, new[] { DirectionTendency.StraightRight, DirectionTendency.Straight })]
        [InlineData(0, new[] { DirectionTendency.StraightRight, DirectionTendency.Straight, DirectionTendency.StraightLeft })]
        [InlineData(20, new[] { DirectionTendency.Straight, DirectionTendency.StraightLeft })]
        [InlineData(30, new[] { DirectionTendency.StraightLeft, DirectionTendency.Left })]
        public async Task AsksForDirectionTendenciesByOfflineDistance(double offlineDistanceM, DirectionTendency[] expected)
        {
            var dataService = CreateDataService();
            var input = CreateInput();
            input.OfflineDistance_m = offlineDistanceM;

            await CreateService(dataService).GenerateClubRecommendationsAsync(input);

            // Queries[0] is the first query, before any widening.
            Assert.Equal(expected, dataService.Queries[0].DirectionTendencies);
        }

        /// <summary>
        /// NotAtAll accepts all four ranges and VeryMuch only the handicap's own range. Somewhat
        /// adds one neighbour: the lower one at 16, the higher one at 10.
        /// </summary>
        [Theory]
        [InlineData(AestheticPreference.NotAtAll, 5, new[] { HandicapRange._0to10, HandicapRange._11to15, HandicapRange._16to20, HandicapRange._20plus })]
        [InlineData(AestheticPreference.Somewhat, 10, new[] { HandicapRange._0to10, HandicapRange._11to15 })]
        [InlineData(AestheticPreference.Somewhat, 16, new[] { HandicapRange._11to15, HandicapRange._16to20 })]
        [InlineData(AestheticPreference.VeryMuch, 10, new[] { HandicapRange._0to10 })]
        [InlineData(AestheticPreference.VeryMuch, 25, new[] { HandicapRange._20plus })]
        public async Task AsksForHandicapRangesByAestheticPreference(AestheticPreference preference, int handicap, HandicapRange[] expected)
        {
            var dataService = CreateDataService();
            var input = CreateInput();
            input.AestheticPreference = preference;
            input.Handicap = handicap;

            await CreateService(dataService).GenerateClubRecommendationsAsync(input);

            Assert.Equal(expected, dataService.Queries[0].HandicapRanges);
        }

        /// <summary>
        /// At 120 mph two recommendations are expected, the XX candidate and the shaftless one.
        /// With only L and R offered at 107 mph, R is expected. With nothing offered, None is
        /// expected and the lone shaftless candidate is still returned.
        /// </summary>
        [Theory]
        [InlineData(107, Gender.Male, "L A R S X XX", ShaftFlex.X, 1)]
        [InlineData(100, Gender.Male, "L A R S X XX", ShaftFlex.S, 1)]
        [InlineData(90, Gender.Male, "L A R S X XX", ShaftFlex.R, 1)]
        [InlineData(80, Gender.Male, "L A R S X XX", ShaftFlex.A, 1)]
        [InlineData(80, Gender.Female, "L A R S X XX", ShaftFlex.L, 1)]
        [InlineData(120, Gender.Male, "L A R S X XX", ShaftFlex.XX, 2)]
        [InlineData(107, Gender.Male, "L R", ShaftFlex.R, 1)]
        [InlineData(107, Gender.Male, "", ShaftFlex.None, 1)]
        public async Task RecommendsAShaftFlexByClubSpeedAndGender(double clubSpeedMph, Gender gender, string offeredFlexes, ShaftFlex expectedFlex, int expectedCount)
        {
            // Besides one candidate a flex, one candidate has no shaft: it is kept only when the
            // flex filter is skipped.
            var dataService = new FakeClubRecommendationDataService();
            // A null flex gives a candidate with no shaft.
            dataService.AddCandidate("head-no-shaft", "Brand", "No shaft", null, 12, 2500);
            // RemoveEmptyEntries makes the empty string yield no flexes at all.
            foreach (var flex in offeredFlexes.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(Enum.Parse<ShaftFlex>))
            {
                dataService.AddCandidate("head-" + flex, "Brand", "Model " + flex, flex, 12, 2500);
            }
            var input = CreateInput();
            input.ClubSpeed_mps = clubSpeedMph * MetersPerSecondPerMilePerHour;
            input.Gender = gender;

            var response = await CreateService(dataService).GenerateClubRecommendationsAsync(input);

            Assert.Equal(expectedFlex, response.RecommendedShaftFlex);
            Assert.Equal(expectedCount, response.ClubRecommendations.Count());
        }

        [Fact]
        public async Task GetsTheDataServicesOptimalShot()
        {
            var dataService = new FakeClubRecommendationDataService();

            var shot = await CreateService(dataService).GetOptimalShotAsync(45, -2);

            // Assert.Same requires the very instance from the fake, not an equal copy.
            Assert.Same(dataService.OptimalShot, shot);
            // The fake must receive the head speed and angle of attack unchanged.
            Assert.Equal((45d, -2d), dataService.OptimalShotQuery);
        }
    }
}
