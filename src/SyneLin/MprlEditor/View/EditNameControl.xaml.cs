/*
 * User control built from XAML that holds host-settable item and instance slots; its edit contract
 * is fixed, with no clone, Commit always returning true and Cancel doing nothing.
 */
using System.Windows;
using System.Windows.Controls;

namespace SyneLin.MprlEditor.View
{
	/// <summary>
	/// Interaction logic for EditNameControl.xaml
	/// </summary>
	public partial class EditNameControl : UserControl
	{
		public EditNameControl()
		{
			InitializeComponent();
		}

		public object PresentedModelItem
		{
			get;
			set;
		}

		public object PresentedInstance
		{
			get;
			set;
		}
		public bool WorkWithClone
		{
			get { return false; }
		}

		public bool Commit()
		{
			return true;
		}

		public void Cancel()
		{
		}
	}
}
