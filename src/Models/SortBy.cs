namespace ClubRecommendationAlgorithm.Models
{
    /// <summary>
    /// The order in which club recommendations are returned, best first.
    /// </summary>
    public enum SortBy
    {
        TotalScore,
        TotalDistance
    }
}
