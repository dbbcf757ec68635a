/*
 * Code-behind for a Telerik ribbon group whose contents are defined in XAML; the constructor only
 * loads that markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

using Telerik.Windows.Controls;

namespace SyneLin.MprlEditor.View
{
	/// <summary>
	/// Interaction logic for ContainerGroup.xaml
	/// </summary>
	public partial class ContainerGroup : RadRibbonGroup
	{	
		public ContainerGroup()
		{
			this.InitializeComponent();
		}
	}
}
