using System;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.ConnectionCalculator
{
    /// <summary>
    /// A code's table: values by a row name (a grade) and a column value (a diameter, m).
    /// </summary>
    public class GenericTable<T>
    {
        private readonly List<(string Row, double Column, T Value)> cells = new List<(string Row, double Column, T Value)>();

        public void Add(string row, double column, T value)
        {
            cells.Add((row, column, value));
        }

        /// <summary>The value of the row at the column (columns match within 1e-6).</summary>
        public bool TryGetValue(string row, double column, out T value)
        {
            foreach (var cell in cells.Where(c => c.Row == row && Math.Abs(c.Column - column) < 1e-6))
            {
                value = cell.Value;
                return true;
            }
            value = default;
            return false;
        }
    }
}
