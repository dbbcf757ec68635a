using PrideZa.License.Tools;

namespace Licensing
{
    /// <summary>
    /// The requested features' JSON store that the licence configuration storage is handed.
    /// </summary>
    internal class RequestedFeaturesConfigurationJsonStorage : IRequestedFeaturesConfigurationJsonStorage
    {
    }
}
