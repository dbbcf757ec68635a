namespace CI.GraphicModel.GraphicEntities
{
  /// <summary>
  /// A graphic entity of a draw entity: whether a pick in the view takes it.
  /// </summary>
  public interface IEntity
  {
    bool Selectable { get; set; }
  }
}
