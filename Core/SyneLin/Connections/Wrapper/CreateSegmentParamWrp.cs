using System;
using CI.Geometry3D;
using CI.StructModel.Libraries.CrossSection;
using SyneLin.Connections.Data;

namespace SyneLin.Connections.Wrapper
{
  /// <summary>
  /// The parameters a member (segment) operation's data makes: the member's section, its system
  /// (x along the member by the data's angles: alpha about the global z, beta up from the global
  /// x-y plane; the node at the global origin), its length in the joint and how it stands.
  /// </summary>
  public class CreateSegmentParamWrp : ParamWrapper<CreateSegmentCommandData>, ICreateSegmentParam, IBeamProperties
  {
    public CreateSegmentParamWrp(IConnectionScriptEngine engine, CreateSegmentCommandData data)
      : base(engine, data)
    {
    }

    public int ReferenceElementId => CommandData.OperationId;

    public int ConnectionPointId => 0;

    public double Eccentricity => CommandData.EccentricityBeginY;

    public string Label => CommandData.Name;

    public new string Name => CommandData.Name;

    public int InnerType => 0;

    public double TranslucenOpacity => 0.0;

    public string CrossSectionName => CommandData.CrossSection?.Name ?? CommandData.CrossSectionType;

    public string Width => CrossSectionName;

    public ICrossSection CrossSection => CommandData.CrossSection;

    public AlignmentType Alignment => CommandData.Alignment;

    public AlignedToPlateData AlignedToPlate => CommandData.AlignedToPlate;

    public PlacementDefinitionType PlacementType => PlacementDefinitionType.Lcs;

    public Matrix44 GetPlacementLcs()
    {
      double a = CommandData.AngleAlpha, b = CommandData.AngleBeta;
      var x = new Vector3D(Math.Cos(b) * Math.Cos(a), Math.Cos(b) * Math.Sin(a), Math.Sin(b));
      var horizontal = new Vector3D(-Math.Sin(a), Math.Cos(a), 0);
      return new Matrix44(new CI.Geometry3D.Point3D(0, 0, 0), x, horizontal, x * horizontal);
    }

    public double Length => CommandData.Length > 0 ? CommandData.Length : 1.0;

    public double RelativePosition => CommandData.RelativePosition;

    public bool IsBearing => CommandData.IsBearing;

    public bool IsContinuous => CommandData.IsContinuous;

    public bool IsMirroredY => false;

    public bool IsMirroredZ => false;

    public double MeshSizeRatio { get; set; } = 1.0;

    public int DivisionCount { get; set; }

    public ModelElementUsage UsageInStorage => ModelElementUsage.Joint;
  }
}
