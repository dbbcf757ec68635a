using SyneLin.Connections.Data;

namespace SyneLin.Connections.Model
{
    /// <summary>
    /// A weld of a connection: its id, name, kind and size (throat, m).
    /// </summary>
    public interface IOpenWeld
    {
        int UniqueId { get; }

        string Name { get; }

        WeldTypeCode WeldType { get; }

        double Size { get; }
    }
}
