namespace Pelvilor.ClimaLoads.Views.Wind
{
    using System.Windows;
    using Pelvilor.DataModel;
    using Pelvilor.DataModel.Wind;

    /// <summary>
    /// Interaction logic for EvlatraWall.xaml.
    /// </summary>
    public partial class EvlatraWall : AbstractEvlatraView
    {
        public EvlatraWall() : base()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// These are the same A1 and B1 picks as Evlatra, but both buttons pass ViewState.Wall instead
        /// of ViewState.Facades.
        /// </summary>
        private void Confirm_Click(object sender, RoutedEventArgs e)
        {
            CloseEvlatraView(EvlatraPickModel.Longitudinal, ViewState.Wall);
        }

        private void ConfirmCross_Click(object sender, RoutedEventArgs e)
        {
            CloseEvlatraView(EvlatraPickModel.Transverse, ViewState.Wall);
        }
    }
}
