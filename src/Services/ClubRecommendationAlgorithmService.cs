/*
 * Ranks candidate club heads for a gamer's measured shot and recommends a shaft flex.
 * GenerateClubRecommendationsAsync calls CreateCandidateScores, which takes a baseline from the
 * gamer's current club (test data or an estimate from loft) and fetches candidates through
 * ListViableCandidatesAsync, retrying with relaxed direction and handicap filters when too few
 * come back. Each head is then scored by how its test averages would shift the gamer's launch
 * angle and spin, and its distance is predicted through the injected distance service. Results are
 * sorted, deduplicated by model and reference id, optionally capped and projected to response
 * rows. ListViableCandidatesAsync writes MainVariable onto the caller's GamerInput, so a request
 * changes that object.
 */
using ClubRecommendationAlgorithm.Extensions;
using ClubRecommendationAlgorithm.Models;
using ClubRecommendationAlgorithm.Services.Interfaces;
using FlightEquationCSharp;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;

namespace ClubRecommendationAlgorithm.Services
{
    public class ClubRecommendationAlgorithmService : IClubRecommendationAlgorithmService, IOptimalShotDataService
    {
        /// <summary>
        /// Candidate count below which the relaxed second search runs when the gamer gives no
        /// desired number of predictions.
        /// </summary>
        private const int MinNumberOfDesiredPredictions = 3;
        /// <summary>
        /// Degrees added to loft to estimate launch angle when the gamer's club has no test data.
        /// </summary>
        private const double LaunchAngleFactor = 1;
        /// <summary>
        /// Steepness and centre of the logistic in CalculateScore: the score is 0.5 where the
        /// absolute gain delta equals the centre and falls quickly beyond it.
        /// </summary>
        private const double GainDeltaEExponentFactor = 5;
        private const double GainDeltaTargetCenter = 1.25;
        /// <summary>
        /// Exact gap value that CalculateTotalScore replaces with a small nonzero gap before
        /// dividing by it.
        /// </summary>
        private const double CalculateScoreGapValueIfZero = 0;
        /// <summary>
        /// Club speed is clamped into this mph range before shaft flex bands are checked.
        /// </summary>
        private const double MinClubSpeed_mph = 84;
        private const double MaxClubSpeed_mph = 115;
        private readonly IClubRecommendationDataService _clubRecommendationDataService;
        private readonly IDistanceCalculationService _distanceCalculationService;

        public ClubRecommendationAlgorithmService(IClubRecommendationDataService clubRecommendationDataService, IDistanceCalculationService distanceCalculationService)
        {
            _clubRecommendationDataService = clubRecommendationDataService;
            _distanceCalculationService = distanceCalculationService;
        }

