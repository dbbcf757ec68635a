namespace CI.EyeshotAdapter.WebDraw
{
  /// <summary>
  /// The item a group of the web viewer's drawing is picked as: its id and kind.
  /// </summary>
  public class Selected
  {
    public string Id { get; set; }

    public SelectedType Type { get; set; }
  }
}
