using System;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.Common
{
    /// <summary>
    /// Reads what a list of recorded changes holds.
    /// </summary>
    public static class WsDataRecorderInfo
    {
        /// <summary>
        /// Whether any record is of one of the given types (a record's Type is its type ident's name).
        /// </summary>
        public static bool Contains<T>(IEnumerable<WsDataRecord> data, params T[] types) where T : struct, Enum
        {
            return data != null && data.Any(record => types.Any(type => record.Type == type.ToString()));
        }
    }
}
