using System.Runtime.InteropServices;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Commands
{
  /// <summary>
  /// The connection library's MemberCutPlateCommand operation, registered with its data (MemberCutPlateData) so that
  /// connections and templates holding it load. No part of the program holds the operation's
  /// geometry: running it reports that it is not in this build (see <see cref="NotHeldCommand"/>).
  /// </summary>
  [Guid("6A26E0FD-4E6D-50E9-B10D-644F61CC8BD3")]
  public class MemberCutPlateCommand : NotHeldCommand
  {
  }
}
