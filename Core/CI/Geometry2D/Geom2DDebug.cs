using System.Collections.Generic;

namespace CI.Geometry2D
{
  /// <summary>
  /// Collects 2D shapes with a colour name while a computation runs, so that its steps can be
  /// looked at afterwards.
  /// </summary>
  public static class Geom2DDebug
  {
    public const string Red = "Red";

    public const string Blue = "Blue";

    public const string Cyan = "Cyan";

    /// <summary>The shapes collected, with their colours (the last 100 kept).</summary>
    public static List<KeyValuePair<object, string>> Shapes { get; } = new List<KeyValuePair<object, string>>();

    public static void Add(object shape, string colour)
    {
      lock (Shapes)
      {
        Shapes.Add(new KeyValuePair<object, string>(shape, colour));
        if (Shapes.Count > 100)
        {
          Shapes.RemoveAt(0);
        }
      }
    }
  }
}
