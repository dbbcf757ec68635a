/*
 * Builds a Telerik chart view from an abstract cartesian chart model and exposes it as the control
 * to display. CreateChart empties the chart's series and annotations, then walks the model's
 * elements in order and looks up a static handler by each element's exact runtime type. Each
 * handler translates one kind of model element (series, annotation, title, axis or legend) into
 * settings or child objects on the shared RadChartViewCtrl. Elements whose type has no handler are
 * skipped. Titles, axis settings and legend content are not cleared, so they keep earlier values
 * unless a later model supplies them again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using CI.Common;
using CI.Common.Models;
using SyneLin.Controls.CartesianChart.Model;
using SyneLin.Controls.CartesianChart.PresentationStrategy.ChartElements;
using SyneLin.Controls.CartesianChart.PresentationStrategy.ChartElements.LegendControl;
using Telerik.Windows.Controls.ChartView;

namespace SyneLin.Controls.CartesianChart.PresentationStrategy
{
    public class RadChartViewPresenter : ChartPresenterStrategy
    {
        public RadChartViewPresenter()
        {
        }

        /// <summary>
        /// The single chart control that every CreateChart call rebuilds and GetViewport returns;
        /// it lives as long as the presenter.
        /// </summary>
        private RadChartViewCtrl myViewport = new RadChartViewCtrl();

        /// <summary>
        /// Define a Dictionary of processing actions for ChartElements that are sent by Chasrt Model.
        /// </summary>
        private static Dictionary<Type, Action<IChartElement, RadChartViewCtrl, ICartesianChartModel>> ProcessChartElement = new Dictionary<Type, Action<IChartElement, RadChartViewCtrl, ICartesianChartModel>>
        {
            { typeof(CartesianChartModel.Series), ProcessSeries },
            { typeof(CartesianChartModel.Annotation), ProcessAnnotation },
            { typeof(CartesianChartModel.ChartTitle), ProcessChartTitle },
            { typeof(CartesianChartModel.Axis), ProcessChartAxis },
            { typeof(CartesianChartModel.Legend), ProcessLegend }
        };

        /// <summary>
        /// Returns the same instance on every call, so a caller can host it once and see later
        /// CreateChart results in place.
        /// </summary>
        public override Control GetViewport()
        {
            return myViewport;
        }

        /// <summary>
        /// Clear view and create a new chart from data model
        /// </summary>
        /// <param name="model"></param>
        public override void CreateChart(ICartesianChartModel model)
        {
            myModel = model;
            // Only series and annotations are emptied here, because those handlers add new objects
            // each time; titles, axes and legend are overwritten rather than appended.
            myViewport.Chart.Series.Clear();
            myViewport.Chart.Annotations.Clear();
            // Elements are handled in model order, so when two elements target the same part of
            // the view, the later one wins.
            foreach (IChartElement item in model.Elements)
            {
                // The lookup uses the exact runtime type, so a subclass of one of the registered
                // element types is not matched and is silently ignored.
                if (ProcessChartElement.ContainsKey(item.GetType()))
                {
                    ProcessChartElement[item.GetType()](item, myViewport, model);
                }
            }
            //Refresh the graphical control. Telerik controls doens't refresh automatically.
            myViewport.UpdateLayout();
        }

        #region Processing chart elements

        /// <summary>
        /// Processes and adds a Series to chart.
        /// </summary>
        /// <param name="element"></param>
        /// <param name="view"></param>
        /// <param name="chartModel"></param>
        private static void ProcessSeries(IChartElement element, RadChartViewCtrl view, ICartesianChartModel chartModel)
        {
            // The dispatch table only routes Series instances here, so the cast yields a non-null
            // model.
            CartesianChartModel.Series model = element as CartesianChartModel.Series;
            CartesianSeries series = null;
            // A spline series is created only when a style exists and asks for ScatterSpline;
            // every other case, including a missing style, falls back to a straight-line scatter
            // series.
            if ((model.Style != null) && (model.Style.TypeOfSeries == SeriesSetting.SeriesType.ScatterSpline))
            {
                // X and Y values are read from each node through the property names "X" and "Y",
                // so node objects must expose properties with exactly those names.
                series = new ScatterSplineSeries
                {
                    Stroke = model.Style.StrokeBrush,
                    StrokeThickness = model.Style.StrokeThickness,
                    XValueBinding = new PropertyNameDataPointBinding { PropertyName = "X" },
                    YValueBinding = new PropertyNameDataPointBinding { PropertyName = "Y" }
                };
            }
            else
            {
                // Without a style the line is drawn dark green with thickness 2; ProcessLegend
                // uses the same fallback colour, so the legend swatch matches the drawn line.
                series = new ScatterLineSeries
                {
                    Stroke = new SolidColorBrush(System.Windows.Media.Colors.DarkGreen),
                    StrokeThickness = 2,
                    XValueBinding = new PropertyNameDataPointBinding { PropertyName = "X" },
                    YValueBinding = new PropertyNameDataPointBinding { PropertyName = "Y" }
                };
                if (model.Style != null)
                {
                    (series as ScatterLineSeries).Stroke = model.Style.StrokeBrush;
                    (series as ScatterLineSeries).StrokeThickness = model.Style.StrokeThickness;
                }
            }
            // The legend caption becomes the series display name, and the model's node collection
            // is used directly as the items source.
            series.DisplayName = model.LegendCaption;
            series.ItemsSource = model.Nodes;
            view.Chart.Series.Add(series);
        }

        /// <summary>
        /// Processes and adds an Annotation to chart.
        /// </summary>
        /// <param name="element"></param>
        /// <param name="view"></param>
        /// <param name="chartModel"></param>
        private static void ProcessAnnotation(IChartElement element, RadChartViewCtrl view, ICartesianChartModel chartModel)
        {
            CartesianChartModel.Annotation model = element as CartesianChartModel.Annotation;
            // Any style that is not a LineAnnotationSetting, including a null style, produces a
            // point annotation.
            if (model.Style is LineAnnotationSetting)
            {
                // Add Line Annotation
                ProcessLineAnnotation(view, model);
            }
            else
            {
                //Add Point Annotation
                ProcessPointAnnotation(view, model);
            }
        }

        /// <summary>
        /// Create a Point Annotation.
        /// </summary>
        /// <param name="view"></param>
        /// <param name="model"></param>
        private static void ProcessPointAnnotation(RadChartViewCtrl view, CartesianChartModel.Annotation model)
        {
            // Without a point style the annotation is drawn with the default point settings.
            PointAnnotationSetting pointAnnotation = model.Style as PointAnnotationSetting ?? new PointAnnotationSetting();
            // The annotation is placed in data coordinates on the chart's current axes at (Xvalue,
            // Yvalue), then nudged by pixel offsets.
            CartesianCustomAnnotation custAnnotation = new CartesianCustomAnnotation();
            custAnnotation.VerticalAxis = view.Chart.VerticalAxis;
            custAnnotation.HorizontalAxis = view.Chart.HorizontalAxis;
            custAnnotation.HorizontalValue = model.Xvalue;
            custAnnotation.VerticalValue = model.Yvalue;
            // These offsets apply only when the label alignment is neither Left nor Right; the two
            // branches below replace the horizontal offset.
            custAnnotation.VerticalOffset = 5;
            custAnnotation.HorizontalOffset = -3;

            // A label on the left side is anchored by its right edge and shifted half the shape
            // width to the left, e.g. ShapeSize 10 gives an offset of -5, so the label ends at the
            // shape's left edge.
            if (pointAnnotation.LabelHorizontalAlignment == System.Windows.HorizontalAlignment.Left)
            {
                custAnnotation.HorizontalOffset = pointAnnotation.ShapeSize * -0.5;
                custAnnotation.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            }
            else if (pointAnnotation.LabelHorizontalAlignment == System.Windows.HorizontalAlignment.Right)
            {
                // The mirror case: the label is anchored by its left edge and shifted half the
                // shape width to the right, e.g. ShapeSize 10 gives +5.
                custAnnotation.HorizontalOffset = pointAnnotation.ShapeSize * 0.5;
                custAnnotation.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            }

            custAnnotation.Foreground = pointAnnotation.AnnotationBrush;

            // Clipping is off so labels near the border can extend past the plot area, and a NaN
            // height lets the content decide its own height.
            custAnnotation.ClipToPlotArea = false;
            custAnnotation.Height = double.NaN;

            // Bottom alignment selects the "Bottom" variants of the flag controls; every other
            // vertical alignment is treated as Top.
            if (pointAnnotation.LabelVerticalAlignment == System.Windows.VerticalAlignment.Bottom)
            {
                custAnnotation.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                // The Circle shape is rendered with the PASquareFlagBottom control, which takes
                // the annotation model as its binding context.
                if (pointAnnotation.Shape == PointAnnotationSetting.ShapeStyle.Circle)
                {
                    custAnnotation.Content = new PASquareFlagBottom() { DataContext = model };
                }
                else if (pointAnnotation.Shape == PointAnnotationSetting.ShapeStyle.CircleWithFlag)
                {
                    custAnnotation.Content = new PACircleWithFlagBottom() { DataContext = model, 
                                                                            HorizontalAlignment = pointAnnotation.LabelHorizontalAlignment };
                }
                else
                {
                    // Shapes other than Circle and CircleWithFlag fall back to a plain text label
                    // coloured from the style.
                    custAnnotation.Content = new TextBlock() { Text = model.Text, 
                                                               Background = pointAnnotation.LabelBackground, 
                                                               Foreground = pointAnnotation.LabelForeground };
                }
            }
            else
            {
                custAnnotation.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                if (pointAnnotation.Shape == PointAnnotationSetting.ShapeStyle.Circle)
                {
                    // The Circle shape is rendered with the PASquareFlag control, which takes the
                    // annotation model as its binding context.
                    custAnnotation.Content = new PASquareFlag() { DataContext = model };
                }
                else if (pointAnnotation.Shape == PointAnnotationSetting.ShapeStyle.CircleWithFlag)
                {
                    custAnnotation.Content = new PACircleWithFlag() { DataContext = model,
                                                                      HorizontalAlignment = pointAnnotation.LabelHorizontalAlignment };
                }
                else
                {
                    custAnnotation.Content = new TextBlock() { Text = model.Text, 
                                                               Background = pointAnnotation.LabelBackground, 
                                                               Foreground = pointAnnotation.LabelForeground};
                }
            }

            view.Chart.Annotations.Add(custAnnotation);
        }

        /// <summary>
        /// Create a Line Annotation.
        /// </summary>
        /// <param name="view"></param>
        /// <param name="model"></param>
        private static void ProcessLineAnnotation(RadChartViewCtrl view, CartesianChartModel.Annotation model)
        {
            // ProcessAnnotation calls this only when the style is a LineAnnotationSetting, so the
            // cast does not yield null.
            LineAnnotationSetting lineAnnotation = model.Style as LineAnnotationSetting;
            CartesianGridLineAnnotation annotation = new CartesianGridLineAnnotation();
            // A horizontal line marks a Y value, so it is tied to the vertical axis; the else
            // branch ties a vertical line to the horizontal axis at the X value.
            if (lineAnnotation.Orientation == System.Windows.Controls.Orientation.Horizontal)
            {
                //  Horizontal orientation
                annotation.Axis = view.Chart.VerticalAxis;
                annotation.Value = model.Yvalue;
                // The label template is looked up by key in the chart's resources; a transparent
                // label background selects the "AnnotationTemplateTransparent" template, and
                // anything else, including a non-solid brush, selects "AnnotationTemplate".
                annotation.LabelDefinition = new ChartAnnotationLabelDefinition
                {
                    Location = (lineAnnotation.LabelVerticalAlignment == VerticalAlignment.Bottom) ? ChartAnnotationLabelLocation.Bottom : ChartAnnotationLabelLocation.Top,
                    HorizontalAlignment = lineAnnotation.LabelHorizontalAlignment,
                    Template = IsBrushTransparent(model.Style.LabelBackground as SolidColorBrush) ?
                               view.Chart.Resources["AnnotationTemplateTransparent"] as DataTemplate :
                               view.Chart.Resources["AnnotationTemplate"] as DataTemplate
                };
            }
            else
            {
                //  Vertical orientation
                annotation.Axis = view.Chart.HorizontalAxis;
                annotation.Value = model.Xvalue;
                annotation.LabelDefinition = new ChartAnnotationLabelDefinition
                {
                    Location = (lineAnnotation.LabelVerticalAlignment == VerticalAlignment.Bottom) ? ChartAnnotationLabelLocation.Bottom : ChartAnnotationLabelLocation.Top,
                    HorizontalAlignment = lineAnnotation.LabelHorizontalAlignment,
                    Template = IsBrushTransparent(model.Style.LabelBackground as SolidColorBrush) ?
                                view.Chart.Resources["AnnotationTemplateTransparent"] as DataTemplate :
                                view.Chart.Resources["AnnotationTemplate"] as DataTemplate
                };
            }
            annotation.Label = model.Text;
            // Clipping is off so the annotation label stays visible even when it sits at the edge
            // of the plot area.
            annotation.ClipToPlotArea = false;
            annotation.Visibility = Visibility.Visible;
            annotation.StrokeThickness = lineAnnotation.StrokeThickness;
            annotation.Stroke = lineAnnotation.AnnotationBrush;
            view.Chart.Annotations.Add(annotation);
        }

        /// <summary>
        /// Sets a chart title values 
        /// </summary>
        /// <param name="element"></param>
        /// <param name="view"></param>
        /// <param name="chartModel"></param>
        private static void ProcessChartTitle(IChartElement element, RadChartViewCtrl view, ICartesianChartModel chartModel)
        {
            CartesianChartModel.ChartTitle model = element as CartesianChartModel.ChartTitle;
            // A missing style defaults to a top title; only one of the two title blocks is visible
            // at a time.
            if ((model.Style == null) || (model.Style.Position == ChartTitleSetting.TitlePosition.Top))
            {
                view.TopChartTitle.Text = model.Title;
                view.TopChartTitle.Visibility = Visibility.Visible;
                view.BottomChartTitle.Visibility = Visibility.Collapsed;
            }
            else
            {
                // The top title's text is left as it was, but it is hidden, so only the bottom
                // text shows.
                view.BottomChartTitle.Text = model.Title;
                view.TopChartTitle.Visibility = Visibility.Collapsed;
                view.BottomChartTitle.Visibility = Visibility.Visible;                
            }
        }

        /// <summary>
        /// Sets the Chart axis. Both X and Y.
        /// </summary>
        /// <param name="element"></param>
        /// <param name="view"></param>
        /// <param name="chartModel"></param>
        private static void ProcessChartAxis(IChartElement element, RadChartViewCtrl view, ICartesianChartModel chartModel)
        {
            CartesianChartModel.Axis model = element as CartesianChartModel.Axis;
            // Both X identifiers configure the same single horizontal axis and both Y identifiers
            // the same vertical axis; if a model holds XBottom and XTop, the one processed last
            // sets the title, labels and location.
            if (model.AxisIndentification == CartesianChartModel.Axis.AxisIdent.XBottom)
            {
                SetAxisSetting(model, view.HorizontalAxis);
                view.HorizontalAxis.VerticalLocation = AxisVerticalLocation.Bottom;
            }
            if (model.AxisIndentification == CartesianChartModel.Axis.AxisIdent.XTop)
            {
                SetAxisSetting(model, view.HorizontalAxis);
                view.HorizontalAxis.VerticalLocation = AxisVerticalLocation.Top;
            }
            if (model.AxisIndentification == CartesianChartModel.Axis.AxisIdent.YLeft)
            {
                SetAxisSetting(model, view.VerticalAxis);
                view.VerticalAxis.HorizontalLocation = AxisHorizontalLocation.Left;
            }
            if (model.AxisIndentification == CartesianChartModel.Axis.AxisIdent.YRight)
            {
                SetAxisSetting(model, view.VerticalAxis);
                view.VerticalAxis.HorizontalLocation = AxisHorizontalLocation.Right;
            }
        }

        /// <summary>
        /// Adds a Legend
        /// </summary>
        /// <param name="element"></param>
        /// <param name="view"></param>
        /// <param name="chartModel"></param>
        private static void ProcessLegend(IChartElement element, RadChartViewCtrl view, ICartesianChartModel chartModel)
        {
            // The legend is rebuilt from every Series in the whole model, not from the legend
            // element itself, so it lists all series regardless of where the legend element
            // appears in the element order.
            LegendControlModel _legendModel = new LegendControlModel();
            foreach (IChartElement item in chartModel.Elements)
            {
                if (item is CartesianChartModel.Series)
                {
                    CartesianChartModel.Series series = item as CartesianChartModel.Series;
                    // A series without a Style uses the same dark green default as ProcessSeries.
                    _legendModel.LegendItems.Add(new Tuple<string, System.Windows.Media.Brush>(series.LegendCaption, series.Style != null ? series.Style.StrokeBrush : new SolidColorBrush(System.Windows.Media.Colors.DarkGreen)));
                }
            }
            // Replacing the content discards any legend from an earlier CreateChart call.
            view.LegendContent.Content = new LegendControl(_legendModel);
        }
        #endregion

        #region Help Methods

        /// <summary>
        /// Set the attributes of the chart axis (ChartView), by data models of Axis model
        /// </summary>
        /// <param name="model"></param>
        /// <param name="axis"></param>
        private static void SetAxisSetting(CartesianChartModel.Axis model, CartesianAxis axis)
        {
            // The Style is read without a null check below, so every axis element reaching this
            // method is expected to carry a style.
            axis.Title = model.Title;
            axis.ShowLabels = model.ShowLabels;
            // A zero limit counts as "not set": the axis keeps its current maximum, and only
            // numerical axes accept a value, e.g. MaxValue 100 sets Maximum to 100 while MaxValue
            // 0 changes nothing.
            if (!CI.Extension.IsZero(model.Style.MaxValue) && axis is NumericalAxis)
                ((NumericalAxis)axis).Maximum = model.Style.MaxValue;

            // Same rule for the minimum, so an explicit minimum of exactly zero cannot be set
            // through the model.
            if (!CI.Extension.IsZero(model.Style.MinValue) && axis is NumericalAxis)
                ((NumericalAxis)axis).Minimum = model.Style.MinValue;

            //Xaml resources must be added to pass the type so that the Unit converter can be set at runtime
            if (!string.IsNullOrWhiteSpace(model.Style.UnitConverter))
            {
                // The converter name is used both as the XAML element type in the conv namespace
                // and as its resource key, so it must be a type name in that namespace with a
                // usable parameterless constructor.
                string xaml = "<DataTemplate xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml' xmlns:conv='clr-namespace:CI.Common.UnitConverters;assembly=ZalveVan'>" +
                    "<DataTemplate.Resources>" +
                    $"<conv:{model.Style.UnitConverter} x:Key=\"{model.Style.UnitConverter}\" />" +
                    "</DataTemplate.Resources>" +
                    "<TextBlock Text=\"{Binding Converter={StaticResource " + model.Style.UnitConverter + "}, ConverterParameter=parseString}\"/>" +
                    "</DataTemplate>";

                // Parsing happens on every call and throws if the name does not resolve to a type,
                // which then propagates out of CreateChart.
                axis.LabelTemplate = ((DataTemplate)XamlReader.Parse(xaml));
            }
        }

        /// <summary>
        /// Check if Color of Brush has set an alpha channel on zero value.
        /// </summary>
        /// <param name="brush"></param>
        /// <returns></returns>
        private static bool IsBrushTransparent(SolidColorBrush brush)
        {
            // A brush counts as transparent only if its colour equals Colors.Transparent exactly
            // and its opacity equals that of a fresh brush; a null brush, such as a non-solid one,
            // returns false.
            SolidColorBrush tb = new SolidColorBrush(System.Windows.Media.Colors.Transparent);
            return brush != null && tb.Color == brush.Color && tb.Opacity == brush.Opacity;
        }

        #endregion
    }
}
