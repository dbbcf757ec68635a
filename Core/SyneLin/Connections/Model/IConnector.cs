using CI.Geometry3D;

namespace SyneLin.Connections.Model
{
    /// <summary>
    /// A bolt, anchor or pin of a connector grid: its id, its assembly's properties, its length and
    /// its position in the grid's system.
    /// </summary>
    public interface IConnector
    {
        int UniqueId { get; }

        int Id { get; }

        ConnectorProperties Properties { get; }

        double Length { get; }

        IPoint3D PositionInGrid { get; }

        IConnector Clone();

        /// <summary>The connector's hole in the plate where it is no standard round hole (null for a standard one).</summary>
        ISlottedHoleProperties GetSlottedHoleByPlateId(int plateId);

        /// <summary>The length of the connector's longest slotted hole as a multiple of its round hole (1 with no slot).</summary>
        double GetMaxSlottedHoleSizeFactor();
    }
}
