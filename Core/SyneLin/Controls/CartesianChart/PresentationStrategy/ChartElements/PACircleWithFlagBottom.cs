namespace SyneLin.Controls.CartesianChart.PresentationStrategy.ChartElements
{
  /// <summary>
  /// A point annotation with its text below, with a round marker.
  /// </summary>
  public class PACircleWithFlagBottom : PASquareFlag
  {
    public PACircleWithFlagBottom() : base(true, true)
    {
    }
  }
}
