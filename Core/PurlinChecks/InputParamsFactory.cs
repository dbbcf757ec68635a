using System;
using System.Collections.Generic;
using System.Linq;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Combinations;
using Pelvilor.CalcController.Purlins;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;

namespace PurlinChecks
{
    /// <summary>
    /// Builds the checks' InputParams and loading summaries, and reads the line loads (N/m) that a
    /// check applies to a profile. A member's own weight is not among the loadings: each load adds
    /// the profile's self weight (mass per metre times 10) times the coefficient of the self-weight
    /// case (SW) in the governing combination of that load; with no such combination the load is 0.
    /// Design loads use the ULS combinations (down load positive, uplift negative); the
    /// characteristic loads use the serviceability combination, as a down load when the total
    /// presses and as an uplift when it lifts. Loads with a roof angle split the self weight, which
    /// acts vertically, into its part normal to the roof (cos) and along it (sin); the loadings of
    /// the input are already taken in that direction.
    /// </summary>
    public static class InputParamsFactory
    {
        /// <summary>Self weight of the profile per metre: its mass per metre (m) times 10.</summary>
        public static double GetSelfWeight(ProfileChars profile)
        {
            return profile[ProfileChar.m] * 10;
        }

        /// <summary>Self weight per metre of one profile of the section, for its support reactions.</summary>
        public static double GetSatelliteSelfWeight(ProfileChars profile)
        {
            return GetSelfWeight(profile);
        }

        /// <summary>Self weight per metre that the self-weight reactions spread over the supports.</summary>
        public static double GetMassCentrum(ProfileChars profile)
        {
            return GetSelfWeight(profile);
        }

        /// <summary>Self-weight line load of the profile for the reactions by system.</summary>
        public static double GetProfileLength(ProfileChars profile)
        {
            return GetSelfWeight(profile);
        }

        public static double GetUnitWeight(ProfileChars profile)
        {
            return GetSelfWeight(profile);
        }

        /// <summary>
        /// Load of a combination with the profile's self weight: the design load plus the self
        /// weight times the combination's self-weight coefficient (none: 0).
        /// </summary>
        private static double WithSelfWeight(double load, CombinationCritical combination, double selfWeight)
        {
            if (combination == null)
                return 0.0;
            var selfWeightCase = combination.LoadCase?.FirstOrDefault(lc => lc.TypeOfLoadCase == TypeOfLoadCase.SW);
            return load + selfWeight * (selfWeightCase?.Coeff ?? 0.0);
        }

        /// <summary>
        /// A load of the given combination with the profile's self weight added (a side rail's
        /// cladding load): load plus self weight times the combination's self-weight coefficient.
        /// </summary>
        public static double Compute(CombinationCritical combination, double load, ProfileChars profile)
        {
            return WithSelfWeight(load, combination, GetSelfWeight(profile));
        }

        private static double Down(InputParams input, double selfWeight)
        {
            return WithSelfWeight(input.Qdd, input.CombinationCriticalDownLoad, selfWeight);
        }

        private static double Up(InputParams input, double selfWeight)
        {
            return WithSelfWeight(input.Qud, input.CombinationCriticalUplift, selfWeight);
        }

        private static double Characteristic(InputParams input, ProfileChars profile)
        {
            return WithSelfWeight(input.AdditionalDeflectionLoad, input.CombinationCriticalSLS, GetSelfWeight(profile));
        }

        /// <summary>Design down load with self weight (N/m).</summary>
        public static double GetDownLoad(InputParams input, ProfileChars profile)
        {
            return Down(input, GetSelfWeight(profile));
        }

        public static double GetQd(InputParams input, ProfileChars profile) => GetDownLoad(input, profile);

        public static double GetLoadDown(InputParams input, ProfileChars profile) => GetDownLoad(input, profile);

        public static double GetDesignLoadDown(InputParams input, ProfileChars profile) => GetDownLoad(input, profile);

