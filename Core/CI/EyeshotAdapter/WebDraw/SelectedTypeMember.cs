namespace CI.EyeshotAdapter.WebDraw
{
  /// <summary>
  /// A group picked as a member.
  /// </summary>
  public class SelectedTypeMember : SelectedType
  {
  }
}
