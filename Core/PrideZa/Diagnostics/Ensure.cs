using System;

namespace PrideZa.Diagnostics
{
  /// <summary>
  /// Checks of the state a method needs: each throws when it does not hold.
  /// </summary>
  public static class Ensure
  {
    public static void ReferenceNotNull(object reference, string message)
    {
      if (reference == null)
      {
        throw new NullReferenceException(message);
      }
    }
  }
}