        public static double GetPressure(InputParams input, ProfileChars profile) => GetDownLoad(input, profile);

        public static double GetGravityLoad(InputParams input, ProfileChars profile) => GetDownLoad(input, profile);

        public static double GetLoad(InputParams input, ProfileChars profile) => GetDownLoad(input, profile);

        /// <summary>Design uplift with self weight (N/m, negative while it lifts).</summary>
        public static double GetUpLoad(InputParams input, ProfileChars profile)
        {
            return Up(input, GetSelfWeight(profile));
        }

        public static double GetQu(InputParams input, ProfileChars profile) => GetUpLoad(input, profile);

        public static double GetLoadUp(InputParams input, ProfileChars profile) => GetUpLoad(input, profile);

        public static double GetDesignLoadUp(InputParams input, ProfileChars profile) => GetUpLoad(input, profile);

        public static double GetSuction(InputParams input, ProfileChars profile) => GetUpLoad(input, profile);

        public static double GetUpliftLoad(InputParams input, ProfileChars profile) => GetUpLoad(input, profile);

        /// <summary>Design down load normal to the roof (roofAngle in radians).</summary>
        public static double GetDownLoadNormal(InputParams input, ProfileChars profile, double roofAngle)
        {
            return Down(input, GetSelfWeight(profile) * Math.Cos(roofAngle));
        }

        public static double GetQdNormal(InputParams input, ProfileChars profile, double roofAngle) => GetDownLoadNormal(input, profile, roofAngle);

        public static double GetDownwardLoad(InputParams input, ProfileChars profile, double roofAngle) => GetDownLoadNormal(input, profile, roofAngle);

        public static double GetNsR(InputParams input, ProfileChars profile, double roofAngle) => GetDownLoadNormal(input, profile, roofAngle);

        /// <summary>Design down load along the roof (roofAngle in radians).</summary>
        public static double GetDownLoadLateral(InputParams input, ProfileChars profile, double roofAngle)
        {
            return Down(input, GetSelfWeight(profile) * Math.Sin(roofAngle));
        }

        public static double GetQdTangential(InputParams input, ProfileChars profile, double roofAngle) => GetDownLoadLateral(input, profile, roofAngle);

        public static double GetDownwardLateralLoad(InputParams input, ProfileChars profile, double roofAngle) => GetDownLoadLateral(input, profile, roofAngle);

        public static double GetNsL(InputParams input, ProfileChars profile, double roofAngle) => GetDownLoadLateral(input, profile, roofAngle);

        /// <summary>Design uplift normal to the roof (roofAngle in radians).</summary>
        public static double GetUpLoadNormal(InputParams input, ProfileChars profile, double roofAngle)
        {
            return Up(input, GetSelfWeight(profile) * Math.Cos(roofAngle));
        }

        public static double GetQuNormal(InputParams input, ProfileChars profile, double roofAngle) => GetUpLoadNormal(input, profile, roofAngle);

        public static double GetUpwardLoad(InputParams input, ProfileChars profile, double roofAngle) => GetUpLoadNormal(input, profile, roofAngle);

        public static double GetNsRUp(InputParams input, ProfileChars profile, double roofAngle) => GetUpLoadNormal(input, profile, roofAngle);

        /// <summary>Design uplift along the roof (roofAngle in radians).</summary>
        public static double GetUpLoadLateral(InputParams input, ProfileChars profile, double roofAngle)
        {
            return Up(input, GetSelfWeight(profile) * Math.Sin(roofAngle));
        }

        public static double GetQuTangential(InputParams input, ProfileChars profile, double roofAngle) => GetUpLoadLateral(input, profile, roofAngle);

        public static double GetUpwardLateralLoad(InputParams input, ProfileChars profile, double roofAngle) => GetUpLoadLateral(input, profile, roofAngle);

