using System.Runtime.InteropServices;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Commands
{
  /// <summary>
  /// The connection library's GeneralWeldCommand operation, registered with its data (GeneralWeldData) so that
  /// connections and templates holding it load. No part of the program holds the operation's
  /// geometry: running it reports that it is not in this build (see <see cref="NotHeldCommand"/>).
  /// </summary>
  [Guid("30C3B8C1-E4C2-5F1D-84F1-2377BCF0EB78")]
  public class GeneralWeldCommand : NotHeldCommand
  {
  }
}
