using CI;
using CI.Geometry2D;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Common;
using Pelvilor.Common.Results;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Universal;
using PurlinChecks;
using System;
using System.Collections.Generic;
using System.Linq;

using Pelvilor.DataModel;
using CountryCode = Pelvilor.DataModel.CountryCode;

namespace Pelvilor.CalcController.Universal
{
    public partial class UniversalModuleController : CalculationController
	{
        /// <summary>
        /// Gathers the characteristic loads by case for the chosen system. Wind and snow data come
        /// from Load, while dead, supplementary, imposed and snow values come from Load2. A system
        /// other than the three handled returns an empty dictionary. A floor's live load goes under
        /// the imposed case of its loading area, as GetLoadings keys it.
        /// </summary>
        public static IDictionary<TypeOfLoadCase, double> GetLoads(UniversalDataSystem universalDataSystem, Load Load, Load Load2, CountryCode countryCode, LoadingArea loadingArea)
        {
            var e = new Dictionary<TypeOfLoadCase, double>();

            if (universalDataSystem == UniversalDataSystem.Roof)
            {
                //setting variable actions of loads
                e.Add(TypeOfLoadCase.SW, 0);
                e.Add(TypeOfLoadCase.DLr, Load2.DeadLoad);
                e.Add(TypeOfLoadCase.AL, Load2.SupplementaryLoad);

                switch (countryCode)
                {
                    // France splits imposed load into two cases (ILh and ILe, as the purlin
                    // controllers key a second imposed load). Other countries get a single case.
                    case CountryCode.FR:
                        e.Add(TypeOfLoadCase.ILh, Load2.ImposedLoad);
                        e.Add(TypeOfLoadCase.ILe, Load2.ImposedLoad2);
                        break;
                    default://EC1 (and others)
                        e.Add(TypeOfLoadCase.ILh, Load2.ImposedLoad);
                        break;
                }
                if (Load.SnowData == null)
                {
                    e.Add(TypeOfLoadCase.SN1, Load2.SnowLoad);
                }
                else
                {
                    // At an altitude of 1000 or more the snow value goes under SnowLoad2,
                    // otherwise under SnowLoad. With no snow data it always goes under SnowLoad.
                    if (Load.SnowData.Altitude >= 1000)
                    {
                        e.Add(TypeOfLoadCase.SN2, Load2.SnowLoad);//snow loads are automatically entered here, basic standart
                    }
                    else
                    {
                        e.Add(TypeOfLoadCase.SN1, Load2.SnowLoad);//snow loads are automatically entered here, basic standart
                    }
                }

                e.Add(TypeOfLoadCase.WPr, Load.WindPressure);
                // Uplift is stored negated so that it acts opposite to wind pressure. A positive
                // input becomes a negative load.
                e.Add(TypeOfLoadCase.WUr, -Load.WindUplift);
            }
            // The Z system carries only self-weight and the Z wind cases.
            if (universalDataSystem == UniversalDataSystem.Wall)
            {
                e.Add(TypeOfLoadCase.SW, 0);
                e.Add(TypeOfLoadCase.WPw, Load.WindPressure);
                e.Add(TypeOfLoadCase.WUw, -Load.WindUplift);
            }
            // SCIA adds no snow or wind cases here.
            if (universalDataSystem == UniversalDataSystem.Floor)
            {
                e.Add(TypeOfLoadCase.SW, 0);
                e.Add(TypeOfLoadCase.DLr, Load2.DeadLoad);
                e.Add(TypeOfLoadCase.AL, Load2.SupplementaryLoad);

                // One live load in every country (France too), under its loading area's case as GetLoadings keys it.
                e.Add(loadingArea == LoadingArea.StorageArea ? TypeOfLoadCase.ILe : loadingArea == LoadingArea.ShoppingArea ? TypeOfLoadCase.ILcd : TypeOfLoadCase.ILab, Load2.LiveLoad);
            }
            return e;
        }

       
        /// <summary>
        /// Sets loadings for the first load set, data.Load. Each system branch adds its own keys,
        /// and the enum holds one value, so Add never meets a duplicate. Every "Unfav" entry is
        /// fixed at 0, so that case is present in the dictionary but carries no load.
        /// </summary>
        public static IDictionary<TypeOfLoadCase, double> GetLoadings(UniversalData data)
        {
            IDictionary<TypeOfLoadCase, double> actLoadingInputs = new Dictionary<TypeOfLoadCase, double>();
            //setting loadings for user specified
            if (data.UniversalDataSystem == UniversalDataSystem.Roof)
            {
                actLoadingInputs.Add(TypeOfLoadCase.SW, 0);//self weight is included in total deadload
                actLoadingInputs.Add(TypeOfLoadCase.DLr, data.Load.DeadLoad);//total deadLoad
                actLoadingInputs.Add(TypeOfLoadCase.SelfWeightUnfav, 0);//unfavorable part of self weight, load is being set to 0
                actLoadingInputs.Add(TypeOfLoadCase.AL, data.Load.SupplementaryLoad);
                actLoadingInputs.Add(TypeOfLoadCase.SupplementaryLoad2, 0);//unfavorable part of supplementary load, load is being set to 0
                switch (data.CountryCode)
                {
                    case CountryCode.FR:                        
                        actLoadingInputs.Add(TypeOfLoadCase.ILh, data.Load.ImposedLoad);
                        actLoadingInputs.Add(TypeOfLoadCase.LiveLoadGrQUnfav, 0);//unfavorable part of GrQ load, load is being set to 0
                        actLoadingInputs.Add(TypeOfLoadCase.ILe, data.Load.ImposedLoad2);
                        actLoadingInputs.Add(TypeOfLoadCase.LiveLoadUnfav2, 0);//unfavorable part of live load, load is being set to 0
                        break;
                    default://EC1 (and others)
                        actLoadingInputs.Add(TypeOfLoadCase.ILh, data.Load.ImposedLoad);
                        actLoadingInputs.Add(TypeOfLoadCase.LiveLoadUnfav, 0);//unfavorable part of live load, load is being set to 0
                        break;
                }
                if (data.Load.SnowData == null)
                {
                    actLoadingInputs.Add(TypeOfLoadCase.SN1, data.Load.SnowLoad);
                }
                else
                {
                    if (data.Load.SnowData.Altitude >= 1000)
                    {
                        actLoadingInputs.Add(TypeOfLoadCase.SN2, data.Load.SnowLoad);//snow loads are automatically entered here, basic standard
                    }
                    else
                    {
                        actLoadingInputs.Add(TypeOfLoadCase.SN1, data.Load.SnowLoad);//snow loads are automatically entered here, basic standard
                    }
                }
                actLoadingInputs.Add(TypeOfLoadCase.SnowLoadUnfav, 0);//unfavorable part of snow load, load is being set to 0
                actLoadingInputs.Add(TypeOfLoadCase.WPr, data.Load.WindPressure);
                actLoadingInputs.Add(TypeOfLoadCase.WindPressureUnfav, 0);//load is being set to 0
                actLoadingInputs.Add(TypeOfLoadCase.WindUpliftUnfav, 0);//load is being set to 0
                actLoadingInputs.Add(TypeOfLoadCase.WUr, -data.Load.WindUplift); 
                // AccidentalAc is always present, and it is 0 when accidental snow is off.
                if (data.Load.IsSnowLoadAc)
                {
                    actLoadingInputs.Add(TypeOfLoadCase.SAd1, data.Load.SnowLoadAc);
                }
                else
                {
                    actLoadingInputs.Add(TypeOfLoadCase.SAd1, 0);
                }
            }
            //setting loadings for concrete wall panel
            if (data.UniversalDataSystem == UniversalDataSystem.Wall)
            {
                double claddingWeight = data.Load.CladdingWeight;
                // A sandwich panel gets no separate cladding weight, so the case stays at 0 while
                // the key is kept.
                if (data.Load.CladdingType == WallCladdingType.SandwichWallPanel)
                {
                    claddingWeight = 0;
                }
                actLoadingInputs.Add(TypeOfLoadCase.DLw, claddingWeight);                
            }
            //setting loadings for scia
            if (data.UniversalDataSystem == UniversalDataSystem.Floor)
            {
                actLoadingInputs.Add(TypeOfLoadCase.SW, 0);
                actLoadingInputs.Add(TypeOfLoadCase.DLr, data.Load.DeadLoad);
                actLoadingInputs.Add(TypeOfLoadCase.SelfWeightUnfav, 0);//unfavorable part of self weight, load is being set to 0
                actLoadingInputs.Add(TypeOfLoadCase.AL, data.Load.SupplementaryLoad);
                actLoadingInputs.Add(TypeOfLoadCase.SupplementaryLoad2, 0);//unfavorable part of supplementary load, load is being set to 0
                // The live load case follows the loading area (categories A/B, C/D, E). An area
                // not listed adds no live load case at all.
                switch (data.LoadingArea)
                {
                    case LoadingArea.LivingArea:
                        actLoadingInputs.Add(TypeOfLoadCase.ILab, data.Load.LiveLoad);
                        actLoadingInputs.Add(TypeOfLoadCase.LiveLoadCunfav, 0);
                        break;
                    case LoadingArea.ShoppingArea:
                        actLoadingInputs.Add(TypeOfLoadCase.ILcd, data.Load.LiveLoad);
                        actLoadingInputs.Add(TypeOfLoadCase.LiveLoadDunfav, 0);
                        break;
                    case LoadingArea.StorageArea:
                        actLoadingInputs.Add(TypeOfLoadCase.ILe, data.Load.LiveLoad);
                        actLoadingInputs.Add(TypeOfLoadCase.LiveLoadGrQUnfav, 0);
                        break;
                }
            }

            return actLoadingInputs;
        }

