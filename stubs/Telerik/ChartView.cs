// Stand-in for Telerik UI for WPF's chart (Telerik.Windows.Controls.ChartView, a renderer): RadCartesianChart
// keeps its series, annotations and axes with their settings as the program sets them, and draws nothing.
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Telerik.Windows.Controls.ChartView;

namespace Telerik.Windows.Controls
{
    public class RadCartesianChart : Control
    {
        public Collection<CartesianSeries> Series { get; } = new Collection<CartesianSeries>();

        public Collection<CartesianChartAnnotation> Annotations { get; } = new Collection<CartesianChartAnnotation>();

        public CartesianAxis HorizontalAxis { get; set; }

        public CartesianAxis VerticalAxis { get; set; }
    }
}

namespace Telerik.Windows.Controls.ChartView
{
    public enum AxisVerticalLocation
    {
        Bottom,
        Top
    }

    public enum AxisHorizontalLocation
    {
        Left,
        Right
    }

    public enum ChartAnnotationLabelLocation
    {
        Top,
        Bottom,
        Left,
        Right,
        Inside
    }

    public abstract class CartesianAxis : Control
    {
        public object Title { get; set; }

        public bool ShowLabels { get; set; } = true;

        public DataTemplate LabelTemplate { get; set; }

        public AxisVerticalLocation VerticalLocation { get; set; }

        public AxisHorizontalLocation HorizontalLocation { get; set; }
    }

    public abstract class NumericalAxis : CartesianAxis
    {
        public double Maximum { get; set; } = double.PositiveInfinity;

        public double Minimum { get; set; } = double.NegativeInfinity;
    }

    public class LinearAxis : NumericalAxis
    {
    }

    /// <summary>Reads a point's value from the property of that name.</summary>
    public class PropertyNameDataPointBinding
    {
        public string PropertyName { get; set; }
    }

    public abstract class CartesianSeries : Control
    {
        public object DisplayName { get; set; }

        public IEnumerable ItemsSource { get; set; }
    }

    public class ScatterLineSeries : CartesianSeries
    {
        public Brush Stroke { get; set; }

        public double StrokeThickness { get; set; }

        public PropertyNameDataPointBinding XValueBinding { get; set; }

        public PropertyNameDataPointBinding YValueBinding { get; set; }
    }

    public class ScatterSplineSeries : ScatterLineSeries
    {
    }

    public abstract class CartesianChartAnnotation : ContentControl
    {
        public bool ClipToPlotArea { get; set; } = true;
    }

    public class CartesianCustomAnnotation : CartesianChartAnnotation
    {
        public CartesianAxis HorizontalAxis { get; set; }

        public CartesianAxis VerticalAxis { get; set; }

        public object HorizontalValue { get; set; }

        public object VerticalValue { get; set; }

        public double HorizontalOffset { get; set; }

        public double VerticalOffset { get; set; }
    }

    public class ChartAnnotationLabelDefinition
    {
        public ChartAnnotationLabelLocation Location { get; set; }

        public HorizontalAlignment HorizontalAlignment { get; set; }

        public DataTemplate Template { get; set; }
    }

    public class CartesianGridLineAnnotation : CartesianChartAnnotation
    {
        public CartesianAxis Axis { get; set; }

        public object Value { get; set; }

        public object Label { get; set; }

        public ChartAnnotationLabelDefinition LabelDefinition { get; set; }

        public Brush Stroke { get; set; }

        public double StrokeThickness { get; set; }
    }
}
