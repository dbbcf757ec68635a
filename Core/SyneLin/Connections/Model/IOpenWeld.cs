using SyneLin.Connections.Data;

namespace SyneLin.Connections.Model
{
    /// <summary>
    /// A weld of a connection: its id, name, kind, size (throat, m), placement, material, line and the parts it joins.
    /// </summary>
    public interface IOpenWeld
    {
        int UniqueId { get; }

        string Name { get; }

        WeldTypeCode WeldType { get; }

        double Size { get; }

        WeldLinePlacemet Placement { get; }

        WeldMaterial Material { get; }

        IWeldGeometry Geometry { get; }

        IWeldable[] ConnectedParts { get; }
    }
}
