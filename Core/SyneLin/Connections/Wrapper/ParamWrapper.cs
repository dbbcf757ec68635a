using SyneLin.Connections.Data;

namespace SyneLin.Connections.Wrapper
{
  /// <summary>
  /// The parameters an operation's data makes for a model: the data with the script engine of the
  /// model it runs on.
  /// </summary>
  public abstract class ParamWrapper<T> : ICommandData<T>, IConnectionPartData
    where T : ConnectionCmdData
  {
    protected ParamWrapper(IConnectionScriptEngine engine, T data)
    {
      Engine = engine;
      CommandData = data;
    }

    public IConnectionScriptEngine Engine { get; }

    public T CommandData { get; }

    public int OperationId { get => CommandData.OperationId; set => CommandData.OperationId = value; }

    public string Name => CommandData.Name;
  }
}
