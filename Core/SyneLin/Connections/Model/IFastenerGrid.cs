using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// A grid of bolts (or anchors, pins) through plates: its connectors, the plates it fastens,
  /// the operation that made it and its rectangle on the first plate.
  /// </summary>
  public interface IFastenerGrid : IConnectionPart, IContact
  {
    IList<IConnector> Connectors { get; }

    IList<FastenerGridPart> Parts { get; }

    IList<FastenerGridPart> ConnectorParts { get; }

    IList<FastenerGridPart> FastenerGridParts { get; }

    int BIMId { get; set; }

    Rect MinRectF { get; set; }

    object Operation { get; set; }

    IConnectorProperties GetSpecialConnectorProperties();

    /// <summary>The grid's connectors, as the analysis model names them.</summary>
    IList<IConnector> Fasteners => Connectors;

    /// <summary>The connectors the grid was given (none for a grid that stands for a contact alone).</summary>
    IList<IConnector> OriginalFasteners => Connectors;

    IList<IConnectorGridPart> IContact.ConnectedParts => Parts.Cast<IConnectorGridPart>().ToList();

    /// <summary>The length of a connector's shank inside the plates it joins: their thicknesses.</summary>
    double InnerLengthOfShank => Parts.Sum(p => p.Plate.Thickness);

    /// <summary>The properties of the grid's connectors (its first connector's).</summary>
    ConnectorProperties FastenerProperties => Connectors.FirstOrDefault()?.Properties;

    /// <summary>The grid as the code bridges and the checks take it.</summary>
    IOpenAnchorGrid ToSimpleConnectorGrid() => new SimpleConnectorGrid(this);
  }
}
