using System.Runtime.InteropServices;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Commands
{
  /// <summary>
  /// The connection library's CleatCommand operation, registered with its data (CleatData) so that
  /// connections and templates holding it load. No part of the program holds the operation's
  /// geometry: running it reports that it is not in this build (see <see cref="NotHeldCommand"/>).
  /// </summary>
  [Guid("015DC188-9867-5FD4-AC15-05F17F4155D3")]
  public class CleatCommand : NotHeldCommand
  {
  }
}
