/*
 * Computes same-span purlin results for three spans and returns them in one
 * SameSpanResultsExtended. Butt and Sleeved systems go one of two ways. Either each bay is checked
 * directly through CalculateCombinations, or, when the layout can't be treated as standard, a
 * structural model is built and every dangerous combination is checked against finite-element
 * forces, deflections and reactions, keeping the governing one per bay. Fire-resistance results,
 * loading results and support reactions are collected alongside. Any other system goes to
 * CalculateSameSpanResults.
 */
namespace Pelvilor.CalcController.Purlins
{
  using CI.Geometry2D;
  using CI.Geometry3D;
  using GALVENO.Services.Common;
  using CI.StructModel;
  using CI.StructModel.Loading;
  using CI.StructModel.Structure;
  using SyneLin.IdeaProject;
  using Pelvilor.CalcController;
  using Pelvilor.CalcController.Checks;
  using Pelvilor.DataModel;
  using Pelvilor.DataModel.Profiles;
  using Pelvilor.DataModel.Purlins;
  using Pelvilor.Resources;
  using PurlinChecks;
  using Syncfusion.XlsIO;
  using System;
  using System.Collections.Generic;
  using System.Diagnostics;
  using System.IO;
  using System.Linq;
  using System.Threading;

  /// <summary>
  /// Class SameSpanController.
  /// Implements the <see cref="Pelvilor.CalcController.CalculationController" />
  /// </summary>
  /// <seealso cref="Pelvilor.CalcController.CalculationController" />
  public partial class SameSpanController : CalculationController
  {
    /// <summary>
    /// Calculates the same span results for the specified purlin data.
    /// </summary>
    /// <param name="purlinData">The purlin data.</param>
    /// <param name="profiles">The profiles.</param>
    /// <param name="combinationCriticals">The combination criticals.</param>
    /// <returns>SameSpanResultsExtended.</returns>
    private SameSpanResultsExtended CalculateSameSpan(SameSpanData purlinData, IProfiles profiles, IList<CombinationCritical> combinationCriticals)
    {
      // The country-specific profile set supplies the yield strength and elastic modulus for the
      // one calculator that every later check in both paths uses.
      var pro = ProfilesZ.GetInstance(purlinData.CountryCode);
      var materialsFactory = new ProfileCheckCalculator3(pro.Fy, pro.E);

      #region validation check

      // Only Butt and Sleeved are handled in this block, and it always ends with its own return.
      // Every other system skips ahead to the block that builds sameSpanResults.
      if (purlinData.System == TalvedexSystem.Butt || purlinData.System == TalvedexSystem.Sleeved)
      {
      // Starts with room for three entries, matching the three spans whose profile and loading
      // results are appended below.
      var resultObject = new SameSpanResultsExtended
      {
        LoadingResults = new List<LoadingResult>(3),
        ProfileResults = new List<ProfileResult>(3),
        PurlinStability = purlinData.PurlinStability,
        System = purlinData.System,
        CountryCode = purlinData.CountryCode,
      };
        // The enclosing condition guarantees that one of the two switch cases runs, so the
        // controller is set before any CalculateCombinations call.
        PurlinReportBase calculationController = null;

      switch (purlinData.System)
      {
        case TalvedexSystem.Butt:
          calculationController = new CheckKeys(purlinData, purlinData.CountryCode);
          break;
        case TalvedexSystem.Sleeved:
          calculationController = new ExtendedSystemCalculation(purlinData, purlinData.CountryCode);
          break;
      }

      try
      {
        // Reading Exists forces the directory path to be parsed. Any exception, such as a
        // malformed path or a security error, is rethrown as a CalculationException that names the
        // directory.
        if (!string.IsNullOrEmpty(this.XlsOutputDirectory))
        {
          var di = new DirectoryInfo(this.XlsOutputDirectory);
          _ = di.Exists;
        }
      }
      catch
      {
        // The bare catch discards the original exception, so only this message names the failing
        // directory.
        throw new CalculationException($"XlsOutput directory {this.XlsOutputDirectory} cannot be accessed!");
      }

        // If the whole layout can't be calculated as standard, the finite-element path below runs.
        // Otherwise the else branch checks the three spans directly, without a model.
        if (!CanCalculateAsStandard(purlinData, WindValidationType.Both))
      {
          // These are declared outside the try so that the finally block can dispose
          // filledUserParameters even when building, cancellation or a check throws.
          // BuildStructuralModel fills all four through out parameters.
          IServiceInputParam filledUserParameters = null;
          IPurlinResultCache modelCreator = null;
          IList<ConnectionStiffness> connStiff = null;
          IDictionary<int, TypeOfLoadCase> loadCases = null;

          try
          {
          // Export ranges are cleared for this system before the model is built and before
          // ExportSameSpanToXls writes new ones at the end.
          SameSpanXlsExporter.ClearExportRanges(purlinData.System, purlinData.CalculationSettings.ExportIntoXLS);

          BuildStructuralModel(purlinData, out filledUserParameters, out modelCreator, out connStiff, out loadCases);

          // The dangerous combinations are found once for the whole model. The same list is walked
          // for every bay and passed to the exporter at the end.
          var dangerousCombCriticalRafters = modelCreator.GetDangerousCombinationsNew(combinationCriticals, loadCases);

        // Sleeved runs two passes per bay, six in all. The passes map onto the three bays in the
        // switch below.
        int numberOFBays = 3;
        if (purlinData.System == TalvedexSystem.Sleeved)
          numberOFBays = 6;

        // Collects fire-relevant results across the passes of one bay. It is combined and then
        // cleared once the bay is finished.
        var tripleCritCombi = new List<(ProfileResult, NegativeDeflectionInfo, double?, double?, CombinationCritical)>();
        if (!purlinData.IsExtenededOptimization)
        {
          // Progress is reported per pass only outside extended optimization. The ReportProgress
          // call in the loop uses the same guard.
          MaxProgress = numberOFBays;
        }

        for (int i = 0;i < numberOFBays;i++)
        {
          Trace.WriteLine("Bay " + i);

          // Cancellation is checked once per pass, before any work is done on that bay.
          this.CancellationToken.ThrowIfCancellationRequested();
          int bayIndex = i;

            // For Sleeved the bay is the pass index halved. For example, pass 3 maps to bayIndex
            // 1, so both passes of a pair read the same profile and struts. Input parameters and
            // model readings still use the pass index i.
            if (purlinData.System == TalvedexSystem.Sleeved)
          {
            switch (i)
            {
              case 0:
              case 1:
                bayIndex = 0;
                break;
              case 2:
              case 3:
                bayIndex = 1;
                break;
              case 4:
              case 5:
                bayIndex = 2;
                break;
            }
          }

          if (!purlinData.IsExtenededOptimization)
          {
            ReportProgress(i, $"{Pelvilor.Resources.Properties.Resources.CalculatingFEM} {i}");
          }

          var inputParams = GetInputParams(purlinData, combinationCriticals, i);
          var profile = purlinData.ExtendedData[bayIndex].Profile;
          var profileChars = profiles[profile];
          var struts = purlinData.ExtendedData[bayIndex].StrutsCount;

          // For a Butt double profile, the result of Clone() is used instead of the entry from
          // profiles, and its Name is set to the profile key.
          if (purlinData.System == TalvedexSystem.Butt)
          {
            if (purlinData.ExtendedData[bayIndex].DoubleProfile)
            {
              profileChars = profileChars.Clone();
              profileChars.Name = profile;
            }
          }

          // A bay that passes the standard check is calculated directly, with no critical
          // combination and no finite-element result.
          if (CanCalculateBayAsStandard(i, filledUserParameters, purlinData, WindValidationType.Both))
          {
            // Only results[0] is read from here on, so CalculateCombinations must return at least
            // one entry.
            var results = calculationController.CalculateCombinations(materialsFactory, inputParams, null, null, null, profileChars, struts);

            Trace.WriteLine(TextResources.GetText(5407) + results[0].DeflectionCheck.ToString() + TextResources.GetText(5470) + results[0].DownloadCheck.ToString());

            if (purlinData.FireResistanceData != null)
            {
              if (purlinData.FireResistanceData.FireResistanceType != FireResistanceType.None)
              {
                // The whole combinationCriticals list is passed with no finite-element result, the
                // same as the direct check above.
                ApplyFireResistance(purlinData, null, pro, materialsFactory, calculationController, struts, profileChars, results, combinationCriticals, null, i, null);
              }
            }

            resultObject.ProfileResults.Add(results[0]);

            InputParams fireInputParams = null;
            if (purlinData.FireResistanceData != null)
            {
              if (purlinData.FireResistanceData.FireResistanceType != FireResistanceType.None)
              {
                fireInputParams = GetInputParamsFR(purlinData, combinationCriticals, i);
                // This dereferences results[0].FireResistance, so ApplyFireResistance above must
                // have left it set whenever a fire type is chosen.
                results[0].FireResistance.ProfileResult.CombinationCriticalDownLoad = fireInputParams.CombinationCriticalDownLoad;
                results[0].FireResistance.ProfileResult.CombinationCriticalUplift = fireInputParams.CombinationCriticalUplift;
              }
            }

            // store dangerCombinations to profile results
            results[0].CombinationCriticalDownLoad = inputParams.CombinationCriticalDownLoad;
            results[0].CombinationCriticalUplift = inputParams.CombinationCriticalUplift;
            results[0].CombinationCriticalSLS = inputParams.CombinationCriticalSLS;
            // A null entry is added next to this profile result, recording that a standard bay has
            // no negative-deflection information.
            resultObject.NegativeDeflections.Add(null);
            resultObject.LoadingResults.Add(PurlinChecks.InputParamsFactory.CreateLoadingResult(inputParams, fireInputParams));

            if (purlinData.System == TalvedexSystem.Sleeved)
            {
              // For Sleeved, the extra increment skips the second pass of the pair once a standard
              // result covers the bay. For example, i = 0 becomes 1 here and then 2 at the loop
              // step.
              i++;
            }
          }
          else
          {
            // A bay that is not standard is checked once per dangerous combination. Each check
            // adds one tuple, and the extreme tuple is kept for the bay.
            var tripleDefCombCriticals = new List<(ProfileResult, NegativeDeflectionInfo, double?, double?, CombinationCritical)>();
            foreach (var combi in dangerousCombCriticalRafters)
            {
              // The critical combination is looked up by the ULS index when the combination has a
              // ULS part, and by the characteristic index otherwise.
              var newDangerousCombiCriticals = combinationCriticals.FirstOrDefault(f => f.Index == (combi.Uls != null ? combi.IndexOfCombinationCriticalUls : combi.IndexOfCombinationCriticalChar));
              InputParams newInputParams = BuildInputParams(purlinData, i, newDangerousCombiCriticals);

              IList<SectionForces> listSectionForces = null;

              double deflection = GetCheckDeflection(combi, modelCreator, i);

              if (purlinData.System == TalvedexSystem.Butt)
              {
                if (purlinData.ExtendedData[bayIndex].DoubleProfile)
                {
                  // For a Butt double profile, the deflection read from the model is halved. For
                  // example, 12 mm read becomes 6 mm.
                  deflection /= 2;
                }
              }

              // Section forces use N from the bay's base inputParams, not from newInputParams
              // built for this combination.
              listSectionForces = this.GetCheckForcesSameSpan(combi, modelCreator, inputParams.N, i);

              var newQUD = CalculateNegativeDeflection(purlinData, combi, newDangerousCombiCriticals, i, profileChars);
              var newQDD = GetUlsDesignLoad(purlinData, combi, newDangerousCombiCriticals, i, profileChars);
              // The characteristic load is read with bayIndex, while the ULS load and the
              // negative-deflection load above use the pass index i.
              var newQK = GetCharDesignLoad(purlinData, combi, newDangerousCombiCriticals, bayIndex, profileChars);

              ProfileResult[] newResults = null;
              double? maxUpliftReaction = null;
              double? maxDownloadReaction = null;
              NegativeDeflectionInfo negativeDeflection = null;

              // Uplift-type situations (WUPL and the combinations that include it) read negative
              // deflection and the uplift reaction. UDP reads the download reaction. Any other
              // situation leaves both reactions null.
              if (combi.Uls?.LoadSituation == LoadSituationType.WUPL
                || combi.Uls?.LoadSituation == LoadSituationType.D2_D1
                || combi.Uls?.LoadSituation == LoadSituationType.D3_D1
                )
              {
                negativeDeflection = this.GetNegativeDeflection(combi, modelCreator, i);

                maxUpliftReaction = ReadFemValue(combi, modelCreator, i);
              }
              else if (combi.Uls?.LoadSituation == LoadSituationType.UDP)
              {
                maxDownloadReaction = ReadFemValue(combi, modelCreator, i);
              }

              FemResultsForcesAndDeformations femResult = new FemResultsForcesAndDeformations()
              {
                ListSectionForces = listSectionForces,
                LoadSituationTypeUls = combi.Uls?.LoadSituation,
                LoadSituationTypeChar = combi.Char?.LoadSituation,
                Deflection = deflection,
                Qk = newQK,
                Qdd = newQDD,
                Qud = newQUD,
                Combi = combi,
                NegativeDeflection = negativeDeflection,
                BayIndex = i,
              };

                // Only these ULS and characteristic situations are checked. D3 and D4 are included
                // here even though they read no reactions above.
                if (combi.Uls?.LoadSituation == LoadSituationType.WUPL
                    || combi.Uls?.LoadSituation == LoadSituationType.UDP
                    || combi.Uls?.LoadSituation == LoadSituationType.D2_D1
                    || combi.Uls?.LoadSituation == LoadSituationType.D3
                    || combi.Uls?.LoadSituation == LoadSituationType.D3_D1
                    || combi.Uls?.LoadSituation == LoadSituationType.D4
                    || combi.Char?.LoadSituation == LoadSituationType.D4
                    || combi.Char?.LoadSituation == LoadSituationType.WUPL
                    || combi.Char?.LoadSituation == LoadSituationType.UDP
                    )
                {
                  // If the bay can be treated as standard for this combination, the combination's
                  // own input parameters are used without model results. Otherwise the bay's base
                  // parameters are used together with femResult.
                  if (CanCalculateBaysForCombi_AsStandard(i, combi, filledUserParameters, purlinData))
                  {
                    newResults = calculationController.CalculateCombinations(materialsFactory, newInputParams, null, newDangerousCombiCriticals, null, profileChars, struts);
                  }
                  else
                  {
                    newResults = calculationController.CalculateCombinations(materialsFactory, inputParams, null, newDangerousCombiCriticals, femResult, profileChars, struts);
                  }
                }
                else
                {
                  // Any other situation gets an empty ProfileResult, so a tuple is still recorded
                  // for this combination.
                  newResults = new ProfileResult[] {
                  new ProfileResult()
                  };
                }

              if (purlinData.System == TalvedexSystem.Sleeved)
              {
                if (connStiff != null)
                {
                  if (connStiff.Any())
                  {
                    // Bays 0, 1 and 2 take the connection stiffness at positions 1, 2 and 3.
                    // Position 0 is not used here, so a non-empty list needs at least four
                    // entries.
                    switch (bayIndex)
                    {
                      case 0:
                            newResults[0].ConnectionStiffness = connStiff[1];
                            break;
                      case 1:
                            newResults[0].ConnectionStiffness = connStiff[2];
                            break;
                      default:
                            newResults[0].ConnectionStiffness = connStiff[3];
                        break;
                    }
                  }
                }
              }

              if (purlinData.FireResistanceData != null)
              {
                // Fire is applied only when a fire type is chosen, the matched critical
                // combination is a fire case, and the ULS part of the combination is also a fire
                // case.
                if (purlinData.FireResistanceData.FireResistanceType != FireResistanceType.None && newDangerousCombiCriticals.LoadSituation.IsFire())
                {
                  if (combi.Uls != null)
                  {
                    if (combi.Uls.LoadSituation.IsFire())
                    {
                      if (CanCalculateBaysForCombi_AsStandard(i, combi, filledUserParameters, purlinData))
                      {
                        // In the standard case the combination itself is passed and femResult is
                        // not. In the model case femResult is passed and the combination is not.
                        ApplyFireResistance(purlinData, null, pro, materialsFactory, calculationController, struts, profileChars, newResults, new List<CombinationCritical>() { newDangerousCombiCriticals }, newDangerousCombiCriticals, i, combi);
                      }
                      else
                      {
                        ApplyFireResistance(purlinData, femResult, pro, materialsFactory, calculationController, struts, profileChars, newResults, new List<CombinationCritical>() { newDangerousCombiCriticals }, newDangerousCombiCriticals, i, null);
                      }

                      // Fire results go into tripleCritCombi so that they can be combined
                      // separately once the bay or the Sleeved pair is finished.
                      tripleCritCombi.Add((newResults[0], negativeDeflection, maxUpliftReaction, maxDownloadReaction, newDangerousCombiCriticals));
                    }
                  }
                }
              }

              // Every combination adds a tuple here, including empty placeholder results.
              // CombineExtremeNew then picks from all of them.
              tripleDefCombCriticals.Add((newResults[0], negativeDeflection, maxUpliftReaction, maxDownloadReaction, newDangerousCombiCriticals));

            } // end foreach

            // The tuples for this pass are reduced to one critical tuple. Its first four items are
            // the profile result, the negative deflection and the uplift and download reactions.
            var criticalTriple = CheckResultsHelper.CombineExtremeNew(tripleDefCombCriticals);

            if (purlinData.System == TalvedexSystem.Sleeved)
            {
              var list = new List<(ProfileResult, NegativeDeflectionInfo, double?, double?, CombinationCritical)>();

              // An even Sleeved pass appends the bay's result. The odd pass that follows combines
              // it with the stored entry at i / 2 and overwrites that entry. For example, pass 3
              // merges with index 1. The stored entry takes part with null reactions.
              switch (i)
              {
                case 0:
                  resultObject.ProfileResults.Add(criticalTriple.Item1);
                  resultObject.NegativeDeflections.Add(criticalTriple.Item2);
                  break;
                case 1:
                  list.Add((resultObject.ProfileResults[0], resultObject.NegativeDeflections[0], null, null, null));
                  list.Add((criticalTriple.Item1, criticalTriple.Item2, criticalTriple.Item3, criticalTriple.Item4, null));
                  criticalTriple = CheckResultsHelper.CombineExtremeNew(list);
                  resultObject.ProfileResults[0] = criticalTriple.Item1;
                  resultObject.NegativeDeflections[0] = criticalTriple.Item2;
                  break;
                case 2:
                  resultObject.ProfileResults.Add(criticalTriple.Item1);
                  resultObject.NegativeDeflections.Add(criticalTriple.Item2);
                  break;
                case 3:
                  list.Add((resultObject.ProfileResults[1], resultObject.NegativeDeflections[1], null, null, null));
                  list.Add((criticalTriple.Item1, criticalTriple.Item2, criticalTriple.Item3, criticalTriple.Item4, null));
                  criticalTriple = CheckResultsHelper.CombineExtremeNew(list);
                  resultObject.ProfileResults[1] = criticalTriple.Item1;
                  resultObject.NegativeDeflections[1] = criticalTriple.Item2;
                  break;
                case 4:
                  resultObject.ProfileResults.Add(criticalTriple.Item1);
                  resultObject.NegativeDeflections.Add(criticalTriple.Item2);
                  break;
                case 5:
                  list.Add((resultObject.ProfileResults[2], resultObject.NegativeDeflections[2], null, null, null));
                  list.Add((criticalTriple.Item1, criticalTriple.Item2, criticalTriple.Item3, criticalTriple.Item4, null));
                  criticalTriple = CheckResultsHelper.CombineExtremeNew(list);
                  resultObject.ProfileResults[2] = criticalTriple.Item1;
                  resultObject.NegativeDeflections[2] = criticalTriple.Item2;
                  break;
              }

              // After the second pass of a Sleeved pair, the fire results of both passes are
              // combined. The list is then cleared so that the next pair starts empty.
              switch (i)
              {
                case 1:
                case 3:
                case 5:
                  if (purlinData.FireResistanceData != null)
                  {
                    if (purlinData.FireResistanceData.FireResistanceType != FireResistanceType.None)
                    {
                      var fireResistance = CheckResultsHelper.CombineExtremeFireNew(tripleCritCombi);

                      // Fire resistance is overwritten only when combining produced a result.
                      // Otherwise the profile result keeps what it had.
                      if (fireResistance.Item1 is object)
                      {
                        criticalTriple.Item1.FireResistance = fireResistance.Item1;
                      }

                      tripleCritCombi.Clear();
                    }
                  }

                  break;
              }
            }
            else
            {
              // Butt bays are finished in a single pass, so fire results are combined and the
              // result is appended each time.
              if (purlinData.FireResistanceData != null)
              {
                if (purlinData.FireResistanceData.FireResistanceType != FireResistanceType.None)
                {
                  var fireResistance = CheckResultsHelper.CombineExtremeFireNew(tripleCritCombi);

                  if (fireResistance.Item1 is object)
                  {
                    criticalTriple.Item1.FireResistance = fireResistance.Item1;
                  }
                }
              }

              resultObject.ProfileResults.Add(criticalTriple.Item1);
              tripleCritCombi.Clear();
            }

            InputParams fireInputParams = null;

            if (purlinData.FireResistanceData != null)
            {
              if (purlinData.FireResistanceData.FireResistanceType != FireResistanceType.None)
              {
                fireInputParams = GetInputParamsFR(purlinData, combinationCriticals, i);
              }
            }

            // For Sleeved, only the even passes 0, 2 and 4 add a loading result, which gives one
            // entry per bay.
            if (purlinData.System == TalvedexSystem.Sleeved && i % 2 == 1)
            {
              continue;
            }

            resultObject.LoadingResults.Add(PurlinChecks.InputParamsFactory.CreateLoadingResult(inputParams, fireInputParams));
          }
        }

        // Reactions cover the members from index 0 to the last one in the model. This must happen
        // before the finally block disposes filledUserParameters.
        var bays = filledUserParameters.StructuralModel.ContainerStorage.GetContainer<IMember1D>().ToArray();

        resultObject.Reactions.ModelSWReaction3D.Add(modelCreator.GetSWReaction(purlinData, 0, bays.Count() - 1, 1));
        resultObject.Reactions.ReactionsLoadCase = modelCreator.GetReaction(purlinData.System, 0, bays.Count() - 1, loadCases);

        // Load cases are prepared from the reactions set just above, before the XLS export reads
        // the same model and combinations.
        PrepareLoadCases(resultObject.Reactions, purlinData, filledUserParameters, loadCases, profiles);
        SameSpanXlsExporter.ExportSameSpanToXls(purlinData, filledUserParameters, modelCreator, dangerousCombCriticalRafters, combinationCriticals);
          }
          finally
          {
            (filledUserParameters as IDisposable)?.Dispose();
          }
      }
      else
      {
          // In the standard path, pass and bay are the same index, and each of the three spans is
          // checked directly without a model.
          InputParams inputParams;
            ProfileResult[] results;
            InputParams fireInputParams;
          for (int i = 0;i < 3;i++)
          {
            inputParams = GetInputParams(purlinData, combinationCriticals, i);
            var profile = purlinData.ExtendedData[i].Profile;
            var profileChars = profiles[profile];
            var struts = purlinData.ExtendedData[i].StrutsCount;

            if (purlinData.System == TalvedexSystem.Butt)
            {
              if (purlinData.ExtendedData[i].DoubleProfile)
              {
                profileChars = profileChars.Clone();
                profileChars.Name = profile;
              }
            }

            fireInputParams = null;
            // fireInputParams is reset each pass so that a span without fire leaves null in its
            // loading result.
            results = calculationController.CalculateCombinations(materialsFactory, inputParams, null, null, null, profileChars, struts);

            if (purlinData.FireResistanceData != null)
            {
              if (purlinData.FireResistanceData.FireResistanceType != FireResistanceType.None)
              {
                // As in the model path, FireResistance must be set by ApplyFireResistance before
                // its combination criticals are written.
                ApplyFireResistance(purlinData, null, pro, materialsFactory, calculationController, struts, profileChars, results, combinationCriticals, null, i, null);
                fireInputParams = GetInputParamsFR(purlinData, combinationCriticals, i);
                results[0].FireResistance.ProfileResult.CombinationCriticalDownLoad = fireInputParams.CombinationCriticalDownLoad;
                results[0].FireResistance.ProfileResult.CombinationCriticalUplift = fireInputParams.CombinationCriticalUplift;
              }
            }

            results[0].CombinationCriticalDownLoad = inputParams.CombinationCriticalDownLoad;
            results[0].CombinationCriticalUplift = inputParams.CombinationCriticalUplift;
            results[0].CombinationCriticalSLS = inputParams.CombinationCriticalSLS;

            resultObject.ProfileResults.Add(results[0]);

            resultObject.LoadingResults.Add(PurlinChecks.InputParamsFactory.CreateLoadingResult(inputParams, fireInputParams));
          }

            // Support reactions are built without a model. numberOfBays starts at 1, is used as
            // the model id and is passed to every GetReactionsBySystem call as the running
            // position.
            var numberOfBays = 1;
            var taiwan = new ModelSWReaction3D();
          taiwan.ModelId = numberOfBays;

            var taiwanLoadCases = new List<LoadCasesReaction3D>();
          for (int i = 0;i < 3;i++)
          {
            var profile = purlinData.ExtendedData[i].Profile;
            double length = PurlinChecks.InputParamsFactory.GetProfileLength(profiles[profile]);

            // The taiwan model gets reactions computed from the span's profile length.
            taiwan.NodeReaction3D.AddRange(GetReactionsBySystem(purlinData, length, numberOfBays));

            // There is one SW load case, created on first use and shared by all spans. Each span
            // appends reactions computed with a value of zero.
            var zeroLoadCase = taiwanLoadCases.FirstOrDefault(l => l.TypeOfLoadCase == TypeOfLoadCase.SW);

            if (zeroLoadCase == null)
            {
              zeroLoadCase = new LoadCasesReaction3D();

              zeroLoadCase.TypeOfLoadCase = TypeOfLoadCase.SW;
              taiwanLoadCases.Add(zeroLoadCase);
            }

            zeroLoadCase.NodeReaction3D.AddRange(GetReactionsBySystem(purlinData, 0, numberOfBays));

            // now add wind loads
            foreach (var item in GetGlobalReactionsPerWindTrapezoid(purlinData, i))
            {
              // Wind load cases are keyed by TypeOfLoadCase. Each key gets one case the first time
              // it appears, and later spans append to it.
              var windLoadCase = taiwanLoadCases.FirstOrDefault(l => l.TypeOfLoadCase == item.Key);

              if (windLoadCase == null)
              {
                windLoadCase = new LoadCasesReaction3D();

                windLoadCase.TypeOfLoadCase = item.Key;
                taiwanLoadCases.Add(windLoadCase);
              }

              windLoadCase.NodeReaction3D.AddRange(GetReactionsBySystem(purlinData, item.Value, numberOfBays));
            }

            // The position advances by two per span, or by three for Sleeved. For example, Butt
            // uses 1, 3 and 5 and Sleeved uses 1, 4 and 7.
            numberOfBays++;

            numberOfBays++;

              // because there are three "poles"
              if (purlinData.System == TalvedexSystem.Sleeved)
            {
              numberOfBays++;
            }
          }

          // Butt adds three more sets at positions 7, 9 and 11. Each uses the profile length of
          // the third span but the wind trapezoid reactions for index i.
          if (purlinData.System == TalvedexSystem.Butt)
          {
                // extra bay with reaction from 2. span
                // does not have to be used to calculate any specific case, but makes shure that results table
                // contains complete information.
                for (int i = 0;i < 3;i++)
            {
              var profile = purlinData.ExtendedData[2].Profile;
              double length = PurlinChecks.InputParamsFactory.GetProfileLength(profiles[profile]);

              taiwan.NodeReaction3D.AddRange(GetReactionsBySystem(purlinData, length, numberOfBays));

              var zeroLoadCase = taiwanLoadCases.FirstOrDefault(l => l.TypeOfLoadCase == TypeOfLoadCase.SW);

              if (zeroLoadCase == null)
              {
                zeroLoadCase = new LoadCasesReaction3D();

                zeroLoadCase.TypeOfLoadCase = TypeOfLoadCase.SW;
                taiwanLoadCases.Add(zeroLoadCase);
              }

              zeroLoadCase.NodeReaction3D.AddRange(GetReactionsBySystem(purlinData, 0, numberOfBays));

              // now add wind loads
              foreach (var item in GetGlobalReactionsPerWindTrapezoid(purlinData, i))
              {
                var windLoadCase = taiwanLoadCases.FirstOrDefault(l => l.TypeOfLoadCase == item.Key);

                if (windLoadCase == null)
                {
                  windLoadCase = new LoadCasesReaction3D();

                  windLoadCase.TypeOfLoadCase = item.Key;
                  taiwanLoadCases.Add(windLoadCase);
                }

                windLoadCase.NodeReaction3D.AddRange(GetReactionsBySystem(purlinData, item.Value, numberOfBays));
              }

              numberOfBays++;

              numberOfBays++;
            }
          }

          // The load cases filled above replace the reaction load cases, and the taiwan model
          // becomes the one self-weight reaction model.
          resultObject.Reactions.ReactionsLoadCase = taiwanLoadCases;

          resultObject.Reactions.ModelSWReaction3D.Add(taiwan);
        }

        return resultObject;
      }

      // Systems other than Butt and Sleeved start from empty lists, and all their results are
      // filled in by CalculateSameSpanResults.
      var sameSpanResults = new SameSpanResultsExtended
      {
        LoadingResults = new List<LoadingResult>(3),
        ProfileResults = new List<ProfileResult>(3),
        PurlinStability = purlinData.PurlinStability,
        System = purlinData.System,
        CountryCode = purlinData.CountryCode,
      };

      if (purlinData.System == TalvedexSystem.PSR_OMEGA)
      {
        CalculateSameSpanResults(purlinData, profiles, combinationCriticals, pro, materialsFactory, sameSpanResults);
      }
      else
      {
        CalculateSameSpanResults(purlinData, profiles, combinationCriticals, pro, materialsFactory, sameSpanResults);
      }

      return sameSpanResults;

      #endregion
    }
  }
}
