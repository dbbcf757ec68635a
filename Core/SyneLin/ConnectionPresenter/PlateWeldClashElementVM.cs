using CI.DataModel;
using SyneLin.Connections.Model;

namespace SyneLin.ConnectionPresenter
{
    /// <summary>
    /// A clash of a plate and a weld (or of two plates) as the connection's 3D scene shows it.
    /// </summary>
    public class PlateWeldClashElementVM : IModelItem
    {
        public IPlateWeldClash PlateWeldClash { get; set; }

        public int Id { get; set; }

        public string Name { get; set; }
    }
}