        /// <summary>
        /// Sorts scored heads by the chosen key in descending order, keeps one entry per model and
        /// per reference id, optionally takes the first N and maps them to response rows. Any
        /// SortBy value other than the two handled throws InvalidEnumArgumentException.
        /// </summary>
        public async ValueTask<ClubRecommendationResponse> GenerateClubRecommendationsAsync(GamerInput gamerInput, SortBy sortBy = SortBy.TotalDistance)
        {
            if (gamerInput is null) throw new ArgumentNullException(nameof(gamerInput));

            var candidateScores = await CreateCandidateScores(gamerInput).ConfigureAwait(false);

            IOrderedEnumerable<ScoredClubHeadModel> sortedScores;
            switch (sortBy)
            {
                case SortBy.TotalScore:
                    sortedScores = candidateScores.ScoredClubHeads.OrderByDescending(x => x.TotalScore);
                    break;
                case SortBy.TotalDistance:
                    sortedScores = candidateScores.ScoredClubHeads.OrderByDescending(x => x.TotalDistance);
                    break;
                default:
                    throw new InvalidEnumArgumentException(nameof(sortBy), (int)sortBy, sortBy.GetType());
            }

            // GroupBy keeps keys in first-seen order and First takes the highest-ranked entry, so
            // the sort survives both steps; a head is dropped if a better-ranked head shares its
            // model name, and then if one shares its reference id.
            var recommendations = sortedScores.GroupBy(x => x.ClubHead.Model).Select(x => x.First()).GroupBy(x => x.ClubHead.ReferenceId).Select(x => x.First());
            if (gamerInput.NumberOfDesiredPredictions.HasValue)
            {
                // A value of 0 or less yields no rows.
                recommendations = recommendations.Take(gamerInput.NumberOfDesiredPredictions.Value);
            }

            // The projection is deferred: sorting, grouping and mapping run each time the caller
            // enumerates ClubRecommendations.
            var recommendationModels = recommendations.Select(x => new ClubRecommendationModel
            {
                ClubHeadId = x.ClubHead.Id,
                ClubHeadReferenceId = x.ClubHead.ReferenceId,
                ClubHeadBrand = x.ClubHead.Brand,
                ClubHeadModel = x.ClubHead.Model,
                StatedLoft = x.ClubHead.StatedLoft,
                LaunchAnglePotentialGain = x.LaunchAngleScore.PotentialGain,
                LaunchAngleGainDelta = x.LaunchAngleScore.GainDelta,
                LaunchAngleScore = x.LaunchAngleScore.CalculatedScore,
                SpinRatePotentialGain = x.SpinRatesScore.PotentialGain,
                SpinRateGainDelta = x.SpinRatesScore.GainDelta,
                SpinRateScore = x.SpinRatesScore.CalculatedScore,
                TotalScore = x.TotalScore,
                TotalDistance = x.TotalDistance,
                AverageLaunchAngleDeg = x.LaunchAngleScore.AverageFromTesting,
                AverageSpinRateRpm = x.SpinRatesScore.AverageFromTesting,
                CarryDistance = x.CarryDistance
            });

            return new ClubRecommendationResponse
            {
                ClubRecommendations = recommendationModels,
                RecommendedShaftFlex = candidateScores.RecommendedShaftFlex
            };
        }

