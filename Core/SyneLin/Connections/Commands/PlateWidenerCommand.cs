using System.Runtime.InteropServices;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Commands
{
  /// <summary>
  /// The connection library's PlateWidenerCommand operation, registered with its data (PlateWidenerData) so that
  /// connections and templates holding it load. No part of the program holds the operation's
  /// geometry: running it reports that it is not in this build (see <see cref="NotHeldCommand"/>).
  /// </summary>
  [Guid("EFF5EE70-95E4-5DDA-8794-1A4517BC83BA")]
  public class PlateWidenerCommand : NotHeldCommand
  {
  }
}
