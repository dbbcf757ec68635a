namespace SyneLin.Connections.Services
{
  /// <summary>
  /// The texts of the connection operations' messages.
  /// </summary>
  public static class Application
  {
    public static string GetString(ErrorMessages message)
    {
      switch (message)
      {
        case ErrorMessages.FunctionAparamNotOfTheTypeError:
          return "The operation's parameter is not of the type it takes.";
        default:
          return message.ToString();
      }
    }
  }
}
