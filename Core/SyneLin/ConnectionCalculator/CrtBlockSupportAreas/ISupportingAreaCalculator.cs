using System.Collections.Generic;
using CI.Geometry2D;

namespace SyneLin.ConnectionCalculator.CrtBlockSupportAreas
{
    /// <summary>
    /// A code's rule for the concrete's bearing area under a base plate: the regions that carry the
    /// compression of the plate's contact regions.
    /// </summary>
    public interface ISupportingAreaCalculator
    {
        IList<IRegion2D> GetSupportingRegions(CrtBlockSupportAreaCalculatorData data);
    }
}
