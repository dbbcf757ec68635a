/*
 * Code-behind for a view whose two buttons close it through CloseEvlatraView, one with the
 * Longitudinal pick and the other with Transverse, both tagged ViewState.Facades.
 */
namespace Pelvilor.ClimaLoads.Views.Wind
{
    using System.Windows;
    using Pelvilor.DataModel;
    using Pelvilor.DataModel.Wind;

    public partial class Evlatra : AbstractEvlatraView
    {
        public Evlatra() : base()
        {
            InitializeComponent();
        }

        private void Confirm_Click(object sender, RoutedEventArgs e)
        {
            this.CloseEvlatraView(EvlatraPickModel.Longitudinal, ViewState.Facades);

        }

        private void ConfirmCross_Click(object sender, RoutedEventArgs e)
        {
            this.CloseEvlatraView(EvlatraPickModel.Transverse, ViewState.Facades);
        }
    }
}
