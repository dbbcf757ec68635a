using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using CI.DataModel;
using CI.Geometry3D;
using CI.StructModel.Libraries.Material;
using CI.StructModel.Loading;
using CI.StructModel.Structure;

namespace CI.StructModel
{
  /// <summary>
  /// A structural model held in memory, whose factories add each item they create to its containers.
  /// </summary>
  public class StructuralModel : IStructuralModel
  {
    private readonly ContainerStorage storage = new ContainerStorage();

    public StructuralModel()
    {
      GeomItemFactory = new GeomItemFactory3D(storage);
      StructureItemFactory = new StructureItemFactory(storage);
      LoadingFactory = new LoadingItemFactory(storage);
      MaterialFactory = new MaterialFactory(storage);
      CheckStructMemberFactory = new CI.Common.CheckMember.CheckStructMemberFactory(storage);
    }

    /// <summary>
    /// The file that WriteJson writes; with none, WriteJson writes nothing.
    /// </summary>
    public string JsonFileName { get; set; }

    public IContainerStorage ContainerStorage => storage;

    public IGeomItemFactory3D GeomItemFactory { get; }

    public IStructureItemFactory StructureItemFactory { get; }

    public ILoadingItemFactory LoadingFactory { get; }

    public IMaterialFactory MaterialFactory { get; }

    public CI.Common.CheckMember.ICheckStructMemberFactory CheckStructMemberFactory { get; }

    public AnalysisModelSetupData AnalysisModelSetupData { get; } = new AnalysisModelSetupData();

    public AnalysisModelManagerData AnalysisModelManagerData { get; } = new AnalysisModelManagerData();

    /// <summary>
    /// The model is held in memory, so its changes are kept as they are made; with a JSON file
    /// set, the model is written to it.
    /// </summary>
    public void Commit()
    {
      WriteJson();
    }

    /// <summary>
    /// Empties the model's containers and forgets its analyses.
    /// </summary>
    public void Dispose()
    {
      storage.Clear();
      AnalysisModelManagerData.RemoveAllDescriptors();
    }

    public void WriteJson()
    {
      if (string.IsNullOrEmpty(JsonFileName))
      {
        return;
      }

      var model = new
      {
        Members = storage.GetContainer<IMember1D>().Select(m => new
        {
          m.Id,
          m.Name,
          Elements = m.Elements1D.Select(e => new
          {
            e.Id,
            Start = Coordinates(e.LineSegment.StartPoint),
            End = Coordinates(e.LineSegment.EndPoint),
            CrossSectionBegin = e.CrossSectionBegin?.Name,
            CrossSectionEnd = e.CrossSectionEnd?.Name
          })
        }),
        Supports = storage.GetContainer<IPointSupportNode>().Select(s => new
        {
          s.Id,
          s.Name,
          Point = Coordinates(s.GeoPoint),
          X = s.SupportTypeX.ToString(),
          Y = s.SupportTypeY.ToString(),
          Z = s.SupportTypeZ.ToString(),
          RX = s.SupportTypeRX.ToString(),
          RY = s.SupportTypeRY.ToString(),
          RZ = s.SupportTypeRZ.ToString(),
          s.FlexibleStiffnessRY
        }),
        LoadCases = storage.GetContainer<ILoadCase>().Select(lc => new
        {
          lc.Id,
          lc.Name,
          LoadType = lc.LoadType.ToString(),
          Type = lc.Type.ToString(),
          Variable = lc.Variable.ToString(),
          LoadsOnLine = lc.LoadsOnLine.Select(l => new
          {
            PolyLine = l.GeometryPolyLine?.Id,
            l.RelativeBeginPosition,
            l.RelativeEndPosition,
            Begin = new[] { l.Bimp.X, l.Bimp.Y, l.Bimp.Z },
            End = new[] { l.Eimp.X, l.Eimp.Y, l.Eimp.Z }
          }),
          PointLoadsOnLine = lc.PointLoadsOnLine.Select(p => new
          {
            PolyLine = p.GeometryPolyLine?.Id,
            p.RelativePosition,
            Force = new[] { p.Fx, p.Fy, p.Fz }
          })
        })
      };
      File.WriteAllText(JsonFileName, JsonSerializer.Serialize(model, new JsonSerializerOptions { WriteIndented = true }));
    }

    private static IList<double> Coordinates(IPoint3D point)
    {
      return point == null ? null : new[] { point.X, point.Y, point.Z };
    }
  }
}
