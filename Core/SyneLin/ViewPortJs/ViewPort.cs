using System;
using CI.GraphicModel;

namespace SyneLin.ViewPortJs
{
  /// <summary>
  /// Stand-in for the web (WebGL) viewer's viewport (the renderer is not here): it keeps the
  /// scenes shown in it and draws nothing; disposing it lets them go.
  /// </summary>
  public class ViewPort : Viewport, IDisposable
  {
    public void Dispose()
    {
      Clear();
    }
  }
}
