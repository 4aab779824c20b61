namespace ClubRecommendationAlgorithm.Models
{
    /// <summary>
    /// A shaft flex, from ladies (L) to tour extra stiff (XX); None means no usable flex.
    /// </summary>
    public enum ShaftFlex
    {
        None,
        L,
        A,
        R,
        S,
        X,
        XX
    }
}
