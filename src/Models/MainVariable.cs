namespace ClubRecommendationAlgorithm.Models
{
    /// <summary>
    /// The launch variable the player's club is further from, and so the one to prioritize.
    /// </summary>
    public enum MainVariable
    {
        LaunchAngle,
        Spin
    }
}
