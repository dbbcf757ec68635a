using System.Runtime.InteropServices;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Commands
{
  /// <summary>
  /// The connection library's MemberOpeningCommand operation, registered with its data (MemberOpeningData) so that
  /// connections and templates holding it load. No part of the program holds the operation's
  /// geometry: running it reports that it is not in this build (see <see cref="NotHeldCommand"/>).
  /// </summary>
  [Guid("C3DCE7CC-1D95-5A20-B7D2-A2B47FF2B9C4")]
  public class MemberOpeningCommand : NotHeldCommand
  {
  }
}
