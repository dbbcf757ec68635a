/*
 * Builds the per-model calculation bundle for a universal model. GetCalculationData records each
 * member's bay length and important points, fetches cross-section lists and critical combinations,
 * then obtains per-member beam results either from a FEM run (ExecuteFemCalculation) or from
 * load-case results computed member by member, and sums them per combination. For every member and
 * combination it stores extreme section forces in the check map, then weighs each profile set by
 * bay length and sorts the sets by total weight. ExecuteFemCalculation prepares the working
 * directory, builds and solves the structural model, reads beam results and reactions, and closes
 * the model.
 */
namespace Pelvilor.CalcController.Universal
{
  using System;
  using System.Collections.Generic;
  using System.Diagnostics;
  using System.Linq;
  using System.IO;

  using CI;
  using GALVENO.Services.Common;
  using CI.StructModel.Structure;

  using Pelvilor.Common.Results;
  using Pelvilor.CalcController.Checks;
  using Pelvilor.DataModel;
  using Pelvilor.DataModel.Profiles;
  using Pelvilor.DataModel.Universal;
  using PrideZa.Diagnostics;

  /// <summary>
  /// Class performing calculations of universal model</summary>
  public partial class UniversalModuleController : CalculationController
  {
    /// <summary>
    /// Perform the calculation and report results to the Data in <paramref name="cUMData"/>.
    /// </summary>
    /// <param name="data">Input generic template data.</param>
    /// <param name="levelCalc">Members grouped by their level of calculation.</param>
    /// <param name="cUMData">Data bundle carrying the additional calculation data.</param>
    public void GetCalculationData(UniversalData data, List<IGrouping<int, MemberData>> levelCalc, out CalculationUniversalModuleData cUMData)
    {
      // The bundle is an out parameter, so it is created first; on the early FEM return the caller
      // still receives it, only partly filled.
      cUMData = new CalculationUniversalModuleData();
      cUMData.Data = data;
      System.Diagnostics.Stopwatch stopwatch = Stopwatch.StartNew();
      IDictionary<int, double> memberBayLength = new Dictionary<int, double>();

      cUMData.MaxLevel = data.Geometry.Members.Max(memberData => memberData.LevelOfCalculation);
      foreach (MemberData memberData in data.Geometry.Members)
      {
        double bayLength = MemberDataHelper.GetBayLength(data, memberData);
        // Keyed by member Id for the weight loop at the end; a duplicate Id makes Dictionary.Add
        // throw.
        memberBayLength.Add(memberData.Id, bayLength);
      }

      IDictionary<string, double> materialStrength = new Dictionary<string, double>();
      // materialStrength is passed by reference and then handed to both result paths, so this call
      // must come before either of them.
      cUMData.CssList = GetCrossSectionCheckList(data, ref materialStrength);
      cUMData.Combinations = GetCriticalCombinations(data);

      List<BeamResults> beamResultsList = new List<BeamResults>();
      Logger.LogDebug("Performing FEM");
      cUMData.PointsOnMember = new Dictionary<int, List<MemberImportantPoint>>();
      var profileMemberWeights = new List<ProfileMemberWeight>();
      foreach (MemberData memberData in data.Geometry.Members)
      {
        List<MemberImportantPoint> memberImportantPoints = MemberDataHelper.GetMemberImportantPoints(data, memberData);
        // These points are shared by the FEM model builder and the non-FEM result methods, so they
        // are collected before the branch.
        cUMData.PointsOnMember.Add(memberData.Id, memberImportantPoints);
      }

      stopwatch.Stop();
      stopwatch.Start();

      if (data.UniversalDataSystem == UniversalDataSystem.FEM)
      {
        cUMData.ResultsSWOnMember = new Dictionary<int, IDictionary<string, BeamResults>>();
        IDictionary<int, IDictionary<string, BeamResults>> groupLoadCasesResults = cUMData.ResultsSWOnMember;
        // The FEM results are written through a local reference to the same dictionary stored in
        // the bundle; if the callee replaced the reference, only the local would change.
        this.ExecuteFemCalculation(data, cUMData, ref beamResultsList, materialStrength, ref groupLoadCasesResults);

        if (!beamResultsList.Any())
        {
          // With no FEM beam results, the combination sums, check map entries and sorted profile
          // weights are never set.
          return;
        }
      }
      else
      {
        // The non-FEM path first computes self-weight results per member, then one BeamResults per
        // member in the same order as Geometry.Members.
        cUMData.ResultsSWOnMember = GetResultsSWOnMember(data, materialStrength, cUMData.PointsOnMember);
        foreach (MemberData memberData in data.Geometry.Members)
        {
          BeamResults beamResults = GetAllResultsForLoadcases(data, memberData, cUMData.PointsOnMember);
          beamResultsList.Add(beamResults);
        }

        Logger.LogDebug("Arrange load cases from all combinations.");
        // Reactions update the per-member results before the load-case reactions are built from
        // them, so these two calls keep this order.
        UpdateAllResultsByReactions(data, beamResultsList, cUMData.PointsOnMember);
        cUMData.Reactions.ReactionsLoadCase = BuildLoadCaseReactions(data, beamResultsList, cUMData.PointsOnMember, cUMData.ResultsSWOnMember);
        stopwatch.Stop();
        stopwatch.Start();
      }

      // Combinations and envelopes
      cUMData.MembersResultsCombination = SumBeamResults(cUMData.Combinations, beamResultsList);

      // Guarantees the profile-weight loop below has a list to iterate even when no cross-section
      // list was produced.
      cUMData.CssList ??= new List<ProfileChars[]>();

      foreach (MemberData memberData in data.Geometry.Members)
      {
        for (int j = 0; j < cUMData.Combinations.Count; j++)
        {
          // Indexing by Id - 1 requires member Ids to be 1-based and to match the order of the
          // summed results; j follows the order of the combination list.
          LoadCaseCombiResults loadCaseCombiResults = cUMData.MembersResultsCombination[memberData.Id - 1].LoadCaseCombiResults[j];

          CombinationResultsExtremeSectionForces combination;
          if (data.UniversalDataSystem == UniversalDataSystem.FEM)
          {
            combination = new CombinationResultsExtremeSectionForces();
            SectionForces3D nRealMax;
            SectionForces3D nRealMin;
            // The FEM path envelopes real axial force and the full set of shear and moment
            // components. Each pair of outs holds the result with the smallest and largest value
            // of that component.
            loadCaseCombiResults.Results.MinMaxByOrDefault(result => result.Nx, out nRealMin, out nRealMax);
            SectionForces3D nMax;
            SectionForces3D nMin;
            loadCaseCombiResults.Results.MinMaxByOrDefault(result => result.Nx, out nMin, out nMax);
            SectionForces3D nyMax;
            SectionForces3D nyMin;
            loadCaseCombiResults.Results.MinMaxByOrDefault(result => result.Vy, out nyMin, out nyMax);
            SectionForces3D mxMax;
            SectionForces3D mxMin;
            loadCaseCombiResults.Results.MinMaxByOrDefault(result => result.My, out mxMin, out mxMax);
            SectionForces3D nzMax;
            SectionForces3D nzMin;
            loadCaseCombiResults.Results.MinMaxByOrDefault(result => result.Vz, out nzMin, out nzMax);
            SectionForces3D myMax;
            SectionForces3D myMin;
            loadCaseCombiResults.Results.MinMaxByOrDefault(result => result.My, out myMin, out myMax);
            SectionForces3D mzMax;
            SectionForces3D mzMin;
            loadCaseCombiResults.Results.MinMaxByOrDefault(result => result.Mz, out mzMin, out mzMax);
            combination.MaxNx = nRealMax;
            combination.MinNx = nRealMin;
            combination.MaxN = nMax;
            combination.MinN = nMin;
            combination.MaxVy = nyMax;
            combination.MinVy = nyMin;
            combination.MaxMx = mxMax;
            combination.MinMx = mxMin;
            combination.MaxVz = nzMax;
            combination.MinVz = nzMin;
            combination.MaxMy = myMax;
            combination.MinMy = myMin;
            combination.MaxMz = mzMax;
            combination.MinMz = mzMin;
            // Only results flagged CheckSection are kept as section positions to check on the FEM
            // path.
            loadCaseCombiResults.Results.Where(res => res.CheckSection).ForEach(disp => combination.Results.Add(disp));
          }
          else
          {
            // The non-FEM path fills fewer extreme fields: only the N, Mx and My pairs are set
            // here.
            combination = new CombinationResultsExtremeSectionForces();
            SectionForces3D combinationFilterMax;
            SectionForces3D combinationFilterMin;
            loadCaseCombiResults.Results.MinMaxByOrDefault(result => result.Nx, out combinationFilterMin, out combinationFilterMax);
            SectionForces3D combinationRealMax;
            SectionForces3D combinationRealMin;
            loadCaseCombiResults.Results.MinMaxByOrDefault(result => result.My, out combinationRealMin, out combinationRealMax);
            SectionForces3D combinationEnergyMax;
            SectionForces3D combinationEnergyMin;
            loadCaseCombiResults.Results.MinMaxByOrDefault(result => result.My, out combinationEnergyMin, out combinationEnergyMax);

            combination.MaxN = combinationFilterMax;
            combination.MinN = combinationFilterMin;
            combination.MaxMx = combinationRealMax;
            combination.MinMx = combinationRealMin;
            combination.MaxMy = combinationEnergyMax;
            combination.MinMy = combinationEnergyMin;

            // Results accepted by the cached IsSectionChecked predicate are kept on the non-FEM
            // path.
            loadCaseCombiResults.Results.Where(DelegateCache.DefaultInstance.IsSectionChecked).ForEach(r => combination.Results.Add(r));
          }

          // This second filter runs for both paths, after the path-specific one, and appends to
          // the same Results list.
          loadCaseCombiResults.Results.Where(DelegateCache.DefaultInstance.IsSectionChecked2).ForEach(r => combination.Results.Add(r));

          // The entry is stored under the combination's own Index, not its position j, with 0 as
          // the second key.
          cUMData.checkMapHelper.AddResult(memberData, 0, cUMData.Combinations[j].Index, new CombinationResultsExtremeIndex3D(combination));
        }
      }

      stopwatch.Stop();
      stopwatch.Start();

      // Each entry holds one profile per calculation level, indexed by level - 1.
      foreach (ProfileChars[] tableProfileCharsArray in cUMData.CssList)
      {
        var profileMemberWeight = new ProfileMemberWeight();
        profileMemberWeight.ProfileChars = tableProfileCharsArray;
        // One weight slot per level group, so levels are expected to run from 1 to
        // levelCalc.Count.
        profileMemberWeight.Weight = new double[levelCalc.Count];
        foreach (var parameter in levelCalc)
        {
          foreach (MemberData memberId in parameter)
          {
            double weightPerLength = tableProfileCharsArray[memberId.LevelOfCalculation - 1].Values[15];
            // Weight is bay length times weight per length; for example a 6.0 bay with 0.5 per
            // length adds 3.0 to both SumWeight and the member's level slot.
            double memberWeight = memberBayLength[memberId.Id] * weightPerLength;
            profileMemberWeight.SumWeight += memberWeight;
            profileMemberWeight.Weight[memberId.LevelOfCalculation - 1] += memberWeight;
          }
        }

        profileMemberWeights.Add(profileMemberWeight);
      }

      stopwatch.Stop();
      stopwatch.Start();

      // Ascending order puts the lightest profile set first; OrderBy is stable, so sets with equal
      // weight keep their original order.
      cUMData.SortedProfilesMembersWeight = profileMemberWeights.OrderBy(p => p.SumWeight).ToList();
      stopwatch.Stop();
    }

