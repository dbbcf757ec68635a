using System.Collections.Generic;

namespace PrideZa.License.Seat
{
    /// <summary>
    /// The features the licence server last said this computer may have.
    /// </summary>
    public interface IAvailableFeaturesCache
    {
        List<IFeature> GetFeatures();

        void SetFeatures(List<IFeature> features);
    }
}
