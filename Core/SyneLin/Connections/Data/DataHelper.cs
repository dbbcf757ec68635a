using System;
using System.Globalization;
using System.Linq;

namespace SyneLin.Connections.Data
{
    /// <summary>
    /// Parsing of the connection data's text values.
    /// </summary>
    public static class DataHelper
    {
        /// <summary>
        /// An offset from its text: one number for all four sides, or four numbers (separated by spaces or
        /// semicolons) in the order the offset's only reader takes them: bottom, left, right, top.
        /// Any other text throws FormatException.
        /// </summary>
        public static Offset ParseToOffset(string str)
        {
            double[] values = str.Split(new[] { ' ', ';' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();
            if (values.Length == 1)
            {
                values = new[] { values[0], values[0], values[0], values[0] };
            }

            if (values.Length != 4)
            {
                throw new FormatException(str);
            }

            return new Offset { Bottom = values[0], Left = values[1], Right = values[2], Top = values[3] };
        }
    }
}
