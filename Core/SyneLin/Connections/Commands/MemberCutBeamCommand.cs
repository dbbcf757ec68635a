using System.Runtime.InteropServices;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Commands
{
  /// <summary>
  /// The connection library's MemberCutBeamCommand operation, registered with its data (MemberCutBeamData) so that
  /// connections and templates holding it load. No part of the program holds the operation's
  /// geometry: running it reports that it is not in this build (see <see cref="NotHeldCommand"/>).
  /// </summary>
  [Guid("990E8F6C-9B56-57F6-8E4A-42CFEB096C10")]
  public class MemberCutBeamCommand : NotHeldCommand
  {
  }
}
