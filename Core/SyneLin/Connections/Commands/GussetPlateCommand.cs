using System.Runtime.InteropServices;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Commands
{
  /// <summary>
  /// The connection library's GussetPlateCommand operation, registered with its data (GussetPlateData) so that
  /// connections and templates holding it load. No part of the program holds the operation's
  /// geometry: running it reports that it is not in this build (see <see cref="NotHeldCommand"/>).
  /// </summary>
  [Guid("97A6A006-53A5-511F-A752-D80BA5580B97")]
  public class GussetPlateCommand : NotHeldCommand
  {
  }
}
