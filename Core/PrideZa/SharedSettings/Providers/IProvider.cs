namespace PrideZa.SharedSettings.Providers
{
    /// <summary>
    /// A store of settings that is read and written.
    /// </summary>
    public interface IProvider : IReadOnlyProvider, IWriteOnlyProvider
    {
    }
}
