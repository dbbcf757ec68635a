namespace SyneLin.OpenModel
{
  /// <summary>
  /// An object of the open model that others refer to by its Id (see ReferenceElement).
  /// </summary>
  public interface OpenElementId
  {
    int Id { get; }
  }
}
