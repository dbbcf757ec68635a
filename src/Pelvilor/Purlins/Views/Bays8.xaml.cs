using System.Collections.Generic;
using System.Linq;
using Pelvilor.Purlins.ViewModels;
namespace Pelvilor.Purlins.Views
{
	public class Bays8 : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector
	{
		private System.Windows.FrameworkElement[] guideLines;

		internal System.Windows.Controls.Grid LayoutGrid;

		internal Pelvilor.Common.NumberBox FirstSpanInput;

		internal Pelvilor.Common.NumberBox SecondSpanInput;

		internal Pelvilor.Common.NumberBox ThirdSpanInput;

		internal Pelvilor.Common.NumberBox FourthSpanInput;

		internal Pelvilor.Common.NumberBox FifthSpanInput;

		internal Pelvilor.Common.NumberBox SixthSpanInput;

		internal Pelvilor.Common.NumberBox SeventhSpanInput;

		internal Pelvilor.Common.NumberBox EighthSpanInput;

		internal System.Windows.Shapes.Line GuideLine1;

		internal System.Windows.Shapes.Line GuideLine2;

		internal System.Windows.Shapes.Line GuideLine3;

		internal System.Windows.Shapes.Line GuideLine4;

		internal System.Windows.Shapes.Line GuideLine5;

		internal System.Windows.Shapes.Line GuideLine6;

		internal System.Windows.Shapes.Line GuideLine7;

		internal System.Windows.Shapes.Line GuideLine8;

		internal Pelvilor.Common.NumberBox LeftOverlapInput;

		internal Pelvilor.Common.NumberBox RightOverlapInput;

		private bool _contentLoaded;

		private int currentSpanCount = 8;

		public Bays8()
		{
			this.InitializeComponent();
			base.DataContextChanged += new System.Windows.DependencyPropertyChangedEventHandler(this.OnDataContextChanged);
			this.guideLines = new System.Windows.FrameworkElement[]
			{
				this.GuideLine2,
				this.GuideLine3,
				this.GuideLine4,
				this.GuideLine5,
				this.GuideLine6,
				this.GuideLine7
			};
			if (Pelvilor.Common.CommandLineArgs.Contains(Instances.StringTable.DecodeString(585)))
			{
				this.ApplySpanLimits();
			}
		}

		private void ApplySpanLimits()
		{
			Pelvilor.Common.NumberBox[] source = new Pelvilor.Common.NumberBox[]
			{
				this.FirstSpanInput,
				this.SecondSpanInput,
				this.ThirdSpanInput,
				this.FourthSpanInput,
				this.FifthSpanInput,
				this.SixthSpanInput,
				this.SeventhSpanInput,
				this.EighthSpanInput
			};
			if (!Pelvilor.Common.CommandLineArgs.Contains(Instances.StringTable.DecodeString(585)))
			{
				foreach (Pelvilor.Common.NumberBox numberBox in source)
				{
					numberBox.Minimum = 4.0;
					numberBox.Maximum = 20.0;
				}
			}
			else
			{
				foreach (Pelvilor.Common.NumberBox numberBox2 in source)
				{
					numberBox2.Minimum = 0.05;
					numberBox2.Maximum = 30.0;
				}
			}
			this.LeftOverlapInput.Maximum = 3.0;
			this.RightOverlapInput.Maximum = 3.0;
			IEnumerator<Pelvilor.Common.NumberBox> enumerator3 = (from c in this.LayoutGrid.Children.OfType<BayOverlapsGrid>()
			from box in c.Children.OfType<Pelvilor.Common.NumberBox>()
			select box).GetEnumerator();
			try
			{
				while (enumerator3.MoveNext())
				{
					enumerator3.Current.Maximum = 3.0;
				}
			}
			finally
			{
				if (enumerator3 != null)
				{
					enumerator3.Dispose();
				}
			}
		}

		internal System.Windows.Controls.Grid GetLayoutGrid()
		{
			return this.LayoutGrid;
		}

