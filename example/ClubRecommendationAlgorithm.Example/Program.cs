/*
 * Runs the recommendation service against the in-memory catalog for one player. It prints the
 * recommendations sorted first by total distance and then by total score, followed by the optimal
 * shot for the player's club speed at a level angle of attack.
 */
using ClubRecommendationAlgorithm.Example;
using ClubRecommendationAlgorithm.Models;
using ClubRecommendationAlgorithm.Services;
using System;

// Plays the caller: hands the service its data and distance services, then asks for recommendations.
var service = new ClubRecommendationAlgorithmService(new InMemoryClubRecommendationDataService(), new LegacyDistanceCalculationService());
// "club-4" is in the catalog, so its head's test averages are available as the player's baseline.
var gamerInput = new GamerInput
{
    ClubReferenceId = "club-4",
    Loft_deg = 10.5,
    NumberOfDesiredPredictions = 4,
    BallSpeed_mps = 66,
    ClubSpeed_mps = 45,
    LaunchAngle_deg = 11,
    TotalSpin_rpm = 2900,
    OfflineDistance_m = -8,
    AestheticPreference = AestheticPreference.Somewhat,
    Handicap = 12,
    Gender = Gender.Male
};

// The input is the same on both passes and only the sort changes, so the two printed lists can be
// compared directly.
foreach (var sortBy in new[] { SortBy.TotalDistance, SortBy.TotalScore })
{
    var response = await service.GenerateClubRecommendationsAsync(gamerInput, sortBy);
    Console.WriteLine($"By {sortBy}: recommended shaft flex {response.RecommendedShaftFlex}");
    foreach (var x in response.ClubRecommendations)
    {
        // G3 prints scores to three significant digits; F1 prints distances to one decimal.
        Console.WriteLine($"  {x.ClubHeadBrand} {x.ClubHeadModel} ({x.StatedLoft} deg): launch score {x.LaunchAngleScore:G3}, spin score {x.SpinRateScore:G3}, total score {x.TotalScore:G3}, carry {x.CarryDistance:F1} m, total {x.TotalDistance:F1} m");
    }
}

// An angle of attack of 0 sits exactly between the table's -3 and +3 rows at 45 m/s; the in-memory
// lookup breaks that tie toward the first row.
var optimalShot = await service.GetOptimalShotAsync(gamerInput.ClubSpeed_mps, 0);
Console.WriteLine($"Optimal shot at {gamerInput.ClubSpeed_mps} m/s: launch {optimalShot.LaunchAngleDeg} deg, spin {optimalShot.SpinRateRpm} rpm");
