namespace SyneLin.OpenModel.Model
{
  /// <summary>
  /// A member of the open model, which its connection points refer to by Id.
  /// </summary>
  public class Member1D : OpenElementId
  {
    public int Id { get; set; }

    public string Name { get; set; }

    public bool MirrorY { get; set; }

    public bool MirrorZ { get; set; }

    /// <summary>The elements the member is made of.</summary>
    public System.Collections.Generic.List<ReferenceElement> Elements1D { get; set; } = new System.Collections.Generic.List<ReferenceElement>();
  }
}
