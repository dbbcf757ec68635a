using System.Runtime.InteropServices;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Commands
{
  /// <summary>
  /// The connection library's CutPlateCommand operation, registered with its data (CutPlateData) so that
  /// connections and templates holding it load. No part of the program holds the operation's
  /// geometry: running it reports that it is not in this build (see <see cref="NotHeldCommand"/>).
  /// </summary>
  [Guid("279ADE57-DEB7-5540-8E20-60058B70F248")]
  public class CutPlateCommand : NotHeldCommand
  {
  }
}
