namespace SyneLin.Connections.Services
{
  /// <summary>
  /// The messages of the connection operations' errors.
  /// </summary>
  public enum ErrorMessages
  {
    FunctionAparamNotOfTheTypeError
  }
}
