using System.Runtime.InteropServices;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Commands
{
  /// <summary>
  /// The connection library's MemberLongStiffenerCommand operation, registered with its data (MemberLongitudinalStiffenerData) so that
  /// connections and templates holding it load. No part of the program holds the operation's
  /// geometry: running it reports that it is not in this build (see <see cref="NotHeldCommand"/>).
  /// </summary>
  [Guid("01CDE480-7CD0-5BC8-899C-096FD99F4888")]
  public class MemberLongStiffenerCommand : NotHeldCommand
  {
  }
}
