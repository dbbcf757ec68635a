/*
 * Builds the same-span module view and, only when the command-line arguments contain the
 * start-optimization switch, adds a top-aligned horizontal row of two buttons to buttonPanel. Both
 * buttons run the same StartOptimizationSameSpan command and differ only in the bay type they
 * pass.
 */
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using CI.SceneDrw2D;
using Pelvilor.CalcController.Purlins;
using CommonServiceLocator;
using Pelvilor.Common.Scene;
using Pelvilor.DataModel;
using Pelvilor.Purlins;
using Pelvilor.Resources;
using Button = System.Windows.Controls.Button;
using Orientation = System.Windows.Controls.Orientation;
using Grid = System.Windows.Controls.Grid;
using StackPanel = System.Windows.Controls.StackPanel;
using CommandLineArgs = Pelvilor.Common.CommandLineArgs;


namespace Pelvilor.Purlins.Views
{
	/// <summary>
	/// Represents the same span view.
	/// </summary>
	public partial class SameSpanView : Pelvilor.Common.ModuleViewBase
	{
		/// <summary>
		/// Standard constructor.
		/// </summary>
		/// <param name="serviceLocator">Dependency injection factory.</param>
		public SameSpanView(IServiceLocator serviceLocator)
		{
			InitializeComponent();
			// Runs after InitializeComponent, so the XAML-named elements, including buttonPanel
			// used below, already exist.
			base.Initialize(serviceLocator);

			if (CommandLineArgs.Contains(LocalStrings.c_buttonStartOptimization))
			{
				var buttonHeb = new Button()
				{
					Content = "HEB Optimization"
				};
				// The binding has no explicit source, so it resolves against the button's
				// inherited DataContext once the button joins the visual tree.
				buttonHeb.SetBinding(ButtonBase.CommandProperty, new Binding("StartOptimizationSameSpan"));
				buttonHeb.CommandParameter = DataModel.BayType.Heb;
				var buttonButt = new Button()
				{
					Content = "Butt Optimization"
				};
				var _ = buttonButt.SetBinding(ButtonBase.CommandProperty, new Binding("StartOptimizationSameSpan"));
				buttonButt.CommandParameter = DataModel.BayType.Butt;

				var stack = new StackPanel()
				{
					Orientation = Orientation.Horizontal,
					Margin = new Thickness(0, 0, 0, 0),
					VerticalAlignment = VerticalAlignment.Top
				};
				stack.Children.Add(buttonHeb);
				stack.Children.Add(buttonButt);
				// Without the switch this code adds nothing to buttonPanel.
				buttonPanel.Children.Add(stack);
			}

		}
	}


}
