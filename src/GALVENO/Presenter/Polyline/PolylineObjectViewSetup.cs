using CI.DataModel;
using CI.Geometry3D;
using CI.GraphicModel;
using CI.GraphicModel.Strategy;
using CI.PresentationStrategy;
using System.Windows.Media;

namespace GALVENO.Presenter.Polyline
{
    /// <summary>
    /// Implements the polyline display properties
    /// </summary>
    public class PolylineObjectViewSetup: IPolylineViewSetup
    {
        /// <summary>
        /// Constructs a polyline option to get created with some default color
        /// </summary>
        public PolylineObjectViewSetup()
        {
            // An alpha of 150 out of 255 makes the default color about 59% opaque. Derived classes
            // may override Color.
            this.Color = Color.FromArgb(150, 0, 90, 10);
        }

        /// <summary>
        /// Sets/Gets the polyline color
        /// </summary>
        public virtual Color Color
        {
            get;
            set;
        }
    }
}
