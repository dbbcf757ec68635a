using CI.Geometry3D;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// The box around a member's part in a joint, in the member's system, with its six faces
  /// (virtual surfaces, each with the member's plates lying on it).
  /// </summary>
  public interface ICircumscribedBox
  {
    double Width { get; }

    double Height { get; }

    double Length { get; }

    IPoint3D MinimumValue { get; }

    IPoint3D MaximumValue { get; }

    IPoint3D MinPoint => MinimumValue;

    IPoint3D MaxPoint => MaximumValue;

    IVirtualSurface TopSurface { get; }

    IVirtualSurface BottomSurface { get; }

    IVirtualSurface LeftSurface { get; }

    IVirtualSurface RightSurface { get; }

    IVirtualSurface FrontSurface { get; }

    IVirtualSurface BackSurface { get; }

    IVirtualSurface Top => TopSurface;

    IVirtualSurface Bottom => BottomSurface;

    IVirtualSurface Left => LeftSurface;

    IVirtualSurface Right => RightSurface;

    IVirtualSurface Front => FrontSurface;

    IVirtualSurface Back => BackSurface;
  }
}
