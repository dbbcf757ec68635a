using System.Collections.Generic;
using System.Windows;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// A grid of bolts (or anchors, pins) through plates: its connectors, the plates it fastens,
  /// the operation that made it and its rectangle on the first plate.
  /// </summary>
  public interface IFastenerGrid : IConnectionPart
  {
    IList<IConnector> Connectors { get; }

    IList<FastenerGridPart> Parts { get; }

    IList<FastenerGridPart> ConnectorParts { get; }

    IList<FastenerGridPart> FastenerGridParts { get; }

    int BIMId { get; set; }

    Rect MinRectF { get; set; }

    object Operation { get; set; }

    IConnectorProperties GetSpecialConnectorProperties();
  }
}
