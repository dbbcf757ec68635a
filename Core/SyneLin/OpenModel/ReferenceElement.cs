namespace SyneLin.OpenModel
{
  /// <summary>
  /// A reference from one object of the open model to another, by the other's Id.
  /// </summary>
  public class ReferenceElement
  {
    public ReferenceElement()
    {
    }

    public ReferenceElement(OpenElementId element)
    {
      Id = element.Id;
    }

    public int Id { get; set; }
  }
}
