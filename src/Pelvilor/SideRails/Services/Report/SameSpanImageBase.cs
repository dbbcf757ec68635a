/*
 * Base for report image controls: each subclass supplies a fixed height, and all share a width of
 * 650.
 */
using System.Windows.Controls;

namespace Pelvilor.SideRails.Services.Report
{
    public abstract class SameSpanImageBase : UserControl
    {
        public abstract int ImageHeigth { get; }
        public int ImageWidth => 650;
    }
}