        public static double GetNsLUp(InputParams input, ProfileChars profile, double roofAngle) => GetUpLoadLateral(input, profile, roofAngle);

        /// <summary>Characteristic (serviceability) load with self weight, with its sign (N/m).</summary>
        public static double GetDeflectionLoad(InputParams input, ProfileChars profile)
        {
            return Characteristic(input, profile);
        }

        /// <summary>Characteristic down load for the deflection: the serviceability load while it presses, else 0.</summary>
        public static double GetQdChar(InputParams input, ProfileChars profile)
        {
            return Math.Max(Characteristic(input, profile), 0.0);
        }

        public static double GetCharacteristicLoadDown(InputParams input, ProfileChars profile) => GetQdChar(input, profile);

        public static double GetDownDeflectionLoad(InputParams input, ProfileChars profile) => GetQdChar(input, profile);

        public static double GetDeflectionLoadDown(InputParams input, ProfileChars profile) => GetQdChar(input, profile);

        public static double GetDeflectionPressure(InputParams input, ProfileChars profile) => GetQdChar(input, profile);

        public static double GetNk(InputParams input, ProfileChars profile) => GetQdChar(input, profile);

        public static double GetServiceLoad(InputParams input, ProfileChars profile) => GetQdChar(input, profile);

        /// <summary>Characteristic uplift for the deflection: the serviceability load while it lifts (negative), else 0.</summary>
        public static double GetQuChar(InputParams input, ProfileChars profile)
        {
            return Math.Min(Characteristic(input, profile), 0.0);
        }

        public static double GetCharacteristicLoadUp(InputParams input, ProfileChars profile) => GetQuChar(input, profile);

        public static double GetUpDeflectionLoad(InputParams input, ProfileChars profile) => GetQuChar(input, profile);

        public static double GetDeflectionLoadUp(InputParams input, ProfileChars profile) => GetQuChar(input, profile);

        public static double GetDeflectionSuction(InputParams input, ProfileChars profile) => GetQuChar(input, profile);

        public static double GetNo(InputParams input, ProfileChars profile) => GetQuChar(input, profile);

        public static double GetServiceLateralLoad(InputParams input, ProfileChars profile) => GetQuChar(input, profile);

        /// <summary>
        /// True when both stand for the same combination: the same object, or the same id, type,
        /// situation and load cases with the same coefficients; two missing combinations match.
        /// </summary>
        public static bool IsSameCombination(CombinationCritical first, CombinationCritical second)
        {
            if (ReferenceEquals(first, second))
                return true;
            if (first == null || second == null)
                return false;
            return first.Id == second.Id && first.CombinationType == second.CombinationType && first.LoadSituation == second.LoadSituation
                   && (first.LoadCase ?? new List<LoadCaseCalc>()).Select(lc => (lc.TypeOfLoadCase, lc.Coeff))
                      .SequenceEqual((second.LoadCase ?? new List<LoadCaseCalc>()).Select(lc => (lc.TypeOfLoadCase, lc.Coeff)));
        }

        /// <summary>Design input of a member from its loadings (see InputParams).</summary>
        public static InputParams GetInputParams(IDictionary<TypeOfLoadCase, double> loads, double loadWidth, IList<CombinationCritical> combinations,
            double deflectionLimit, double deflectionLimit2, double ned, float psi0 = 0.0f, bool addSnowAc = false,
            IDictionary<TypeOfLoadCase, double> loads4combi = null)
        {
            return new InputParams(loads, loadWidth, combinations, deflectionLimit, deflectionLimit2, ned, psi0, addSnowAc, loads4combi);
        }

        /// <summary>Design input in fire: the caller passes the fire axial force; the loads are combined the same way.</summary>
        public static InputParams GetInputParamsFR(IDictionary<TypeOfLoadCase, double> loads, double loadWidth, IList<CombinationCritical> combinations,
            double deflectionLimit, double deflectionLimit2, double ned, float psi0 = 0.0f, bool addSnowAc = false,
            IDictionary<TypeOfLoadCase, double> loads4combi = null)
        {
            return GetInputParams(loads, loadWidth, combinations, deflectionLimit, deflectionLimit2, ned, psi0, addSnowAc, loads4combi);
        }

