using System.Runtime.InteropServices;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Commands
{
  /// <summary>
  /// The connection library's Plate2PlateCommand operation, registered with its data (Plate2PlateData) so that
  /// connections and templates holding it load. No part of the program holds the operation's
  /// geometry: running it reports that it is not in this build (see <see cref="NotHeldCommand"/>).
  /// </summary>
  [Guid("1ACC5C99-FB17-55AE-9631-A1E377D40AC5")]
  public class Plate2PlateCommand : NotHeldCommand
  {
  }
}
