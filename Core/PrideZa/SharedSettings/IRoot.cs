namespace PrideZa.SharedSettings
{
    /// <summary>
    /// The root of a settings tree that the shared settings read and write.
    /// </summary>
    public interface IRoot
    {
    }
}
