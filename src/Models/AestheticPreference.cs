namespace ClubRecommendationAlgorithm.Models
{
    /// <summary>
    /// How much the player cares about a club head's look, which narrows the handicap ranges accepted.
    /// </summary>
    public enum AestheticPreference
    {
        NotAtAll,
        Somewhat,
        VeryMuch
    }
}
