using System.Windows.Controls;

namespace Pelvilor.SideRails.Services.Report
{
    /// <summary>
    /// Interaction logic for SleevedImage.xaml
    /// </summary>
    public partial class SleevedImage : SameSpanImageBase
    {
        public SleevedImage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Height of this image. The width is the shared 650 from the base.
        /// </summary>
        public override int ImageHeigth => 105;
    }
}
