/*
 * Carries the geometry, cladding weight and type, and source that the side-rails designer reads in
 * OnOpen.
 */
using Pelvilor.DataModel;

namespace Pelvilor.Common.SideRailsDesigner
{
    public class SideRailsDesignerArgs
    {
        public SideRailsGeometry Geometry { set; get; }

        public double CladdingWeight { get; set; }

        public WallCladdingType WallCladdingType { get; set; }

        public SideRailsDesignerSource Source { get; set; }
    }
}
