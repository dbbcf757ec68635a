/*
 * Holds interpolation tables for external pressure coefficients and the lookups that read them.
 * Each roof-type or row class maps a TypeRegion to a region holder that wraps one column object. A
 * column answers a query by clamping to its end values outside the table and interpolating
 * linearly between the two neighbouring breakpoints inside it. WLTColumn works on key/value pairs,
 * WLTMultiColumn adds a second parameter phi that blends two values, and WLTGeneralColumn nests
 * three key levels A, B and C. Lookups take the first and last entries as the range bounds, so
 * values are added with AddValues in ascending key order.
 */
using System.Collections.Generic;
using System.Linq;

namespace Pelvilor.DataModel.Wind
{
    public class WLTTypeRoof
    {
        public Dictionary<TypeRegion, WLTRegion> Regions { get; set; }
        public WLTTypeRoof()
        {
            Regions = new Dictionary<TypeRegion, WLTRegion>();
        }

        /// <summary>
        /// Picks the Cpe1 column, or by default the Cpe10 column, and interpolates it at head. A
        /// region missing from Regions gives 0.0 here, whereas the row classes below use the
        /// dictionary indexer and throw KeyNotFoundException.
        /// </summary>
        public double GetValue(TypeRegion type, double head, bool Cpe1 = false)
        {
            WLTRegion region;
            if (Regions.TryGetValue(type, out region))
            {
                if (Cpe1)
                    return region.Cpe1.GetVallue(head);
                else
                    return region.Cpe10.GetVallue(head);
            }
            return 0.0;
        }
    }

    public class WLTDataRow
    {
        public Dictionary<TypeRegion, WLTRegionSingleData> Regions { get; set; }
        public WLTDataRow()
        {
            Regions = new Dictionary<TypeRegion, WLTRegionSingleData>();
        }

        /// <summary>
        /// Throws KeyNotFoundException when type was never added.
        /// </summary>
        public double GetValue(TypeRegion type, double head)
        {
            return Regions[type].Column.GetVallue(head);
        }
    }

    public class WLTDataGeneralRow
    {
        public Dictionary<TypeRegion, WLTRegionGeneralDataColumn> Regions { get; set; }
        public WLTDataGeneralRow()
        {
            Regions = new Dictionary<TypeRegion, WLTRegionGeneralDataColumn>();
        }

        /// <summary>
        /// Passes A, B and C to the region's three-level table; WLTGeneralColumn resolves each
        /// level in turn.
        /// </summary>
        public double GetValue(TypeRegion type, double A, double B, double C)
        {
            return Regions[type].Column.GetVallue(A, B, C);

        }
    }

    public class WLTDataForArch : WLTDataRow
    {
        /// <summary>
        /// Overload beside the inherited GetValue(type, head). Only A and Aminus are handled: each
        /// combines a base region (A0 or Aminus0) with one of three regions picked by f_d, and the
        /// two results are blended along h_d. Any other type leaves both ends at 0 and returns 0.
        /// </summary>
        public double GetValue(TypeRegion type, double h_d, double f_d)
        {
            double valueA = 0.0;
            double valueB = 0.0;
            switch (type)
            {
                case TypeRegion.A:
                    valueA = Regions[TypeRegion.A0].Column.GetVallue(f_d);

                    WLTRegionSingleData dataA;
                    // f_d below 0.2 picks A1, 0.2 to 0.3 inclusive picks A2, and above 0.3 picks
                    // A3; e.g. f_d 0.25 reads A2 and f_d 0.31 reads A3.
                    if (f_d < 0.2)
                        dataA = Regions[TypeRegion.A1];
                    else if (f_d >= 0.2 && f_d <= 0.3)
                        dataA = Regions[TypeRegion.A2];
                    else
                        dataA = Regions[TypeRegion.A3];
                    valueB = dataA.Column.GetVallue(f_d);
                    break;
                case TypeRegion.Aminus:
                    valueA = Regions[TypeRegion.Aminus0].Column.GetVallue(f_d);

                    WLTRegionSingleData dataAminus;
                    if (f_d < 0.2)
                        dataAminus = Regions[TypeRegion.Aminus1];
                    else if (f_d >= 0.2 && f_d <= 0.3)
                        dataAminus = Regions[TypeRegion.Aminus2];
                    else
                        dataAminus = Regions[TypeRegion.Aminus3];
                    valueB = dataAminus.Column.GetVallue(f_d);
                    break;
            }


            // Linear in h_d from valueA at 0 to valueB at 0.5, clamped outside that range; e.g.
            // valueA -0.8, valueB -1.2 and h_d 0.25 give -0.8 + 0.25 * (-0.4 / 0.5) = -1.0.
            var x = h_d;
            var xMin = 0.0;
            var yMin = valueA;
            
            var xMax = 0.5;
            var yMax = valueB;

            if (x <= xMin)
                return yMin;
            if (x >= xMax)
                return yMax;

            return yMin + (x - xMin) * ((yMax - yMin) / (xMax - xMin));
        }
    }
    
