using System.Windows;

namespace StructuralModelTools
{
  /// <summary>
  /// Rectangles made regular.
  /// </summary>
  public static class RectExt
  {
    /// <summary>Leaves an empty rectangle empty (at the origin); a regular one as it is.</summary>
    public static void Normalize(ref Rect rect)
    {
      if (rect.IsEmpty)
      {
        rect = new Rect(0, 0, 0, 0);
      }
    }
  }
}
