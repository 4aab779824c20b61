/*
 * Club shaft record: numeric id, reference id and flex.
 */
namespace ClubRecommendationAlgorithm.Models
{
    public class ClubShaftModel
    {
        public long Id { get; set; }
        public string ReferenceId { get; set; }
        public ShaftFlex Flex { get; set; }
    }
}
