namespace SyneLin.Controls.CartesianChart.PresentationStrategy.ChartElements
{
  /// <summary>
  /// A point annotation with its text below.
  /// </summary>
  public class PASquareFlagBottom : PASquareFlag
  {
    public PASquareFlagBottom() : base(true, false)
    {
    }
  }
}
