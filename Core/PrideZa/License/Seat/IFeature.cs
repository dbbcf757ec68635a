namespace PrideZa.License.Seat
{
    /// <summary>
    /// A licensed feature: its id, name, kind and the modules it opens.
    /// </summary>
    public interface IFeature
    {
        FeatureId Id { get; }

        string FeatureName { get; }

        FeatureType Type { get; }

        int[] Modules { get; }
    }
}
