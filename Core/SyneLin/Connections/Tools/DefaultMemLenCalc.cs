using System;
using System.Linq;
using SyneLin.Connections.Model;
using SyneLin.Connections.Wrapper;

namespace SyneLin.Connections.Tools
{
  /// <summary>
  /// The members' lengths in the joint, once the model is finished: a member whose data give no length of its own
  /// takes the context's default segment length; a lateral-torsional restraint's member is long enough to hold the
  /// restraint's line.
  /// </summary>
  public static class DefaultMemLenCalc
  {
    public static void ModifyLengthOfBeams(IScriptExecutionContext context, IConnectionModel model)
    {
      foreach (ConnectedBeam beam in model.Beams.Values.OfType<ConnectedBeam>())
      {
        if ((beam.Properties as CreateSegmentParamWrp)?.CommandData.Length <= 0 && context.DefaultBeamSegmentLength > 0)
        {
          beam.Length = context.DefaultBeamSegmentLength;
        }
      }
    }

    public static void ModifyLengthOfSupportedAreas(IScriptExecutionContext context, IConnectionModel model)
    {
      foreach (ILateralTorsionalRestraintArea area in model.LateralTorsionalRestraintAreas.Values)
      {
        if (area.SupportedPlate?.ParentConnectedBeam is ConnectedBeam beam && area.SupportedLine?.Segments.Count > 0)
        {
          double end = area.SupportedLine.Segments.Max(s => Math.Max(beam.LCS.TransformToLCS(s.StartPoint).X, beam.LCS.TransformToLCS(s.EndPoint).X));
          beam.Length = Math.Max(beam.Length, end);
        }
      }
    }
  }
}
