namespace CI.Common.Models
{
  /// <summary>
  /// One element of a <see cref="ICartesianChartModel"/>; a presentation strategy handles each by its type.
  /// </summary>
  public interface IChartElement
  {
  }
}
