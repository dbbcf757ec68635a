/*
 * Runs the purlin check for a roof of bays with differing spans, and supplies the static helpers
 * the checks use. Calculate validates the input and creates the working directory. It then gathers
 * the critical combinations, builds a structural model, solves it by FEM and loads the results
 * into the results service before handing everything to the check service. The inherited builder
 * and results service are cast to their variable-span types, so the base controller must hold
 * those types. The static helpers turn the same data into load values per load case, input
 * parameters, restraint forces and per-section forces for two adjacent bays.
 */
using CI.StructModel.Libraries.CrossSection;
using CI.StructModel.Structure;
using Pelvilor.CalcController.Checks;
using Pelvilor.Common.Helpers;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;
using PurlinChecks;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;

namespace Pelvilor.CalcController.Purlins
{
    public class VariableSpanController : CalculationController
    {
        public VariableSpanController(CancellationToken ct, IProgress<ProgressChangedEventArgs> progress, string projectWorkingDir) : base(ct, progress, projectWorkingDir)
        { }

        /// <summary>
        /// Each stage reports progress with value -1 and a resource text, and the results service
        /// must be initialized before DoCheck reads it.
        /// </summary>
        public override ICheckResults Calculate(object model)
        {                  
            VariableSpanData data = model as VariableSpanData;
            if (data == null)
            {
                // A non-null model of another type also ends here, because the `as` cast yields
                // null.
                throw new ArgumentNullException(nameof(model));
            }

            try
            {
                // Create does nothing if the directory already exists; any failure becomes an
                // IOException naming the directory.
                new DirectoryInfo(ProjectWorkingDir).Create();
            }
            catch
            {
                throw new IOException(string.Format(TextResources.GetText(2623), ProjectWorkingDir));
            }
            // Declared outside the try so the finally block can dispose it; if Build throws first
            // it stays null and disposal is skipped.
            GALVENO.Services.Common.IServiceInputParam simpleModel = null;
            ICheckResults result = null;
            try
            {
                // Combinations are computed before the model is built because InitializeResults
                // needs them together with the model.
                var combinations = GetCriticalCombinations(data);

                ReportProgress(-1, Pelvilor.Resources.Properties.Resources.BuildingStructModel);
                IDictionary<IElement1D, ICrossSection> crossSectionsDictionary;
                // The builder fills this map from ids to load case types, and InitializeResults
                // receives the same map.
                IDictionary<int, TypeOfLoadCase> cal_ids = new Dictionary<int, TypeOfLoadCase>();
                simpleModel = (StructuralModelBuilder as VariableSpanStructuralModelBuilder).Build(model, ProjectWorkingDir, out crossSectionsDictionary, ref cal_ids);

                ReportProgress(-1, Pelvilor.Resources.Properties.Resources.CalculatingFEM);
                FemService.Calculate(simpleModel, crossSectionsDictionary, 40);
                (FemResultsService as VariableSpanFemResultsService).InitializeResults(simpleModel, model, combinations, cal_ids, true);
                result = CheckService.DoCheck(data, FemResultsService, ProjectWorkingDir, CancellationToken, Progress);
            }
            finally
            {
                // The model is disposed whether the check succeeds or throws; a result is returned
                // only on success.
                simpleModel?.Dispose();
            }
            return result;
        }

        /// <summary>
        /// ULS, SLS and accidental combinations are merged in that order and evaluated as a roof
        /// structure for the data's country code.
        /// </summary>
        public static IList<CombinationCritical> GetCriticalCombinations(VariableSpanData data)
        {
            List<Combination> combinations = new List<Combination>();
            combinations.AddRange(data.CombinationsAndLoadCases.CombinationsULS.Combinations);
            combinations.AddRange(data.CombinationsAndLoadCases.CombinationsSLS.Combinations);
            combinations.AddRange(data.CombinationsAndLoadCases.CombinationsAccidental.Combinations);

            return CalculationController.GetCriticalCombinations(data.CountryCode, CombinationStructure.Roof, combinations, data.CombinationsAndLoadCases.LoadCases);
        }

