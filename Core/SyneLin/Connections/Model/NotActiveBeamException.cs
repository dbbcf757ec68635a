using System;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// The error of an operation on a member that is not active in the connection (a warning to the user).
  /// </summary>
  public class NotActiveBeamException : Exception
  {
    public NotActiveBeamException(string message)
      : base(message)
    {
    }
  }
}
