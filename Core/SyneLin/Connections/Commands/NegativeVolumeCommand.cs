using System.Runtime.InteropServices;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Commands
{
  /// <summary>
  /// The connection library's NegativeVolumeCommand operation, registered with its data (NegativeVolumeData) so that
  /// connections and templates holding it load. No part of the program holds the operation's
  /// geometry: running it reports that it is not in this build (see <see cref="NotHeldCommand"/>).
  /// </summary>
  [Guid("E38A6754-A058-5D7B-BB28-2A7221D612EE")]
  public class NegativeVolumeCommand : NotHeldCommand
  {

    /// <summary>Runs the operation with the script engine's context.</summary>
    public object Execute(IConnectionScriptEngine engine, object param, IConnectionModel model) => ExecuteCommand(engine.Context, param, model);
  }
}
