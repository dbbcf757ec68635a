namespace SyneLin.Controls.CartesianChart.Model
{
  /// <summary>
  /// The setting of a chart's title.
  /// </summary>
  public class ChartTitleSetting : TitleSetting
  {
  }
}
