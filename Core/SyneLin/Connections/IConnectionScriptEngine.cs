using System;
using System.Collections.Generic;
using SyneLin.Connections.Model;

namespace SyneLin.Connections
{
  /// <summary>
  /// Runs scripts on a connection model and reads values from it by their paths.
  /// </summary>
  public interface IConnectionScriptEngine : IDisposable
  {
    IScriptExecutionContext Context { get; }

    IScriptExecutionContext ScriptContext => Context;

    /// <summary>Runs the script's statements on the model in the engine's context.</summary>
    IConnectionModel Execute(string actionScript) => Execute(Context, actionScript);

    IConnectionModel Model { get; set; }

    /// <summary>The value of the script (an expression) over the model.</summary>
    object Evaluate(string script);

    /// <summary>Runs the script's statements on the model and gives the model back.</summary>
    IConnectionModel Execute(IScriptExecutionContext context, string actionScript);

    object GetValueFromModel(string script);

    IEnumerable<T> GetArrayFromModel<T>(string script);
  }
}
