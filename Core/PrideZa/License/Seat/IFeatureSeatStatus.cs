namespace PrideZa.License.Seat
{
    /// <summary>
    /// The seats of a feature of a licence: how many there are and how many are taken.
    /// </summary>
    public interface IFeatureSeatStatus
    {
        FeatureId FeatureId { get; }

        int MaxSeatNumber { get; }

        int CurrentlyUsedSeatNumber { get; }
    }
}
