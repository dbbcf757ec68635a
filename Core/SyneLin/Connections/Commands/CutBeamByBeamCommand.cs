using System.Runtime.InteropServices;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Commands
{
  /// <summary>
  /// The connection library's CutBeamByBeamCommand operation, registered with its data (CutBeamByBeamData) so that
  /// connections and templates holding it load. No part of the program holds the operation's
  /// geometry: running it reports that it is not in this build (see <see cref="NotHeldCommand"/>).
  /// </summary>
  [Guid("65BF82E6-C42B-50A1-AAFF-9D100AE2CC85")]
  public class CutBeamByBeamCommand : NotHeldCommand
  {
  }
}
