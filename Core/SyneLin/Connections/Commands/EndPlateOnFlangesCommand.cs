using System.Runtime.InteropServices;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Commands
{
  /// <summary>
  /// The connection library's EndPlateOnFlangesCommand operation, registered with its data (EndPlateOnFlangesData) so that
  /// connections and templates holding it load. No part of the program holds the operation's
  /// geometry: running it reports that it is not in this build (see <see cref="NotHeldCommand"/>).
  /// </summary>
  [Guid("BD92E8A6-9D30-5D38-B70C-08BF0661B040")]
  public class EndPlateOnFlangesCommand : NotHeldCommand
  {
  }
}