        /// <summary>
        /// Builds the scored list for one request: baseline from the gamer's current club,
        /// candidate search, one batched test-data fetch, then per-head scores and predicted
        /// distances.
        /// </summary>
        private async Task<CandidateScoresModel> CreateCandidateScores(GamerInput gamerInput)
        {
            // Get the compare club's characteristics via reference id, or via the input if club selected is "I don't know".
            var playerClubHeadReferenceId = await _clubRecommendationDataService.GetClubHeadReferenceIdAsync(gamerInput.ClubReferenceId).ConfigureAwait(false);
            // A blank reference id means no known head, so launch angle and spin are estimated
            // from the entered loft; otherwise the club's test averages are looked up by its id.
            var gamerClubTestShot = string.IsNullOrWhiteSpace(playerClubHeadReferenceId)
                ? GetTestShotForPlayersClub(gamerInput.Loft_deg)
                : (await _clubRecommendationDataService.GetAvgLaunchAnglesAndSpinRatesAsync(new[] { playerClubHeadReferenceId }).ConfigureAwait(false))[playerClubHeadReferenceId];
            // Missing averages count as 0, which also zeroes the matching weight in
            // CalculateTotalScore.
            var gamerClubAverageLaunchAngleDeg = gamerClubTestShot.AvgLaunchAngleDeg ?? 0;
            var gamerClubAverageSpinRpm = gamerClubTestShot.AvgSpinRateRpm ?? 0;

            // Get some viable candidates
            var viableCandidates = await ListViableCandidatesAsync(gamerInput, gamerClubAverageLaunchAngleDeg, gamerClubAverageSpinRpm, false).ConfigureAwait(false);
            // Example: with no desired count the threshold is 3, so a first pass returning two
            // candidates triggers a second pass allowing every direction tendency and handicap
            // range.
            if (viableCandidates.CandidateModels.Count() < gamerInput.NumberOfDesiredPredictions.GetValueOrDefault(MinNumberOfDesiredPredictions))
            {
                viableCandidates = await ListViableCandidatesAsync(gamerInput, gamerClubAverageLaunchAngleDeg, gamerClubAverageSpinRpm, true).ConfigureAwait(false);
            }

            // Convert viable candidates to scored clubs with all required data (including other data to be determined later)
            var scoredClubs = new List<ScoredClubHeadModel>();
            foreach (var clubCandidate in viableCandidates.CandidateModels)
            {
                var scoredClub = new ScoredClubHeadModel(clubCandidate.ClubHead);
                scoredClubs.Add(scoredClub);
            }

            // Get test data for all viable clubs, plus the gamer's club.
            var clubHeadReferenceIds = scoredClubs.Select(x => x.ClubHead.ReferenceId).ToHashSet();
            // The gamer's own head id joins the set so its test data is requested in the same
            // batch call; it is removed from the scored list unless the input asks to include it,
            // matching ids case-insensitively.
            if (!string.IsNullOrWhiteSpace(playerClubHeadReferenceId))
            {
                clubHeadReferenceIds.Add(playerClubHeadReferenceId);

                if (!gamerInput.IncludeGamerClubInResults)
                {
                    scoredClubs.RemoveAll(x => string.Equals(x.ClubHead.ReferenceId, playerClubHeadReferenceId, StringComparison.OrdinalIgnoreCase));
                }
            }

            var clubCandidateTestShots = await _clubRecommendationDataService.GetAvgLaunchAnglesAndSpinRatesAsync(clubHeadReferenceIds).ConfigureAwait(false);
            foreach (var scoredClub in scoredClubs)
            {
                // Every remaining head's reference id was put in the set passed to the batch
                // fetch.
                var candidateTestShot = clubCandidateTestShots[scoredClub.ClubHead.ReferenceId];

                // Populate spin rates score
                var candidateAverageSpinRpm = candidateTestShot.AvgSpinRateRpm ?? 0;
                scoredClub.SpinRatesScore.AverageFromTesting = candidateAverageSpinRpm;
                // Gain is the candidate's test average minus the gamer club's, and the gain delta
                // adds it to the measured spin, giving a predicted spin with this head. Example:
                // measured 2500 rpm, own club 2800, candidate 2600 gives gain -200 and delta 2300.
                scoredClub.SpinRatesScore.PotentialGain = candidateAverageSpinRpm - gamerClubAverageSpinRpm;
                scoredClub.SpinRatesScore.GainDelta = gamerInput.TotalSpin_rpm + scoredClub.SpinRatesScore.PotentialGain;
                // Spin is scaled by 1/100 before scoring, so 2300 rpm is scored as 23.
                scoredClub.SpinRatesScore.CalculatedScore = CalculateScore(scoredClub.SpinRatesScore.GainDelta / 100d);

                // Populate launch angle score
                var candidateAverageLaunchAngleDeg = candidateTestShot.AvgLaunchAngleDeg ?? 0;
                scoredClub.LaunchAngleScore.AverageFromTesting = Math.Round(candidateAverageLaunchAngleDeg, 1);
                // Launch values are rounded to one decimal; the delta is the measured launch angle
                // plus this gain, e.g. 10 + 1.5 = 11.5 degrees, and is scored unscaled.
                scoredClub.LaunchAngleScore.PotentialGain = Math.Round(candidateAverageLaunchAngleDeg - gamerClubAverageLaunchAngleDeg, 1);
                scoredClub.LaunchAngleScore.GainDelta = gamerInput.LaunchAngle_deg + scoredClub.LaunchAngleScore.PotentialGain;
                scoredClub.LaunchAngleScore.CalculatedScore = CalculateScore(scoredClub.LaunchAngleScore.GainDelta);

                // Set total club head score and total distance
                scoredClub.TotalScore = CalculateTotalScore(scoredClub, gamerInput, gamerClubAverageLaunchAngleDeg, gamerClubAverageSpinRpm);
                // The predicted launch angle and spin (the two gain deltas) feed the distance
                // model with the gamer's measured ball speed, azimuth and spin axis.
                var carryAndTotalDistance = _distanceCalculationService.CalculateTotalDistance(gamerInput.BallSpeed_mps, scoredClub.LaunchAngleScore.GainDelta, gamerInput.Azimuth_deg, scoredClub.SpinRatesScore.GainDelta, gamerInput.SpinAxis_deg);
                scoredClub.TotalDistance = carryAndTotalDistance.Total;
                scoredClub.CarryDistance = carryAndTotalDistance.Carry;
            }

            return new CandidateScoresModel
            {
                ScoredClubHeads = scoredClubs,
                RecommendedShaftFlex = viableCandidates.RecommendedShaftFlex
            };
        }

