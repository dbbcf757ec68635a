using System.Runtime.InteropServices;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Commands
{
  /// <summary>
  /// The connection library's GussetCommand operation, registered with its data (GussetData) so that
  /// connections and templates holding it load. No part of the program holds the operation's
  /// geometry: running it reports that it is not in this build (see <see cref="NotHeldCommand"/>).
  /// </summary>
  [Guid("4B34A0A9-A446-5BBE-9677-D51401BDD1D0")]
  public class GussetCommand : NotHeldCommand
  {
  }
}
