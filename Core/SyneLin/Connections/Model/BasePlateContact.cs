using SyneLin.Connections.Data;

namespace SyneLin.Connections.Model
{
    /// <summary>
    /// How a base plate bears on the concrete: directly, on a mortar or grout layer of a thickness,
    /// on stand-off anchors, or over a gap.
    /// </summary>
    public class BasePlateContact : IBasePlateContact
    {
        public BasePlateContactType Type { get; set; }

        public double Thickness { get; set; }
    }
}
