namespace SyneLin.Controls.CartesianChart.Model
{
  /// <summary>
  /// The range of an axis (zero: automatic) and the name of the unit converter of its labels
  /// (a class of CI.Common.UnitConverters).
  /// </summary>
  public class AxisSetting
  {
    public double MaxValue { get; set; }

    public double MinValue { get; set; }

    public string UnitConverter { get; set; }
  }
}
