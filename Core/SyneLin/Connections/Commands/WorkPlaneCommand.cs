using System.Runtime.InteropServices;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Commands
{
  /// <summary>
  /// The connection library's WorkPlaneCommand operation, registered with its data (WorkPlaneData) so that
  /// connections and templates holding it load. No part of the program holds the operation's
  /// geometry: running it reports that it is not in this build (see <see cref="NotHeldCommand"/>).
  /// </summary>
  [Guid("500DEB04-F513-5421-8EA6-1574B05F9A42")]
  public class WorkPlaneCommand : NotHeldCommand
  {
  }
}