        /// <summary>Design input from loadings listed by load case: entry i is the loading of (TypeOfLoadCase)i.</summary>
        public static InputParams Create(IList<double> loads, double loadWidth, IList<CombinationCritical> combinations,
            double deflectionLimit, double deflectionLimit2, double ned, float psi0, bool addSnowAc, IDictionary<TypeOfLoadCase, double> loads4combi)
        {
            return GetInputParams(ToLoads(loads), loadWidth, combinations, deflectionLimit, deflectionLimit2, ned, psi0, addSnowAc, loads4combi);
        }

        /// <summary>Design input in fire from loadings listed by load case; ned is the fire axial force.</summary>
        public static InputParams CreateForFire(IList<double> loads, double loadWidth, IList<CombinationCritical> combinations,
            double deflectionLimit, double deflectionLimit2, double ned, float psi0, bool addSnowAc, IDictionary<TypeOfLoadCase, double> loads4combi)
        {
            return GetInputParamsFR(ToLoads(loads), loadWidth, combinations, deflectionLimit, deflectionLimit2, ned, psi0, addSnowAc, loads4combi);
        }

        private static IDictionary<TypeOfLoadCase, double> ToLoads(IList<double> loads)
        {
            return loads.Select((value, i) => (value, i)).ToDictionary(load => (TypeOfLoadCase)load.i, load => load.value);
        }

        /// <summary>Loading summary of input with that of fireInput (none when null) as its fire part.</summary>
        public static LoadingResult CreateLoadingResult(InputParams input, InputParams fireInput)
        {
            return LoadingResult.LoadingResults(input, fireInput);
        }

        public static LoadingResult Create(InputParams input, InputParams fireInput) => CreateLoadingResult(input, fireInput);

        /// <summary>The loading summary as the one-entry list that a member's results hold.</summary>
        public static IList<LoadingResult> CreateLoadingResults(InputParams input, InputParams fireInput)
        {
            return new List<LoadingResult> { CreateLoadingResult(input, fireInput) };
        }

        public static IList<LoadingResult> GetMaxDeflectionLimit(InputParams input, InputParams fireInput) => CreateLoadingResults(input, fireInput);

        /// <summary>
        /// Eaves input: the ordinary critical combinations as InputParams picks them (those holding
        /// accidental snow, SAd1 or SAd2, left out); the governing design and characteristic
        /// combinations among those with snow (SN1, SN2: the drift checks); and, when addSnowAcc or
        /// addSnowAcc2, the down and uplift design loads of the accidental snow 1 and 2 combinations.
        /// wind, when given, picks the critical combinations instead of loads.
        /// </summary>
        public static InputParamsEaves PurlinGetInputParams(IDictionary<TypeOfLoadCase, double> loads, double loadWidth, IList<CombinationCritical> combinations,
            double deflectionLimit, double deflectionLimit2, double ned, float psi0 = 0.0f, bool addSnowAcc = false, bool addSnowAcc2 = false,
            IDictionary<TypeOfLoadCase, double> wind = null)
        {
            var ordinary = combinations.Where(c => !Holds(c, TypeOfLoadCase.SAd1) && !Holds(c, TypeOfLoadCase.SAd2)).ToList();
            var result = new InputParamsEaves(loads, loadWidth, ordinary, deflectionLimit, deflectionLimit2, ned, psi0, wind);

            var snow = new InputParams(loads, loadWidth, ordinary.Where(c => Holds(c, TypeOfLoadCase.SN1) || Holds(c, TypeOfLoadCase.SN2)).ToList(),
                deflectionLimit, deflectionLimit2, ned, psi0, false, wind);
            result.CombiDownloadDesignSpecialNew = snow.CombinationCriticalDownLoad;
            result.QddSpecial = snow.Qdd;
            result.CombiDownloadCharSpecialNew = snow.CombinationCriticalSLS;
            result.QddSpecialChar = snow.AdditionalDeflectionLoad;

            if (addSnowAcc)
            {
                var acc1 = new InputParams(loads, loadWidth, combinations.Where(c => Holds(c, TypeOfLoadCase.SAd1)).ToList(),
                    deflectionLimit, deflectionLimit2, ned, psi0, true, wind);
                result.CombiDownloadDesignAcc1New = acc1.CombinationCriticalDownLoad;
                result.QddAcc1 = acc1.Qdd;
                result.CombiUpliftDesignAcc1New = acc1.CombinationCriticalUplift;
                result.QudAcc1 = acc1.Qud;
            }

            if (addSnowAcc2)
            {
                var acc2 = new InputParams(loads, loadWidth, combinations.Where(c => Holds(c, TypeOfLoadCase.SAd2)).ToList(),
                    deflectionLimit, deflectionLimit2, ned, psi0, true, wind);
                result.CombiDownloadDesignAcc2New = acc2.CombinationCriticalDownLoad;
                result.QddAcc2 = acc2.Qdd;
                result.CombiUpliftDesignAcc2New = acc2.CombinationCriticalUplift;
                result.QudAcc2 = acc2.Qud;
            }

            return result;
        }

