using System.Drawing;

namespace ConModeler.Tools
{
    /// <summary>
    /// Bitmap tools of the connection editor.
    /// </summary>
    public static class BitmapHelper
    {
        /// <summary>
        /// A copy of the bitmap scaled to the size given; the source is left as it is.
        /// </summary>
        public static Bitmap ResizeBitmap(Bitmap bitmap, Size size)
        {
            return new Bitmap(bitmap, size);
        }
    }
}
