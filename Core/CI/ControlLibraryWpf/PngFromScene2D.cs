using System.Collections.Generic;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using CI.SceneDrw2D;

namespace CI.ControlLibraryWpf
{
  /// <summary>
  /// Writes a 2D scene with its legend as a PNG picture of the given size. No renderer draws
  /// the scene's items (Core/CI/SceneDrw2D) here, so the picture is blank.
  /// </summary>
  public static class PngFromScene2D
  {
    public static void Go(Scene2D scene, Scene2D legend, WpfPresenterScene2D.StatusCoordShape status, double width, double height, Stream stream)
    {
      var bitmap = new RenderTargetBitmap((int)System.Math.Max(width, 1), (int)System.Math.Max(height, 1), 96, 96, PixelFormats.Pbgra32);
      bitmap.Render(new DrawingVisual());
      var encoder = new PngBitmapEncoder();
      encoder.Frames.Add(BitmapFrame.Create(bitmap));
      encoder.Save(stream);
    }

    public static void Go(Scene2D scene, Scene2D legend, WpfPresenterScene2D.StatusCoordShape status, IEnumerable<ISceneItem[]> leftOff, IEnumerable<ISceneItem[]> leftOn, double width, double height, Stream stream)
    {
      Go(scene, legend, status, width, height, stream);
    }
  }
}