        /// <summary>Eaves input in fire: ned is the fire axial force; no accidental snow.</summary>
        public static InputParamsEaves PurlinGetInputParamsEavesFireResistance(IDictionary<TypeOfLoadCase, double> loads, double loadWidth, IList<CombinationCritical> combinations,
            double deflectionLimit, double deflectionLimit2, double ned, float psi0, bool addSnowAc, IDictionary<TypeOfLoadCase, double> loads4combi)
        {
            return PurlinGetInputParams(loads, loadWidth, combinations, deflectionLimit, deflectionLimit2, ned, psi0, addSnowAc, addSnowAc, loads4combi);
        }

        /// <summary>A combination holds a load case when it lists it with a coefficient that is not zero.</summary>
        private static bool Holds(CombinationCritical combination, TypeOfLoadCase loadCase)
        {
            return combination.LoadCase?.Any(lc => lc.TypeOfLoadCase == loadCase && lc.Coeff != 0) == true;
        }

        /// <summary>
        /// Loading summary of the vertical (Z) stability check: the design down load is at least the
        /// compression that the snow drifts put on the beam (Z, or Y when larger).
        /// </summary>
        public static LoadingResult GetLoadingResultZ(InputParams input, InputParams fireInput, double compressionZ, double compressionY)
        {
            var result = CreateLoadingResult(input, fireInput);
            result.UlsDownload = Math.Max(result.UlsDownload, Math.Max(compressionZ, compressionY));
            return result;
        }

        /// <summary>Loading summary of the horizontal (Y, wind) stability check.</summary>
        public static LoadingResult GetLoadingResultY(InputParams input, InputParams fireInput) => CreateLoadingResult(input, fireInput);

        /// <summary>
        /// Check input of a cantilever purlin from its own loads (CantileverCombiTools.GetLoads)
        /// and its axial force; atypicalContinuousElements is taken by the signature only.
        /// </summary>
        public static InputParams LoadDataFromProjectCantilever(CantileverData data, double loadWidth, IList<CombinationCritical> combinations,
            double deflectionLimit, double deflectionLimit2, bool atypicalContinuousElements, float psi0, bool addSnowAc, IDictionary<TypeOfLoadCase, double> loads4combi)
        {
            return GetInputParams(data.GetLoads(), loadWidth, combinations, deflectionLimit, deflectionLimit2, CantileverController.GetNed(data), psi0, addSnowAc, loads4combi);
        }
    }
}
