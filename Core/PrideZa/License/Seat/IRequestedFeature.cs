namespace PrideZa.License.Seat
{
    /// <summary>
    /// A feature with whether the licence has it, whether the user asks for it, and its seats.
    /// </summary>
    public interface IRequestedFeature : IFeature
    {
        bool Available { get; }

        bool Requested { get; set; }

        int MaxSeatNumber { get; set; }

        int CurrentlyUsedSeatNumber { get; set; }
    }
}
