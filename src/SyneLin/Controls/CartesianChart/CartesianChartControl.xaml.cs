/*
 * Hosts a chart view supplied by a presenter strategy and adds a right-click menu with three
 * exports. The constructor places the presenter's viewport in the content area and attaches a menu
 * parsed from XAML. Each menu item carries a tag that HandleMenuItemClick matches to pick the
 * export. CSV and DXF both read the presenter's Model: CSV writes series points formatted through
 * the axis unit converters, and DXF rebuilds the chart in a separate DXF presenter. Bitmap export
 * saves the control itself under a sanitized default name.
 */
namespace SyneLin.Controls.CartesianChart
{
  using CI.Common.Tools;
  using GALVENO.UI.Common;
  using SyneLin.Controls.CartesianChart.Model;
  using SyneLin.Controls.CartesianChart.PresentationStrategy;
  using SyneLin.Controls.Properties;
  using PrideZa.Diagnostics;
  using System;
  using System.IO;
  using System.Linq;
  using System.Text;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Data;
  using System.Windows.Markup;
  using Telerik.Windows;
  using Telerik.Windows.Controls;

  /// <summary>
  /// This control represents a chart. The presentation strategy determines what concrete chart type (e.g. RC cross-section) will be drawn. The presentation strategy creating the chart receives an <see cref="ICartesianChartModel"/> containing all chart data.<br />
  /// This class is responsible for the context menu allowing saving a picture of the chart and showing the 'Export CSV' and 'Export DXF' menu items.
  /// </summary>
  public partial class CartesianChartControl : UserControl
  {
    /// <summary>
    /// Supplies the suggested bitmap file name; when it is null the name falls back to "chart".
    /// </summary>
    private Func<string> myGetDefaultFileName;
    /// <summary>
    /// Source of the Model read by the CSV and DXF exports; Model is read at click time, so the
    /// exports see whatever the presenter holds then.
    /// </summary>
    private ChartPresenterStrategy myChartPresenter;
    private IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("SyneLin.Controls.CartesianChart.CartesianChartControl");

    /// <summary>
    /// Creates a new instance of the <see cref="CartesianChartControl"/> class.
    /// </summary>
    /// <param name="chartPresenter">The presentation strategy (e.g. <see cref="InteractiveChartPresenter"/>, <see cref="DxfChartPresenter"/>) which determines what will be displayed and creates or updates the chart.</param>
    /// <param name="getDefaultFileName">Function providing the default file name for the bitmap export.</param>
    public CartesianChartControl(ChartPresenterStrategy chartPresenter, Func<string> getDefaultFileName)
    {
      // InitializeComponent must run first because it creates myContent from the XAML markup.
      this.InitializeComponent();
      this.myContent.Content = chartPresenter.GetViewport();
      this.myGetDefaultFileName = getDefaultFileName;
      this.myChartPresenter = chartPresenter;
      // The handler is attached to the menu itself, so clicks on any of its items arrive in
      // HandleMenuItemClick.
      RadContextMenu menu = this.CreateContextMenu();
      RadContextMenu.SetContextMenu(this, menu);
      menu.ItemClick += this.HandleMenuItemClick;
    }

    /// <summary>
    /// Builds the menu as XAML text and parses it, with headers taken from the localized resources.
    /// The Tag values Bitmap, Csv and Dxf must stay identical to the strings compared in
    /// HandleMenuItemClick, or a click does nothing.
    /// </summary>
    private RadContextMenu CreateContextMenu()
    {
      StringBuilder contextmenu = new StringBuilder();
      contextmenu.Append("<telerik:RadContextMenu ");
      contextmenu.Append("xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' ");
      contextmenu.Append("xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml' ");
      contextmenu.Append("xmlns:telerik='http://schemas.telerik.com/2008/xaml/presentation'> ");
      contextmenu.Append("<telerik:RadContextMenu.Items>");
      contextmenu.AppendFormat("<telerik:RadMenuItem Header='{0}' Tag='Bitmap' />", SyneLin.Controls.Properties.Resources.ExportBitmap);
      contextmenu.AppendFormat("<telerik:RadMenuItem Header='{0}' Tag='Csv' />", SyneLin.Controls.Properties.Resources.ExportCSV);
      contextmenu.AppendFormat("<telerik:RadMenuItem Header='{0}' Tag='Dxf' />", SyneLin.Controls.Properties.Resources.ExportDXF);
      contextmenu.Append("</telerik:RadContextMenu.Items>");
      contextmenu.Append("</telerik:RadContextMenu>");
      return (RadContextMenu)XamlReader.Parse(contextmenu.ToString());
    }

