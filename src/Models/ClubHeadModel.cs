/*
 * Club head record: numeric id, reference id, brand, model name and an optional stated loft.
 */
namespace ClubRecommendationAlgorithm.Models
{
    public class ClubHeadModel
    {
        public long Id { get; set; }
        public string ReferenceId { get; set; }
        public string Brand { get; set; }
        public string Model { get; set; }
        public double? StatedLoft { get; set; }
    }
}
