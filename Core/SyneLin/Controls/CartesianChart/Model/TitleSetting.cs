namespace SyneLin.Controls.CartesianChart.Model
{
  /// <summary>
  /// Where a chart's title stands.
  /// </summary>
  public class TitleSetting
  {
    public enum TitlePosition
    {
      Top,
      Bottom
    }

    public TitlePosition Position { get; set; }
  }
}
