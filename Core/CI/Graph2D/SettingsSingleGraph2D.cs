using System.Windows.Media;

namespace CI.Graph2D
{
    /// <summary>
    /// Settings of one graph axe: its colours, name, unit converter and value multiple.
    /// </summary>
    public class SettingsSingleGraph2D
    {
        public Color ColorBlue { get; set; }
        public Color ColorSalmon { get; set; }
        public string Name { get; set; }
        public object Unit { get; set; }
        public double Multiple { get; set; } = 1;
    }
}
