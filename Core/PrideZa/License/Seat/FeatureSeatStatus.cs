namespace PrideZa.License.Seat
{
    public class FeatureSeatStatus : IFeatureSeatStatus
    {
        public FeatureId FeatureId { get; set; }

        public int MaxSeatNumber { get; set; }

        public int CurrentlyUsedSeatNumber { get; set; }

        public override string ToString() => FeatureId + " " + CurrentlyUsedSeatNumber + "/" + MaxSeatNumber;
    }
}
