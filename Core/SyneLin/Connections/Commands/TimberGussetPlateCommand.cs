using System.Runtime.InteropServices;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Commands
{
  /// <summary>
  /// The connection library's TimberGussetPlateCommand operation, registered with its data (TimberGussetPlateData) so that
  /// connections and templates holding it load. No part of the program holds the operation's
  /// geometry: running it reports that it is not in this build (see <see cref="NotHeldCommand"/>).
  /// </summary>
  [Guid("E15A2175-9BCE-506A-BB54-D6BC3504DF79")]
  public class TimberGussetPlateCommand : NotHeldCommand
  {
  }
}
