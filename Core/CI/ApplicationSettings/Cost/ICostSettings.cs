namespace CI.ApplicationSettings.Cost
{
    /// <summary>
    /// The unit costs a connection's cost estimation uses.
    /// </summary>
    public interface ICostSettings
    {
    }
}
