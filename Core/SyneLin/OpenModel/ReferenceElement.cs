namespace SyneLin.OpenModel
{
  /// <summary>
  /// A reference from one object of the open model to another, by the other's Id.
  /// </summary>
  public class ReferenceElement
  {
    public int Id { get; set; }
  }
}
