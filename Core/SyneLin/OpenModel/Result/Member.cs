namespace SyneLin.OpenModel.Result
{
  /// <summary>
  /// The member a result belongs to: its Id and kind.
  /// </summary>
  public class Member
  {
    public int Id { get; set; }

    public MemberType MemberType { get; set; }
  }
}
