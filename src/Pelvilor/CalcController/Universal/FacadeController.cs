/*
 * Runs the facade calculation: it builds and solves a finite-element model of the facade data,
 * superposes the per-load-case beam results into one result per critical combination, and derives
 * profile, fire-resistance and connection checks from them. Calculate drives the whole run.
 * GetAllMKPResultsForLoadcases supplies the raw bending and connection results and the reactions,
 * CalcFibResultsMinMax turns them into combination results, and two passes over struts counts and
 * profiles consume them. These passes, and the final pairing of connection and profile results,
 * index their lists by position. The profile order from getProfilesChars and the
 * critical-combination order must therefore stay fixed within one call.
 */
using CI;
using GALVENO.Services.Common;
using Pelvilor.CalcController.Checks;
using Pelvilor.Common;
using Pelvilor.Common.FireResistance;
using Pelvilor.Common.Helpers;
using Pelvilor.Common.Results;
using Pelvilor.DataModel;
using CountryCode = Pelvilor.DataModel.CountryCode;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.Universal;
using Pelvilor.DataModel.Profiles;
using PurlinChecks;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using Pelvilor.CalcController.Purlins;

namespace Pelvilor.CalcController.Universal
{
    /// <summary>
    /// Calculation controller for facades, driven through the CalculationController base; one
    /// Calculate call needs no state beyond the constructor arguments.
    /// </summary>
    public class FacadeController : CalculationController
    {
        /// <summary>
        /// Passed to InputParamsFactory.GetInputParamsFR as its hot-rolled thickness argument; the
        /// ordinary input parameters pass 0f in that position instead.
        /// </summary>
        private const float FR_MIN_HOT_ROLLED_THK = 0.2f;

        /// <summary>
        /// Hands the cancellation token, progress sink and working directory to the base class;
        /// ProjectWorkingDir used below comes from there.
        /// </summary>
        public FacadeController(CancellationToken ct, IProgress<ProgressChangedEventArgs> progress, string workingDir) : base(ct, progress, workingDir)
        {
        }

        /// <summary>
        /// Возвращает результаты МКЭ для всех нагружений и опорные реакции
        /// </summary>
        /// <returns></returns>
        public (List<BeamResults> bendingStates, List<BeamResults> connectionStates, LoadCasesModelReaction3D ) GetAllMKPResultsForLoadcases(object model, IList<ProfileChars> _profiles)
        {
            // если директории нет, то создаем ее
            try
            {
                // CreateDirectory does nothing when the directory already exists, so repeated runs
                // in the same folder are fine.
                Directory.CreateDirectory(new DirectoryInfo(ProjectWorkingDir).FullName);
            }
            catch
            {
                // Any failure, whatever its cause, is replaced by an IOException whose message is
                // text resource 2623 formatted with the directory path; the inner exception is not
                // kept.
                throw new IOException(string.Format(TextResources.GetText(2623), ProjectWorkingDir));
            }

            // A model that is not FacadeData becomes null here, and the builder and results
            // service receive that null.
            var data = model as FacadeData;
            var builder = new FacadeModelStructuralModelBuilder();

            // все нагружения для моделей (соответствие ID LoadCase <-> тип нагружения для модели)
            IDictionary<int, TypeOfLoadCase> idmodelLoadCasesAllLoad = new Dictionary<int, TypeOfLoadCase>();
            // Besides the FEM input, the builder fills idmodelLoadCasesAllLoad by ref with the
            // mapping from model load-case IDs to load-case types; results and reactions are later
            // looked up through that mapping.
            IServiceInputParam ft = builder.Build(data, ProjectWorkingDir, _profiles, ref idmodelLoadCasesAllLoad);

            new FemService().Calculate(ft, null, null, 40);
            var service = new FacadeModelFemResultsService();
            // The results service must be initialised with the solved model before any of the
            // GetResults or reaction calls below.
            service.InitializeResults(ft, data);

            // результаты по элементам (ребрам) с учетом всех нагружений
            List<BeamResults> allBeamResults = new List<BeamResults>();
            List<BeamResults> allBeamResultsConnection = new List<BeamResults>();

            // Fills two lists by ref: bending-state results per beam and connection-state results
            // per beam, each holding one entry per load case.
            service.GetResults(data, _profiles, ref allBeamResults, ref allBeamResultsConnection, idmodelLoadCasesAllLoad);
            // получаем значения опорных реакция после вычислений
            LoadCasesModelReaction3D reactionsModelReaction3D = new LoadCasesModelReaction3D();

            // Reactions per load case are resolved through the same ID-to-type mapping the builder
            // produced.
            reactionsModelReaction3D.ReactionsLoadCase = service.GetLoadCaseReactions(idmodelLoadCasesAllLoad);
                       
            // Adds one self-weight reaction per profile, in profile order, passing the profile
            // index for all three arguments; ModelSWReaction3D[i] therefore belongs to
            // _profiles[i].
            for (int i = 0; i < _profiles.Count; i++)
            {
                reactionsModelReaction3D.ModelSWReaction3D.Add(service.GetSWReaction(i, i, i));
            }

            // dispose
            ft.Dispose();

            // The third tuple item is unnamed, so callers read it as Item3 (as Calculate does).
            return (allBeamResults, allBeamResultsConnection, reactionsModelReaction3D);
        }
        /// <summary>
        /// Профили, которые выбраны
        /// </summary>
        private IList<ProfileChars> getProfilesChars(CountryCode CountryCode)
        {
            IList<ProfileChars> SelectProfileChars = null;

            if (CountryCode != CountryCode.Universal)
            {
                // F profiles exist in the list only for non-Universal countries and always come
                // last.
                SelectProfileChars = ProfilesF.GetInstance(CountryCode).Values.ToList();
            }

            // ToList gives a fresh list, so the AddRange calls below grow only this list. Order: C
            // profiles, then Cp, then F; the index of a profile here is its index in every
            // per-profile result list.
            IList<ProfileChars> Profiles = ProfilesC.GetInstance(CountryCode).Values.ToList();
            IList<ProfileChars> profilesCp = ProfilesCp.GetInstance(CountryCode).Values.ToList();
            // Cp profiles follow directly after the C profiles.
            Profiles.AddRange(profilesCp);

            if (CountryCode != CountryCode.Universal)
            {                
                // Appended after the Cp profiles, so the C and Cp positions are the same for
                // Universal and other countries.
                Profiles.AddRange(SelectProfileChars);
            }

            return Profiles;
        }


