using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Pelvilor.CalcController.Extensions;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Wind;

namespace Pelvilor.CalcController.Wind
{
    /// <summary>
    /// The drawing helpers under the names the arched, rack, rack other-span and canopy drawings
    /// call them: each hands on to the shared helper that does the same work.
    /// </summary>
    public abstract partial class WindCalcBase
    {
        // text blocks and their runs
        protected internal static TextBlock CreateTextBlock(string text = null) => TextBlockCreate(text);
        protected internal static TextBlock CreateTextBlockText(string text) => TextBlockCreate(text);
        protected internal static TextBlock GetLabel(string text = null) => TextBlockCreate(text);
        protected internal static TextBlock DrawTextBlock(string text) => TextBlockCreate(text);
        protected internal static TextBlock GetNewTextModel() => GetLegendBlock();

        protected internal static void WriteBindingText(ref TextBlock textBlock, List<Run> runs)
        {
            if (runs != null)
                AddRunsToTextBlock(ref textBlock, runs);
        }

        protected internal static void AddRunToTextBlockWind(ref TextBlock textBlock, List<Run> runs) => WriteBindingText(ref textBlock, runs);
        protected internal static void SetTextInlineModel(WindCalcBase calc, ref TextBlock textBlock, List<Run> runs) => WriteBindingText(ref textBlock, runs);
        protected internal static TextBlock SetPhiText(WindCalcBase calc, ZonesPhiTypes zone) => TextBlockCreate(zone.ToString());
        protected internal static TextBlock SetPhiText(WindCalcBase calc, CenterPhiTypes text) => TextBlockCreate(text.ToString());

        // values as the legends show them
        protected internal static string GetPropValue(double value) => ToPrecisionWithLeadingZeros(value);
        protected internal static string GetPropValueSecond(double value) => ToPrecisionWithLeadingZeros(value);
        protected internal static object GetPropValue(double value, IValueConverter converter) => ConvertValueGetString(value, converter);
        protected internal static string GetModelValue(object value, IValueConverter converter) => value.AsMultiBinding(converter, null, false)?.ToString();
        protected internal static object GetValueConverter(object value, IValueConverter converter, string parameter, bool back) => value.AsMultiBinding(converter, parameter, back);
        protected internal static string GetTextConverter(object value) => ToPrecisionWithLeadingZeros(Convert.ToDouble(value));

        /// <summary>
        /// The value with its sign turned, as the legend of the opposite face shows it.
        /// </summary>
        protected internal static string GetInverseTextConverter(object value) => ToPrecisionWithLeadingZeros(-Convert.ToDouble(value));

        // dimensions: vertical when the last argument is set, else horizontal
        protected internal static void DrawTextBlock(string text, double x, double y, double length, ref Canvas canvas, bool vertical = false) => appendText(text, x, y, length, ref canvas, vertical);
        protected internal static void DrawRotatedTextBlock(string text, double x, double y, double length, ref Canvas canvas, bool vertical = false) => appendText(text, x, y, length, ref canvas, vertical);
        protected internal static void AddText(string text, double x, double y, double length, ref Canvas canvas, bool vertical = false) => appendText(text, x, y, length, ref canvas, vertical);
        protected internal static void AddTextTo(WindCalcBase calc, string text, double x, double y, double length, ref Canvas canvas, bool vertical = false) => appendText(text, x, y, length, ref canvas, vertical);
        protected internal static void Add2D(string text, double x, double y, double length, ref Canvas canvas, bool vertical = false) => appendText(text, x, y, length, ref canvas, vertical);
        protected internal static void AddDimension(string text, double x, double y, double length, ref Canvas canvas, bool vertical = false) => appendText(text, x, y, length, ref canvas, vertical);
        protected internal static void AddLineMeasurement(string text, double x, double y, double length, ref Canvas canvas, bool vertical = false) => appendText(text, x, y, length, ref canvas, vertical);
        protected internal static void AddLineRoofSideMeasure(string text, double x, double y, double length, ref Canvas canvas, bool vertical = false) => appendText(text, x, y, length, ref canvas, vertical);

        // model sizes fitted into the drawing bounds
        protected internal static void CalculateDimensions(ref double width, ref double length) => EditcanvasInLoad(ref width, ref length);
        protected internal static void SetRKWithMaxSize(ref double width, ref double length) => EditcanvasInLoad(ref width, ref length);
        protected internal static void GetG(ref double width, ref double length) => EditcanvasInLoad(ref width, ref length);

