namespace SyneLin.OpenModel.Loading
{
  /// <summary>
  /// A load case of the open model, in its load group.
  /// </summary>
  public class LoadCase : OpenElementId
  {
    public int Id { get; set; }

    public string Name { get; set; }

    public LoadCaseType LoadType { get; set; }

    public LoadCaseSubType Type { get; set; }

    public VariableType Variable { get; set; }

    public ReferenceElement LoadGroup { get; set; }
  }
}
