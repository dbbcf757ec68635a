using System.Windows.Controls;

namespace Pelvilor.Common.Combinations
{
    /// <summary>
    /// The combination editor: the structures and the combination types beside the current page,
    /// on a CombinationViewModel.
    /// </summary>
    public partial class CombinationView : UserControl
    {
        public CombinationView()
        {
            InitializeComponent();
        }
    }
}
