using System.Collections.Generic;
using AnalysisModel;
using SyneLin.Connections.Model;

namespace AnalysisModelCreator
{
  /// <summary>
  /// Supports a member end's master node in a connection's analysis model: a bearing member is held there, fully
  /// where it is supported at one end only, and free along its axis at its end where both its ends are supported
  /// (so that the two supports take no axial force between them); a loaded member carries its loads and is not held.
  /// </summary>
  public class AddSupportsGeneral
  {
    public bool IsAnalysisModel { get; set; }

    public Node MasterNode { get; set; }

    public bool IsMaxCapacity { get; set; }

    public bool AreBothBeamEndsSupported { get; set; }

    public bool IsEndOfBeam { get; set; }

    public HashSet<Node> SupportedPointsFullFix { get; set; }

    public HashSet<Node> SupportedPointsFixRxRyRz { get; set; }

    public HashSet<Node> SupportedPointsFreeX { get; set; }

    public HashSet<Node> SupportedPointsFixZRxRy { get; set; }

    public HashSet<Node> SupportedPointsFixYRxRz { get; set; }

    public IDictionary<Node, IConnectedBeam> RefPointBeams { get; set; }

    /// <summary>The support is given in the member's axes, so the master node needs the member's system.</summary>
    public bool IsMasterNodeChanged { get; private set; }

    public void SetSupports(IConnectedBeam beam)
    {
      if (RefPointBeams != null && !RefPointBeams.ContainsKey(MasterNode))
      {
        RefPointBeams.Add(MasterNode, beam);
      }

      if (!beam.IsBearing)
      {
        return;
      }

      if (AreBothBeamEndsSupported && IsEndOfBeam)
      {
        SupportedPointsFreeX.Add(MasterNode);
        IsMasterNodeChanged = true;
      }
      else
      {
        SupportedPointsFullFix.Add(MasterNode);
      }
    }
  }
}
