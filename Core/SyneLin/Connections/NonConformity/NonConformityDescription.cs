namespace SyneLin.Connections.NonConformity
{
  /// <summary>
  /// The description of a non-conformity.
  /// </summary>
  public class NonConformityDescription
  {
    public string Text { get; set; }
  }
}