        /// <summary>
        /// Estimates averages for a club without test data: launch angle is loft plus one degree
        /// and spin steps by loft band, e.g. loft 10.5 gives 11.5 degrees and 2800 rpm; lofts of 11
        /// or more get 3200 rpm.
        /// </summary>
        private static AvgLaunchAngleSpinRate GetTestShotForPlayersClub(double loftDeg)
        {
            var avgLaunchAngleDeg = loftDeg + LaunchAngleFactor;

            if (loftDeg < 9)
            {
                return new AvgLaunchAngleSpinRate(avgLaunchAngleDeg, 2000);
            }
            if (loftDeg >= 9 && loftDeg < 10)
            {
                return new AvgLaunchAngleSpinRate(avgLaunchAngleDeg, 2400);
            }
            if (loftDeg >= 10 && loftDeg < 11)
            {
                return new AvgLaunchAngleSpinRate(avgLaunchAngleDeg, 2800);
            }

            return new AvgLaunchAngleSpinRate(avgLaunchAngleDeg, 3200);
        }

        /// <summary>
        /// Logistic score between 0 and 1, highest at a delta of 0 and the same for either sign.
        /// Examples: delta 0 gives about 0.998, 1.25 gives 0.5, 2 gives about 0.023.
        /// </summary>
        private static double CalculateScore(double gainDelta)
        {
            return 1 / (1 + Math.Exp(GainDeltaEExponentFactor * (Math.Abs(gainDelta) - GainDeltaTargetCenter)));
        }

        /// <summary>
        /// Queries candidates under direction and handicap filters (all allowed when secondPass is
        /// true), picks shaft flexes from what those candidates offer, then filters by flex and
        /// excluded brands. The Where filters are deferred and run whenever CandidateModels is
        /// enumerated.
        /// </summary>
        private async Task<ViableCandidatesModel> ListViableCandidatesAsync(GamerInput gamerInput, double launchAngleDeg, double spinRpm, bool secondPass)
        {
            // Determine what we'll prioritize, spin or launch angle
            var launchAngleGap = Math.Abs((gamerInput.LaunchAngle_deg - launchAngleDeg) / gamerInput.LaunchAngle_deg);
            // Gaps are relative to the measured values. Example: measured 10 degrees vs club
            // average 12 gives 0.2, measured 2500 rpm vs 2750 gives 0.1, so LaunchAngle wins; a
            // tie selects Spin. A measured value of 0 gives an infinite or NaN gap, not an
            // exception.
            var spinRateGap = Math.Abs((gamerInput.TotalSpin_rpm - spinRpm) / gamerInput.TotalSpin_rpm);
            // MainVariable is stored on the caller's input object before that object is passed to
            // GetClubCandidatesAsync.
            gamerInput.MainVariable = launchAngleGap > spinRateGap ? MainVariable.LaunchAngle : MainVariable.Spin;

            var desiredDirectionTendencies = GetDesiredDirectionTendencies(gamerInput.OfflineDistance_m, secondPass);
            var acceptableHandicapRanges = GetAcceptableHandicapRanges(gamerInput.AestheticPreference, gamerInput.Handicap, secondPass);
            var clubCandidates = await _clubRecommendationDataService.GetClubCandidatesAsync(gamerInput, desiredDirectionTendencies, acceptableHandicapRanges).ConfigureAwait(false);
            var acceptableShaftFlexes = GetAcceptableShaftFlexes(gamerInput, clubCandidates);
            // ShaftFlex.None in the list means no flex was chosen, so no flex filter applies;
            // otherwise a candidate without a shaft maps to None and is excluded.
            if (!acceptableShaftFlexes.Contains(ShaftFlex.None))
            {
                clubCandidates = clubCandidates.Where(x => acceptableShaftFlexes.Contains(x.ClubShaft?.Flex ?? ShaftFlex.None));
            }
            if (gamerInput.ExcludedBrands != null && gamerInput.ExcludedBrands.Any())
            {
                clubCandidates = clubCandidates.Where(x => !gamerInput.ExcludedBrands.Contains(x.ClubHead.Brand));
            }

            // The recommended flex is the first acceptable one, which is XX when both XX and X
            // were added.
            return new ViableCandidatesModel
            {
                CandidateModels = clubCandidates,
                RecommendedShaftFlex = acceptableShaftFlexes.First()
            };
        }

