namespace SyneLin.Controls.Properties
{
  /// <summary>
  /// The texts of the chart's context menu: plain words written here.
  /// </summary>
  public static class Resources
  {
    public static string ExportBitmap => "Export picture";

    public static string ExportCSV => "Export CSV";

    public static string ExportDXF => "Export DXF";
  }
}
