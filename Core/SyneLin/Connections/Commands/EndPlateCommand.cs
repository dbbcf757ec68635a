using System.Runtime.InteropServices;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Commands
{
  /// <summary>
  /// The connection library's EndPlateCommand operation, registered with its data (EndPlateData) so that
  /// connections and templates holding it load. No part of the program holds the operation's
  /// geometry: running it reports that it is not in this build (see <see cref="NotHeldCommand"/>).
  /// </summary>
  [Guid("DD3C1E64-7FB8-5011-AF08-604C59E35E48")]
  public class EndPlateCommand : NotHeldCommand
  {
  }
}
