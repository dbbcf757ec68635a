using CI.Geometry2D;
using CI.Geometry3D;
using SyneLin.Connections.Model;

namespace SyneLin.ConnectionCalculator.CrtBlockSupportAreas
{
    /// <summary>
    /// The foundation's geometry under a base plate.
    /// </summary>
    public static class CrtBlockSupportAreasHelper
    {
        /// <summary>
        /// The block's top outline in the base plate's plane, where the bearing regions are drawn.
        /// </summary>
        public static IPolyLine2D CreateFoundationGeometry(IPlate basePlate, IConcreteBlock crtBlock)
        {
            return crtBlock.Geometry.Outline.ConvertTo2D(basePlate.LCS);
        }
    }
}
