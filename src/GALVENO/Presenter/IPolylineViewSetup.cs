using System.Windows.Media;
namespace GALVENO.Presenter
{

    /// <summary>
    /// Represents the polyline view setup.
    /// </summary>
    public interface IPolylineViewSetup
    {
        /// <summary>
        /// Colour used to draw the polyline.
        /// </summary>
        Color Color
        {
            get;
            set;
        }

    }
}
