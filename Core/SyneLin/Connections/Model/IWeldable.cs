using CI.StructModel.Libraries.Material;

namespace SyneLin.Connections.Model
{
    /// <summary>
    /// A part a weld joins: its id, name, thickness and material.
    /// </summary>
    public interface IWeldable
    {
        int UniqueId { get; }

        string Name { get; }

        double Thickness { get; }

        IMaterial Material { get; }

        IMaterial GetMaterial() => Material;
    }
}
