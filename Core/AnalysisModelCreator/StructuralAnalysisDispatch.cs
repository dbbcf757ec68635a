// Part of the replacement of the K2 solver (see AnalysisModel.AnalysisModelK2): turns the structural
// model into the bars, supports and loads that the replacement solves.
using System;
using System.Collections.Generic;
using System.Linq;
using AnalysisModel;
using CI.Geometry3D;
using CI.StructModel;
using CI.StructModel.Libraries.CrossSection;
using CI.StructModel.Libraries.Material;
using CI.StructModel.Loading;
using CI.StructModel.Structure;

namespace AnalysisModelCreator
{
  public class StructuralAnalysisDispatch
  {
    /// <summary>
    /// Modulus of steel where a section names no steel material.
    /// </summary>
    private const double DefaultModulus = 210e9;

    /// <summary>
    /// Weight of steel in N/m3 (7850 kg/m3), for self-weight load cases.
    /// </summary>
    private const double SteelWeight = 7850 * 9.81;

    public void GenerateAnalysisModel(IAnalysisModel analysisModel, IStructuralModel structuralModel, AnalysisModelSetupData setupData)
    {
      var model = (AnalysisModelK2)analysisModel;
      model.Clear();
      var physicalTypes = new Dictionary<ICrossSection, PhysicalType1D>();
      IMatSteel anySteel = structuralModel.ContainerStorage.GetContainer<IMaterial>().OfType<IMatSteel>().FirstOrDefault();
      int femId = 1;
      var memberLengths = new Dictionary<int, double>();
      foreach (IMember1D member in structuralModel.ContainerStorage.GetContainer<IMember1D>())
      {
        double start = 0;
        for (int i = 0; i < member.Elements1D.Count; i++)
        {
          IElement1D element = member.Elements1D[i];
          ICrossSection css = element.CrossSectionBegin ?? element.CrossSectionEnd;
          if (css == null)
          {
            throw new ArgumentException($"Element {element.Id} has no cross-section.");
          }
          if (!physicalTypes.TryGetValue(css, out PhysicalType1D physical))
          {
            IMatSteel steel = css.Components?.Items.Select(c => c.Material).OfType<IMatSteel>().FirstOrDefault() ?? anySteel;
            physical = new PhysicalType1D
            {
              ID = physicalTypes.Count + 1,
              E = steel?.E ?? DefaultModulus,
              AreaCrosssection = css.CssCharact.A,
              Ixx = css.CssCharact.It,
              Iyy = css.CssCharact.Ix,
              Izz = css.CssCharact.Iy
            };
            physicalTypes.Add(css, physical);
            model.PhysicalTypes1D.Add(physical);
          }
          var fem = new FemElement1D(FemElement1DType.Beam) { ID = femId++, IdPhysicalType1D = physical.ID };
          model.MapStructuralElem1D[element.Id] = new List<IFemElement1D> { fem };
          var bar = new AnalysisModelK2.Bar
          {
            MemberId = member.Id,
            ElementId = element.Id,
            MemberStart = start,
            Begin = Coordinates(element.LineSegment.StartPoint),
            End = Coordinates(element.LineSegment.EndPoint),
            IdPhysicalType1D = physical.ID
          };
          if (i == 0)
          {
            bar.HingeBeginStiffness = HingeStiffness(member.HingeBegin);
            bar.HingeBeginStiffnessRz = member.HingeBegin?.HingeTypeRZ == HingeTypeInDirrection.Free ? 0 : double.PositiveInfinity;
          }
          if (i == member.Elements1D.Count - 1)
          {
            bar.HingeEndStiffness = HingeStiffness(member.HingeEnd);
            bar.HingeEndStiffnessRz = member.HingeEnd?.HingeTypeRZ == HingeTypeInDirrection.Free ? 0 : double.PositiveInfinity;
          }
          model.Bars.Add(bar);
          start += bar.Length;
        }
        memberLengths[member.Id] = start;
      }

      foreach (IPointSupportNode node in structuralModel.ContainerStorage.GetContainer<IPointSupportNode>())
      {
        var support = new AnalysisModelK2.Support { Id = node.Id, Position = Coordinates(node.GeoPoint) };
        SupportTypeInDirrection[] types = { node.SupportTypeX, node.SupportTypeY, node.SupportTypeZ, node.SupportTypeRX, node.SupportTypeRY, node.SupportTypeRZ };
        for (int i = 0; i < 6; i++)
        {
          support.Fixed[i] = types[i] == SupportTypeInDirrection.Rigid || (types[i] == SupportTypeInDirrection.Flexible && i != 4);
        }
        if (node.SupportTypeRY == SupportTypeInDirrection.Flexible)
        {
          support.SpringRY = node.FlexibleStiffnessRY;
        }
        model.Supports.Add(support);
      }

      IMember1D[] members = structuralModel.ContainerStorage.GetContainer<IMember1D>().ToArray();
      foreach (ILoadCase loadCase in structuralModel.ContainerStorage.GetContainer<ILoadCase>())
      {
        var loads = new AnalysisModelK2.LoadCaseLoads { Id = loadCase.Id };
        foreach (ILoadOnLine load in loadCase.LoadsOnLine)
        {
          IMember1D member = MemberOf(members, load.GeometryPolyLine);
          double length = memberLengths[member.Id];
          loads.LineLoads.Add(new AnalysisModelK2.LineLoad
          {
            MemberId = member.Id,
            From = load.RelativeBeginPosition * length,
            To = load.RelativeEndPosition * length,
            QxBegin = load.Bimp.X,
            QxEnd = load.Eimp.X,
            QyBegin = load.Bimp.Y,
            QyEnd = load.Eimp.Y,
            QzBegin = load.Bimp.Z,
            QzEnd = load.Eimp.Z
          });
        }
        foreach (IPointLoadOnLine load in loadCase.PointLoadsOnLine)
        {
          IMember1D member = MemberOf(members, load.GeometryPolyLine);
          loads.PointLoads.Add(new AnalysisModelK2.PointLoad
          {
            MemberId = member.Id,
            Position = load.RelativePosition * memberLengths[member.Id],
            Fx = load.Fx,
            Fy = load.Fy,
            Fz = load.Fz
          });
        }
        if (loadCase.IsSelfWeight)
        {
          foreach (AnalysisModelK2.Bar bar in model.Bars)
          {
            double q = -SteelWeight * model.PhysicalTypes1D.First(p => p.ID == bar.IdPhysicalType1D).AreaCrosssection;
            loads.LineLoads.Add(new AnalysisModelK2.LineLoad { MemberId = bar.MemberId, From = bar.MemberStart, To = bar.MemberStart + bar.Length, QzBegin = q, QzEnd = q });
          }
        }
        model.LoadCases.Add(loads);
      }
    }

    /// <summary>
    /// The replacement solver generates no strain loads, so no internal forces of strain loads are
    /// there to update.
    /// </summary>
    public static void UpdateInternalForcesOfStrainLoads(AnalysisModelK2 analysisModel)
    {
    }

    private static IMember1D MemberOf(IMember1D[] members, IPolyLine3D polyLine)
    {
      IMember1D member = members.FirstOrDefault(m => m.Geometry == polyLine) ?? members.FirstOrDefault(m => m.Geometry != null && polyLine != null && m.Geometry.Id == polyLine.Id);
      if (member == null)
      {
        throw new ArgumentException("A load lies on a line that is no member.");
      }
      return member;
    }

    private static double HingeStiffness(IHingeElement1D hinge)
    {
      if (hinge == null || hinge.HingeTypeRY == HingeTypeInDirrection.Rigid)
      {
        return double.PositiveInfinity;
      }
      return hinge.HingeTypeRY == HingeTypeInDirrection.Free ? 0 : hinge.InitialStiffnessRY;
    }

    private static double[] Coordinates(IPoint3D point)
    {
      return new[] { point.X, point.Y, point.Z };
    }
  }
}