        /// <summary>
        /// Получение критических комбинаций
        /// </summary>
        public static IList<CombinationCritical> GetCriticalCombinations(FacadeData data)
        {
            // объединяем все комбинации в один список
            var combinations = new List<DataModel.Combination>();
            // Order is ULS, then SLS, then accidental; the resulting critical list is walked by
            // position later, so this order carries through to every per-combination result.
            combinations.AddRange(data.CombinationsAndLoadCases.CombinationsULS.Combinations);
            combinations.AddRange(data.CombinationsAndLoadCases.CombinationsSLS.Combinations);
            combinations.AddRange(data.CombinationsAndLoadCases.CombinationsAccidental.Combinations);

            // Delegates to the base overload with the wall combination structure and the model's
            // load cases.
            var r = GetCriticalCombinations(data.CountryCode, CombinationStructure.Wall,
                                           combinations, data.CombinationsAndLoadCases.LoadCases);

            return r;
        }

        /// <summary>
        /// Builds the full result: FEM results and critical combinations first, then combination
        /// superposition, then a connection pass and a profile-check pass over every struts count ×
        /// profile, and finally the FacadeResults assembly.
        /// </summary>
        public override ICheckResults Calculate(object model)
        {
            FacadeData data = model as FacadeData;

            // Yield strength and elastic modulus come from the C-profile catalogue of the country
            // and serve every profile, including Cp and F ones.
            var iUni = ProfilesC.GetInstance(data.CountryCode);

            ProfileCheckCalculator3 AnalysisProp = new ProfileCheckCalculator3(iUni.Fy, iUni.E);

            // получаем все профили
            IList<ProfileChars> Profiles = getProfilesChars(data.CountryCode);

            // получаем результаты и реакции для всех нагружений
            var r = GetAllMKPResultsForLoadcases(model, Profiles);
            // The critical list fixes the positions in every LoadCaseCombiResults list produced by
            // CalcFibResultsMinMax.
            IList<CombinationCritical> AllCritical = GetCriticalCombinations(data);

            // Bending results keep one combination entry per critical combination, so index i in
            // the profile pass matches AllCritical[i].
            List<BeamResults> allResultsPt = CalcFibResultsMinMax(AllCritical, r.bendingStates, false);
            // With isLimit set, fire and ULS combinations are dropped from the connection results.
            List<BeamResults> allResultsPtConnection = CalcFibResultsMinMax(AllCritical, r.connectionStates, true);
            // Same filter as CalcFibResultsMinMax with isLimit, so connectionCritical[count]
            // matches the count-th connection result entry of each profile.
            IList<CombinationCritical> connectionCritical = AllCritical.Where(c => !c.LoadSituation.IsFire() && c.CombinationType != CombinationType.ULS).ToList();

            IList<FacadeExtremesResults> res = new List<FacadeExtremesResults>();
            IList<ConnectionResults> resCon = new List<ConnectionResults>();
            // Ambient input parameters are built once for the whole run and later only feed the
            // deflection limit of FacadeResults.
            InputParams inputParams = GetInputParams(data, AllCritical);
            using (var structuralProfCalcServiceF = new ProfileCheckCalculator(data, data.CountryCode))
            {
                double? webThinkness = null;
                double? flanageHeight = null;
                NegativeDeflectionInfo negativeDeflectionInfo = null;
                // Each value in this collection yields a full set of per-profile results; both
                // passes below enumerate it, giving the same outer order.
                var negateWindUpliftIndex = Common.DataTools.GetStrutsCount(data.Struts);
                                
                // Gets one entry per struts count × profile, in the same order resCon gets its
                // entries, which the pairing loop at the end relies on.
                List<ProfileResult> joinResults = new List<ProfileResult>(Profiles.Count);
                int childCheck = 0;


                // Connection pass: per struts count and profile it collects force extremes and
                // evaluates the three connection types.
                foreach (var modeIndex in negateWindUpliftIndex)
                {
                    // Reset for each struts count, because the FEM results are per profile only
                    // and are reused for every struts count.
                    childCheck = 0;
                    foreach (var profile in Profiles)
                    {
                        FacadeExtremesResults rez = new FacadeExtremesResults();
                        rez.Profile = profile.Name;
                        rez.StrutsCount = modeIndex;

                        // Position in connectionCritical; restarts for each profile.
                        int count = 0;

                        ConnectionResults rezCon = new ConnectionResults();
                        rezCon.Profile = profile.Name;
                        rezCon.StrutsCount = modeIndex;
                        ConnectionResult rezCheckConn = new ConnectionResult();

                        // Walks the connection-state results of the profile at position
                        // childCheck, so allResultsPtConnection must be ordered like Profiles.
                        // count pairs each entry with the critical combination at the same
                        // position in connectionCritical.
                        foreach (var pFirst in allResultsPtConnection[childCheck].LoadCaseCombiResults)
                        {
                            // Collects the moment, shear and axial extremes per load-situation
                            // group; the connection loop needs WindOnlyResults and
                            // WindMissingNegativeResults filled before it computes Ms_dop.
                            getExtPoints(rez, pFirst, connectionCritical[count]);
                            // Collects the absolute maxima of the axial force and the three
                            // support shears over all connection combinations.
                            getExtPointConnection(rezCheckConn, pFirst);
                            count++;
                        }

                        // One connection result per entry of data.ConnectionData, whose first
                        // three entries are used; index typeConnect also picks the matching
                        // support shear from Forces.
                        for (int typeConnect = 0; typeConnect < 3; typeConnect++)
                        {
                            var connect = data.ConnectionData[typeConnect];
                            var rezConnect = new ConnectionResult(rezCheckConn);
                            // Two bolts for Bolts2, four otherwise; the value sets the bolt count,
                            // divides the forces, and selects whether the moment term is used.
                            double coeff = connect.TypeOfConnection == TypeOfFacadeConnection.Bolts2 ? 2 : 4;
                            double safety = 1.25;
                            // The bolt diameter comes from the profile: 12 below a scaled value of
                            // 172, otherwise 16.
                            rezConnect.BoltsDiameter = GetSteelFactor(profile);
                            // Any diameter other than 12 takes the 157.0 value, which covers the
                            // only other result of GetSteelFactor, 16.
                            double Fyk = rezConnect.BoltsDiameter.IsEqual(12.0, 1e-10) ? 84.3 : 157.0;
                            // Example: diameter 12 gives 480 × 84.3 / 1.25 = 32371.2, doubled to
                            // 64742.4 for a double profile; diameter 16 gives 60288.
                            rezConnect.ShearResistance = 480 * Fyk / safety * (data.DoubleProfile ? 2 : 1);
                            double RdM0 = 1.0;
                            double r7 = 510.0;
                            // Profile value 11 is the plate thickness used in the bearing
                            // resistance.
                            double thicknessOfBeam = profile.Values[11];
                            rezConnect.NumberOfBolts = (int)coeff;
                            // Together with the next line this caps kb below 1: d = 12 gives 20 /
                            // 36 ≈ 0.556, d = 16 gives 25 / 48 ≈ 0.521.
                            double my_lim = rezConnect.BoltsDiameter.IsEqual(12.0, 1e-10) ? 20 : 25;
                            double kb = Math.Min(1, my_lim / (3 * rezConnect.BoltsDiameter));
                            // Example: d = 12 and thickness 1.5 give 2.5 × 0.556 × 510 × 12 × 1.5
                            // / 1.25 = 10200.
                            rezConnect.BearingResistance = 2.5 * kb * RdM0 * r7 * rezConnect.BoltsDiameter * thicknessOfBeam / safety; //[кН]

                            // Per-bolt share of the support shear that belongs to this connection
                            // type.
                            double bearingTZ = rezConnect.Forces[typeConnect] / coeff;
                            // The FEM axial extreme and, when IsNormalForce is set, the extra
                            // normal force are both halved for a double profile.
                            double Sigma = rezCheckConn.NormalForce / (data.DoubleProfile ? 2 : 1) + (data.IsNormalForce ? data.NormalForce : 0) / (data.DoubleProfile ? 2 : 1); // [кН]
                            // Example: Sigma = 8 with four bolts gives 8 / 2 / 4 = 1 per bolt.
                            double bearingTY = Sigma / 2 / coeff;
                            // Stores the same scaled profile value 6 that GetSteelFactor and
                            // GetHeight use, truncated to an integer.
                            rezConnect.SteelGrade = (int)(profile.Values[6] * 1000);
                            // bp and the fixed L = 100 form the bolt-pattern rectangle; L_e is
                            // half its diagonal. Example: bp = 38 gives L_e = √(19² + 50²) ≈ 53.5.
                            double bp = GetHeight(profile);
                            double L = 100; //[мм]
                            double L_e = Math.Sqrt(Math.Pow(bp / 2, 2) + Math.Pow(L / 2, 2));
                            // Zero for two bolts. With four bolts the larger reduced MaxMy2 of the
                            // wind-only and wind-missing-negative groups is split over coeff ×
                            // L_e; for example a moment of 2.14 with reduction 1, four bolts and
                            // L_e = 53.5 gives 0.01.
                            double Ms_dop = coeff.IsEqual(2, 1e-10) ? 0 :
                                Math.Max(rez.WindOnlyResults.MaxMy2 * data.CalculationSettings.MedConnectionkReduction,
                                    rez.WindMissingNegativeResults.MaxMy2 * data.CalculationSettings.MedConnectionkReduction) / (coeff * L_e);
                            // The couple force is resolved along the bp/L diagonal. Sin gives the
                            // component added to bearingTY, cos gives the one added to bearingTZ,
                            // and * 1000 rescales it.
                            double moment_k = Math.Sin(Math.Atan(bp / L)) * Ms_dop * 1000; //[кН мм/шт]
                            double FxR_k = Math.Cos(Math.Atan(bp / L)) * Ms_dop * 1000;
                            // Only connection index 2 with four bolts takes the moment components;
                            // every other case is the vector sum of the plain per-bolt forces.
                            if (coeff.IsEqual(4, 1e-10) && typeConnect > 1)
                            {
                                rezConnect.DesignForce = Math.Sqrt(Math.Pow(moment_k + bearingTY, 2) +
                                                           Math.Pow(FxR_k + bearingTZ, 2));
                            }
                            else
                            {
                                rezConnect.DesignForce = Math.Sqrt(Math.Pow(bearingTZ, 2) +
                                                           Math.Pow(bearingTY, 2));
                            }

                            // Governed by the smaller of the shear and K2 resistances. The
                            // division by 1000 turns DesignForce, in N for every connection type,
                            // into the kN of the bearing resistance.
                            rezConnect.UnityCheck = rezConnect.DesignForce / Math.Min(rezConnect.BearingResistance, rezConnect.ShearResistance) / 1000;

                            // Each ConnectionResults holds three entries, in ConnectionData order,
                            // which the final loop reads as indices 0 to 2.
                            rezCon.ConnectionResult.Add(rezConnect);
                        }

                        
                        res.Add(rez);
                        resCon.Add(rezCon);
                        
                        // Moves to the next profile's connection results, which follow the order
                        // of Profiles.
                        childCheck++;
                    }
                }
                foreach (var modeIndex in negateWindUpliftIndex)
                {
                    // Index of the profile within Profiles; it addresses allResultsPt and becomes
                    // the CheckId, so CheckId repeats for each struts count.
                    int jj = 0;
                    foreach (var profile in Profiles)
                    {
                        ProfileChars profileCalc = profile;
                        // A double profile works on a clone that keeps the original name, so later
                        // changes to profileCalc do not touch the shared catalogue entry.
                        if (data.DoubleProfile)
                        {
                            profileCalc = profile.Clone();
                            profileCalc.Name = profile.Name;
                        }
                        List<(ProfileResult, NegativeDeflectionInfo, double?, double?, CombinationCritical)> joinResultsSlsFire = new List<(ProfileResult, NegativeDeflectionInfo, double?, double?, CombinationCritical)>();
                        List<(ProfileResult, NegativeDeflectionInfo, double?, double?, CombinationCritical)> combiResultsWhithoutJoint = new List<(ProfileResult, NegativeDeflectionInfo, double?, double?, CombinationCritical)>();
                        int i = 0;
                        foreach (var combination in AllCritical)
                        {
                            // Fire combinations are skipped when no fire resistance is requested,
                            // but i still advances so it keeps matching the combination positions
                            // in allResultsPt.
                            if (combination.LoadSituation.IsFire())
                            {
                                if (data.FireResistanceData == null || !data.FireResistanceData.IsFireResistance())
                                {
                                    i++;
                                    continue;
                                }
                            }
                            // Combination result i of the profile at position jj; it exists
                            // because the bending results kept every critical combination.
                            var sections = allResultsPt[jj].LoadCaseCombiResults[i];
                            sections.Results.MinMaxByOrDefault((c) => c.My, out SectionForces3D Mymin, out SectionForces3D Mymax);
                            sections.Results.MinMaxByOrDefault((c) => c.Vz, out SectionForces3D Vzmin, out SectionForces3D Vzmax);

                            // Up to four demand sections: those with extreme My and Vz, with
                            // duplicates by SectionId removed and sorted by SectionId. If one
                            // section holds both the maximum My and the maximum Vz, it appears
                            // once.
                            SectionForces3D[] Mdemands = new[] {Mymin, Mymax, Vzmin, Vzmax}.Distinct((c, c2) => c.SectionId == c2.SectionId).OrderBy((c) => c.SectionId).ToArray();
                            double qbe = 0;
                            double qche = 0;
                            // Only SLS combinations get distributed loads; any other type passes 0
                            // for both.
                            if (combination.CombinationType == CombinationType.SLS)
                            {
                              qche =  CalcSumLoadCollection(data, combination, profileCalc);
                              qbe =  CalcSumLoadCollectionMz(data, combination, profileCalc);
                              
                            }
                            // Only element 0 of the returned array is collected below.
                            var resCombinationCheck = structuralProfCalcServiceF.CalculateProfileResults(AnalysisProp, Mdemands, combination, qbe, qche, profileCalc, modeIndex);
                            // For fire combinations the results are reworked in place before being
                            // stored, so both lists below receive the fire-adjusted element.
                            if (data.FireResistanceData != null && data.FireResistanceData.IsFireResistance() && combination.LoadSituation.IsFire())
                            {
                                CalculateFireResistance(data, structuralProfCalcServiceF, AnalysisProp, Mdemands, combination, profileCalc, qbe, qche, modeIndex, resCombinationCheck);
                                joinResultsSlsFire.Add((resCombinationCheck[0], negativeDeflectionInfo, webThinkness, flanageHeight, combination));
                            }
                            // Every evaluated combination, fire ones included, goes to the general
                            // list.
                            combiResultsWhithoutJoint.Add((resCombinationCheck[0], negativeDeflectionInfo, webThinkness, flanageHeight, combination));
                            i++;
                        }

                        // The extreme over all combinations becomes the profile's result; the fire
                        // extreme is attached only when one was found.
                        var join = CheckResultsHelper.CombineExtremeNew(combiResultsWhithoutJoint.ToList());
                        var qq = CheckResultsHelper.CombineExtremeFireNew(joinResultsSlsFire);
                        if (qq.Item1 != null && qq.Item1.ProfileResult != null)
                        {
                            join.Item1.FireResistance = qq.Item1;
                        }
                        join.Item1.CheckId = jj;
                        joinResults.Add(join.Item1);
                        jj++;
                    }
                }

                InputParams inputParamsFire = null;
                // Fire input parameters exist only when a fire resistance type is set; otherwise
                // null is passed on to the deflection-limit lookup.
                if (data.FireResistanceData != null && data.FireResistanceData.FireResistanceType != FireResistanceType.None)
                {
                    inputParamsFire = GetInputParamsFR(data, AllCritical);
                }

                // The deflection limit is taken from the ambient parameters and, when present, the
                // fire ones.
                FacadeResults rez2 = new FacadeResults(joinResults,
                                                       InputParamsFactory.GetMaxDeflectionLimit(inputParams, inputParamsFire), data.DoubleProfile);
                rez2.FacadeExtremesResults = res;
                rez2.ConnectionResults = resCon;
                
                rez2.Reactions = r.Item3;

                // resCon and joinResults were both filled in struts count × profile order, so
                // entry i of one belongs with entry i of the other.
                for (int i = 0; i < resCon.Count; i++)
                {
                    var connect = resCon[i];
                    // The connection check of a profile result is the largest unity check of its
                    // three connection types.
                    joinResults[i].ConnectionCheck = MathHelper.Max(new[] { connect.ConnectionResult[0].UnityCheck, connect.ConnectionResult[1].UnityCheck, connect.ConnectionResult[2].UnityCheck });
                }

                return rez2;
            }
        }

