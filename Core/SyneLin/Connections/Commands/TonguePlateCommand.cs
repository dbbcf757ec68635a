using System.Runtime.InteropServices;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Commands
{
  /// <summary>
  /// The connection library's TonguePlateCommand operation, registered with its data (TonguePlateData) so that
  /// connections and templates holding it load. No part of the program holds the operation's
  /// geometry: running it reports that it is not in this build (see <see cref="NotHeldCommand"/>).
  /// </summary>
  [Guid("40CE67E1-95F3-598B-A990-090FDFBED1C8")]
  public class TonguePlateCommand : NotHeldCommand
  {
  }
}
