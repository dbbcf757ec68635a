/*
 * Code-behind for a report image control whose layout comes from its XAML; it fixes the height at
 * 85 and keeps the inherited 650 width.
 */
using System.Windows.Controls;

namespace Pelvilor.SideRails.Services.Report
{
    /// <summary>
    /// Interaction logic for ButtExtImage.xaml
    /// </summary>
    public partial class ButtExtImage : SameSpanImageBase
    {
        public ButtExtImage()
        {
            InitializeComponent();
        }

        public override int ImageHeigth => 85;
    }
}