        /// <summary>
        /// With no bay index the loads are those of the whole roof; with an index they are that
        /// bay's loads, including drift-adjusted snow and the bay's own wind.
        /// </summary>
        public static InputParams GetInputParams(VariableSpanData data, IList<CombinationCritical> combinations, int? bayIndex=null)
        {
            return InputParamsFactory.GetInputParams(GetLoadings(data, bayIndex), data.LoadWidth, combinations, data.DeflectionLimit, data.DeflectionLimit2, GetNed(data));
        }

        /// <summary>
        /// The normal force counts only when the normal-force flag is set, otherwise zero is used.
        /// </summary>
        public static double GetNed(VariableSpanData data)
        {
            if (data.IsNormalForce)
            {
                return data.NormalForce;
            }
            return 0;
        }

        /// <summary>
        /// Each load case key is added once per branch, so Dictionary.Add never meets a duplicate
        /// here; the two branches differ only in the snow and wind values.
        /// </summary>
        public static IDictionary<TypeOfLoadCase, double> GetLoadings(VariableSpanData data, int? bayIndex)
        {
            IDictionary<TypeOfLoadCase, double> l = new Dictionary<TypeOfLoadCase, double>();

            if (!bayIndex.HasValue)
            {
                l.Add(TypeOfLoadCase.DLr, data.DeadLoad);
                l.Add(TypeOfLoadCase.AL, data.SupplementaryLoad);
                // Only for RU are ILh and ILe filled from two separate imposed loads; other
                // countries get one ILh entry.
                if (data.CountryCode == CountryCode.RU)
                {
                    // live load separately
                    l.Add(TypeOfLoadCase.ILh, (data.ImposedLoad));
                    l.Add(TypeOfLoadCase.ILe, (data.ImposedLoad2));
                }
                else
                {
                    l.Add(TypeOfLoadCase.ILh, data.ImposedLoad);
                }               
                if (data.SnowData != null)
                {
                    // An altitude of exactly 1000 counts as high and gives SN2; missing snow data
                    // falls back to SN1.
                    if (data.SnowData.Altitude >= 1000)
                    {
                        // + 1000m
                        l.Add(TypeOfLoadCase.SN2, data.SnowLoad);
                    }
                    else
                    {
                        // - 1000m
                        l.Add(TypeOfLoadCase.SN1, data.SnowLoad);
                    }
                }
                else
                {
                    l.Add(TypeOfLoadCase.SN1, data.SnowLoad);
                }

                l.Add(TypeOfLoadCase.WPr, data.WindPressure);
                // Uplift is stored with a negative sign, so an uplift of 0.5 becomes -0.5 against
                // a positive pressure.
                l.Add(TypeOfLoadCase.WUr, -data.WindUplift);
                // The accidental snow case is present only when its flag is set, so callers must
                // not assume an SAd1 key.
                if (data.IsSnowLoadAcc_1)
                {
                    l.Add(TypeOfLoadCase.SAd1, data.SnowLoadAcc1);
                }
            }
            else
            {
                l.Add(TypeOfLoadCase.DLr, data.DeadLoad);
                l.Add(TypeOfLoadCase.AL, data.SupplementaryLoad);
                if (data.CountryCode == CountryCode.RU)
                {
                    // live load separately
                    l.Add(TypeOfLoadCase.ILh, (data.ImposedLoad));
                    l.Add(TypeOfLoadCase.ILe, (data.ImposedLoad2));
                }
                else
                {
                    l.Add(TypeOfLoadCase.ILh, data.ImposedLoad);
                }
                if (data.SnowData != null)
                {
                    if (data.SnowData.Altitude >= 1000)
                    {
                        // + 1000m
                        l.Add(TypeOfLoadCase.SN2, GetOneBayLoad(data.IsSnowDriftsLeft, data.SnowDriftsLeft.Value, data.SnowDriftsLeft.Length, data.SnowLoad, data.Bays, bayIndex.Value));
                    }
                    else
                    {
                        // - 1000m
                        l.Add(TypeOfLoadCase.SN1, GetOneBayLoad(data.IsSnowDriftsLeft, data.SnowDriftsLeft.Value, data.SnowDriftsLeft.Length, data.SnowLoad, data.Bays, bayIndex.Value));
                    }
                }
                else
                {
                    l.Add(TypeOfLoadCase.SN1, GetOneBayLoad(data.IsSnowDriftsLeft, data.SnowDriftsLeft.Value, data.SnowDriftsLeft.Length, data.SnowLoad, data.Bays, bayIndex.Value));
                }

                // The bay carries the roof's wind and its own, as the model builder loads it.
                l.Add(TypeOfLoadCase.WPr, data.WindPressure + data.Bays[bayIndex.Value].WindPressure);
                // Example: roof uplift 0.4 plus bay uplift 0.2 gives -0.6.
                l.Add(TypeOfLoadCase.WUr, -(data.WindUplift + data.Bays[bayIndex.Value].WindUplift));
                if (data.IsSnowLoadAcc_1)
                {
                    l.Add(TypeOfLoadCase.SAd1, data.SnowLoadAcc1);
                }
            }

            return l;
        }

