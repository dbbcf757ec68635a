using Pelvilor.ClimaLoads.ViewModels.Wind;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Wind;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Pelvilor.ClimaLoads.Views
{
    public class AbstractEvlatraView : UserControl
    {
        public AbstractEvlatraView()
        {
        }

        /// <summary>
        /// Sets final picked value to a view-model from a View.
        /// </summary>
        protected void SetResultAndClose(EvlatraPickModel result)
        {
            // DataContext must be a WindLoadViewModel for the assignments below to work.
            var vm = DataContext as WindLoadViewModel;
            vm.IsAnyEvlatraPicked = true;
            // The pick is stored before the dialog result is set, so the caller can read it as
            // soon as ShowDialog returns.
            vm.GetModel().Evlatra.EvlatraPick = result;
            vm.LogEventInformationC(new Common.CLogEventInformation { EventAction = "EVENT_ID", EventLabel = vm.GetModel().Evlatra.EvlatraPick.ToString() });

            var window = Window.GetWindow(this);
            // WPF accepts DialogResult only on a window that was opened with ShowDialog.
            window.DialogResult = true;
            window.Close();
        }

        /// <summary>
        /// A wall page's pick (ViewState.Wall) is the wall pick, which the facade modules read;
        /// any other page's pick is the roof pick.
        /// </summary>
        protected void CloseEvlatraView(EvlatraPickModel result, ViewState openFrom)
        {
            if (openFrom != ViewState.Wall)
            {
                SetResultAndClose(result);
                return;
            }

            var vm = DataContext as WindLoadViewModel;
            vm.IsAnyEvlatraPicked = true;
            vm.GetModel().Evlatra.EvlatraPickWall = result;
            var window = Window.GetWindow(this);
            window.DialogResult = true;
            window.Close();
        }
    }
}
