using System;
using System.Collections.Generic;
using System.Linq;
using AnalysisModel;
using CI.DataModel;
using CI.Geometry3D;
using CI.StructModel;
using CI.StructModel.Loading;
using CI.StructModel.Structure;

namespace GALVENO.Results
{
  /// <summary>
  /// Reads the results that the solver left in the result files of its analysis model.
  /// </summary>
  public class FemResultsProvider : IFemResultsProvider
  {
    private readonly AnalysisModelK2 analysisModel;
    private readonly IStructuralModel structuralModel;
    private IDictionary<int, AnalysisModelK2.LoadCaseResults> results;

    public FemResultsProvider(AnalysisModelK2 analysisModel, IStructuralModel structuralModel)
    {
      this.analysisModel = analysisModel;
      this.structuralModel = structuralModel;
    }

    public IResultsSettings Settings { get; private set; }

    public bool ReadResultsFromSolver(IResultsSettings settings, IAnalysisModelDescriptor descriptor)
    {
      Settings = settings;
      results = analysisModel.ReadResultFiles();
      return results.Count > 0;
    }

    public void ClearTemporaryResultsInProvider()
    {
      results = null;
    }

    private IDictionary<int, AnalysisModelK2.LoadCaseResults> Results => results ?? (results = analysisModel.ReadResultFiles());

    public int GetNumSection(IModelItem item)
    {
      return Sections(Results.Values.FirstOrDefault(), item.Id).Count;
    }

    public void GetDx(TypeResults type, IModelItem item, FEMIdent ident, ref IIdentSection section)
    {
      // A support has one point, whatever type is asked.
      if (type == TypeResults.EUTReactions || !(item is IMember1D))
      {
        section = new DxBeam(0);
        return;
      }
      section = new DxBeam(Sections(Results.Values.FirstOrDefault(), item.Id)[ident.Inx].Dx);
    }

    public void GetResultsVal(TypeResults type, IModelItem item, FEMIdent ident, double dx, ref CombiDescription combi, out float[] values)
    {
      values = new float[6];
      // A support, or the point where one stands, has its reaction whatever type is asked.
      bool reaction = type == TypeResults.EUTReactions || !(item is IMember1D);
      // An envelope keeps, of each value, the largest in magnitude over all load cases, with its sign.
      if (combi.DescriptionType == CombiDescriptionType.Envelope)
      {
        foreach (AnalysisModelK2.LoadCaseResults caseResults in Results.Values)
        {
          float[] caseValues = reaction ? Reaction(caseResults, item) : SectionValues(type, caseResults, item, ident, dx);
          for (int i = 0; i < values.Length; i++)
          {
            if (Math.Abs(caseValues[i]) > Math.Abs(values[i]))
              values[i] = caseValues[i];
          }
        }
      }
      else
      foreach (CombiCoefficient coefficient in combi.CombiRule)
      {
        if (coefficient.Lc == null || !Results.TryGetValue(coefficient.Lc.Id, out AnalysisModelK2.LoadCaseResults caseResults))
        {
          continue;
        }
        float[] caseValues = reaction ? Reaction(caseResults, item) : SectionValues(type, caseResults, item, ident, dx);
        for (int i = 0; i < values.Length; i++)
        {
          values[i] += coefficient.LcCoeff * caseValues[i];
        }
      }
      // Displacements asked in local axes turn from the global X and Z into the member's axes: x
      // along the member from its first point to its last, z across it, pointing up (global Z on
      // a member along X either way, global -X on one standing along Z).
      if (type == TypeResults.EUTDeformations && item is IMember1D member && member.Elements1D.Count > 0 && Settings?.ResultsSettingsGlobal?.DeformationDirection == DeformationDirection.Local)
      {
        IPoint3D begin = member.Elements1D[0].LineSegment.StartPoint;
        IPoint3D end = member.Elements1D[member.Elements1D.Count - 1].LineSegment.EndPoint;
        double length = Math.Sqrt(Math.Pow(end.X - begin.X, 2) + Math.Pow(end.Z - begin.Z, 2));
        if (length > 0)
        {
          double c = (end.X - begin.X) / length;
          double s = (end.Z - begin.Z) / length;
          float ux = values[0];
          values[0] = (float)(c * ux + s * values[2]);
          values[2] = (float)((c < 0 ? -1 : 1) * (-s * ux + c * values[2]));
        }
      }
    }

    private static IList<AnalysisModelK2.SectionResult> Sections(AnalysisModelK2.LoadCaseResults caseResults, int memberId)
    {
      if (caseResults == null || !caseResults.Members.TryGetValue(memberId, out IList<AnalysisModelK2.SectionResult> sections))
      {
        throw new ArgumentException($"No results of item {memberId}.");
      }
      return sections;
    }

    private static float[] SectionValues(TypeResults type, AnalysisModelK2.LoadCaseResults caseResults, IModelItem item, FEMIdent ident, double dx)
    {
      IList<AnalysisModelK2.SectionResult> sections = Sections(caseResults, item.Id);
      Func<AnalysisModelK2.SectionResult, float[]> value = s => type == TypeResults.EUTDeformations ? s.Deformations : s.Forces;
      if (ident.UseInx)
      {
        return value(sections[ident.Inx]);
      }
      // A position between two sections gets the values interpolated between them.
      int next = 0;
      while (next < sections.Count - 1 && sections[next].Dx < dx)
      {
        next++;
      }
      if (next == 0 || sections[next].Dx <= dx)
      {
        return value(sections[next]);
      }
      AnalysisModelK2.SectionResult a = sections[next - 1];
      AnalysisModelK2.SectionResult b = sections[next];
      double t = b.Dx > a.Dx ? (dx - a.Dx) / (b.Dx - a.Dx) : 0;
      return value(a).Zip(value(b), (va, vb) => (float)(va + t * (vb - va))).ToArray();
    }

    /// <summary>
    /// The item is a support, or the point where a support stands.
    /// </summary>
    private float[] Reaction(AnalysisModelK2.LoadCaseResults caseResults, IModelItem item)
    {
      int supportId = item.Id;
      if (!(item is IPointSupportNode))
      {
        IPointSupportNode support = structuralModel.ContainerStorage.GetContainer<IPointSupportNode>().FirstOrDefault(s => ReferenceEquals(s.GeoPoint, item));
        if (support == null)
        {
          throw new ArgumentException($"No support stands at point {item.Id}.");
        }
        supportId = support.Id;
      }
      return caseResults.Reactions.TryGetValue(supportId, out float[] reaction) ? reaction : new float[6];
    }
  }
}
