namespace ClubRecommendationAlgorithm.Models
{
    /// <summary>
    /// The handicap range a club is aimed at.
    /// </summary>
    public enum HandicapRange
    {
        None,
        _0to10,
        _11to15,
        _16to20,
        _20plus
    }
}
