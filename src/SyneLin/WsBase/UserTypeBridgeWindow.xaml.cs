/*
 * Modal dialog that exposes a check box as IsTraffic and a text box as NameGr, and sets
 * DialogResult to true on OK and false on Cancel.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace SyneLin.WsBase
{
    /// <summary>
    /// Interaction logic for UserTypeBridgeWindow.xaml
    /// </summary>
    public partial class UserTypeBridgeWindow : SyneLin.Controls.ModalDialogBase
    {
        public UserTypeBridgeWindow()
        {
            InitializeComponent();
        }
        #region Properties
        public Boolean IsTraffic
        {
            // IsChecked is a bool?, so reading Value throws InvalidOperationException while the
            // box is in its indeterminate (null) state.
            get { return isTraffic.IsChecked.Value; }
            set { isTraffic.IsChecked = value; }
        }
        public String NameGr
        {
            get { return nameGr.Text; }
            set { nameGr.Text = value; }
        }
        #endregion
        #region VoidMethods
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }
        #endregion

    }
}
