/*
 * When the control is loaded, keyboard focus moves to the first direct child of mainGrid that is
 * both focusable and enabled, and if that child is a TextBox its whole text is selected.
 */
using System.Windows;
using System.Windows.Controls;
using System.Linq;

namespace Pelvilor.Common
{
	public partial class ProjectItemView : UserControl
	{
		public ProjectItemView()
		{
			InitializeComponent();
			this.Loaded += new System.Windows.RoutedEventHandler(OnLoaded);
		}

		void OnLoaded(object sender, RoutedEventArgs e)
		{
			var el = this.mainGrid.Children.OfType<UIElement>()
				.FirstOrDefault(uel => uel.Focusable && uel.IsEnabled);
			if (el != null)
			{
				el.Focus();
				var textBox = el as TextBox;
				if (textBox != null)
				{
					textBox.SelectAll();
				}
			}
			
		}
	}
}
