namespace ClubRecommendationAlgorithm.Models
{
    /// <summary>
    /// The direction a club tends to send the ball.
    /// </summary>
    public enum DirectionTendency
    {
        None,
        Right,
        StraightRight,
        Straight,
        StraightLeft,
        Left
    }
}
