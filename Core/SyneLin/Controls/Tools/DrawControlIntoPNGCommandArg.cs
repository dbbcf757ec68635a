using System.Windows;

namespace SyneLin.Controls.Tools
{
    /// <summary>
    /// What DrawControlIntoPNGCommand draws: the control, the picture's size and its file.
    /// </summary>
    public class DrawControlIntoPNGCommandArg
    {
        public string FileName { get; set; }

        public FrameworkElement Control { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }
    }
}
