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

    ClashType ClashType => Type;

    /// <summary>The first clash (null when there is none).</summary>
    IClash Clash => Clashes.Count > 0 ? Clashes[0] : null;

    IEnumerable<IConnectionPart> ConnectionParts();
  }
}
