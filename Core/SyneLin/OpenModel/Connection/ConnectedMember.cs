namespace SyneLin.OpenModel.Connection
{
  /// <summary>
  /// A member meeting a connection point of the open model.
  /// </summary>
  public class ConnectedMember
  {
    public int Id { get; set; }

    public ReferenceElement MemberRef { get; set; }

    /// <summary>The member, as the connection's export names it: MemberRef.</summary>
    public ReferenceElement MemberId { get => MemberRef; set => MemberRef = value; }

    /// <summary>Where the member meets the point.</summary>
    public int LocationFlag { get; set; }

    /// <summary>True where the member runs on through the point.</summary>
    public bool IsContinuous { get; set; }
  }
}
