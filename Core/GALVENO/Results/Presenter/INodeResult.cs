namespace GALVENO.Results.Presenter
{
  /// <summary>
  /// A result value at a node.
  /// </summary>
  public interface INodeResult
  {
    int Idnode { get; set; }

    double Value { get; set; }
  }
}
