using System;

namespace SyneLin.Connections.Model.Exceptions
{
  /// <summary>
  /// An error of a connection's operation whose message is shown to the user.
  /// </summary>
  public class UserVisibleException : Exception
  {
    public UserVisibleException(string message)
      : base(message)
    {
    }

    public static UserVisibleException GeneralError(string message) => new UserVisibleException(message);
  }
}
