namespace ClubRecommendationAlgorithm.Models
{
    /// <summary>
    /// A simple model to represent a result from a calculation approximating carry and total distance.
    /// </summary>
    public readonly struct CarryAndTotalDistance
    {
        /// <summary>
        /// Creates an instance of <see cref="CarryAndTotalDistance"/> using the specified parameters.
        /// </summary>
        /// <param name="carry">The approximated carrying distance, in meters.</param>
        /// <param name="total">The approximated total distance, in meters.</param>
        public CarryAndTotalDistance(double carry, double total)
        {
            // Both values are in meters and are zero in the default instance.
            Carry = carry;
            Total = total;
        }

        /// <summary>
        /// The approximated carrying distance, in meters.
        /// </summary>
        public double Carry { get; }

        /// <summary>
        /// The approximated total distance, in meters.
        /// </summary>
        public double Total { get; }
    }
}
