using System.Collections.Generic;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// A dissipative zone of a seismic design: its parts and its setting (a DissipativeZoneSetting).
  /// </summary>
  public interface IDissipativeZone
  {
    object Setting { get; }

    IList<IConnectionPart> DissipativeParts { get; }
  }
}
