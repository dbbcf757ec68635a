namespace CI.EyeshotAdapter
{
  /// <summary>
  /// Stand-in for the 3D renderer's entity factory (the renderer is not here): it makes the
  /// stand-in entities, which keep what they are given and draw nothing.
  /// </summary>
  public static class GraphicModelFactory
  {
    public static MeshEntity CreateMesh()
    {
      return new MeshEntity();
    }
  }
}