        /// <summary>
        /// Called when a drawing is finished; the drawing's canvas is its own local, so there is
        /// nothing here to move.
        /// </summary>
        protected internal void translateToMiddleOfCanvas()
        {
        }

        // zones
        protected internal static void SetSelectedBorder(WindCalcBase calc, Shape shape) => DrawSelectedBorder(shape);
        protected internal static void SetSelectedZone(Shape shape) => DrawSelectedBorder(shape);
        protected internal static void SelectZoneRectangle(Shape shape) => DrawSelectedBorder(shape);

        protected internal static void AddHandlerZoneRoof(Shape shape)
        {
            shape.MouseEnter += OnRectangleMouseEnter;
            shape.MouseLeave += OnRectangleMouseLeave;
        }

        protected internal static Canvas CreateZoneCanvas(MouseButtonEventHandler eventZ1, ZoneTypes selectedZone, ViewState openFromModule) => new Canvas();

        /// <summary>
        /// The zone plan that a drawing puts beside its own: the legend of the given kind alone.
        /// </summary>
        protected internal Canvas GetZoneCanvas(WindLoad model, TypeModelLegend legend, bool disableLegend = false)
        {
            Canvas canvas = new Canvas();
            if (!disableLegend)
                AddLegend(model, legend, 0, 0, ref canvas);
            return canvas;
        }

        protected internal static void DrawPie(Point origin, double radius, Point start, Point end, ref Canvas canvas, int zIndex = 0) => DrawArcWithQuadraticBezier(origin, radius, start, end, ref canvas, zIndex);

        // legends
        protected internal void DrawPitch(WindLoad model, TypeModelLegend legend, double x, double y, ref Canvas canvas) => AddLegend(model, legend, x, y, ref canvas);
        protected internal void GetWindLegendCanvas(WindLoad model, TypeModelLegend legend, double x, double y, ref Canvas canvas) => AddLegend(model, legend, x, y, ref canvas);
        protected internal void AddWindLoadLegend(WindLoad model, TypeModelLegend legend, double x, double y, ref Canvas canvas) => AddLegend(model, legend, x, y, ref canvas);
        protected internal void AddLegendC(WindLoad model, double x, double y, ref Canvas canvas) => AddLegend(model, TypeModelLegend.C, x, y, ref canvas);
        protected internal void AddLegendE(WindLoad model, double x, double y, ref Canvas canvas) => AddLegend(model, TypeModelLegend.E, x, y, ref canvas);

        // arrows and marks
        protected internal void AddWindArrow(double x, double y, ref Canvas canvas) => AddWind(x, y, ref canvas);
        protected internal void AddArrow(double x, double y, ref Canvas canvas) => AddWind(x, y, ref canvas);
        protected internal void DrawTextWithArrow(double x, double y, ref Canvas canvas) => AddWind(x, y, ref canvas);
        protected internal void AddTypeOfWind(double x, double y, ref Canvas canvas) => AddWind(x, y, ref canvas);

        /// <summary>
        /// Wind arrow at (x, y) pointing down, for the turned drawings.
        /// </summary>
        protected internal static void AddRotateWindArrow(double x, double y, ref Canvas canvas)
        {
            canvas.Children.Add(new Line() { X1 = x, Y1 = y - 25, X2 = x, Y2 = y, Stroke = Brushes.Black, StrokeThickness = 2 });
            canvas.Children.Add(Arrow(x, y, 0, -8));
        }

        protected internal static void AddArrowRotate(double x, double y, ref Canvas canvas) => AddRotateWindArrow(x, y, ref canvas);

        /// <summary>
        /// A short label at (x, y): the axis names, the height mark and the material note.
        /// </summary>
        private static void AddMark(string text, double x, double y, ref Canvas canvas)
        {
            TextBlock label = TextBlockCreate(text);
            Canvas.SetLeft(label, x);
            Canvas.SetTop(label, y);
            canvas.Children.Add(label);
        }

        protected internal static void DrawLegendZ(double x, double y, ref Canvas canvas) => AddMark("z", x, y, ref canvas);
        protected internal static void Marking(double x, double y, ref Canvas canvas) => AddMark("h", x, y, ref canvas);
        protected internal static void DrawMaterial(double x, double y, ref Canvas canvas) => AddMark(L.Zonation, x, y, ref canvas);
        protected internal static void AddCoordinates(double x, double y, ref Canvas canvas) => AddMark("x", x, y, ref canvas);
    }
}
