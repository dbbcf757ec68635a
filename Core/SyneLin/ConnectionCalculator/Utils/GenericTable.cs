using System.Collections.Generic;

namespace SyneLin.ConnectionCalculator.Utils
{
    /// <summary>
    /// A table of a code's values by row and column keys.
    /// </summary>
    public class GenericTable<T>
    {
        private readonly Dictionary<(string Row, string Column), T> values = new Dictionary<(string Row, string Column), T>();

        public void Add(string row, string column, T value)
        {
            values[(row, column)] = value;
        }

        public bool TryGetValue(string row, string column, out T value)
        {
            return values.TryGetValue((row, column), out value);
        }
    }
}
