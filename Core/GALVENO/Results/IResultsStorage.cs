namespace GALVENO.Results
{
  /// <summary>
  /// The results of the items of a model, by item.
  /// </summary>
  public interface IResultsStorage
  {
  }
}