    public class WLTDataRowForMultiColumn
    {
        public Dictionary<TypeRegion, WLTRegionSingleDataMultiColumn> Regions { get; set; }
        public WLTDataRowForMultiColumn()
        {
            Regions = new Dictionary<TypeRegion, WLTRegionSingleDataMultiColumn>();
        }

        /// <summary>
        /// Throws KeyNotFoundException for a missing region; head and phi go on to
        /// WLTMultiColumn.GetVallue.
        /// </summary>
        public double GetValue(TypeRegion type, double head, double phi)
        {
            return Regions[type].Column.GetVallue(head, phi);
        }
    }

    public class WLTRegion
    {
        /// <summary>
        /// Two curves per region; WLTTypeRoof.GetValue chooses between them by its Cpe1 flag.
        /// </summary>
        public WLTColumn Cpe10 { get; set; }
        public WLTColumn Cpe1 { get; set; }
        public WLTRegion()
        {
            Cpe10 = new WLTColumn();
            Cpe1 = new WLTColumn();
        }
    }

    public class WLTRegionSingleData
    {
        public WLTColumn Column { get; set; }

        public WLTRegionSingleData()
        {
            Column = new WLTColumn();
        }
    }

    public class WLTRegionSingleDataMultiColumn
    {
        public WLTMultiColumn Column { get; set; }
        public WLTRegionSingleDataMultiColumn()
        {
            Column = new WLTMultiColumn();
        }
    }

    public class WLTRegionGeneralDataColumn
    {
        public WLTGeneralColumn Column { get; set; }

        public WLTRegionGeneralDataColumn()
        {
            Column = new WLTGeneralColumn();
        }
    }

    public class WLTColumn
    {
        /// <summary>
        /// Each array is one breakpoint, with the key at index 0 and the value at index 1;
        /// GetVallue reads only those two indexes.
        /// </summary>
        public IList<double[]> list;
        public WLTColumn()
        {
            list = new List<double[]>();
        }

        /// <summary>
        /// Appends in the given order without sorting or checking for repeated keys, so callers
        /// must supply keys in ascending order.
        /// </summary>
        public void AddValues(params double[][] values)
        {
            for (int i = 0; i < values.Length; i++)
            {
                list.Add(values[i]);
            }
        }

