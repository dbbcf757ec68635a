/*
 * The designer's GetResult returns this: the edited geometry plus the chosen cladding weight and
 * type.
 */
using Pelvilor.DataModel;

namespace Pelvilor.Common.SideRailsDesigner
{
    public class SideRailsDesignerResult
    {
        public SideRailsGeometry Geometry { set; get; }

        public double CladdingWeight { get; set; }

        public WallCladdingType CladdingType { get; set; }
    }
}
