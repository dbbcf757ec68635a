using System.IO;
using CI.Common.Tools;

namespace SyneLin.Controls.Tools
{
    /// <summary>
    /// Draws a control at the given size into a PNG file.
    /// </summary>
    public static class DrawControlIntoPNGCommand
    {
        public static void Execute(DrawControlIntoPNGCommandArg arg)
        {
            using (var stream = File.Create(arg.FileName))
            {
                BitmapFactory.WritePNG(arg.Control, stream, arg.Width, arg.Height);
            }
        }
    }
}
