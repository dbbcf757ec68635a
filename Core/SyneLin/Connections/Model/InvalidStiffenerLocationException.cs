using System;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// The error of a stiffener that cannot be placed where it is asked for.
  /// </summary>
  public class InvalidStiffenerLocationException : Exception
  {
    public InvalidStiffenerLocationException(string message)
      : base(message)
    {
    }
  }
}
