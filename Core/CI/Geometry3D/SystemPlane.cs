namespace CI.Geometry3D
{
  /// <summary>
  /// A plane that carries the whole system it was made from (its x-y plane): a system given where
  /// a plate's plane is set places the plate by it.
  /// </summary>
  public class SystemPlane : Plane3D
  {
    public SystemPlane(IMatrix44 system)
      : base(system.Origin.ToPoint3D(), system.AxisZ.ToMediaVector3D())
    {
      System = system;
    }

    public IMatrix44 System { get; }
  }
}
