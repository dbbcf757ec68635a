/*
 * Modal dialog that hosts a WsLibItemVM. The OK button follows the view model's ActionCommand, and
 * closing the dialog runs that command with "OK" or "Cancel" before reporting the result to the
 * caller's callback.
 */
namespace SyneLin.WsLib
{
    using System;
    using System.Windows;
    using System.Windows.Controls;

    using SyneLin.Controls;
    using PrideZa.Common;
    using SyneLin.Common;

    /// <summary>
    /// Interaction logic for WsLibItemDialog.xaml
    /// </summary>
    public partial class WsLibItemDialog : ModalDialogWindow
    {
        Action<bool> myCallBack;

        public WsLibItemDialog(WsLibItemVM vm, Action<bool> callback)
        {
            this.myCallBack = callback;

            InitializeComponent();

            this.DataContext = vm;
            vm.ActionCommand.CanExecuteChanged += this.ActionCommand_CanExecuteChanged;
			base.OnResult += this.WsLibItemDialog_OnResult;

			this.MinHeight = 550;
			this.MinWidth = 950;
		}

		/// <summary>
		/// Runs the command first, so the view model has handled OK or Cancel before myCallBack
		/// sees the same outcome; a null DialogResult counts as cancel.
		/// </summary>
		void WsLibItemDialog_OnResult(object sender, bool? result)
		{
            ((WsLibItemVM)DataContext).ActionCommand.Execute(base.DialogResult == true ? "OK" : "Cancel");

			// Callback used by DisplayRequest
			if (this.myCallBack != null)
			{
				this.myCallBack(base.DialogResult == true);
			}
		}

        #region EventHandlers

        private void ActionCommand_CanExecuteChanged(object sender, EventArgs e)
        {
            // Re-queried each time the command signals a change, so OK is clickable only while
            // "OK" can execute.
            this.OKButton.IsEnabled = ((WsLibItemVM)DataContext).ActionCommand.CanExecute("OK");
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        /// <summary>
        /// Handed to the view model on load. A request to hide closes the dialog as cancelled,
        /// while true does nothing.
        /// </summary>
        private void OnShowDialog(bool bShow)
        {
            if (bShow == false)
            {
                this.DialogResult = false;
            }
        }

        /// <summary>
        /// The view model receives OnShowDialog only once the window has loaded, not in the
        /// constructor.
        /// </summary>
        private void myDialog_Loaded(object sender, RoutedEventArgs e)
        {
            ((WsLibItemVM)this.DataContext).Initialize(OnShowDialog, null);
        }
        #endregion // EventHandlers
    }
}
