// Stand-in for the flight library FlightEquationCSharp, which no registry serves: one point of a
// trajectory, as its caller reads it.
namespace FlightEquationCSharp
{
    /// <summary>
    /// One point of a ball's trajectory, in meters from the tee.
    /// </summary>
    public class BallPosition
    {
        /// <summary>
        /// The sideways distance.
        /// </summary>
        public double X { get; set; }

        /// <summary>
        /// The height.
        /// </summary>
        public double Y { get; set; }

        /// <summary>
        /// The downrange distance.
        /// </summary>
        public double Z { get; set; }
    }
}
