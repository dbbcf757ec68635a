using System.Runtime.InteropServices;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Commands
{
  /// <summary>
  /// The connection library's CutBeamCommand operation, registered with its data (CutBeamData) so that
  /// connections and templates holding it load. No part of the program holds the operation's
  /// geometry: running it reports that it is not in this build (see <see cref="NotHeldCommand"/>).
  /// </summary>
  [Guid("6b0e4a0c-2f5e-4a71-9d35-0d1f5c0a0003")]
  public class CutBeamCommand : NotHeldCommand
  {
  }
}
