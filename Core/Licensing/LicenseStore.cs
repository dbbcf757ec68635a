using System.Collections.Generic;

namespace Licensing
{
    /// <summary>
    /// The licence values that LicenseManager publishes by number (features, 862 remaining days,
    /// 864 licence key, 877 user, 878 company, 879 location).
    /// </summary>
    internal static class LicenseStore
    {
        internal static readonly IDictionary<int, object> Values = new Dictionary<int, object>();
    }
}