        /// <summary>
        /// Only the Z system gets entries. Other systems get an empty dictionary.
        /// </summary>
        public static IDictionary<TypeOfLoadCase, double> GetLoadingsZ(UniversalData data)
        {
            IDictionary<TypeOfLoadCase, double> actLoadingInputs = new Dictionary<TypeOfLoadCase, double>();
            if (data.UniversalDataSystem == UniversalDataSystem.Wall)
            {                
                actLoadingInputs.Add(TypeOfLoadCase.WPw, data.Load.WindPressure);
                actLoadingInputs.Add(TypeOfLoadCase.WUw, -data.Load.WindUplift);
            }

            return actLoadingInputs;
        }

        /// <summary>
        /// Loadings for the second load set. Unlike GetLoadings, no SelfWeight key is added. Snow
        /// altitude, wind pressure and uplift are still read from data.Load, not data.Load2.
        /// </summary>
        public static IDictionary<TypeOfLoadCase, double> GetLoadings2(UniversalData data)
        {
            IDictionary<TypeOfLoadCase, double> actLoadingInputs = new Dictionary<TypeOfLoadCase, double>();

            if (data.UniversalDataSystem == UniversalDataSystem.Roof)
            {
                actLoadingInputs.Add(TypeOfLoadCase.DeadLoad, data.Load2.DeadLoad);
                actLoadingInputs.Add(TypeOfLoadCase.SelfWeightUnfav, 0);//unfavorable part of self weight, load is being set to 0
                actLoadingInputs.Add(TypeOfLoadCase.SupplementaryLoad, data.Load2.SupplementaryLoad);
                actLoadingInputs.Add(TypeOfLoadCase.SupplementaryLoad2, 0);//unfavorable part of supplementary load, load is being set to 0
                switch (data.CountryCode)
                {
                    case CountryCode.FR:
                        actLoadingInputs.Add(TypeOfLoadCase.LiveLoadGrQ, data.Load2.ImposedLoad);
                        actLoadingInputs.Add(TypeOfLoadCase.LiveLoad, data.Load2.ImposedLoad2);
                        actLoadingInputs.Add(TypeOfLoadCase.LiveLoadGrQUnfav, 0);//unfavorable part of GrQ load, load is being set to 0
                        actLoadingInputs.Add(TypeOfLoadCase.LiveLoadUnfav2, 0);//unfavorable part of live load, load is being set to 0
                        break;
                    default://EC1 (and others)
                        actLoadingInputs.Add(TypeOfLoadCase.LiveLoad, data.Load2.ImposedLoad);
                        actLoadingInputs.Add(TypeOfLoadCase.LiveLoadUnfav, 0);//unfavorable part of live load, load is being set to 0
                        break;
                }

                // Whether snow goes under SnowLoad or SnowLoad2 is decided by data.Load's snow
                // data, while the value comes from data.Load2.
                if (data.Load.SnowData == null)
                {
                    actLoadingInputs.Add(TypeOfLoadCase.SnowLoad, data.Load2.SnowLoad);
                }
                else
                {
                    if (data.Load.SnowData.Altitude >= 1000)
                    {
                        actLoadingInputs.Add(TypeOfLoadCase.SnowLoad2, data.Load2.SnowLoad);//snow loads are automatically entered here, basic standard
                    }
                    else
                    {
                        actLoadingInputs.Add(TypeOfLoadCase.SnowLoad, data.Load2.SnowLoad);//snow loads are automatically entered here, basic standard
                    }
                }

                actLoadingInputs.Add(TypeOfLoadCase.SnowLoadUnfav, 0);//unfavorable part of snow load, load is being set to 0
                actLoadingInputs.Add(TypeOfLoadCase.WindPressure, data.Load.WindPressure);
                actLoadingInputs.Add(TypeOfLoadCase.WindUplift, -data.Load.WindUplift);
                actLoadingInputs.Add(TypeOfLoadCase.WindPressureUnfav, 0);//load is being set to 0
                actLoadingInputs.Add(TypeOfLoadCase.WindUpliftUnfav, 0);//load is being set to 0
                // This accidental case follows data.Load2's own flag and value.
                if (data.Load2.IsSnowLoadAc)
                {
                    actLoadingInputs.Add(TypeOfLoadCase.AccidentalAc, data.Load2.SnowLoadAc);
                }
                else
                {
                    actLoadingInputs.Add(TypeOfLoadCase.AccidentalAc, 0);
                }
            }
            if (data.UniversalDataSystem == UniversalDataSystem.Wall)
            {
                double claddingWeight = data.Load2.CladdingWeight;
                if (data.Load2.CladdingType == WallCladdingType.SandwichWallPanel)//during concrete slabs is not needed any claddingload
                {
                    claddingWeight = 0;
                }
                actLoadingInputs.Add(TypeOfLoadCase.CladdingWeight, claddingWeight);
            }
            if (data.UniversalDataSystem == UniversalDataSystem.Floor)
            {
                actLoadingInputs.Add(TypeOfLoadCase.DeadLoad, data.Load2.DeadLoad);
                actLoadingInputs.Add(TypeOfLoadCase.SelfWeightUnfav, 0);//unfavorable part of self weight, load is being set to 0
                actLoadingInputs.Add(TypeOfLoadCase.SupplementaryLoad, data.Load2.SupplementaryLoad);
                actLoadingInputs.Add(TypeOfLoadCase.SupplementaryLoad2, 0);//unfavorable part of supplementary load, load is being set to 0
                switch (data.LoadingArea)
                {
                    case LoadingArea.Athena:
                        actLoadingInputs.Add(TypeOfLoadCase.LiveLoadC, data.Load2.LiveLoad);
                        actLoadingInputs.Add(TypeOfLoadCase.LiveLoadCunfav, 0);
                        break;
                    case LoadingArea.Gamma:
                        actLoadingInputs.Add(TypeOfLoadCase.LiveLoadD, data.Load2.LiveLoad);
                        actLoadingInputs.Add(TypeOfLoadCase.LiveLoadDunfav, 0);
                        break;
                    case LoadingArea.Delta:
                        actLoadingInputs.Add(TypeOfLoadCase.LiveLoadGrQ, data.Load2.LiveLoad);
                        actLoadingInputs.Add(TypeOfLoadCase.LiveLoadGrQUnfav, 0);
                        break;
                }
            }
            return actLoadingInputs;
        }