		private void UpdateSpanLayout(int spanCount, System.Windows.Controls.Grid grid, System.Collections.Generic.IList<System.Windows.FrameworkElement> guideLines)
		{
			if (this.currentSpanCount == spanCount)
			{
				return;
			}
			List<int> list = new List<int>(spanCount);
			list.Add(2);
			List<int> list2 = new List<int>(8 - spanCount);
			int i = 1;
			while (i < 8)
			{
				if ((spanCount % 2 == 1 && i == spanCount / 2 + 1) || (spanCount % 2 == 0 && i == spanCount / 2))
				{
					list2.AddRange(System.Linq.Enumerable.Range(i + 2, 8 - spanCount));
					i += 8 - spanCount;
				}
				list.Add(i + 2);
				i++;
			}
			System.Windows.Controls.ColumnDefinitionCollection columnDefinitions = grid.ColumnDefinitions;
			int j;
			for (j = 3; j < 9; j++)
			{
				System.Windows.Controls.ColumnDefinition columnDefinition = columnDefinitions[j];
				if (list2.Contains(j))
				{
					columnDefinition.Width = new System.Windows.GridLength(0.0);
				}
				else
				{
					columnDefinition.Width = new System.Windows.GridLength(28.0, System.Windows.GridUnitType.Star);
				}
			}
			foreach (object obj in grid.Children)
			{
				System.Windows.UIElement uielement = (System.Windows.UIElement)obj;
				int column = System.Windows.Controls.Grid.GetColumn(uielement);
				if (list.Contains(column))
				{
					uielement.Visibility = System.Windows.Visibility.Visible;
				}
				else if (list2.Contains(column))
				{
					uielement.Visibility = System.Windows.Visibility.Collapsed;
				}
			}
			System.Windows.Style style = base.TryFindResource(Instances.StringTable.DecodeString(3877)) as System.Windows.Style;
			System.Windows.Style style2 = base.TryFindResource(Instances.StringTable.DecodeString(3906)) as System.Windows.Style;
			int num = 0;
			for (int k = 0; k < guideLines.Count; k++)
			{
				if (guideLines[k].Visibility == System.Windows.Visibility.Visible)
				{
					guideLines[k].Style = ((num++ % 2 == 0) ? style2 : style);
				}
			}
			this.GuideLine8.Style = (base.TryFindResource((spanCount % 2 == 1) ? Instances.StringTable.DecodeString(3966) : Instances.StringTable.DecodeString(3935)) as System.Windows.Style);
			this.currentSpanCount = spanCount;
		}

