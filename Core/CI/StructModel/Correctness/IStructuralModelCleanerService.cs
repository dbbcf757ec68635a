namespace CI.StructModel.Correctness
{
  /// <summary>
  /// The service that finds and mends faults of a structural model; the tapered member validation
  /// logs under its name.
  /// </summary>
  public interface IStructuralModelCleanerService
  {
  }
}