        /// <summary>
        /// NotAtAll or a second pass accepts every range except None. Somewhat accepts each range
        /// within one of the handicap, e.g. 11 gives 0to10 and 11to15, 16 gives 11to15 and 16to20.
        /// VeryMuch accepts only the handicap's own range. Any other preference yields an empty
        /// list.
        /// </summary>
        private static IEnumerable<HandicapRange> GetAcceptableHandicapRanges(AestheticPreference aestheticPreference, int gamerInputHandicap, bool secondPass)
        {
            var acceptableHandicapRanges = new List<HandicapRange>();
            if (aestheticPreference == AestheticPreference.NotAtAll || secondPass)
            {
                acceptableHandicapRanges.AddRange(Enum.GetValues(typeof(HandicapRange)).Cast<HandicapRange>().Where(x => x != HandicapRange.None));
            }
            else if (aestheticPreference == AestheticPreference.Somewhat)
            {
                if ((gamerInputHandicap - 1) <= 10) acceptableHandicapRanges.Add(HandicapRange._0to10);
                if ((gamerInputHandicap + 1) >= 11 && (gamerInputHandicap - 1) <= 15) acceptableHandicapRanges.Add(HandicapRange._11to15);
                if ((gamerInputHandicap + 1) >= 16 && (gamerInputHandicap - 1) <= 20) acceptableHandicapRanges.Add(HandicapRange._16to20);
                if ((gamerInputHandicap + 1) >= 21) acceptableHandicapRanges.Add(HandicapRange._20plus);
            }
            else if (aestheticPreference == AestheticPreference.VeryMuch)
            {
                if (gamerInputHandicap <= 10) acceptableHandicapRanges.Add(HandicapRange._0to10);
                else if (gamerInputHandicap >= 11 && gamerInputHandicap <= 15) acceptableHandicapRanges.Add(HandicapRange._11to15);
                else if (gamerInputHandicap >= 16 && gamerInputHandicap <= 20) acceptableHandicapRanges.Add(HandicapRange._16to20);
                else if (gamerInputHandicap >= 21) acceptableHandicapRanges.Add(HandicapRange._20plus);
            }
            return acceptableHandicapRanges;
        }

