namespace PrideZa.License.Tools
{
    /// <summary>
    /// The JSON store of the requested features that the licence configuration storage is handed;
    /// nothing reads or writes through it.
    /// </summary>
    public interface IRequestedFeaturesConfigurationJsonStorage
    {
    }
}
