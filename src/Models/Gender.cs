namespace ClubRecommendationAlgorithm.Models
{
    /// <summary>
    /// The player's gender, used when recommending a shaft flex.
    /// </summary>
    public enum Gender
    {
        Male,
        Female
    }
}
