using System.Runtime.InteropServices;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Commands
{
  /// <summary>
  /// The connection library's TonguePlateCommand2 operation, registered with its data (TonguePlateData) so that
  /// connections and templates holding it load. No part of the program holds the operation's
  /// geometry: running it reports that it is not in this build (see <see cref="NotHeldCommand"/>).
  /// </summary>
  [Guid("360516EA-F57A-501F-8127-C586887ECC0D")]
  public class TonguePlateCommand2 : NotHeldCommand
  {
  }
}
