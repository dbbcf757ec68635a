namespace SyneLin.Connections.Data
{
  /// <summary>
  /// A member of a template's source with its system.
  /// </summary>
  public class MemberInTemplate
  {
    public int MemberId { get; set; }

    public string MemberName { get; set; }

    public int MaterialId { get; set; }

    public int CrossSectionId { get; set; }

    public Lcs Lcs { get; set; }
  }
}