        /// <summary>
        /// Every caller leaves skewAngle at 0, so without left drifts the result is always the
        /// plain snow load. With drifts, bays starting inside the drift length get a value from
        /// MathHelper.Interpolate between the drift value at position 0 and the plain load at the
        /// drift length.
        /// </summary>
        private static double GetOneBayLoad(bool leftDrafts, double drSt, double lenDrSt, double snowLd, IList<VariableSpan> bays, int bayIndex, double skewAngle = 0)
        {
            // The bay's start position is the sum of the lengths of the bays before it.
            // Example: bay 2 after bays of 4 and 6 gives distance 10.
            double distance = bays.Take(bayIndex).Sum(b => b.Length);
            if (!leftDrafts)
            {
                if (skewAngle * 180 / Math.PI > 60)
                {
                    return 0;
                }

                return snowLd;
            }
            else
            {
                // A bay starting at or beyond the drift length gets the plain snow load, so with a
                // drift length of 0 every bay does.
                if (distance < lenDrSt)
                {
                    return MathHelper.Interpolate(0, drSt, lenDrSt, snowLd, distance);
                }
                else
                {
                    return snowLd;
                }
            }

        }

        /// <summary>
        /// With no critical downward combination the force is zero. Otherwise entry 15 of the
        /// profile values is scaled by 10, multiplied by the SW coefficient of that combination and
        /// added to the downward design load.
        /// </summary>
        internal static double CalculateRestraintForce(InputParams inputParams, ProfileChars profile)
        {
            if (inputParams.CombinationCriticalDownLoad == null)
            {
                return 0;
            }
            double load = profile.Values[15] * 10;
            return inputParams.DesignLoadDownLoad + load * inputParams.CombinationCriticalDownLoad.LoadCase.FirstOrDefault(lc => lc.TypeOfLoadCase == TypeOfLoadCase.SW).Coeff;
        }

        /// <summary>
        /// Mirrors CalculateRestraintForce for the critical uplift combination and the uplift
        /// design load.
        /// </summary>
        internal static double CalculateUpliftRestraint(InputParams inputParams, ProfileChars profile)
        {
            if (inputParams.CombinationCriticalUplift == null)
            {
                return 0;
            }
            double load = profile.Values[15] * 10;
            return inputParams.DesignLoadUplift + load * inputParams.CombinationCriticalUplift.LoadCase.FirstOrDefault(lc => lc.TypeOfLoadCase == TypeOfLoadCase.SW).Coeff;
        }

