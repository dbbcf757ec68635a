/*
 * Computes one ProfileResult for a purlin profile under one critical load combination, using the
 * ColumnData held since construction. CalculateResults turns the 3D section forces into
 * SectionForces, scales the restraint length and derives a strut count from it, and fills a result
 * shell. It then builds the axial force and, depending on combination type and load situation,
 * runs section checks and a buckling or interaction check through the ProfileCheckCalculator3
 * caller. For those checks it picks parameters by flange type and passes the static coefficient
 * tables and callbacks defined below. For serviceability combinations it records deflections
 * instead; for double profiles it halves shared values around the section checks and restores them
 * afterwards.
 */
using Pelvilor.CalcController.Checks;
using Pelvilor.Common.FireResistance;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.Universal;
using System;
using System.Collections.Generic;
using System.Linq;

#pragma warning disable SA1203 // Constants should appear before fields
#pragma warning disable MA0048 // File name must match type name
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
namespace PurlinChecks
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member
{
    /// <summary>
    /// Pairs one ColumnData with the profile table that ProfilesZ returns for the given country;
    /// Dispose is empty, so disposing an instance releases nothing.
    /// </summary>
    internal class ProfileCheckCalculator2 : ProfileCheckBase, IDisposable
    {
        /// <summary>
        /// Assigned once in the constructor and read by every instance method that needs bay
        /// length, flange type, country or settings.
        /// </summary>
        protected readonly ColumnData Column;

        /// <summary>
        /// The column is stored as given, with no check for null, and the country only selects the
        /// profile table handed to the base class.
        /// </summary>
        internal ProfileCheckCalculator2(ColumnData profilColumn, CountryCode countryCode)
            : base(ProfilesZ.GetInstance(countryCode))
        {
            this.Column = profilColumn;
        }

        /// <summary>
        /// Plain product of the two arguments; CalculateResults uses it for prof.Values[15] times
        /// the bay length, so 0.2 and 6.0 give 1.2.
        /// </summary>
        internal static double Multiply(double a, double b) =>
            b * a;

        /// <summary>
        /// Copies the names and the passed numbers into a new result, and sets all three limit
        /// deflections to bay length divided by a column limit. For example, a bay of 6000 and
        /// DeflectionLimit 200 give 30 for both LimitDeflectionD and LimitDeflectionU. A zero limit
        /// gives infinity, or NaN when the length is also zero, by double division. The actual
        /// deflections stay unset here.
        /// </summary>
        protected static ProfileResult BuildProfileResult(ColumnData profilColumn, ProfileChars profile, int strutsCount, double profileHeight, double unitWeight, double totalWeight, string strutsType)
        {
            var length = profilColumn.BayLength;

            var result = new ProfileResult
            {
                Profile = profile.Name,
                ProfileType = profile.Type,
                Name = profile.Name,
                ProfileHeight = profileHeight,
                UnitWeight = unitWeight,
                StrutsCount = strutsCount,
                TotalWeight = totalWeight,
                LimitDeflectionD = length / profilColumn.DeflectionLimit,
                LimitDeflectionU = length / profilColumn.DeflectionLimit,
                LimitDeflection2 = length / profilColumn.DeflectionLimit2,
                StrutsType = strutsType,
            };

            return result;
        }

        /// <summary>
        /// Always returns an array with exactly one result. The incoming strutsCount is replaced by
        /// a value derived from restrained before any use, and restrained is first scaled by the
        /// restraint position. An empty sfs array makes the first Max call throw
        /// InvalidOperationException.
        /// </summary>
        internal ProfileResult[] CalculateResults(ProfileCheckCalculator3 caller, SectionForces3D[] sfs, CombinationCritical combinationCritical, double baySpacing, double currentUpperFlange, ProfileChars prof, double restrained, int strutsCount)
        {
            // Maps each 3D entry onto the planar fields: My to M, Nx to N, Vz to V, Pz to P and Wz
            // to w. Every later maximum, minimum and check reads this list.
            var forces = new List<SectionForces>();
            foreach (var item in sfs)
            {
                forces.Add(new SectionForces
                {
                    IsEndBay = item.IsEndBay,
                    IsLapSection = item.IsLapSection,
                    M = item.My,
                    N = item.Nx,
                    V = item.Vz,
                    P = item.Pz,
                    w = item.Wz,
                });
            }

            var bay = this.Column.BayLength;
            var jw = prof.Values[6];
            var h = prof.Values[15];
            // bb is prof.Values[15] times the bay length, and is passed on as the total weight.
            var bb = Multiply(h, bay);

            // This must run before the strut count is derived, because GetNumberFromMaxSwayForce
            // bands the already scaled length.
            restrained = this.ApplyTypeOfRestraintPosition(this.Column, restrained);

            // With a bay of 6 and a scaled restrained length of 2.5, the value lies in (2.0, 3.0],
            // so the count is 2.
            strutsCount = this.GetNumberFromMaxSwayForce(this.Column, restrained);

            // The argument order fills StrutsCount from Column.NumberRestraintItem, ProfileHeight
            // from jw, UnitWeight from h and TotalWeight from bb. The label does not depend on the
            // numbers given to it.
            var profileResult = BuildProfileResult(
                this.Column,
                prof,
                this.Column.NumberRestraintItem,
                jw,
                h,
                bb,
                GetLabel(jw, this.Column.LoadWidth));

            // Starts from the column's own axial force only when IsNormalForce is set. A fire
            // situation replaces this with GetNedFR whatever IsNormalForce says.
            var normalForceResult = this.Column.IsNormalForce ? this.Column.NormalForce : 0;
            if (combinationCritical.LoadSituation.IsFire())
            {
                normalForceResult = this.Column.FireResistanceData.GetNedFR();
            }

            // Adds the largest absolute N over all sections, so a NormalForce of 5 with section N
            // values -3 and 2 gives 8.
            normalForceResult += forces.Max(x => Math.Abs(x.N));

            // The special situations are MaximumDeflection, StateAtBreakage, FireResistance and
            // FireResistanceWith. They never overlap the situations accepted by IsCombinedLoad, so
            // at most one of the two ultimate-state blocks runs.
            if (combinationCritical.CombinationType == CombinationType.StateAtBreakage)
            {
                if (this.IsSpecialSituation(combinationCritical.LoadSituation))
                {
                    // Here baySpacing goes into the value position of
                    // CalculateCompositeResistanceDetailed; the combined-load block passes
                    // currentUpperFlange in the same place.
                    var fy = baySpacing;

                    IList<SectionForces> sectionForces = null;
                    // ToList copies only the list. The SectionForces objects are the same ones
                    // held by forces, so any change to V below is visible through forces as well.
                    sectionForces = forces.ToList();

                    if (sectionForces != null && sectionForces.Any())
                    {
                        // The largest absolute bending moment over all sections serves as the
                        // moment input for both the capacity check and the buckling check.
                        var tmp = sectionForces.Max(x => Math.Abs(x.M));

                        var isDesignSuccessful = false;

                        // Equals(0) is an exact comparison, so the shear capacity check is skipped
                        // only when the combined axial force is exactly zero.
                        if (!normalForceResult.Equals(0))
                        {
                            if (!IsWithinShearCapacity(normalForceResult, tmp, prof, LimitRatio))
                            {
                                isDesignSuccessful = false;
                            }
                        }

                        // For a double profile, prof.Values[11] and every V are halved in place
                        // before the section checks and doubled again afterwards. The profile and
                        // the shared force objects hold halved values in between. If
                        // CalculateSectionChecks throws, they are not restored.
                        if (this.Column.DoubleProfile)
                        {
                            prof.Values[11] /= 2;
                            this.DivideValuesByTwo(sectionForces);
                        }

                        // Hands the combined axial force, not halved, to the helper together with
                        // the possibly halved list before the section checks read it.
                        SectionForcesHelper.SetNormalForce(sectionForces, normalForceResult);
                        var imperfections = caller.CalculateSectionChecks(sectionForces, prof, this.CreateCheckSettings(this.Column.DoubleProfile, this.Column.CalculationSettings.Distorsion));

                        if (this.Column.DoubleProfile)
                        {
                            prof.Values[11] *= 2;
                            this.MultipleVaulesByTwo(sectionForces);
                        }

                        double ret = 0;

                        // The three flange branches test different values of one property, so at
                        // most one sets ret. Any other flange type leaves ret at 0. The standard
                        // flange uses the Special reduction and moment callbacks with a Reduced
                        // end condition, while the narrow flange uses the plain ones with a Free
                        // end condition.
                        if (this.Column.FlangeType == FlangeType.StandardFlange)
                        {
                            var parameters = new ProfileCheckCalculator3.BucklingParameters();
                            parameters.Struts = strutsCount;
                            parameters.Lcrz = new double?(restrained);
                            parameters.BayLength = bay;
                            parameters.Distorsion = this.Column.CalculationSettings.Distorsion;
                            parameters.GetEta = new ProfileCheckCalculator3.BucklingParameters.EtaFunction(GetCoefficientsA);
                            parameters.GetKappaRSpecial = new ProfileCheckCalculator3.BucklingParameters.KappaRFunction(GetReductionFactor);
                            parameters.GetM0fzSpecial = new ProfileCheckCalculator3.BucklingParameters.M0fzFunction(GetMomentTerm);
                            parameters.GetBetaFireResistance = new ProfileCheckCalculator3.BetaFireResistanceFunc(GetPartialFactors);

                            ret = caller.CalculateCompositeResistanceDetailed(prof, parameters, fy, normalForceResult, tmp, false, true, null, ProfileCheckCalculator3.EndCondition.Reduced, false, isDesignSuccessful);
                        }

                        if (this.Column.FlangeType == FlangeType.NarrowFlange)
                        {
                            var parameters = new ProfileCheckCalculator3.BucklingParameters();
                            parameters.Struts = strutsCount;
                            parameters.Lcrz = new double?(restrained);
                            parameters.BayLength = bay;
                            parameters.Distorsion = this.Column.CalculationSettings.Distorsion;
                            parameters.GetEta = new ProfileCheckCalculator3.BucklingParameters.EtaFunction(GetCoefficientsA);
                            parameters.GetKappaR = new ProfileCheckCalculator3.BucklingParameters.KappaRFunction(GetReductionFactor);
                            parameters.GetM0fz = new ProfileCheckCalculator3.BucklingParameters.M0fzFunction(GetMomentTerm);
                            parameters.GetBetaFireResistance = new ProfileCheckCalculator3.BetaFireResistanceFunc(GetPartialFactors);

                            ret = caller.CalculateCompositeResistanceDetailed(prof, parameters, fy, normalForceResult, tmp, false, true, null, ProfileCheckCalculator3.EndCondition.Free, false, isDesignSuccessful);
                        }

                        if (this.Column.FlangeType == FlangeType.ThickFlange)
                        {
                            var factors = new ProfileCheckCalculator3.BetaFireResistanceFunc(GetPartialFactors);
                            // Builds one check case per coefficient set from GetMcrCoefficients,
                            // with negative false so that Zg keeps the sign of the shear centre.
                            // The caller then returns the largest interaction ratio over those
                            // cases.
                            var cases = BuildCases(GetMcrCoefficients(strutsCount, this.Column.CalculationSettings), prof, this.Column.DoubleProfile, this.Column.CalculationSettings, false, factors, strutsCount, this.Column.CalculationSettings.Distorsion);

                            ret = caller.CalculateMaxInteractionRatio(prof, bay, restrained, bay, normalForceResult, tmp, cases);
                        }

                        // Downward results go through FindDownIndex, while the combined-load block
                        // uses FindUpIndex on the same result object.
                        FindDownIndex(profileResult, imperfections, ret, null);
                    }
                }
            }

            // Runs for MinimalDeflection and StateAtBreakageWith under a StateAtBreakage
            // combination, and checks the member with the reversed-sign cases.
            if (combinationCritical.CombinationType == CombinationType.StateAtBreakage && this.IsCombinedLoad(combinationCritical.LoadSituation))
            {
                var fy = currentUpperFlange;

                IList<SectionForces> sectionForces = null;
                sectionForces = forces.ToList();

                if (sectionForces != null && sectionForces.Any())
                {
                    if (this.Column.DoubleProfile)
                    {
                        prof.Values[11] /= 2;
                        this.DivideValuesByTwo(sectionForces);
                    }

                    SectionForcesHelper.SetNormalForce(sectionForces, normalForceResult);
                    // The double-profile halving here follows the same order as above: halve, set
                    // the normal force, check, then restore.
                    var imperfections = caller.CalculateSectionChecks(sectionForces, prof, this.CreateCheckSettings(this.Column.DoubleProfile, this.Column.CalculationSettings.Distorsion));

                    if (this.Column.DoubleProfile)
                    {
                        prof.Values[11] *= 2;
                        this.MultipleVaulesByTwo(sectionForces);
                    }

                    // Taken after V is restored, but only M is read, so the halving does not
                    // affect it.
                    var ved = sectionForces.Max(x => Math.Abs(x.M));

                    var ret = 0d;

                    var isDesignSuccessful2 = false;

                    if (!normalForceResult.Equals(0))
                    {
                        if (!IsWithinShearCapacity(normalForceResult, ved, prof, LimitRatio))
                        {
                            isDesignSuccessful2 = false;
                        }
                    }

                    if (this.Column.FlangeType == FlangeType.StandardFlange)
                    {
                        var endCondition = ProfileCheckCalculator3.EndCondition.Reduced;
                        var parameters = new ProfileCheckCalculator3.BucklingParameters();
                        parameters.BayLength = bay;
                        parameters.Lcrz = new double?(restrained);
                        parameters.Struts = strutsCount;
                        parameters.Distorsion = this.Column.CalculationSettings.Distorsion;
                        parameters.GetBetaFireResistance = new ProfileCheckCalculator3.BetaFireResistanceFunc(GetPartialFactors);
                        // GetL0 is the identity through GetUnityFactor. GetEta uses the instance
                        // table GetCoefficientsB, because its first case reads LimitRatio from the
                        // base class.
                        parameters.GetL0 = new ProfileCheckCalculator3.BucklingParameters.L0Function(GetUnityFactor);
                        parameters.GetKappaR = new ProfileCheckCalculator3.BucklingParameters.KappaRFunction(GetReductionFactor);
                        parameters.GetEta = new ProfileCheckCalculator3.BucklingParameters.EtaFunction(this.GetCoefficientsB);
                        parameters.GetM0fz = new ProfileCheckCalculator3.BucklingParameters.M0fzFunction(GetMomentTerm);
                        parameters.GetBetaFireResistance = new ProfileCheckCalculator3.BetaFireResistanceFunc(GetPartialFactors);

                        ret = caller.CalculateCompositeResistanceDetailed(prof, parameters, fy, normalForceResult, ved, true, true, null, endCondition, false, isDesignSuccessful2);
                    }

                    if (this.Column.FlangeType == FlangeType.NarrowFlange)
                    {
                        var parameters = new ProfileCheckCalculator3.BucklingParameters();
                        parameters.BayLength = bay;
                        parameters.Lcrz = new double?(restrained);
                        parameters.Struts = strutsCount;
                        parameters.GetL0 = new ProfileCheckCalculator3.BucklingParameters.L0Function(GetUnityFactor);
                        parameters.GetKappaR = new ProfileCheckCalculator3.BucklingParameters.KappaRFunction(GetReductionFactor);
                        parameters.GetEta = new ProfileCheckCalculator3.BucklingParameters.EtaFunction(this.GetCoefficientsB);
                        parameters.GetM0fz = new ProfileCheckCalculator3.BucklingParameters.M0fzFunction(GetMomentTerm);
                        parameters.GetBetaFireResistance = new ProfileCheckCalculator3.BetaFireResistanceFunc(GetPartialFactors);

                        ret = caller.CalculateCompositeResistanceDetailed(prof, parameters, fy, normalForceResult, ved, true, true, null, ProfileCheckCalculator3.EndCondition.Free, false, isDesignSuccessful2);
                    }

                    if (this.Column.FlangeType == FlangeType.ThickFlange)
                    {
                        var factors = new ProfileCheckCalculator3.BetaFireResistanceFunc(GetPartialFactors);
                        // negative is true here, so every case gets the shear centre ordinate with
                        // its sign flipped.
                        var cases = BuildCases(GetMcrCoefficients(strutsCount, this.Column.CalculationSettings), prof, this.Column.DoubleProfile, this.Column.CalculationSettings, true, factors, strutsCount, this.Column.CalculationSettings.Distorsion);

                        ret = caller.CalculateMaxInteractionRatio(prof, bay, restrained, bay, normalForceResult, ved, cases);
                    }

                    FindUpIndex(profileResult, imperfections, ret, null);
                }
            }

            // In serviceability combinations only the deflection field w is read. With w values -4
            // and 3, vz is 4 and vx is -4.
            if (combinationCritical.CombinationType == CombinationType.StateAtWorkability)
            {
                var vz = forces.Max(x => Math.Abs(x.w));

                var vx = forces.Min(x => x.w);

                if (combinationCritical.LoadSituation == LoadSituationType.MaximumDeflection)
                {
                    // This is the absolute value of the largest signed w, not the largest
                    // magnitude, so the values -4 and 3 give 3.
                    profileResult.DeflectionD = Math.Abs(forces.Max(x => x.w));
                }

                if (combinationCritical.LoadSituation == LoadSituationType.MinimalDeflection)
                {
                    // Kept signed, so the values -4 and 3 store -4.
                    profileResult.DeflectionU = forces.Min(x => x.w);
                }

                if (combinationCritical.LoadSituation == LoadSituationType.DeflectionCountryDependent)
                {
                    // Only the RO country code stores a value here, namely the magnitude of the
                    // most negative w; other countries leave Deflection2 unset.
                    if (this.Column.CountryCode == CountryCode.RO)
                    {
                        profileResult.Deflection2 = Math.Abs(vx);
                    }
                }

                if (combinationCritical.LoadSituation == LoadSituationType.StateAtWorkabilityRo)
                {
                    // Only the Cz code stores the largest magnitude of w for this situation.
                    if (this.Column.CountryCode == CountryCode.Cz)
                    {
                        profileResult.Deflection2 = vz;
                    }
                }
            }

            return new ProfileResult[] { profileResult };
        }

        /// <summary>
        /// Bands the scaled restrained length against fractions of the bay length. Above L/2 gives
        /// 0, (L/3 + 1e-9, L/2] gives 1, (L/4, L/3] gives 2, (L/5, L/4] gives 3, and anything
        /// smaller, including zero or negatives, gives 4. For example, with L = 6000, a value of
        /// 1400 lies in (1200, 1500] and gives 3. The result is always 0 to 4, which
        /// GetMcrCoefficients covers.
        /// </summary>
        private int GetNumberFromMaxSwayForce(ColumnData data, double selectedMaxForLaterBuckingForce)
        {
            if (selectedMaxForLaterBuckingForce > 0.5 * data.BayLength)
            {
                return 0;
            }

            if (((data.BayLength * 0.5) >= selectedMaxForLaterBuckingForce) && (selectedMaxForLaterBuckingForce > (0.3333333333333333 * data.BayLength) + 0.000000001))
            {
                return 1;
            }

            if (((data.BayLength * 1.0 / 3.0) >= selectedMaxForLaterBuckingForce) &&
                                        (selectedMaxForLaterBuckingForce > (0.25 * data.BayLength)))
            {
                return 2;
            }

            if (((data.BayLength * 0.25) >= selectedMaxForLaterBuckingForce) &&
                                      (selectedMaxForLaterBuckingForce >
                                       (0.2 * data.BayLength)))
            {
                return 3;
            }

            return 4;
        }

        /// <summary>
        /// Only a restraint on the upper flange lengthens the value by the factor 1.4, so 2000
        /// becomes 2800; any other position returns it unchanged.
        /// </summary>
        private double ApplyTypeOfRestraintPosition(ColumnData profileData, double selectedMaxForLaterBuckingForce)
        {
            if (profileData.TypeOfRestraintPosition == TypeOfRestraintPosition.UpperFlange)
            {
                selectedMaxForLaterBuckingForce *= 1.4;
            }

            return selectedMaxForLaterBuckingForce;
        }

        /// <summary>
        /// Only V is halved, in place on the shared objects; N, M, P and w are left as they are.
        /// </summary>
        private void DivideValuesByTwo(IList<SectionForces> sectionForcesList)
        {
            foreach (var item in sectionForcesList)
            {
                item.V /= 2;
            }
        }

        /// <summary>
        /// Undoes DivideValuesByTwo on the same objects, so the two must be called as a pair around
        /// the section checks.
        /// </summary>
        private void MultipleVaulesByTwo(IList<SectionForces> sectionForcesList)
        {
            foreach (var item in sectionForcesList)
            {
                item.V *= 2;
            }
        }

        /// <summary>
        /// Starts from ShearCheckParameters.Default and overrides two flags. Callers pass
        /// Column.DoubleProfile as the first argument, which lands in DoubleProfile.
        /// </summary>
        protected ProfileCheckCalculator3.ShearCheckParameters CreateCheckSettings(bool isOpenSection, bool isDistorsion)
        {
            var result = ProfileCheckCalculator3.ShearCheckParameters.Default;
            result.DoubleProfile = isOpenSection;
            result.Distorsion = isDistorsion;

            return result;
        }

        /// <summary>
        /// Returns the same resource text whatever the two arguments are.
        /// </summary>
        protected internal static string GetLabel(double profileHeight, double loadWidth)
        {
            return TextResources.GetText(2428);
        }

        /// <summary>
        /// Custom coefficients give two identical sets built from C1, C2 and C3 with 1.0 as the
        /// last value. Otherwise the strut count from 0 to 4 selects a fixed pair, and the two
        /// entries differ for counts 2 to 4. Any other count throws NotImplementedException.
        /// </summary>
        internal static IEnumerable<PurlinReportBase.LoadSet> GetMcrCoefficients(int caseIndex, CalculationSettingsUniversalModel settings)
        {
            if (settings.CustomMcrCoef)
            {
                double cc = settings.C1;
                double k = settings.C2;
                double kw = settings.C3;
                return new[] { new PurlinReportBase.LoadSet(cc, k, kw, 1.0), new PurlinReportBase.LoadSet(cc, k, kw, 1.0) };
            }

            switch (caseIndex)
            {
                case 0:
                    return new[] { new PurlinReportBase.LoadSet(1.127, 0.454, 1.0, 1.0), new PurlinReportBase.LoadSet(1.127, 0.454, 1.0, 1.0) };
                case 1:
                    return new[] { new PurlinReportBase.LoadSet(1.114, 0.283, 1.0, 0.0), new PurlinReportBase.LoadSet(1.114, 0.283, 1.0, 0.0) };
                case 2:
                    return new[] { new PurlinReportBase.LoadSet(1.069, 0.229, 1.0, 1.0), new PurlinReportBase.LoadSet(1.112, 0.296, 1.0, 0.0) };
                case 3:
                    return new[] { new PurlinReportBase.LoadSet(1.071, 0.23, 1.0, 0.75), new PurlinReportBase.LoadSet(1.11, 0.313, 1.0, 0.0) };
                case 4:
                    return new[] { new PurlinReportBase.LoadSet(1.066, 0.22, 1.0, 1.0), new PurlinReportBase.LoadSet(1.11, 0.329, 1.0, 0.0) };
            }

            throw new NotImplementedException();
        }

        /// <summary>
        /// Select is deferred, so each enumeration of the result builds new CheckParameters objects
        /// from the coefficient sets. Every case shares the same settings, fire callback, strut
        /// count and double-profile flag.
        /// </summary>
        internal static IEnumerable<ProfileCheckCalculator3.CheckParameters> BuildCases(IEnumerable<PurlinReportBase.LoadSet> coefficients, ProfileChars profile, bool isOpenSection, CalculationSettingsUniversalModel settings, bool negative, ProfileCheckCalculator3.BetaFireResistanceFunc factors, int caseIndex, bool isDistorsion)
        {
            return coefficients.Select((load) =>
            {
                var result = new ProfileCheckCalculator3.CheckParameters();
                result.AlphaZg = 1.0;
                result.C1 = load.Moment;
                result.C2 = load.Shear;
                result.C3 = load.Axial;
                result.CheckedConditions = settings.CheckedConditions;
                result.Psi = load.Reaction;
                // The shear centre ordinate from the profile is negated when negative is true,
                // which gives the upward check its opposite load position.
                result.Zg = profile[ProfileChar.ShearCenterZ] * (negative ? -1 : 1);
                result.Distorsion = isDistorsion;
                result.GetBetaFireResistance = factors;
                result.Struts = caseIndex;
                result.DoubleProfile = isOpenSection;
                return result;
            });
        }

        /// <summary>
        /// True only for MinimalDeflection and StateAtBreakageWith; every other situation is false.
        /// </summary>
        protected bool IsCombinedLoad(LoadSituationType loadSituation)
        {
            if (loadSituation == LoadSituationType.MinimalDeflection || loadSituation == LoadSituationType.StateAtBreakageWith)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The listed four situations select the downward ultimate-state block; any other value
        /// returns false.
        /// </summary>
        protected bool IsSpecialSituation(LoadSituationType loadSituation)
        {
            switch (loadSituation)
            {
                case LoadSituationType.MaximumDeflection:
                case LoadSituationType.StateAtBreakage:
                case LoadSituationType.FireResistance:
                case LoadSituationType.FireResistanceWith:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Ignores isFire, isDoubleProfile and value. The first item depends on the strut count,
        /// with cases 2 and 4 equal, while the second is always 1.3 and the third always 0. Unknown
        /// counts fall back to 1.0.
        /// </summary>
        internal static (double, double, double) GetPartialFactors(int caseIndex, bool isFire, bool isDoubleProfile, double value)
        {
            switch (caseIndex)
            {
                case 0:
                    return (1.3, 1.3, 0.0);
                case 1:
                    return (1.6, 1.3, 0.0);
                case 2:
                    return (1.11, 1.3, 0.0);
                case 3:
                    return (1.28, 1.3, 0.0);
                case 4:
                    return (1.11, 1.3, 0.0);
                default:
                    return (1.0, 1.3, 0.0);
            }
        }

        /// <summary>
        /// Returns four new values per call, and isFire is ignored. Counts 3 and above, and
        /// negative counts, all share the default row.
        /// </summary>
        internal static double[] GetCoefficientsA(int caseIndex, bool isFire)
        {
            var result = new double[4];
            switch (caseIndex)
            {
                case 0:
                    result[0] = 0.414;
                    result[1] = 1.72;
                    result[2] = 1.11;
                    result[3] = -0.178;
                    break;
                case 1:
                    result[0] = 0.515;
                    result[1] = 1.26;
                    result[2] = 0.868;
                    result[3] = -0.242;
                    break;
                case 2:
                    result[0] = 0.596;
                    result[1] = 2.33;
                    result[2] = 1.15;
                    result[3] = -0.192;
                    break;
                default:
                    result[0] = 0.694;
                    result[1] = 5.45;
                    result[2] = 1.27;
                    result[3] = -0.168;
                    break;
            }

            return result;
        }

        /// <summary>
        /// An instance method only because case 0 reads LimitRatio from the base class. Counts
        /// other than 0 and 1 share the default row, and isFire is ignored.
        /// </summary>
        internal double[] GetCoefficientsB(int caseIndex, bool isFire)
        {
            var result = new double[4];
            switch (caseIndex)
            {
                case 0:
                    result[0] = LimitRatio;
                    result[1] = 13.1;
                    result[2] = 1.6;
                    result[3] = -0.125;
                    break;
                case 1:
                    result[0] = 0.74;
                    result[1] = 6.75;
                    result[2] = 1.49;
                    result[3] = -0.155;
                    break;
                default:
                    result[0] = 0.85;
                    result[1] = 8.55;
                    result[2] = 2.18;
                    result[3] = -0.111;
                    break;
            }

            return result;
        }

        /// <summary>
        /// The input is multiplied by 1000 before it enters a ratio of two linear terms, and cases
        /// 2 and 4 share one formula. For example, case 0 with 0.001 gives v = 1 and (1 - 0.0225) /
        /// (1 + 1.013), about 0.486. Other counts throw with a formatted resource text.
        /// </summary>
        internal static double GetReductionFactor(double value, int caseIndex, bool isFire)
        {
            value *= 1000.0;
            switch (caseIndex)
            {
                case 0:
                    return (1.0 - (0.0225 * value)) / (1.0 + (1.013 * value));
                case 1:
                    return (1.0 + (0.0314 * value)) / (1.0 + (0.396 * value));
                case 2:
                case 4:
                    return (1.0 - (0.0125 * value)) / (1.0 + (0.198 * value));
                case 3:
                    return (1.0 + (0.0178 * value)) / (1.0 + (0.191 * value));
                default:
                    throw new NotImplementedException(string.Format(TextResources.GetText(2443), caseIndex));
            }
        }

        /// <summary>
        /// Returns the value unchanged and ignores isFire; it fills the GetL0 slot without scaling
        /// the length.
        /// </summary>
        internal static double GetUnityFactor(double value, bool isFire)
        {
            return value;
        }

        /// <summary>
        /// Returns minus the load times length squared, divided by 8 for cases 0 and 1, by 24 for
        /// cases 2 and 4, and by 12 for cases 3 and 5. For example, a load of 2 and a length of 6
        /// give -9, -3 and -6 respectively. Other counts throw.
        /// </summary>
        internal static double GetMomentTerm(double load, double length, int caseIndex, bool isFire)
        {
            switch (caseIndex)
            {
                case 0:
                case 1:
                    return -0.125 * load * length * length;
                case 2:
                case 4:
                    return -0.041666666666666664 * load * length * length;
                case 3:
                case 5:
                    return -0.08333333333333333 * load * length * length;
                default:
                    throw new NotImplementedException(string.Format(TextResources.GetText(2526), caseIndex));
            }
        }

        /// <summary>
        /// Empty, so disposing an instance has no effect.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