    private void HandleMenuItemClick(object sender, RadRoutedEventArgs e)
    {
      // Convert.ToString turns a null Tag into an empty string, which matches none of the three
      // branches.
      string tag = Convert.ToString((e.OriginalSource as FrameworkElement).Tag);
      if (tag == "Csv")
      {
        ideaLogger.LogTrace("Export as CSV");
        StringBuilder csv = new StringBuilder(5000);
        // Only the first X axis (top or bottom) and the first Y axis (left or right) in element
        // order choose the converters. With no such axis the converter is null, and the raw value
        // is formatted with ToString under the current culture.
        var axes = myChartPresenter.Model.Elements.OfType<CartesianChartModel.Axis>();
        var xAxis = axes.Any() ? axes.FirstOrDefault(a => a.AxisIndentification == CartesianChartModel.Axis.AxisIdent.XBottom || a.AxisIndentification == CartesianChartModel.Axis.AxisIdent.XTop) : null;
        var yAxis = axes.Any() ? axes.FirstOrDefault(a => a.AxisIndentification == CartesianChartModel.Axis.AxisIdent.YRight || a.AxisIndentification == CartesianChartModel.Axis.AxisIdent.YLeft) : null;
        var xConv = GetUnitConverter(xAxis);
        var yConv = GetUnitConverter(yAxis);
        // Each series becomes a block: a name line, an x;y header, one row per non-null point,
        // then a blank line. For a series named A with points (1, 2) and (3, 4), the lines are A;;
        // then x;y; then 1;2; then 3;4; then an empty line. A series with null Nodes writes only
        // the blank line.
        foreach (var series in myChartPresenter.Model.Elements.OfType<CartesianChartModel.Series>())
        {
          var seriesName = series.LegendCaption;
          var data = series.Nodes;
          if (data != null)
          {
            csv.AppendFormat("{0};;", seriesName);
            csv.AppendLine();
            csv.AppendLine("x;y;");
            foreach (XYChartPoint chartPoint in data)
            {
              if (chartPoint != null)
              {
                // Both paths use the current culture, so with a comma decimal separator 1.5
                // becomes 1,5; the semicolon field separator keeps such values in one field.
                var xValue = xConv != null ? xConv.Convert(chartPoint.X, typeof(string), null, System.Threading.Thread.CurrentThread.CurrentCulture).ToString() : chartPoint.X.ToString();
                var yValue = yConv != null ? yConv.Convert(chartPoint.Y, typeof(string), null, System.Threading.Thread.CurrentThread.CurrentCulture).ToString() : chartPoint.Y.ToString();
                csv.AppendFormat("{0};{1};", xValue, yValue);
                csv.AppendLine();
              }
            }
          }

          csv.AppendLine();
        }

        // The text is built before the dialog opens. Cancelling the dialog discards it, and a
        // write failure is shown to the user but not logged.
        string filePath = FileDialogHelper.SaveFile("CSV files (*.csv)|*.csv|All files (*.*)|*.*", "Save CSV");
        if (!string.IsNullOrEmpty(filePath))
        {
          try
          {
            System.IO.File.WriteAllText(filePath, csv.ToString());
          }
          catch (Exception ex)
          {
            MessageDialog.Error(ex.Message);
          }
        }
      }

      if (tag == "Bitmap")
      {
        ideaLogger.LogTrace("Export as bitmap");
        // Characters from the list below are replaced with underscores, so a supplied name Beam
        // 1/2: M becomes Beam 1_2_ M.
        string initial = "chart";
        if (myGetDefaultFileName != null)
        {
          initial = myGetDefaultFileName();
          char[] invalidFileNameChars = "|\\?*<\":>+[]/'".ToCharArray();

          foreach (char ch in invalidFileNameChars)
          {
            initial = initial.Replace(ch, '_');
          }
        }

        BitmapFactory.DlgBitmapFile(this, initial);
      }

      if (tag == "Dxf")
      {
        ideaLogger.LogTrace("Export as DXF");
        this.SaveInDxf();
      }
    }

    /// <summary>
    /// Returns null, so callers fall back to ToString, in four cases: the axis, its style or the
    /// converter name is missing; no type of that name is found; or the created object is not an
    /// IValueConverter.
    /// </summary>
    private static IValueConverter GetUnitConverter(CartesianChartModel.Axis axis)
    {
      if (string.IsNullOrEmpty(axis?.Style?.UnitConverter))
        return null;
      // The converter is resolved by name from the CI.Common.UnitConverters namespace of the program; the type
      // needs a public parameterless constructor.
      var type = Type.GetType($"CI.Common.UnitConverters.{axis.Style.UnitConverter}");
      if (type == null)
        return null;
      return Activator.CreateInstance(type) as IValueConverter;
    }

    /// <summary>
    /// Renders the current model again with a new DxfChartPresenter before asking for the path, so
    /// the chart is built even when the dialog is cancelled. Save errors are logged at debug level
    /// and shown to the user.
    /// </summary>
    private void SaveInDxf()
    {
      DxfChartPresenter presenter = new DxfChartPresenter();
      presenter.CreateChart(this.myChartPresenter.Model);

      // Configure save file dialog box
      string filePath = FileDialogHelper.SaveFile("DXF files (*.dxf)|*.dxf|All files (*.*)|*.*", "Save DXF");
      if (!string.IsNullOrEmpty(filePath))
      {
        try
        {
          presenter.Save(filePath);
        }
        catch (Exception e)
        {
          ideaLogger.LogDebug(e.Message);
          MessageDialog.Error(e.Message);
        }
      }
    }
  }
}
