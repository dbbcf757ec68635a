using System;

namespace PrideZa.Common
{
    /// <summary>
    /// The time now, which tests and the licence client's checks read.
    /// </summary>
    public interface ITimeProvider
    {
        DateTime UtcNow { get; }
    }
}
