using System.Runtime.InteropServices;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Commands
{
  /// <summary>
  /// The connection library's MemberGeneralWeldCommand operation, registered with its data (MemberGeneralWeldData) so that
  /// connections and templates holding it load. No part of the program holds the operation's
  /// geometry: running it reports that it is not in this build (see <see cref="NotHeldCommand"/>).
  /// </summary>
  [Guid("5E00FA88-7E08-5EA2-B759-4C0AF3E6FB10")]
  public class MemberGeneralWeldCommand : NotHeldCommand
  {
  }
}
