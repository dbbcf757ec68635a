namespace CI.GraphicModel
{
  /// <summary>
  /// A 3D scene: the draw entities of a model, each in its layer.
  /// </summary>
  public interface IScene3D
  {
    bool Visible { get; set; }

    void AddEntity(IDrawEntity drawEntity, ILayer layer);

    bool RemoveEntity(object dataElement);

    void Clear();
  }
}