    /// <summary>
    /// Perform FEM calculation of <paramref name="data"/> and report results to <paramref name="beamResultsList"/>.
    /// </summary>
    /// <param name="data">Data to be analysed by FEM.</param>
    /// <param name="calculationUniversalModuleData">Data holder which collects results and provides data</param>
    /// <param name="beamResultsList">Beam results to be reported.</param>
    /// <param name="materialStrength">Dictionary of used materials with corresponding strength</param>
    /// <param name="groupLoadCasesResults">Results for group load cases.</param>
    private void ExecuteFemCalculation(UniversalData data, CalculationUniversalModuleData calculationUniversalModuleData, ref List<BeamResults> beamResultsList, IDictionary<string, double> materialStrength, ref IDictionary<int, IDictionary<string, BeamResults>> groupLoadCasesResults)
    {
      try
      {
        // Create does nothing when the directory already exists.
        new DirectoryInfo(this.ProjectWorkingDir).Create();
      }
      catch
      {
        // Any failure is replaced by a plain Exception naming the path, and the original exception
        // is discarded.
        throw new Exception(string.Format("Working directory location not found at: \"{0}\"", this.ProjectWorkingDir));
      }

      IDictionary<int, TypeOfLoadCase> typeOfLoadCaseNatureDictionary = new Dictionary<int, TypeOfLoadCase>();
      // The builder fills the load-case type dictionary by reference; the results and reaction
      // calls below both depend on it.
      IServiceInputParam serviceInputParam = new UniversalModelStructuralModelBuilder().Build(data, this.ProjectWorkingDir, calculationUniversalModuleData.PointsOnMember, materialStrength, ref typeOfLoadCaseNatureDictionary);
      this.FemService.Calculate(serviceInputParam, null, null, 40);
      UniversalModelFemResultsService universalModelFemResultsService = new UniversalModelFemResultsService();
      // Results must be initialized from the solved input before GetResults or GetReaction is
      // called.
      universalModelFemResultsService.InitializeResults(serviceInputParam, data);
      // GetResults fills beamResultsList and groupLoadCasesResults through their references.
      object beamResults = universalModelFemResultsService.GetResults(ref beamResultsList, materialStrength, ref groupLoadCasesResults, typeOfLoadCaseNatureDictionary);
      var members = serviceInputParam.StructuralModel.ContainerStorage.GetContainer<IMember1D>().ToArray();
      // Reactions are requested over member indices 0 to count - 1 of the model's 1D members.
      calculationUniversalModuleData.Reactions.ReactionsLoadCase = universalModelFemResultsService.GetReaction(data, 0, members.Count() - 1, groupLoadCasesResults, typeOfLoadCaseNatureDictionary);
      // The model is closed only after all results and reactions have been read from it.
      Close(serviceInputParam);
    }
  }
}
