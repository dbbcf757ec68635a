using System.IO;
using System.Windows.Media.Imaging;

namespace CI.ControlLibraryWpf
{
  /// <summary>
  /// Pictures of the workspace services as bytes.
  /// </summary>
  public static class WsPictureHelper
  {
    /// <summary>
    /// The bitmap as the bytes of a PNG picture.
    /// </summary>
    public static byte[] BitmapImageToMemoryStream(BitmapImage image)
    {
      var encoder = new PngBitmapEncoder();
      encoder.Frames.Add(BitmapFrame.Create(image));
      using (var stream = new MemoryStream())
      {
        encoder.Save(stream);
        return stream.ToArray();
      }
    }
  }
}