        /// <summary>
        /// Maps offline distance, converted to yards, to acceptable tendencies in overlapping
        /// bands: below -30 gives Right and StraightRight, -30 to -15 gives StraightRight and
        /// Straight, -15 to 15 gives all three straight variants, over 15 to 30 gives Straight and
        /// StraightLeft, over 30 gives StraightLeft and Left. A second pass allows every tendency
        /// except None.
        /// </summary>
        private static IEnumerable<DirectionTendency> GetDesiredDirectionTendencies(double offlineDist_m, bool secondPass)
        {
            if (secondPass)
            {
                var allDirectionTendencies = new List<DirectionTendency>();
                allDirectionTendencies.AddRange(Enum.GetValues(typeof(DirectionTendency)).Cast<DirectionTendency>().Where(x => x != DirectionTendency.None));
                return allDirectionTendencies;
            }

            var desiredDirectionTendencies = new List<DirectionTendency>();
            var offlineDist_yards = offlineDist_m.MetersToYards();
            if (offlineDist_yards < -30)
            {
                desiredDirectionTendencies.Add(DirectionTendency.Right);
                desiredDirectionTendencies.Add(DirectionTendency.StraightRight);
                return desiredDirectionTendencies;
            }

            if (offlineDist_yards >= -30 && offlineDist_yards < -15)
            {
                desiredDirectionTendencies.Add(DirectionTendency.StraightRight);
                desiredDirectionTendencies.Add(DirectionTendency.Straight);
                return desiredDirectionTendencies;
            }

            if (offlineDist_yards >= -15 && offlineDist_yards <= 15)
            {
                desiredDirectionTendencies.Add(DirectionTendency.StraightRight);
                desiredDirectionTendencies.Add(DirectionTendency.Straight);
                desiredDirectionTendencies.Add(DirectionTendency.StraightLeft);
                return desiredDirectionTendencies;
            }

            if (offlineDist_yards > 15 && offlineDist_yards <= 30)
            {
                desiredDirectionTendencies.Add(DirectionTendency.Straight);
                desiredDirectionTendencies.Add(DirectionTendency.StraightLeft);
                return desiredDirectionTendencies;
            }

            // The bands cover every finite and infinite value, so the final empty return is
            // reached only by NaN.
            if (offlineDist_yards > 30)
            {
                desiredDirectionTendencies.Add(DirectionTendency.StraightLeft);
                desiredDirectionTendencies.Add(DirectionTendency.Left);
                return desiredDirectionTendencies;
            }

            // Fallback:
            return desiredDirectionTendencies;
        }

        /// <summary>
        /// Blends the two per-head scores, weighting each by the gamer club's average divided by
        /// its gap from the measured value, so the variable whose club average is closer to the
        /// measurement weighs more. The weights use only gamer club data, so they are the same for
        /// every candidate.
        /// </summary>
        private static double CalculateTotalScore(ScoredClubHeadModel scoredClub, GamerInput gamerInput, double launchAngleDeg, double spinRpm)
        {
            // Calculate the gap from the number we are looking for
            var launchAngleGap = launchAngleDeg - gamerInput.LaunchAngle_deg;
            var spinRateGap = spinRpm - gamerInput.TotalSpin_rpm;
            // Exact zero gaps become 0.1 degrees and 1 rpm to keep the division finite.
            if (launchAngleGap == CalculateScoreGapValueIfZero) launchAngleGap = 0.1;
            if (spinRateGap == CalculateScoreGapValueIfZero) spinRateGap = 1;

            var launchAngleBalance = Math.Abs(launchAngleDeg / launchAngleGap);
            var spinRateBalance = Math.Abs(spinRpm / spinRateGap);
            // Example: club average 12 degrees vs measured 10 gives weight 6, and 3000 rpm vs 2500
            // gives weight 6, so the total is the plain mean of the two scores. Two zero averages
            // give 0/0, which is NaN.
            return ((scoredClub.LaunchAngleScore.CalculatedScore * launchAngleBalance) + (scoredClub.SpinRatesScore.CalculatedScore * spinRateBalance)) / (spinRateBalance + launchAngleBalance);
        }

