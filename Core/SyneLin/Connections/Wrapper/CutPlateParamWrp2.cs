using System.Linq;
using System.Text.RegularExpressions;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Wrapper
{
  /// <summary>
  /// The parameters the data of the library's CutPlateParamWrp2 operation makes for a model: the plate
  /// that is cut is the model's part of the data's modified path, what cuts it that of its cutting path;
  /// the offset is the gap on both sides, the remaining part the side kept.
  /// </summary>
  public class CutPlateParamWrp2 : ParamWrapper<CutPlateData2>, ICutPlateParam2
  {
    public CutPlateParamWrp2(IConnectionScriptEngine engine, CutPlateData2 data)
      : base(engine, data)
    {
      CuttingObject = GetPart(engine.Model, data.ModifiedObjectPath);
      TargetObject = GetPart(engine.Model, data.CuttingObjectPath);
    }

    public IConnectionPart CuttingObject { get; }

    public IConnectionPart TargetObject { get; }

    public CutMethod CutMethod => CommandData.CutMethod;

    public double PlateGapHorizontal => CommandData.Offset;

    public double PlateGapVertical => CommandData.Offset;

    public PlateSideCode BeamSide => CommandData.RemainingPart;

    /// <summary>
    /// The model's part a path names, in the forms the library's command writes (LibCmdTools):
    /// BeamByOperationId(n), a member's plate BeamByOperationId(n).GetIndexPlate(i) (i among its plates
    /// that are not retained perpendicular), PartByOperationId(n) and WorkPlaneByOperationId(n);
    /// null for no path or a part the model lacks.
    /// </summary>
    private static IConnectionPart GetPart(IConnectionModel model, string path)
    {
      if (string.IsNullOrEmpty(path))
      {
        return null;
      }

      int[] ids = Regex.Matches(path, @"\((-?\d+)\)").Select(m => int.Parse(m.Groups[1].Value)).ToArray();
      if (path.StartsWith("WorkPlaneByOperationId("))
      {
        return model.WorkPlanes.Values.FirstOrDefault(w => w.OperationId == ids[0]);
      }

      if (path.StartsWith("PartByOperationId("))
      {
        return model.PartByOperationId(ids[0]);
      }

      IConnectedBeam beam = model.BeamByOperationId(ids[0]);
      return ids.Length == 1 ? beam : beam?.Plates.Values.Where(p => (p.PartType & ConnectionPartType.RetainedPerpendicular) == 0).ElementAtOrDefault(ids[1]);
    }
  }
}
