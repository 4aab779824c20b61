/*
 * Pairs one club head with one club shaft under its own numeric id and reference id.
 */
namespace ClubRecommendationAlgorithm.Models
{
    public class ClubModel
    {
        public long Id { get; set; }
        public string ReferenceId { get; set; }
        public ClubHeadModel ClubHead { get; set; }
        public ClubShaftModel ClubShaft { get; set; }
    }
}