        /// <summary>
        /// Index i selects bays i and i+1 with the supports at i+1 and i+2. The actual bays and the
        /// results therefore need at least i+2 bays and i+3 supports. When endFlags is given it
        /// must hold at least three entries, because entry 2 is read.
        /// </summary>
        internal static (IList<SectionForces> forcesList, IList<NegativeDeflectionInfo> sfInfos) BuildSectionForces(IDangerousCombinationUlsSls usedCombination, VariableSpanFemResultsService resultsService, VariableSpanData data, int i, bool[] endFlags = null)
        {
            // The spans come from GetActualBays, so their indexing must match the result
            // containers from the FEM service.
            IList<VariableSpan> spans = data.GetActualBays();

            VariableSpanFemResultsService.ResultsContainer resultsByMembers = resultsService.GetResults(usedCombination) as VariableSpanFemResultsService.ResultsContainer;
            VariableSpanFemResultsService.BayResult leftMemberResults = resultsByMembers.Bays[i];
            // The middle support gives both its left-side and right-side forces to the sections
            // around it.
            VariableSpanFemResultsService.SupportResult middleMemberResults = resultsByMembers.Supports[i + 1];
            // The right support may have no left-side forces; sections built from it then get zero
            // for both components.
            VariableSpanFemResultsService.SupportResult rightMemberResults = resultsByMembers.Supports[i + 2];

            VariableSpan leftSpan = spans[i];
            VariableSpan rightSpan = spans[i + 1];

            // Without endFlags both bay field sections use the non-end resolution.
            bool endTheMiddleSpan_L = false, endTheMiddleSpan_R = false;
            if (endFlags != null)
            {
                endTheMiddleSpan_L = endFlags[0];
                endTheMiddleSpan_R = endFlags[1];
                _ = endFlags[2];
                _ = endFlags[2];

            }

            // The five sections, in order, are: the left side of the middle support, the left bay
            // field, the right side of the middle support, the left side of the right support, and
            // the right bay field with the right end flag. Entries 4 and 2 of each force
            // array are passed as the two force components.
            SectionForces[] sectionForces = new SectionForces[5]
            {
                new SectionForces(0,
                    true,
                    true,
                    middleMemberResults.LeftForces[4],
                    middleMemberResults.LeftForces[2],
                    SameSpanController.ComputeMomentDemand(middleMemberResults, leftSpan.OverlapEnd),
                    0),

                new SectionForces(1,
                    false,
                    true,
                    SameSpanController.ResolveMomentValue(leftMemberResults, endTheMiddleSpan_L),
                    SameSpanController.ResolveDominantValue(leftMemberResults, endTheMiddleSpan_L),
                    0,
                    0),

                new SectionForces(2,
                    true,
                    false,
                    middleMemberResults.RightForces[4],
                    middleMemberResults.RightForces[2],
                    SameSpanController.ComputeSecondaryMomentDemand(middleMemberResults, rightSpan.OverlapBeg),
                    0),

                new SectionForces(3,
                    true,
                    false,
                    rightMemberResults.LeftForces != null ? rightMemberResults.LeftForces[4] : 0,
                    rightMemberResults.LeftForces != null ? rightMemberResults.LeftForces[2] : 0,
                    SameSpanController.ComputeMomentDemand(rightMemberResults, rightSpan.OverlapEnd),
                    0),

                new SectionForces(4,
                    false,
                    false,
                    SameSpanController.ResolveMomentValue(resultsByMembers.Bays[i + 1], endTheMiddleSpan_R),
                    SameSpanController.ResolveDominantValue(resultsByMembers.Bays[i + 1], endTheMiddleSpan_R),
                    0,
                    0),
            };

            // Only bay i's negative deflection is returned; bay i+1 is covered when the next index
            // is processed.
            NegativeDeflectionInfo[] ndi = new NegativeDeflectionInfo[1]
            {
               resultsByMembers.Bays[i].NegativeDeflection,
            };

            return (sectionForces, ndi);
        }

        /// <summary>
        /// The shared default shear parameters are returned whatever the data holds.
        /// </summary>
        internal static ProfileCheckCalculator3.ShearCheckParameters GetDefaultSettings(VariableSpanData data)
        {
            return ProfileCheckCalculator3.ShearCheckParameters.Default;
        }
    }

}
