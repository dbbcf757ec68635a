using System.Runtime.InteropServices;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Commands
{
  /// <summary>
  /// The connection library's PlateOpeningCommand operation, registered with its data (PlateOpeningData) so that
  /// connections and templates holding it load. No part of the program holds the operation's
  /// geometry: running it reports that it is not in this build (see <see cref="NotHeldCommand"/>).
  /// </summary>
  [Guid("18C33EC3-7328-57C9-9E19-9F36B8E25876")]
  public class PlateOpeningCommand : NotHeldCommand
  {
  }
}
