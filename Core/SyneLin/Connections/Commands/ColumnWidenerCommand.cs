using System.Runtime.InteropServices;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Commands
{
  /// <summary>
  /// The connection library's ColumnWidenerCommand operation, registered with its data (ColumnWidenerData) so that
  /// connections and templates holding it load. No part of the program holds the operation's
  /// geometry: running it reports that it is not in this build (see <see cref="NotHeldCommand"/>).
  /// </summary>
  [Guid("84044623-36DB-54C2-822E-4F10B81AE63D")]
  public class ColumnWidenerCommand : NotHeldCommand
  {
  }
}
