using System.Collections.Generic;

namespace PrideZa.ConnectionBasicTypes
{
    /// <summary>
    /// The distances that a bolt's bearing depends on in one load case, by the bolt's id: its edge
    /// (end) distances and its distances to the neighbouring bolts in the direction of its shear.
    /// </summary>
    public class BearingGeometryData
    {
        public IDictionary<int, IList<double>> EdgeDistancesByBoltID { get; set; } = new Dictionary<int, IList<double>>();

        public IDictionary<int, IList<double>> InternalDistancesByBoltID { get; set; } = new Dictionary<int, IList<double>>();
    }
}
