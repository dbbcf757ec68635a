/*
 * Builds the designer view and binds it to a new SideRailsDesignerViewModel, which receives the
 * IDialogService from the global service locator, so the locator must be configured before the
 * view is created.
 */
using System.Windows.Controls;

namespace Pelvilor.Common.SideRailsDesigner
{
	/// <summary>
	/// Interaction logic for SideRailsDesignerView.xaml
	/// </summary>
	public partial class SideRailsDesignerView : UserControl
	{
		public SideRailsDesignerView()
		{
			InitializeComponent();
			DataContext = new SideRailsDesignerViewModel(CommonServiceLocator.ServiceLocator.Current.GetInstance<IDialogService>());
		}
	}
}
