using System;

namespace SyneLin.Connections.Commands
{
  /// <summary>
  /// Makes the commands' errors.
  /// </summary>
  public static class ExceptionFactory
  {
    public static InvalidOperationException CreateInvalidOperationException(string message) => new InvalidOperationException(message);
  }
}
