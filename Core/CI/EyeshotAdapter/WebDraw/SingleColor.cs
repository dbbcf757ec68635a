using System.Windows.Media;

namespace CI.EyeshotAdapter.WebDraw
{
  /// <summary>
  /// The one colour a group of the web viewer's drawing is drawn in.
  /// </summary>
  public class SingleColor
  {
    public SingleColor(Color color)
    {
      Color = color;
    }

    public Color Color { get; }
  }
}
