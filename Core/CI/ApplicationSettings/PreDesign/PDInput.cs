using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.WsLibCssService;

namespace CI.ApplicationSettings.PreDesign
{
  /// <summary>
  /// The input of a design strategy: the parameters of the operation it designs, in its connection,
  /// to a design code.
  /// </summary>
  public class PDInput : IPDInput
  {
    private readonly IConnectionModel connection;
    private readonly CodeType codeType;

    public PDInput(IConnectionModel connection, object parameters, CodeType codeType)
    {
      this.connection = connection;
      ConnectionInput = parameters;
      this.codeType = codeType;
    }

    public object ConnectionInput { get; }

    /// <summary>The parameters the connection keeps for the operation, else the ones given.</summary>
    public object FindOrCreateParameters() => ConnectionInput is ICommandData<ConnectionCmdData> data
      && connection.Params.TryGetValue(data.CommandData.OperationId, out object kept) ? kept : ConnectionInput;

    public IConnectionModel GetConnectionData() => connection;

    public CodeType GetCodeType() => codeType;
  }
}