        /// <summary>
        /// An empty list throws on list[0]. A table with a single point returns that point's value
        /// for every head, because head is then below, above or equal to its key.
        /// </summary>
        public double GetVallue(double head)
        {
            var x = head;

            // Below the first key or above the last, the end value is returned unchanged, with no
            // extrapolation.
            var start = list[0];
            if (start[0] > x)
                return start[1];

            var end = list.Last();
            if (end[0] < x)
                return end[1];

            double[] previous = start;
            double[] next = start;
            // Keeps the last pair that brackets x. When x sits exactly on an interior key, the
            // later segment wins, and the exact-match check below returns that key's value.
            for (int i = 0; i < list.Count -1; i++)
            {
                if (list[i][0] <= x && list[i + 1][0] >= x)
                {
                    previous = list[i];
                    next = list[i + 1];
                }
            }
            // Exact matches return directly, so a pair with equal keys never reaches the division.
            if (previous[0] == x)
                return previous[1];
            if (next[0] == x)
                return next[1];


            var xMin = previous[0];
            var yMin = previous[1];
            var xMax = next[0];
            var yMax = next[1];

            // Example with points (0.025, -1.7), (0.05, -1.6), (0.1, -1.3) and head 0.075: the
            // bracket is 0.05 to 0.1, giving -1.6 + 0.025 * (0.3 / 0.05) = -1.45.
            return yMin + (x - xMin) * ((yMax - yMin) / (xMax - xMin));

        }
    }
    
    /// <summary>
    /// Rows are read at index 0 as the key and at index 2 as the value; phi then blends two such
    /// values.
    /// </summary>
    public class WLTMultiColumn : WLTColumn
    {
        public double GetInterpolateValue(double x, double x0, double x1, double y0, double y1)
        {
            if (x == x0)
                return y0;
            if (x == x1)
                return y1;
            return y0 + (x - x0) * ((y1 - y0) / (x1 - x0));
        }
        /// <summary>
        /// Clamps phi to 0..1 and interpolates from phi0 at 0 to phi1 at 1; e.g. phi 0.25 with -1.0
        /// and -0.6 gives -0.9.
        /// </summary>
        public double GetInterpolatePhiValue(double phi, double phi0, double phi1)
        {
            if (phi > (1))
                return phi1;
            if (phi < (0))
                return phi0;
            return GetInterpolateValue(phi, 0.0, 1.0, phi0,phi1);
        }

        public double GetVallue(double angle, double phi)
        {
          
            // At or below the first key, the first two rows supply the pair blended by phi; at or
            // above the last key, the last two rows do.
            var start = list[0];
            if (start[0] >= angle)
            {
                return GetInterpolatePhiValue(phi, list[0][2], list[1][2]);
            }
            
            var end = list.Last();
            if (end[0] <= angle)
            {
                return GetInterpolatePhiValue(phi, list[list.Count-2][2], list[list.Count - 1][2]);
            }
            
            for (int i = 0; i < list.Count -1; i++)
            {
                if (list[i][0] <= angle && list[i + 1][0] >= angle)
                {
                    var valueHMin = GetInterpolateValue(angle, list[i - 1][0], list[i + 1][0], list[i - 1][2], list[i + 1][2]);
                    var valueHMax = GetInterpolateValue(angle, list[i][0], list[i + 2][0], list[i][2], list[i + 2][2]);

                    return GetInterpolatePhiValue(phi, valueHMin, valueHMax);

                }
            }
            return 0.0;

        }
    }

    public class WLTGeneralColumn
    {
        /// <summary>
        /// Keyed by A, then B, then C; each C entry holds a list of values, and lookups read only
        /// the first of them.
        /// </summary>
        public Dictionary<double, Dictionary<double, Dictionary<double, List<double>>>> data;

        public WLTGeneralColumn()
        {
            data = new Dictionary<double, Dictionary<double, Dictionary<double, List<double>>>>();
        }

