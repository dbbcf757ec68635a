using System.Runtime.InteropServices;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Commands
{
  /// <summary>
  /// The connection library's GussetCommand3 operation, registered with its data (GussetData) so that
  /// connections and templates holding it load. No part of the program holds the operation's
  /// geometry: running it reports that it is not in this build (see <see cref="NotHeldCommand"/>).
  /// </summary>
  [Guid("8AA4DBA6-3BF4-56E9-917B-ADA7820FC4B5")]
  public class GussetCommand3 : NotHeldCommand
  {
  }
}
