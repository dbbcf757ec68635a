using System.Collections.Generic;
using CI.Geometry2D;

namespace PrideZa.ConnectionBasicTypes.Data
{
    /// <summary>
    /// The concrete's bearing area under a base plate: its regions in the plate's plane and their
    /// area (none while nothing is in compression).
    /// </summary>
    public class CrtBlockSupportAreaResults
    {
        public IList<IRegion2D> SupportingRegions { get; set; } = new List<IRegion2D>();

        public double SupportingArea { get; set; }
    }
}
