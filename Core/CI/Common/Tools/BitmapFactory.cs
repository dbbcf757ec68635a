using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Microsoft.Win32;

namespace CI.Common.Tools
{
  /// <summary>
  /// Saves a control as a PNG picture.
  /// </summary>
  public static class BitmapFactory
  {
    /// <summary>
    /// Asks for a PNG file, named <paramref name="initialName"/> at first, and saves the control into it at its shown size.
    /// </summary>
    public static void DlgBitmapFile(FrameworkElement element, string initialName)
    {
      var dialog = new SaveFileDialog { FileName = initialName, DefaultExt = ".png", Filter = "PNG files (*.png)|*.png" };
      if (dialog.ShowDialog() != true)
      {
        return;
      }

      using (var stream = File.Create(dialog.FileName))
      {
        WritePNG(element, stream, (int)element.ActualWidth, (int)element.ActualHeight);
      }
    }

    /// <summary>
    /// Lays the control out at the given size and writes it to the stream as a PNG picture.
    /// </summary>
    public static void WritePNG(FrameworkElement element, Stream stream, int width, int height)
    {
      element.Measure(new Size(width, height));
      element.Arrange(new Rect(0, 0, width, height));
      element.UpdateLayout();
      var bitmap = new RenderTargetBitmap(width, height, 96, 96, PixelFormats.Pbgra32);
      bitmap.Render(element);
      var encoder = new PngBitmapEncoder();
      encoder.Frames.Add(BitmapFrame.Create(bitmap));
      encoder.Save(stream);
    }
  }
}