        /// <summary>
        /// Расчетный параметр крепления в зависимости от высоты профиля
        /// </summary>
        private double GetSteelFactor(ProfileChars profile)
        {
            // Example: a scaled value of 172 or more gives 16, anything lower gives 12.
            var height = profile.Values[6] * 1000;
            double Fyk = 12;
            if (height >= 172) Fyk = 16;
            return Fyk;
        }

        /// <summary>
        /// Функция вычисляет доп размер трапеции, необходимо для расчета крепления мет настила
        /// </summary>
        private double GetHeight(ProfileChars profile)
        {
            // Same scaled profile value 6 as in GetSteelFactor.
            var thick = profile.Values[6] * 1000;
            // Exact floating-point comparison: only values that scale to exactly 100, 122, 142 or
            // 150 take the 62 offset.
            if (thick == 100.0)
            {
                return profile.Values[6] * 1000 - 62; //[мм]
            }

            if (thick == 122 || thick == 142 || thick == 150)
            {
                return profile.Values[6] * 1000 - 62; //[мм]
            }

            // Example: a scaled value of 200 gives 200 − 118 = 82.
            return profile.Values[6] * 1000 - 118; //[мм]
        }

        /// <summary>
        /// Вычисления результатов для опор
        /// </summary>
        private void getExtPointConnection(ConnectionResult vSection, Pelvilor.Common.Results.LoadCaseCombiResults pFirst)
        {
            // Running maxima over all combinations; the fields must start at zero for the first
            // call to give a true maximum of absolute values.
            vSection.NormalForce = (
                Math.Max(vSection.NormalForce, Math.Abs(pFirst.Results[5].Nx)));
            // Section positions 2, 3 and 6 supply the shears for connection indices 0, 1 and 2;
            // position 5 supplies the axial force above.
            vSection.Forces[0] = Math.Max(vSection.Forces[0],  Math.Abs(pFirst.Results[2].Vz));
            vSection.Forces[1] = Math.Max(vSection.Forces[1],  Math.Abs(pFirst.Results[3].Vz));
            vSection.Forces[2] = Math.Max(vSection.Forces[2],  Math.Abs(pFirst.Results[6].Vz));
        }

