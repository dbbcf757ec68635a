using System.Runtime.InteropServices;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Commands
{
  /// <summary>
  /// The connection library's MemberTranStiffenerCommand operation, registered with its data (MemberTransversalStiffenerData) so that
  /// connections and templates holding it load. No part of the program holds the operation's
  /// geometry: running it reports that it is not in this build (see <see cref="NotHeldCommand"/>).
  /// </summary>
  [Guid("0AD91889-0EDC-535A-A79E-A0B6AD0E6B76")]
  public class MemberTranStiffenerCommand : NotHeldCommand
  {
  }
}
