/*
 * Code-behind for a Telerik ribbon group laid out in XAML; the constructor just loads that markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

using Telerik.Windows.Controls;

namespace SyneLin.MprlEditor.View
{
	/// <summary>
	/// Interaction logic for ElementGroup.xaml
	/// </summary>
	public partial class ElementGroup : RadRibbonGroup
	{	
		public ElementGroup()
		{
			this.InitializeComponent();
		}
	}
}
