using System.Collections.Concurrent;

namespace CI.Common
{
    /// <summary>
    /// Data exchange: values that one part of the program sets (licence, edition, enabled features)
    /// and the others read, under integer keys (see GlobalParam).
    /// </summary>
    public sealed class DE
    {
        private DE()
        {
        }

        public static DE Instance { get; } = new DE();

        public ConcurrentDictionary<int, object> Data { get; } = new ConcurrentDictionary<int, object>();
    }
}
