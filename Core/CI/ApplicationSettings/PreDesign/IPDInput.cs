namespace CI.ApplicationSettings.PreDesign
{
  /// <summary>
  /// The input of a design strategy: the operation's parameters it designs.
  /// </summary>
  public interface IPDInput
  {
    object ConnectionInput { get; }

    /// <summary>The operation's parameters, made when the connection has none yet.</summary>
    object FindOrCreateParameters();

    /// <summary>The connection the operation belongs to.</summary>
    SyneLin.Connections.Model.IConnectionModel GetConnectionData();

    /// <summary>The design code the connection is designed to.</summary>
    SyneLin.WsLibCssService.CodeType GetCodeType();
  }
}
