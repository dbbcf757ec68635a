using CI.Geometry3D;
using CI.StructModel.Libraries.Material;
using SyneLin.Connections.Data;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// A weld of a connection (see <see cref="IWeld"/>).
  /// </summary>
  public class ConnectionWeld : ConnectionPartBase, IWeld
  {
    public IMaterial Material { get; set; }

    public WeldTypeCode WeldType { get; set; }

    public WeldLinePlacemet WeldMyAxis { get; set; }

    public IWeldable[] Welded { get; set; } = new IWeldable[0];

    public IWeldable[] Weldables => Welded;

    public object Param { get; set; }

    public int BIMId { get; set; }

    public WeldGeometry WeldGeometry { get; set; } = new WeldGeometry();

    public WeldGeometry Geometry { get => WeldGeometry; set => WeldGeometry = value; }

    /// <summary>The weld's throat thickness (m), kept in its parameters (a weld of none gets them).</summary>
    public double Size
    {
      get => (Param as IWeldDataParam)?.WeldThroatThickness ?? 0.0;
      set => ((IWeldDataParam)(Param ??= new WeldDataParam { WeldType = WeldType })).WeldThroatThickness = value;
    }

    public IOpenWeld ToOpenWeld() => new OpenWeld(this);

    public bool UseMPC { get; set; } = true;

    public IWeld Clone() => (IWeld)MemberwiseClone();

    /// <summary>The weld as the checks read it.</summary>
    private sealed class OpenWeld : IOpenWeld, IWeldGeometry
    {
      private readonly ConnectionWeld weld;

      public OpenWeld(ConnectionWeld weld)
      {
        this.weld = weld;
      }

      public int UniqueId => weld.UniqueId;

      public string Name => weld.Name;

      public WeldTypeCode WeldType => weld.WeldType;

      public double Size => weld.Size;

      public WeldLinePlacemet Placement => weld.WeldMyAxis;

      public WeldMaterial Material => weld.Material == null ? null : new WeldMaterial { Name = weld.Material.Name, WeldingMaterial = weld.Material };

      public IWeldGeometry Geometry => this;

      public IWeldable[] ConnectedParts => weld.Welded;

      public ISegment3D Line1 => weld.WeldGeometry?.CenterLine?.Segments.Count > 0 ? weld.WeldGeometry.CenterLine.Segments[0] : null;
    }
  }
}
