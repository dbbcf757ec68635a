using System.Collections.Generic;
using System.Windows;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// A grid of connectors through plates (see <see cref="IFastenerGrid"/>).
  /// </summary>
  public class FastenerGrid : ConnectionPartBase, IFastenerGrid
  {
    public IList<IConnector> Connectors { get; } = new List<IConnector>();

    public IList<FastenerGridPart> Parts { get; } = new List<FastenerGridPart>();

    public IList<FastenerGridPart> ConnectorParts => Parts;

    public IList<FastenerGridPart> FastenerGridParts => Parts;

    public int BIMId { get; set; }

    /// <summary>The grid's rectangle on its first plate, kept boxed so that a grid loads where WPF does not (the checks' tests).</summary>
    public Rect MinRectF { get => minRectF is Rect rect ? rect : default; set => minRectF = value; }

    private object minRectF;

    public object Operation { get; set; }

    public IConnectorProperties ConnectorProperties { get; set; }

    /// <summary>The grid's system: x and y in the first plate, z along the connectors.</summary>
    public CI.Geometry3D.IMatrix44 LCS { get; set; } = new CI.Geometry3D.Matrix44();

    public IConnectorProperties GetSpecialConnectorProperties() => ConnectorProperties;
  }
}