        /// <summary>
        /// Each row is [A, B, C, value], and missing levels are created on the way down. A repeated
        /// A, B, C triple appends to the existing list, where the later value is never read by
        /// GetVallue.
        /// </summary>
        public void AddValues(List<List<double>> values)
        {
            for (int i = 0; i < values.Count; i++)
            {
                Dictionary<double, Dictionary<double, List<double>>> dataB = null;
                Dictionary<double, List<double>> dataC = null;
                List<double> dataW = null;

                if (data.ContainsKey(values[i][0]))
                {
                    dataB = data[values[i][0]];
                }
                else
                {
                    dataB = new Dictionary<double, Dictionary<double, List<double>>>();
                    data.Add(values[i][0], dataB);
                }

                if (dataB.ContainsKey(values[i][1]))
                {
                    dataC = dataB[values[i][1]];
                }
                else
                {
                    dataC = new Dictionary<double, List<double>>();
                    dataB.Add(values[i][1], dataC);
                }

                if (dataC.ContainsKey(values[i][2]))
                {
                    dataW = dataC[values[i][2]];
                }
                else
                {
                    dataW = new List<double>();
                    dataC.Add(values[i][2], dataW);
                }

                dataW.Add(values[i][3]);
            }

        }

        /// <summary>
        /// Resolves A first. Outside the first and last A keys it uses that end slice; otherwise it
        /// evaluates the two bracketing slices for B and C and interpolates their results on A. An
        /// empty table throws from First().
        /// </summary>
        public double GetVallue(double A, double B, double C)
        {
            var dataAlist = data.ToList();
            var f = dataAlist.First();

            if (f.Key >= A)
                return GetVallue(B, C, f.Value);

            var last = dataAlist.Last();
            if (last.Key <= A)
                return GetVallue(B, C, last.Value);

            for (int i = 0; i < dataAlist.Count - 1; i++)
            {
                if (dataAlist[i].Key <= A && dataAlist[i + 1].Key >= A)
                {
                    return GetInterpolateValue(A, dataAlist[i].Key, dataAlist[i + 1].Key, GetVallue(B, C, dataAlist[i].Value), GetVallue(B, C, dataAlist[i + 1].Value));
                }
            }
            return 0.0;
        }

        /// <summary>
        /// Resolves B within one A slice and hands C to the C-level lookup of the chosen slice or
        /// slices.
        /// </summary>
        public double GetVallue(double B, double C, Dictionary<double, Dictionary<double, List<double>>> dataB)
        {
            var dataBlist = dataB.ToList();
            var f = dataBlist.First();
            if (f.Key <= B)
                return GetVallue(C, f.Value);
            var last = dataBlist.Last();
            if (last.Key >= B)
                return GetVallue(C, last.Value);

            for (int i = 0; i < dataB.Count - 1; i++)
            {
                if (dataBlist[i].Key >= B && dataBlist[i + 1].Key <= B)
                {
                    return GetInterpolateValue(B, dataBlist[i].Key, dataBlist[i + 1].Key, GetVallue(C, dataBlist[i].Value), GetVallue(C, dataBlist[i + 1].Value));
                }
            }
            return 0.0;
        }


        /// <summary>
        /// Same clamp-then-interpolate scheme on C, using the first stored value of each entry;
        /// e.g. keys 1 and 3 with values 0.2 and 0.6 give 0.4 at C = 2.
        /// </summary>
        public double GetVallue(double C, Dictionary<double, List<double>> dataC)
        {
            var dataClist = dataC.ToList();
            var f = dataClist.First();

            if (f.Key >= C)
                return f.Value[0];

            var last = dataClist.Last();
            if (last.Key <= C)
                return last.Value[0];

            for (int i = 0; i < dataClist.Count - 1; i++)
            {
                if (dataClist[i].Key <= C && dataClist[i + 1].Key >= C)
                {
                    return GetInterpolateValue(C, dataClist[i].Key, dataClist[i + 1].Key, dataClist[i].Value[0], dataClist[i + 1].Value[0]);
                }
            }
            return 0.0;
        }

        /// <summary>
        /// Exact endpoint matches return y directly, so equal x0 and x1 never reach the division.
        /// </summary>
        public double GetInterpolateValue(double x, double x0, double x1, double y0, double y1)
        {
            if (x == x0)
                return y0;
            if (x == x1)
                return y1;
            return y0 + (x - x0) * ((y1 - y0) / (x1 - x0));
        }
    }
}
