using System.Runtime.InteropServices;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Commands
{
  /// <summary>
  /// The connection library's MemberLatTorRestraintCommand operation, registered with its data (MemberLatTorRestraintData) so that
  /// connections and templates holding it load. No part of the program holds the operation's
  /// geometry: running it reports that it is not in this build (see <see cref="NotHeldCommand"/>).
  /// </summary>
  [Guid("07E95B1D-F17A-5EF6-9E78-89936AFB1D19")]
  public class MemberLatTorRestraintCommand : NotHeldCommand
  {
  }
}