        public static double GetReactionInCrossPoint(MemberData mb, MemberData mb2, double rz1, double rz2)
        {
            // Both Y coordinates of mb are equal, so the ends are told apart by Y position: if mb2
            // starts at the same Y as mb, the reaction at end 1 applies, otherwise the reaction at
            // end 2.
            if (mb.Y1.Position.IsEqual(mb.Y2.Position))
            {
                if (mb.Y1.Position.IsEqual(mb2.Y1.Position))
                {
                    return rz1;
                }
                return rz2;
            }
            else
                if (mb.X1.Position.IsEqual(mb.X2.Position))
            {
                if (mb.X1.Position.IsEqual(mb2.X1.Position))
                {
                    return rz1;
                }
                return rz2;
            }

            // Neither axis matches, so the member is neither constant-Y nor constant-X and no end
            // can be chosen; callers must pass only such axis-aligned members.
            throw new NotSupportedException();
        }
        /// <summary>
        /// Builds self-weight internal forces for every member and every profile weight, keyed by
        /// member id and then by profile key. pointsOnMember must hold every member id, or the
        /// lookup throws. A repeated member id or profile key makes Add throw.
        /// </summary>
        public static IDictionary<int, IDictionary<string, BeamResults>> GetResultsSWOnMember(UniversalData data,
            IDictionary<string, double> profileWeight, IDictionary<int, List<MemberImportantPoint>> pointsOnMember)
        {
            var memberLoadcases = new Dictionary<int, IDictionary<string, BeamResults>>();
            foreach (var mb in data.Geometry.Members)
            {
                var loadCaseBeamResults = new Dictionary<string, BeamResults>();
            foreach (var pr in profileWeight)
            {
                var results = new List<SectionForces3D>();
                double endforce1 = 0;
                double endforce2 = 0;
                    // The bay length is read once per profile, although it depends only on the
                    // member.
                    var bayLengthTemp = MemberDataHelper.GetBayLength(data, mb);
                    var doubleProfileFactor = 1.0;
                // A double profile carries twice the self-weight of one profile.
                if (mb.DoubleProfile)
                {
                        doubleProfileFactor = 1.0 * 2;
                }
                // The line load is the profile weight times the factor. For example a weight of
                // 0.15 on a double profile gives 0.3. The end reactions come back through
                // endforce1 and endforce2.
                ApplyTrapezoidalLoadZ(pointsOnMember[mb.Id], pr.Value * doubleProfileFactor, 1, results, ref endforce1, ref endforce2, 0, 1, bayLengthTemp);
                var resultsOmega = new BeamResults();
                resultsOmega.LoadCaseCombiResults.Add(new LoadCaseCombiResults() { Results = results, Rz1 = endforce1, Rz2 = endforce2 });
                loadCaseBeamResults.Add(pr.Key, resultsOmega);
            }
                memberLoadcases.Add(mb.Id, loadCaseBeamResults);
            }
            return memberLoadcases;
        }

