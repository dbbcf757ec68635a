using System.Runtime.InteropServices;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Commands
{
  /// <summary>
  /// The connection library's FinPlateCommand operation, registered with its data (FinPlateData) so that
  /// connections and templates holding it load. No part of the program holds the operation's
  /// geometry: running it reports that it is not in this build (see <see cref="NotHeldCommand"/>).
  /// </summary>
  [Guid("24744941-7B25-53BC-864F-4C4AB3735DCC")]
  public class FinPlateCommand : NotHeldCommand
  {
  }
}
