using System.Runtime.InteropServices;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Commands
{
  /// <summary>
  /// The connection library's CreateBasePlateAnchoring operation, registered with its data (BasePlateAnchoringData) so that
  /// connections and templates holding it load. No part of the program holds the operation's
  /// geometry: running it reports that it is not in this build (see <see cref="NotHeldCommand"/>).
  /// </summary>
  [Guid("423FFA92-3747-528A-90B4-36C7B19545DB")]
  public class CreateBasePlateAnchoring : NotHeldCommand
  {
  }
}
