using System;

namespace CI.ApplicationSettings.PreDesign
{
  /// <summary>
  /// A design strategy's input that it cannot design.
  /// </summary>
  public class PDException : Exception
  {
    public PDException(string message)
      : base(message)
    {
    }
  }
}
