using System;
using System.Linq;
using CI.ApplicationSettings.PreDesign;
using CI.StructModel.Libraries.Material;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.WsLibCssService;

namespace SyneLin.Connections.PDesign
{
  /// <summary>
  /// A design strategy of a connection item.
  /// </summary>
  public abstract class PDStrategyBase
  {
    public abstract IPDDesignData Design(IPDInput pDInput, PreDesignType preDesignType);

    /// <summary>
    /// The throat thickness (m) a fillet weld needs to carry the force (N) as shear along its
    /// length (a double fillet on its two sides), at the code's design strength of a fillet weld:
    /// EN 1993-1-8 4.5.3.3, fu / (sqrt(3) betaW gammaM2) with the weaker joined steel's fu and
    /// betaW and gammaM2 1.25; AISC 360 J2.4, phi 0.6 FEXX with phi 0.75 and the weld metal's
    /// strength (E70, 482.6 MPa, when the weld names none). None for another code, a weld of no
    /// length or one joining no steel.
    /// </summary>
    protected internal static double? GetWeld(IWeld weld, IPDSettings settings, CodeType codeType, WeldDesignApproach approach, WeldLoadType loadType, double force)
    {
      double length = weld.WeldGeometry?.CenterLine?.GetLength() ?? 0.0;
      IMatSteel weaker = weld.Welded.Select(p => p.Material).OfType<IMatSteel>().OrderBy(m => m.fu).FirstOrDefault();
      if (length <= 0.0 || weaker == null)
      {
        return null;
      }

      double strength;
      if (codeType == CodeType.EN)
      {
        double betaW = weaker.fu <= 360e6 ? 0.8 : weaker.fu <= 430e6 ? 0.85 : weaker.fu <= 510e6 ? 0.9 : 1.0;
        strength = weaker.fu / (Math.Sqrt(3.0) * betaW * 1.25);
      }
      else if (codeType == CodeType.AISC)
      {
        double fexx = (weld.Material as IWeldingMaterial)?.Fu > 0 ? ((IWeldingMaterial)weld.Material).Fu : 482.6e6;
        strength = 0.75 * 0.6 * fexx;
      }
      else
      {
        return null;
      }

      int sides = weld.WeldType.HasFlag(WeldTypeCode.DoubleFillet) ? 2 : 1;
      return force / (sides * length * strength);
    }

    /// <summary>
    /// True when the operation objectId can take the part that the operation otherOperationId made:
    /// an operation takes the parts of the operations before it (the connection's own members,
    /// of operation 0, stand before all; an added member's flags aside), and with sameOperation its own.
    /// </summary>
    protected static bool IsConnectedTo(int objectId, int otherOperationId, bool sameOperation)
    {
      uint other = ConnectionModelTools.GetOperationId((uint)otherOperationId);
      return other < objectId || (sameOperation && other == objectId);
    }

    /// <summary>The reference by which a template names the member that the operation made (TemplatesTools.ParseBeamOperationId reads it back).</summary>
    protected static string CreateConnectedObjectId(int operationId) => TemplatesTools.BeamByOperation + operationId + TemplatesTools.BracketString;
  }
}
