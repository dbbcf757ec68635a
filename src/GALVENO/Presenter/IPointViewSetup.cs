using System.Windows.Media;
namespace GALVENO.Presenter
{

    /// <summary>
    /// Inteface which holds the data of all point drawing properties
    /// </summary>
    public interface IPointViewSetup
    {
        /// <summary>
        /// Colour used to draw the point symbol.
        /// </summary>
        Color Color{get; set; }
        
    }
}