        /// <summary>
        /// Krok kontrol pro jednotlivé úrovně
        /// </summary>
        public static LevelResults CheckForLevel(
            UniversalData data,
            IDisposable _calculator,
            object _engine,
            List<IGrouping<int, MemberData>> levelCalc,
            IList<CombinationCritical> combinations,
            IDictionary<int, List<MemberImportantPoint>> pointsOnMember,
            IDictionary<int, IDictionary<string, BeamResults>> resultsSWOnMember,
            List<BeamResults> beamsResultsC,
            ChecksMapper checkMapHelper, Dictionary<int, ProfileChars> profiles)
        {
            
            // The 'as' casts give null when an argument is null or of another type, so in both
            // cases a fresh calculator or engine is built below instead of failing.
            var calculator = _calculator as CalcContext;
            var engine = _engine as ProfileCheckCalculator3;

            if (calculator == null)
            {
                // The Z system is calculated with WindOnlyCalculator, which matches the Z load
                // sets that hold only wind and cladding cases.
                if(data.UniversalDataSystem==UniversalDataSystem.Wall)
                {
                    calculator = new CalcContext(data, data.CountryCode);
                } else
                {
                    calculator = new CalcContext(data, data.CountryCode);
                }
                
            }
            
            if (engine == null)
            {
                
                // The engine takes the elastic modulus and yield strength from the profile table
                // of the data's country code.
                DataTools.ReadYieldAndModulus(ProfilesM.GetInstance(data.CountryCode), out double es, out double fy);
                engine = new ProfileCheckCalculator3(es, fy);
            }

            return BuildLevelResults(data, calculator, engine, levelCalc, combinations, pointsOnMember, resultsSWOnMember, beamsResultsC, checkMapHelper, profiles);
        }       
    }
}
