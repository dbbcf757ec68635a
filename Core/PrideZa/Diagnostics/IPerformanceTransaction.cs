namespace PrideZa.Diagnostics
{
    /// <summary>
    /// A timed unit of work, handed to the job that a logger times.
    /// </summary>
    public interface IPerformanceTransaction
    {
    }
}
