namespace SyneLin.OpenModel.Model
{
  /// <summary>
  /// An element of a member of the open model: its segment and the cross-sections at its ends.
  /// </summary>
  public class Element1D : OpenElementId
  {
    public int Id { get; set; }

    public string Name { get; set; }

    public ReferenceElement Segment { get; set; }

    public ReferenceElement CrossSectionBegin { get; set; }

    public ReferenceElement CrossSectionEnd { get; set; }
  }
}
