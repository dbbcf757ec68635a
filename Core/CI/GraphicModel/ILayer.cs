namespace CI.GraphicModel
{
  /// <summary>
  /// A layer of a scene: its items are shown and hidden together.
  /// </summary>
  public interface ILayer
  {
    int Id { get; set; }

    string Name { get; set; }
  }
}
