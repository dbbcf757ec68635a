using System;

namespace CI.Common
{
  /// <summary>
  /// An error of the program's computing whose message is shown to the user.
  /// </summary>
  public class IdeaException : Exception
  {
    public IdeaException(string message)
      : base(message)
    {
    }

    public IdeaException(string message, Exception innerException)
      : base(message, innerException)
    {
    }
  }
}
