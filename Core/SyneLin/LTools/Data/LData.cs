namespace SyneLin.LTools.Data
{
  /// <summary>
  /// The licence record the licence data holds: the name of the licence holder.
  /// </summary>
  public class LData
  {
    public string CName { get; set; }
  }
}
