namespace GALVENO.UI.Common
{
  /// <summary>
  /// A presenting control that keeps its edits until they are committed or cancelled.
  /// </summary>
  public interface IViewModel
  {
    object Model { get; set; }

    /// <summary>Writes the edits to the model; false when they are not valid.</summary>
    bool Commit();

    void Cancel();
  }
}
