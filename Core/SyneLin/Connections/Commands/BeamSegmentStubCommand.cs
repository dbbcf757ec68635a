using System.Runtime.InteropServices;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Commands
{
  /// <summary>
  /// The connection library's BeamSegmentStubCommand operation, registered with its data (BeamSegmentStubData) so that
  /// connections and templates holding it load. No part of the program holds the operation's
  /// geometry: running it reports that it is not in this build (see <see cref="NotHeldCommand"/>).
  /// </summary>
  [Guid("E40A8D50-125E-5D22-8403-E6F08ED4A792")]
  public class BeamSegmentStubCommand : NotHeldCommand
  {
  }
}
