using System;

namespace PrideZa.License.Seat
{
    public static class FeatureFactory
    {
        /// <summary>
        /// The feature of an id; an id that FeatureId does not name throws.
        /// </summary>
        public static IFeature Create(FeatureId id)
        {
            if (!Enum.IsDefined(typeof(FeatureId), id))
                throw new ArgumentOutOfRangeException(nameof(id), id, "Unknown feature");
            return new Feature(id);
        }
    }
}
