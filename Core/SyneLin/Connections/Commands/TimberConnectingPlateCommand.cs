using System.Runtime.InteropServices;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Commands
{
  /// <summary>
  /// The connection library's TimberConnectingPlateCommand operation, registered with its data (TimberConnectingPlateData) so that
  /// connections and templates holding it load. No part of the program holds the operation's
  /// geometry: running it reports that it is not in this build (see <see cref="NotHeldCommand"/>).
  /// </summary>
  [Guid("8C5FABD9-0C52-5C6E-B12E-7AA18902591F")]
  public class TimberConnectingPlateCommand : NotHeldCommand
  {
  }
}
