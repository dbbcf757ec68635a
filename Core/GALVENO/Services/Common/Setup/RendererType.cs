namespace GALVENO.Services.Common.Setup
{
  /// <summary>
  /// What draws the 3D scene.
  /// </summary>
  public enum RendererType
  {
    DirectX,
    OpenGL,
    Software
  }
}
