// Stand-in for the flight library FlightEquationCSharp, which no registry serves: integrates a golf
// ball's flight (gravity, drag, Magnus lift) and a simple run-out on flat ground.
using System;
using System.Collections.Generic;

namespace FlightEquationCSharp
{
    /// <summary>
    /// Flies a golf ball from its launch conditions. X is sideways, Y height and Z downrange, all in
    /// meters from the tee.
    /// </summary>
    public static class FlightEquation
    {
        private const double BallMassKg = 0.0459;
        private const double BallDiameterM = 0.0427;
        private const double AirDensityKgPerM3 = 1.225;
        private const double BaseDragCoefficient = 0.2;
        private const double DragPerSpinFactor = 0.5;
        private const double LiftPerSpinFactor = 1.6;
        private const double MaxLiftCoefficient = 0.3;
        private const double Gravity = 9.81;
        private const double TimeStepS = 0.001;
        private const double MaxSecondsInMotion = 60;
        private const double BounceRestitution = 0.35;
        private const double BounceFriction = 0.6;
        private const double MinBounceSpeedMps = 1;
        private const double RollingDeceleration = 0.3 * Gravity;

        /// <summary>
        /// Writes at most <paramref name="numberPoints"/> points from launch to rest into
        /// <paramref name="trajectory"/> and sets <paramref name="numberPoints"/> to how many were
        /// written. Returns false, writing nothing, for a ball speed not above zero, a null array or
        /// fewer than two points.
        /// </summary>
        public static bool GetTrajectory(double ballSpeedMps, double launchAngleDeg, double azimuthDeg, double spinRpm, double spinAxisDeg, ref double carryDistance, ref BallPosition[] trajectory, ref int numberPoints)
        {
            if (!(ballSpeedMps > 0) || trajectory == null || Math.Min(numberPoints, trajectory.Length) < 2)
            {
                return false;
            }

            var launch = launchAngleDeg * Math.PI / 180;
            var azimuth = azimuthDeg * Math.PI / 180;
            var tilt = spinAxisDeg * Math.PI / 180;
            double x = 0, y = 0, z = 0;
            var vx = ballSpeedMps * Math.Cos(launch) * Math.Sin(azimuth);
            var vy = ballSpeedMps * Math.Sin(launch);
            var vz = ballSpeedMps * Math.Cos(launch) * Math.Cos(azimuth);
            // Backspin turns about the horizontal axis across the start line, tilted by the spin axis.
            var axisX = -Math.Cos(tilt) * Math.Cos(azimuth);
            var axisY = Math.Sin(tilt);
            var axisZ = Math.Cos(tilt) * Math.Sin(azimuth);
            var spinRadPerS = spinRpm * 2 * Math.PI / 60;
            var forcePerSquaredSpeed = 0.5 * AirDensityKgPerM3 * Math.PI * BallDiameterM * BallDiameterM / 4 / BallMassKg;

            var points = new List<(double X, double Y, double Z)> { (0, 0, 0) };
            var airborne = true;
            var rolling = false;
            carryDistance = 0;
            for (var step = 0; step < MaxSecondsInMotion / TimeStepS; step++)
            {
                var speed = Math.Sqrt(vx * vx + vy * vy + vz * vz);
                if (rolling)
                {
                    if (speed <= RollingDeceleration * TimeStepS)
                    {
                        break;
                    }
                    var slowed = 1 - RollingDeceleration * TimeStepS / speed;
                    vx *= slowed;
                    vz *= slowed;
                }
                else
                {
                    var ax = 0d;
                    var ay = -Gravity;
                    var az = 0d;
                    if (speed > 0)
                    {
                        // The spin factor is the ball's surface speed over its speed, taken as spent at
                        // the first landing; a spinning ball drags more and lifts along spin axis x velocity.
                        var spinFactor = airborne ? spinRadPerS * BallDiameterM / 2 / speed : 0;
                        var drag = forcePerSquaredSpeed * (BaseDragCoefficient + DragPerSpinFactor * spinFactor) * speed;
                        ax -= drag * vx;
                        ay -= drag * vy;
                        az -= drag * vz;
                        var lift = forcePerSquaredSpeed * Math.Min(MaxLiftCoefficient, LiftPerSpinFactor * spinFactor) * speed;
                        ax += lift * (axisY * vz - axisZ * vy);
                        ay += lift * (axisZ * vx - axisX * vz);
                        az += lift * (axisX * vy - axisY * vx);
                    }
                    vx += ax * TimeStepS;
                    vy += ay * TimeStepS;
                    vz += az * TimeStepS;
                }

                var previousY = y;
                var previousZ = z;
                x += vx * TimeStepS;
                y += vy * TimeStepS;
                z += vz * TimeStepS;
                if (!rolling && y < 0)
                {
                    if (airborne)
                    {
                        // Carry is where the flight crosses the ground between the last two steps.
                        carryDistance = previousZ + (z - previousZ) * previousY / (previousY - y);
                        airborne = false;
                    }
                    // The ball bounces with part of its speed; once bounces are small it rolls.
                    y = 0;
                    vy = -vy * BounceRestitution;
                    vx *= BounceFriction;
                    vz *= BounceFriction;
                    if (vy < MinBounceSpeedMps)
                    {
                        vy = 0;
                        rolling = true;
                    }
                }
                points.Add((x, y, z));
            }

            if (airborne)
            {
                carryDistance = z;
            }

            // The points are spread evenly from launch to rest, both ends included.
            var count = Math.Min(Math.Min(numberPoints, trajectory.Length), points.Count);
            for (var i = 0; i < count; i++)
            {
                var point = points[(int)((long)i * (points.Count - 1) / (count - 1))];
                trajectory[i] = new BallPosition { X = point.X, Y = point.Y, Z = point.Z };
            }
            numberPoints = count;
            return true;
        }
    }
}
