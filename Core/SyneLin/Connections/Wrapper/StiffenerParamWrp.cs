using System.Collections.Generic;
using System.Linq;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Wrapper
{
  /// <summary>
  /// The parameters a stiffener operation's data makes for a model: the member stiffened and the
  /// part faced are the model's parts of the operations the data names.
  /// </summary>
  public class StiffenerParamWrp : ParamWrapper<StiffenerData>, IStiffenerParam
  {
    public StiffenerParamWrp(IConnectionScriptEngine engine, StiffenerData data)
      : base(engine, data)
    {
      IConnectionModel model = engine.Model;
      RootObject = model.GetMemberFromOperation(data.MemberOperationId);
      if (data.ConnectedPartOperationId != 0)
      {
        ConnectedPart = (IConnectionPart)model.GetMemberFromOperation(data.ConnectedPartOperationId)
          ?? model.Plates.Values.FirstOrDefault(p => p.Id == data.ConnectedPartOperationId);
      }
      Weld = new WeldDataParam { WeldType = data.Weld.WeldType, WeldThroatThickness = data.Weld.Thickness };
    }

    public int ObjectId => CommandData.ObjectId;

    public IConnectedBeam RootObject { get; }

    public IConnectionPart ConnectedPart { get; }

    public IConnectionPart ReferenceBeam => null;

    public AddedMemberPartCode PartCode => AddedMemberPartCode.End;

    public PlateSideCode Side => CommandData.Side;

    public PlateShapeCode Shape => CommandData.Shape;

    public PlateShapeCode PlateShape => CommandData.Shape;

    public PlateShapeCode StiffenerType => CommandData.Shape;

    public PositionCode Position => CommandData.Position;

    public string MaterialName => CommandData.PlateMaterialName;

    public double Thickness => CommandData.Thickness;

    public double Gap => CommandData.Gap;

    public double Diameter => 0.0;

    public double Offset => CommandData.Offset;

    public double Extension => 0.0;

    public double Width => CommandData.LengthOfStiffener;

    public double StiffenerHeight => CommandData.LengthOfStiffener;

    public double StiffenerWidth => CommandData.LengthOfStiffener;

    public double StiffenerDiameter => CommandData.LengthOfStiffener;

    public IList<IList<ValueCount>> Offsets { get; } = new List<IList<ValueCount>>();

    public double AngleBetweenStiffenerAndAxis => CommandData.Angle;

    public double FlangeExtensionThickness => 0.0;

    public double Height => CommandData.Height;

    public double HeightStep => CommandData.HeightStep;

    public double Count => CommandData.Count;

    public bool IsPartialHole => CommandData.ChamferSize > 0;

    public bool ForFinPlate => false;

    public IWeldDataParam Weld { get; }
  }
}