		private void OnDataContextChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
		{
			VariableSpanDataViewModel variableSpanDataViewModel = e.OldValue as VariableSpanDataViewModel;
			if (variableSpanDataViewModel != null)
			{
				variableSpanDataViewModel.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this.OnViewModelPropertyChanged);
			}
			VariableSpanDataViewModel variableSpanDataViewModel2 = e.NewValue as VariableSpanDataViewModel;
			if (variableSpanDataViewModel2 != null)
			{
				variableSpanDataViewModel2.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.OnViewModelPropertyChanged);
				this.UpdateSpanLayout(variableSpanDataViewModel2.NumberOfBays, this.LayoutGrid, this.guideLines);
			}
		}

		private void OnViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (e.PropertyName == Instances.StringTable.DecodeString(3997))
			{
				int num = (sender as VariableSpanDataViewModel).NumberOfBays;
				this.UpdateSpanLayout(num, this.LayoutGrid, this.guideLines);
			}
		}

		[System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "9.0.10.0")]
		[System.Diagnostics.DebuggerNonUserCode]
		public void InitializeComponent()
		{
			if (this._contentLoaded)
			{
				return;
			}
			this._contentLoaded = true;
			System.Uri resourceLocator = new System.Uri(Instances.StringTable.DecodeString(4022), System.UriKind.Relative);
			System.Windows.Application.LoadComponent(this, resourceLocator);
		}

		[System.Diagnostics.DebuggerNonUserCode]
		[System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "9.0.10.0")]
		internal System.Delegate CreateEventHandler(System.Type delegateType, string handler)
		{
			return System.Delegate.CreateDelegate(delegateType, this, handler);
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Diagnostics.DebuggerNonUserCode]
		[System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "9.0.10.0")]
		void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
		{
			switch (connectionId)
			{
			case 1:
				this.LayoutGrid = (System.Windows.Controls.Grid)target;
				return;
			case 2:
				this.FirstSpanInput = (Pelvilor.Common.NumberBox)target;
				return;
			case 3:
				this.SecondSpanInput = (Pelvilor.Common.NumberBox)target;
				return;
			case 4:
				this.ThirdSpanInput = (Pelvilor.Common.NumberBox)target;
				return;
			case 5:
				this.FourthSpanInput = (Pelvilor.Common.NumberBox)target;
				return;
			case 6:
				this.FifthSpanInput = (Pelvilor.Common.NumberBox)target;
				return;
			case 7:
				this.SixthSpanInput = (Pelvilor.Common.NumberBox)target;
				return;
			case 8:
				this.SeventhSpanInput = (Pelvilor.Common.NumberBox)target;
				return;
			case 9:
				this.EighthSpanInput = (Pelvilor.Common.NumberBox)target;
				return;
			case 10:
				this.GuideLine1 = (System.Windows.Shapes.Line)target;
				return;
			case 11:
				this.GuideLine2 = (System.Windows.Shapes.Line)target;
				return;
			case 12:
				this.GuideLine3 = (System.Windows.Shapes.Line)target;
				return;
			case 13:
				this.GuideLine4 = (System.Windows.Shapes.Line)target;
				return;
			case 14:
				this.GuideLine5 = (System.Windows.Shapes.Line)target;
				return;
			case 15:
				this.GuideLine6 = (System.Windows.Shapes.Line)target;
				return;
			case 16:
				this.GuideLine7 = (System.Windows.Shapes.Line)target;
				return;
			case 17:
				this.GuideLine8 = (System.Windows.Shapes.Line)target;
				return;
			case 18:
				this.LeftOverlapInput = (Pelvilor.Common.NumberBox)target;
				return;
			case 19:
				this.RightOverlapInput = (Pelvilor.Common.NumberBox)target;
				return;
			default:
				this._contentLoaded = true;
				return;
			}
		}
	}
	public sealed class BayOverlapsGrid : System.Windows.Controls.Grid
	{
		public BayOverlapsGrid()
		{
			base.Margin = new System.Windows.Thickness(2.0, 0.0, 2.0, 0.0);
			ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition
			{
				Width = System.Windows.GridLength.Auto
			});
			ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition
			{
				Width = new System.Windows.GridLength(1.0, System.Windows.GridUnitType.Star)
			});
			ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition
			{
				Width = System.Windows.GridLength.Auto
			});
		}

		protected override void OnVisualChildrenChanged(System.Windows.DependencyObject visualAdded, System.Windows.DependencyObject visualRemoved)
		{
			base.OnVisualChildrenChanged(visualAdded, visualRemoved);
			if (base.VisualChildrenCount == 2)
			{
				Pelvilor.Purlins.Views.BayOverlapsGrid.SetColumn(visualAdded as System.Windows.UIElement, 2);
			}
		}
	}
	public sealed class OverlapTypeNameConverter : System.Windows.Data.IValueConverter
	{
		private static System.Windows.Data.IValueConverter instance = null;

		public static System.Windows.Data.IValueConverter Instance
		{
			get
			{
				System.Windows.Data.IValueConverter converter;
				if ((converter = Pelvilor.Purlins.Views.OverlapTypeNameConverter.instance) == null)
				{
					converter = (Pelvilor.Purlins.Views.OverlapTypeNameConverter.instance = new OverlapTypeNameConverter());
				}
				return converter;
			}
		}

		public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			return value.ToString()[0];
		}

		public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new System.NotSupportedException();
		}
	}
}
