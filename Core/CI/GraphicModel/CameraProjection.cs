namespace CI.GraphicModel
{
  /// <summary>
  /// How a viewport's camera projects its scene.
  /// </summary>
  public enum CameraProjection
  {
    Orthographic,
    Perspective
  }
}
