namespace PrideZa.License.Seat
{
    public class Feature : IFeature
    {
        public Feature(FeatureId id)
        {
            Id = id;
        }

        public FeatureId Id { get; }

        public string FeatureName => Id.ToString();

        /// <summary>
        /// Deve, Edu and Trial are modes of the licence; the others are modules.
        /// </summary>
        public FeatureType Type => Id is FeatureId.Deve or FeatureId.Edu or FeatureId.Trial ? FeatureType.Mode : FeatureType.Module;

        /// <summary>
        /// A module feature opens its own module (its number in FeatureId); a mode opens none.
        /// </summary>
        public int[] Modules => Type == FeatureType.Module ? new[] { (int)Id } : new int[0];

        public override string ToString() => FeatureName;
    }
}