        /// <summary>
        /// Расчет огнестойкости для комбинации
        /// </summary>
        private static void CalculateFireResistance(FacadeData data, ProfileCheckCalculator calculator, ProfileCheckCalculator3 analysisProp, SectionForces3D[] demands,
                                                    CombinationCritical combination, ProfileChars profile, double qbe, double qche, int modeIndex, ProfileResult[] results)
        {
            // The fire calculation is built on the ambient yield strength and modulus and then
            // serves as the material provider for the fire results.
            var fireCalculation = new ProfileFireCalculation(new SteelTemperatureCalculator(), analysisProp.YieldStrength, analysisProp.ElasticModulus);
            // Ambient results for the same demands; they feed the fire-resistance calculation and,
            // for the critical-temperature method, stay as the stored profile result.
            ProfileResult[] normalResults = calculator.CalculateProfileResults(analysisProp, demands, combination, qbe, qche, profile, modeIndex);
            var fireResistances = fireCalculation.CalculateAllResistances(profile, normalResults, data.FireResistanceData, data.DoubleProfile, false);
            // Same check as above but with fireCalculation in place of the ambient properties.
            ProfileResult[] fireResults = calculator.CalculateProfileResults(fireCalculation, demands, combination, qbe, qche, profile, modeIndex);

            // Runs only up to the shorter of the fire-resistance and result arrays.
            for (int l = 0; l < fireResistances.Length && l < results.Length; l++)
            {
                // Resets the caller's entry, so the returned results carry only the fire
                // resistance attached below.
                results[l].SetResultsTo(0);
                results[l].FireResistance = fireResistances[l];
                // The critical-temperature method keeps the normal check results and takes only C4U from the
                // fire results. Both C4 values are 0 for an unconnected flange.
                if (data.FireResistanceData.FireResistanceMethod == FireResistanceMethod.CriticalTemperature)
                {
                    results[l].FireResistance.ProfileResult = normalResults[l];
                    if (data.FlangeType == FlangeType.None)
                    {
                        results[l].FireResistance.ProfileResult.C4D = 0;
                        results[l].FireResistance.ProfileResult.C4U = 0;
                    }
                    else
                    {
                        results[l].FireResistance.ProfileResult.C4D = 0;
                        results[l].FireResistance.ProfileResult.C4U = fireResults[l].C4U;
                    }
                }
                else
                {
                    results[l].FireResistance.ProfileResult = fireResults[l];
                    if (data.FlangeType == FlangeType.None)
                    {
                        results[l].FireResistance.ProfileResult.C4D = 0;
                        results[l].FireResistance.ProfileResult.C4U = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Вычисления результатов для прогонов
        /// </summary>
        private void getExtPoints(FacadeExtremesResults rez, Pelvilor.Common.Results.LoadCaseCombiResults pFirst, CombinationCritical currCombination)
        {
            // All, UDP and WUPL feed the wind-only group; other load situations with no branch
            // here add nothing.
            if (currCombination.LoadSituation == LoadSituationType.All || currCombination.LoadSituation == LoadSituationType.UDP || currCombination.LoadSituation == LoadSituationType.WUPL)
            {
                // Section positions 0 and 1 supply moments, positions 2 to 4 shears and position 5
                // the axial force, in every group.
                rez.WindOnlyResults.MaxMy1 = Math.Max(rez.WindOnlyResults.MaxMy1,  Math.Abs(pFirst.Results[0].My));
                rez.WindOnlyResults.MaxMy2 = Math.Max(rez.WindOnlyResults.MaxMy2,  Math.Abs(pFirst.Results[1].My));
                rez.WindOnlyResults.MaxVz1 = Math.Max(rez.WindOnlyResults.MaxVz1,  Math.Abs(pFirst.Results[2].Vz));
                rez.WindOnlyResults.MaxVz2 = Math.Max(rez.WindOnlyResults.MaxVz2,  Math.Abs(pFirst.Results[3].Vz));
                rez.WindOnlyResults.MaxVz3 = Math.Max(rez.WindOnlyResults.MaxVz3,  Math.Abs(pFirst.Results[4].Vz));
                rez.WindOnlyResults.MaxNx = Math.Max(rez.WindOnlyResults.MaxNx,  Math.Abs(pFirst.Results[5].Nx));
            }
            if (currCombination.LoadSituation == LoadSituationType.WindMissingPositive)
            {
                rez.WindMissingPositiveResults.MaxMy1 = Math.Max(rez.WindMissingPositiveResults.MaxMy1,  Math.Abs(pFirst.Results[0].My));
                rez.WindMissingPositiveResults.MaxMy2 = Math.Max(rez.WindMissingPositiveResults.MaxMy2,  Math.Abs(pFirst.Results[1].My));
                rez.WindMissingPositiveResults.MaxVz1 = Math.Max(rez.WindMissingPositiveResults.MaxVz1,  Math.Abs(pFirst.Results[2].Vz));
                rez.WindMissingPositiveResults.MaxVz2 = Math.Max(rez.WindMissingPositiveResults.MaxVz2,  Math.Abs(pFirst.Results[3].Vz));
                rez.WindMissingPositiveResults.MaxVz3 = Math.Max(rez.WindMissingPositiveResults.MaxVz3,  Math.Abs(pFirst.Results[4].Vz));
                rez.WindMissingPositiveResults.MaxNx = Math.Max(rez.WindMissingPositiveResults.MaxNx,  Math.Abs(pFirst.Results[5].Nx));
            }
            if (currCombination.LoadSituation == LoadSituationType.WindMissingNegative)
            {
                rez.WindMissingNegativeResults.MaxMy1 = Math.Max(rez.WindMissingNegativeResults.MaxMy1,  Math.Abs(pFirst.Results[0].My));
                rez.WindMissingNegativeResults.MaxMy2 = Math.Max(rez.WindMissingNegativeResults.MaxMy2,  Math.Abs(pFirst.Results[1].My));
                rez.WindMissingNegativeResults.MaxVz1 = Math.Max(rez.WindMissingNegativeResults.MaxVz1,  Math.Abs(pFirst.Results[2].Vz));
                rez.WindMissingNegativeResults.MaxVz2 = Math.Max(rez.WindMissingNegativeResults.MaxVz2,  Math.Abs(pFirst.Results[3].Vz));
                rez.WindMissingNegativeResults.MaxVz3 = Math.Max(rez.WindMissingNegativeResults.MaxVz3,  Math.Abs(pFirst.Results[4].Vz));
                rez.WindMissingNegativeResults.MaxNx = Math.Max(rez.WindMissingNegativeResults.MaxNx,  Math.Abs(pFirst.Results[5].Nx));
            }
            if (currCombination.LoadSituation == LoadSituationType.WindWithDisturbances)
            {
                rez.WindWithDisturbancesResults.MaxMy1 = Math.Max(rez.WindWithDisturbancesResults.MaxMy1,  Math.Abs(pFirst.Results[0].My));
                rez.WindWithDisturbancesResults.MaxMy2 = Math.Max(rez.WindWithDisturbancesResults.MaxMy2,  Math.Abs(pFirst.Results[1].My));
                rez.WindWithDisturbancesResults.MaxVz1 = Math.Max(rez.WindWithDisturbancesResults.MaxVz1,  Math.Abs(pFirst.Results[2].Vz));
                rez.WindWithDisturbancesResults.MaxVz2 = Math.Max(rez.WindWithDisturbancesResults.MaxVz2,  Math.Abs(pFirst.Results[3].Vz));
                rez.WindWithDisturbancesResults.MaxVz3 = Math.Max(rez.WindWithDisturbancesResults.MaxVz3,  Math.Abs(pFirst.Results[4].Vz));
                rez.WindWithDisturbancesResults.MaxNx = Math.Max(rez.WindWithDisturbancesResults.MaxNx,  Math.Abs(pFirst.Results[5].Nx));
            }
        }

        /// <summary>
        /// Все подсчеты для прогонов
        /// </summary>
        private static double CalcSumLoadCollection(FacadeData data, CombinationCritical combination, ProfileChars profile)
        {
            // Adds nothing for load situations outside the list, such as WindMissingNegative.
            double q = 0;

            if (combination.LoadSituation == LoadSituationType.All ||
                combination.LoadSituation == LoadSituationType.UDP ||
                combination.LoadSituation == LoadSituationType.WUPL ||
                combination.LoadSituation == LoadSituationType.WindWithDisturbances ||
                combination.LoadSituation == LoadSituationType.WindMissingPositive)
            {
                q = CalcTotalLoadForCombination(data, profile, combination);
            }

            // Converts the summed area load to a line load. Example: WindPressure 0.8 with
            // coefficient 1.5 and LoadWidth 3 gives 0.8 × 1.5 × 3 = 3.6.
            return q * data.LoadWidth;
        }

        /// <summary>
        /// Same load situations and same sum as CalcSumLoadCollection; Calculate passes this value
        /// as qbe.
        /// </summary>
        private static double CalcSumLoadCollectionMz(FacadeData data, CombinationCritical combination, ProfileChars profile)
        {
            double q = 0;

            if (combination.LoadSituation == LoadSituationType.All ||
                combination.LoadSituation == LoadSituationType.UDP ||
                combination.LoadSituation == LoadSituationType.WUPL ||
                combination.LoadSituation == LoadSituationType.WindWithDisturbances ||
                combination.LoadSituation == LoadSituationType.WindMissingPositive)
            {
                q = CalcTotalLoadForCombination(data, profile, combination);
            }

            return q * data.LoadWidth;
        }

        private static double CalcTotalLoadForCombination(FacadeData data, ProfileChars profile,  CombinationCritical combination)
        {
            // Only WPw and WUw have loads, so other load-case types in a combination add nothing.
            var lspList = GetLoadings(data);
            double q = 0;
            for (int j = 0; j < combination.LoadCase.Count; j++)
            {
                double koef = combination.LoadCase[j].Coeff;

                // Example: WPw at 1.5 and WUw at 1.0 with pressure 0.8 and uplift 0.5 give 0.8 ×
                // 1.5 − 0.5 × 1.0 = 0.7.
                if (lspList.ContainsKey(combination.LoadCase[j].TypeOfLoadCase))
                {
                    q += lspList[combination.LoadCase[j].TypeOfLoadCase] * koef;
                }
            }

            return q;
        }

        /// <summary>
        /// Superposes load-case results into one result per kept critical combination and beam. For
        /// each section, the coefficient-scaled forces of every load case in the combination are
        /// summed. Example: My of 2 at coefficient 1.35 plus 4 at 1.5 gives 8.7.
        /// </summary>
        private static List<BeamResults> CalcFibResultsMinMax(IList<CombinationCritical> allCritical, List<BeamResults> res, bool isLimit)
        {
            List<BeamResults> allResults = new List<BeamResults>();
            foreach (var beamResult in res)
            {
                // Keeps the beam ID so the new list lines up with the input list entry for entry.
                var newBeamResult = new BeamResults {BeamId = beamResult.BeamId};

                foreach (var critical in allCritical)
                {
                    var resultsForCombination = new LoadCaseCombiResults();
                    // isLimit drops fire and ULS combinations; every combination that is kept gets
                    // an entry, even when none of its load cases match.
                    if (isLimit)
                    {
                        if (critical.LoadSituation.IsFire() || critical.CombinationType == CombinationType.ULS)
                        {
                            continue;
                        }
                    }
                    bool findFactors = true;
                    // Walks the load cases backwards. The last matching one with results creates
                    // the section entries, and the rest add into them by position.
                    for (int i = beamResult.LoadCaseCombiResults.Count - 1; i >= 0; i--) //перебираем все нагружения для одного элемента
                    {
                        var load = beamResult.LoadCaseCombiResults[i];
                        // Load cases not in the combination, and those with no section results,
                        // are skipped and leave findFactors unchanged.
                        var calcLoadInfo = critical.LoadCase.FirstOrDefault((c) =>
                                                                                c.TypeOfLoadCase == load.TypeOfLoadCase);
                        if (calcLoadInfo == null)
                        {
                            continue;
                        }

                        if (!load.Results.Any())
                        {
                            continue;
                        }
                        int count = 0;
                        int j = 0;
                        while (j < load.Results.Count)
                        {
                            var sections = load.Results[j];

                            // Entries are created by the first contributing load case; every later
                            // load case must have at least as many sections, since it adds into
                            // entries by position.
                            if (findFactors)
                            {
                                SectionForces3D comboSecForce = new SectionForces3D();
                                // Only this first contribution uses the coefficient rounded to 4
                                // decimals; later ones and the reactions use it unrounded.
                                var modifiedMResults = SectionForcesHelper.SumWithCoeff(comboSecForce, sections,
                                                                                        Math.Round(calcLoadInfo.Coeff,
                                                                                            4));
                                // Section index and the check and connection flags are copied from
                                // the first contributing load case only.
                                comboSecForce.SectionIndex = sections.SectionIndex;
                                comboSecForce.CheckSection = sections.CheckSection;
                                comboSecForce.ConnectionSection = sections.ConnectionSection;
                                resultsForCombination.Results.Add(comboSecForce);
                            }
                            else
                            {
                                // For MainloadPluse the contribution is added with My negated
                                // while the running My is negative.
                                if (load.TypeOfLoadCase == TypeOfLoadCase.MainloadPluse)
                                {
                                    bool myNeg = false;
                                    if (resultsForCombination.Results[count].My < 0)
                                    {
                                        myNeg = true;
                                        sections.My *= -1;
                                    }
                                    var modifiedMResults = SectionForcesHelper.SumWithCoeff(resultsForCombination.Results[count], sections,
                                                                                            calcLoadInfo.Coeff);
                                    if (myNeg)
                                    {
                                        // Restores the sign so the shared load-case result is left
                                        // as it was for other combinations and beams.
                                        sections.My *= -1;
                                    }
                                }
                                else
                                {
                                    var modifiedMResults = SectionForcesHelper.SumWithCoeff(resultsForCombination.Results[count], sections,
                                                                                            calcLoadInfo.Coeff);
                                }
                            
                            }

                            count++;
                            j++;
                        }

                        // Support reactions are superposed with the same coefficients as the
                        // section forces.
                        resultsForCombination.Rz1 += load.Rz1 * calcLoadInfo.Coeff;
                        resultsForCombination.Rz2 += load.Rz2 * calcLoadInfo.Coeff;
                        // From here on, later load cases add into the entries already created.
                        findFactors = false;
                    }

                    // Added even when empty, which keeps the positions aligned with the kept
                    // combinations.
                    newBeamResult.LoadCaseCombiResults.Add(resultsForCombination);
                }

                allResults.Add(newBeamResult);
            }

            return allResults;
        }

        /// <summary>
        /// Получение входных данных критических ситуаций
        /// </summary>
        public static InputParams GetInputParams(FacadeData data, IList<CombinationCritical> combinations)
        {
            // Uses wind pressure and uplift as the loads, the two deflection limits and the normal
            // force of the model.
            return InputParamsFactory.GetInputParams(GetLoadings(data), 1, combinations, data.DeflectionLimit,
                                  data.DeflectionLimit2, GetNed(data), 0f, false, null);
        }

        public static InputParams GetInputParamsFR(FacadeData data, IList<CombinationCritical> combinations)
        {
            // The fire variant passes zero deflection limits and takes its normal force from the
            // fire-resistance data.
            return InputParamsFactory.GetInputParamsFR(GetLoadings(data), 1, combinations, 0,
                                  0, FireResistanceHelper.GetNedFR(data.FireResistanceData),
                                  FR_MIN_HOT_ROLLED_THK, false, null);
        }
        /// <summary>
        /// A new dictionary on each call: wind pressure under WPw and wind uplift under WUw with a
        /// negative sign, so uplift reduces the summed load.
        /// </summary>
        public static IDictionary<TypeOfLoadCase, double> GetLoadings(FacadeData data)
        {
            var t = new Dictionary<TypeOfLoadCase, double>();
            t.Add(TypeOfLoadCase.WPw, data.WindPressure);
            t.Add(TypeOfLoadCase.WUw, -data.WindUplift);
            return t;
        }

        /// <summary>
        /// Returns the stored normal force as it is, whatever the IsNormalForce setting.
        /// </summary>
        public static double GetNed(FacadeData data)
        {
            return data.NormalForce;
        }
        

    }
}
