using System.Runtime.InteropServices;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Commands
{
  /// <summary>
  /// The connection library's CreateBasePlateCommand operation, registered with its data (BasePlateData) so that
  /// connections and templates holding it load. No part of the program holds the operation's
  /// geometry: running it reports that it is not in this build (see <see cref="NotHeldCommand"/>).
  /// </summary>
  [Guid("EAD93A8B-8559-5264-B93F-D4F3BDB7DC00")]
  public class CreateBasePlateCommand : NotHeldCommand
  {
  }
}
