using System.Linq;
using CI.ApplicationSettings.PreDesign;
using CI.StructModel.Libraries.Material;
using SyneLin.Connections.Data;
using SyneLin.Connections.PDesign;
using SyneLin.WsLibCssService;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// A weld of a connection: the parts it joins (Welded, Weldables: the part welded to first, the
  /// welded part second), its kind, the parameters it was made with and its geometry (the weld's
  /// line on the first part and the welded edge of the second).
  /// </summary>
  public interface IWeld : IConnectionPart
  {
    IMaterial Material { get; set; }

    WeldTypeCode WeldType { get; set; }

    WeldLinePlacemet WeldMyAxis { get; set; }

    IWeldable[] Welded { get; set; }

    IWeldable[] Weldables { get; }

    object Param { get; set; }

    int BIMId { get; set; }

    WeldGeometry WeldGeometry { get; set; }

    WeldGeometry Geometry { get; set; }

    object GetWeldParam() => Param;

    /// <summary>The weld as the checks take it.</summary>
    IOpenWeld ToOpenWeld();

    /// <summary>The parts the weld joins.</summary>
    IWeldable[] ConnectedParts => Welded;

    WeldLinePlacemet Placement => WeldMyAxis;

    /// <summary>The weld's throat thickness (m).</summary>
    double Size { get; set; }

    /// <summary>The weld is modelled by constraints between the meshes it joins.</summary>
    bool UseMPC { get; set; }

    /// <summary>The weld's line as the analysis model meshes it.</summary>
    WeldGeometry AdaptedGeometry => Geometry;

    IWeld Clone();

    /// <summary>
    /// The throat thickness (m) the weld needs for the force times the load factor (1 when none),
    /// at the code's fillet weld strength (PDStrategyBase.GetWeld). Sized by Thickness, the force is
    /// the yield force of its weaker joined steel part along the weld (thickness times fy times length).
    /// </summary>
    double? GetWeldMinimalThicknessLoadFactorNew(IPDSettings settings, CodeType codeType, WeldDesignApproach approach, WeldLoadType loadType, double force, double? loadFactor)
    {
      if (approach == WeldDesignApproach.Thickness)
      {
        double length = WeldGeometry?.CenterLine?.GetLength() ?? 0.0;
        force = Welded.Where(p => p.Material is IMatSteel).Select(p => p.Thickness * ((IMatSteel)p.Material).fy * length).DefaultIfEmpty(0.0).Min();
      }
      return PDStrategyBase.GetWeld(this, settings, codeType, approach, loadType, force * (loadFactor ?? 1.0));
    }

    /// <summary>A fillet weld of any kind (single, double, rear, concave).</summary>
    bool IsWeldTypeOneOfFilletWelds() => (WeldType & (WeldTypeCode.Fillet | WeldTypeCode.DoubleFillet | WeldTypeCode.FilletRear | WeldTypeCode.CornerConcave | WeldTypeCode.DoubleBevelFillet)) != 0;
  }
}
