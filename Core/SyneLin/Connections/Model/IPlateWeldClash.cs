using System.Collections.Generic;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// A clash between two parts of a connection (two plates, or a weld and a plate) with the
  /// places where they clash.
  /// </summary>
  public interface IPlateWeldClash
  {
    ClashType Type { get; }

    IEnumerable<IConnectionPart> ContactPlanElements { get; }

    IList<Clash> Clashes { get; }

    IEnumerable<IConnectionPart> ConnectionParts();
  }
}
