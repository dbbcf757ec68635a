using System.Runtime.InteropServices;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Commands
{
  /// <summary>
  /// The connection library's CreateSpliceCommand operation, registered with its data (SpliceData) so that
  /// connections and templates holding it load. No part of the program holds the operation's
  /// geometry: running it reports that it is not in this build (see <see cref="NotHeldCommand"/>).
  /// </summary>
  [Guid("7CD550DB-7777-5A51-9504-4EC46C4A9717")]
  public class CreateSpliceCommand : NotHeldCommand
  {
  }
}
