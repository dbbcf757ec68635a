using System.Runtime.InteropServices;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Commands
{
  /// <summary>
  /// The connection library's MemberAddedMemberCommand operation, registered with its data (MemberAddedMemberData) so that
  /// connections and templates holding it load. No part of the program holds the operation's
  /// geometry: running it reports that it is not in this build (see <see cref="NotHeldCommand"/>).
  /// </summary>
  [Guid("4D17DA7F-239D-5C4C-8CD5-DF2B9E28B3EB")]
  public class MemberAddedMemberCommand : NotHeldCommand
  {
  }
}
