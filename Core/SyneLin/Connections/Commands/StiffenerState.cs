using System.Collections.Generic;
using System.Windows;
using CI.StructModel.Libraries.CrossSection;
using CI.StructModel.Libraries.Material;
using SyneLin.Connections.Model;
using WM = System.Windows.Media.Media3D;

namespace SyneLin.Connections.Commands
{
  /// <summary>
  /// What the stiffener command carries from one placement to the next: its context, model and
  /// parameters, the member stiffened with its section and the section's bounds, the plates made,
  /// where the welds to the member start and the direction the stiffeners are laid along, the
  /// member's plate and the stiffeners' material.
  /// </summary>
  public struct StiffenerState
  {
    public IScriptExecutionContext ExecutionContext;
    public IConnectionModel ConnectionModel;
    public IStiffenerParam Parameter;
    public IConnectedBeam Beam;
    public ICrossSection CrossSection;
    public Rect Bounds;
    public List<IPlate> Plates;
    public WM.Point3D Origin;
    public WM.Vector3D Direction;
    public IPlate Plate;
    public IMaterial Material2;
  }
}
