namespace CI.GraphicModel
{
  /// <summary>
  /// How large the items of a drawing are drawn.
  /// </summary>
  public interface IDrawSetup
  {
    double Scale { get; }
  }
}