        /// <summary>
        /// Chooses among flexes the candidates offer by club speed in mph, checking X or XX at 115,
        /// X from 105 to 115, S from 95 to 105, R from 85 to 95, and A or L below 85. Each pass
        /// widens every band by 10 mph more, up to 40, and the first match ends the search.
        /// </summary>
        private IEnumerable<ShaftFlex> GetAcceptableShaftFlexes(GamerInput gamerInput, IEnumerable<ClubModel> clubCandidates)
        {
            var availableFlexes = clubCandidates.Select(x => x.ClubShaft?.Flex ?? ShaftFlex.None).Where(x => x != ShaftFlex.None).Distinct();
            var acceptableFlexes = new List<ShaftFlex>();
            // When no candidate has a flex, None is returned, which disables flex filtering in
            // ListViableCandidatesAsync.
            if (!availableFlexes.Any())
            {
                acceptableFlexes.Add(ShaftFlex.None);
                return acceptableFlexes;
            }

            var club_mph = gamerInput.ClubSpeed_mps.MetersPerSecondToMilesPerHour();
            if (club_mph < MinClubSpeed_mph) club_mph = MinClubSpeed_mph;
            else if (club_mph > MaxClubSpeed_mph) club_mph = MaxClubSpeed_mph;

            // Widen the accepted speed window step by step until an available flex matches.
            for (var mphTolerance = 0; mphTolerance < 50; mphTolerance += 10)
            {
                // XX and X may both be added here; if neither is offered, the checks below still
                // run in this pass.
                if (club_mph + mphTolerance >= MaxClubSpeed_mph)
                {
                    if (availableFlexes.Contains(ShaftFlex.XX)) acceptableFlexes.Add(ShaftFlex.XX);
                    if (availableFlexes.Contains(ShaftFlex.X)) acceptableFlexes.Add(ShaftFlex.X);
                    if (acceptableFlexes.Any()) break;
                }

                // Within a pass stiffer flexes are tried first. Example: 100 mph with only X and L
                // offered matches nothing at tolerance 0, then X at 10, since 110 reaches 105
                // while 90 is not below 85.
                if (club_mph + mphTolerance >= 105 && club_mph - mphTolerance < MaxClubSpeed_mph && availableFlexes.Contains(ShaftFlex.X))
                {
                    acceptableFlexes.Add(ShaftFlex.X);
                    break;
                }

                if (club_mph + mphTolerance >= 95 && club_mph - mphTolerance < 105 && availableFlexes.Contains(ShaftFlex.S))
                {
                    acceptableFlexes.Add(ShaftFlex.S);
                    break;
                }

                if (club_mph + mphTolerance >= 85 && club_mph - mphTolerance < 95 && availableFlexes.Contains(ShaftFlex.R))
                {
                    acceptableFlexes.Add(ShaftFlex.R);
                    break;
                }

                if (club_mph - mphTolerance < 85)
                {
                    // Only a male gamer can get A; otherwise, or when A is not offered, L is
                    // tried.
                    if (gamerInput.Gender == Gender.Male && availableFlexes.Contains(ShaftFlex.A))
                    {
                        acceptableFlexes.Add(ShaftFlex.A);
                        break;
                    }

                    if (availableFlexes.Contains(ShaftFlex.L))
                    {
                        acceptableFlexes.Add(ShaftFlex.L);
                        break;
                    }
                }
            }

            // Reached when no band matched by tolerance 40, e.g. only A is offered and the gamer
            // is not male.
            if (!acceptableFlexes.Any())
            {
                acceptableFlexes.Add(ShaftFlex.None);
            }

            return acceptableFlexes;
        }

        /// <summary>
        /// Passes the head speed and angle of attack straight to the data service.
        /// </summary>
        public async ValueTask<OptimalShot> GetOptimalShotAsync(double headSpeedMps, double angleOfAttackDeg)
        {
            return await _clubRecommendationDataService.GetOptimalShotAsync(headSpeedMps, angleOfAttackDeg).ConfigureAwait(false);
        }
    }
}
