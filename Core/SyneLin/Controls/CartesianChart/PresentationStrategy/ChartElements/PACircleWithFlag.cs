namespace SyneLin.Controls.CartesianChart.PresentationStrategy.ChartElements
{
  /// <summary>
  /// A point annotation with its text above, with a round marker.
  /// </summary>
  public class PACircleWithFlag : PASquareFlag
  {
    public PACircleWithFlag() : base(false, true)
    {
    }
  }
}
