/*
 * Predicts carry and total distance by running the FlightEquationCSharp trajectory model into a
 * pooled buffer of ball positions. The shorter overload fixes azimuth and spin axis at 0 and
 * delegates to the full one.
 */
using ClubRecommendationAlgorithm.Models;
using ClubRecommendationAlgorithm.Services.Interfaces;
using FlightEquationCSharp;
using System;
using System.Buffers;
using System.Linq;

namespace ClubRecommendationAlgorithm.Services
{
    [Obsolete("Provided for backwards compatibility & internal testing only. You should instead pass in your own implementation of IDistanceCalculationService where applicable.")]
    public class LegacyDistanceCalculationService : IDistanceCalculationService
    {
        public CarryAndTotalDistance CalculateTotalDistance(double ballSpeedMps, double launchAngleDeg, double spinRpm, int numberPoints = 2000)
        {
            return CalculateTotalDistance(ballSpeedMps, launchAngleDeg, 0, spinRpm, 0, numberPoints);
        }

        public CarryAndTotalDistance CalculateTotalDistance(double ballSpeedMps, double launchAngleDeg, double azimuthDeg, double spinRpm, double spinAxisDeg, int numberPoints = 2000)
        {
            double carryDistance = 0;
            // The rented array may be longer than numberPoints; it is cleared when returned to the
            // pool.
            var rendered = ArrayPool<BallPosition>.Shared.Rent(numberPoints);
            try
            {
                if (!FlightEquation.GetTrajectory(ballSpeedMps, launchAngleDeg, azimuthDeg, spinRpm, spinAxisDeg, ref carryDistance, ref rendered, ref numberPoints))
                {
                    // A failed trajectory returns default, i.e. zero carry and zero total.
                    return default;
                }

                // Total distance is the largest Z coordinate among the non-null rendered
                // positions.
                var totalDistance = rendered.Where(x => x != null).Select(x => x.Z).Max();
                return new CarryAndTotalDistance(carryDistance, totalDistance);
            }
            finally
            {
                ArrayPool<BallPosition>.Shared.Return(rendered, true);
            }
        }
    }
}
