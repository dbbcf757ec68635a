/*
 * Camera commands: preset views for plan, top, left, front and the four corner directions, plus a
 * command that disables rotation.
 */
namespace GALVENO.UI.Services
{
  public interface ICameraService
  {
    void DisableRotation();
    void Plan();
    void Top();
    void Left();
    void Front();
    void SW();
    void SE();
    void NW();
    void NE();
  }
}
