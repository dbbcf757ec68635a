/*
 * Dialog window that closes through OK or Cancel, setting DialogResult to true or false. Before
 * closing on OK, an optional validation callback runs, and any non-empty text it returns is shown
 * as an error while the dialog stays open. Disposing drops the callback reference.
 */
using GALVENO.UI.Common.Properties;
using System;
using System.Windows;
using System.Windows.Controls;

namespace SyneLin.MprlEditor.View.Commands
{
	/// <summary>
	/// Interaction logic for MprlCommandWindow.xaml
	/// </summary>
	public partial class MprlCommandWindow : GALVENO.UI.Common.Dialogs.Metro.MetroDialogWindow, IDisposable
	{
		private Func<string> onValidateBeforeClosing;
		private bool disposed;

		public MprlCommandWindow(Func<string> onValidateBeforeClosing = null)
		{
			InitializeComponent();
			btnOK.Content = "OK";
			btnCancel.Content = AppStrings.Cancel;

			this.onValidateBeforeClosing = onValidateBeforeClosing;

		}

		private void OnCancel(object sender, RoutedEventArgs e)
		{
			DialogResult = false;
			Close();
		}
		private void OnOK(object sender, RoutedEventArgs e)
		{
			if (this.onValidateBeforeClosing is not null)
			{
				var res = this.onValidateBeforeClosing.Invoke();
				// Null or empty means valid; any other text is the error message, and returning
				// here leaves the dialog open for correction.
				if (!string.IsNullOrEmpty(res))
				{
					MessageBox.Show(this, res, Title, MessageBoxButton.OK, MessageBoxImage.Error);
					return;
				}
			}

			DialogResult = true;
		    this.Close();
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			// The flag makes repeated Dispose calls do nothing after the first.
			if (!this.disposed)
			{
				if (disposing)
				{
					// get rid of managed resources
					this.onValidateBeforeClosing = null;
				}

				this.disposed = true;
			}
		}
	}
}
