using System.Windows.Controls;
using Pelvilor.DataModel.Wind;

namespace Pelvilor.CalcController.Wind
{
    /// <summary>
    /// Roof-type helper of the wind view model: the attic height that the roof type adds, read from
    /// the wind load it is pointed at, and the small roof pictures of the roof-type page (blank
    /// canvases).
    /// </summary>
    public class WindCalcRoofTypes
    {
        public WindLoad Model { get; set; }

        /// <summary>
        /// Attic height counted in: the model's attic height.
        /// </summary>
        public double AticWith => Model?.HeightAtic ?? 0;

        /// <summary>
        /// Attic height left out.
        /// </summary>
        public double AticWithOut => 0;

        public Canvas FlatRoofWithDimension { get; } = new Canvas();
        public Canvas FlatRoofAticWithDimension { get; } = new Canvas();
        public Canvas SaddleRoofWithDimensionPositive { get; } = new Canvas();
        public Canvas SaddleRoofWithDimensionNegative { get; } = new Canvas();
        public Canvas RackRoofWithDimension { get; } = new Canvas();
        public Canvas ArchedRooffWithDimension { get; } = new Canvas();
        public Canvas SaddleShedWithDimensionPositive { get; } = new Canvas();
        public Canvas SaddleShedWithDimensionNegative { get; } = new Canvas();
        public Canvas CountertopWithDimension { get; } = new Canvas();
        public Canvas CanvasRoofFloorplan { get; } = new Canvas();
        public Canvas CanvasRoofFloorplanRotate { get; } = new Canvas();
    }
}
