/*
 * Code-behind for a report image control whose layout comes from its XAML; it fixes the height at
 * 105 and keeps the 650 width.
 */
using System.Windows.Controls;

namespace Pelvilor.SideRails.Services.Report
{
    /// <summary>
    /// Interaction logic for ButtImage.xaml
    /// </summary>
    public partial class ButtImage : SameSpanImageBase
    {
        public ButtImage()
        {
            InitializeComponent();
        }

        public override int ImageHeigth => 105;
    }
}
