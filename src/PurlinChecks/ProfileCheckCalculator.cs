/*
 * Evaluates one Z-purlin profile against a single critical load combination and turns its 3D
 * section forces into one ProfileResult. CalculateProfileResults copies the forces and derives the
 * unit weight, total weight and axial force. Depending on the combination type and load situation,
 * it then runs a gravity ULS pass, an uplift ULS pass or the SLS deflection readings. Each ULS
 * pass asks the supplied ProfileCheckCalculator3 for section checks and for a buckling or
 * interaction value. The method used for that value is chosen by flange type and static scheme,
 * and this class's coefficient and factor tables are passed in as delegates. For double profiles,
 * the shared profile row's WyEffC_D and the copied shear forces are halved around the section
 * checks and restored afterward.
 */
#region Usings

using Pelvilor.CalcController.Checks;
using Pelvilor.Common.FireResistance;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.Universal;
using System;
using System.Collections.Generic;
using System.Linq;
#endregion Usings

namespace PurlinChecks
{
    /// <summary>
    /// Z-profile calculator bound to one facade model. The base class gets the Z profile catalogue
    /// for the chosen country, and this class adds the purlin-specific result assembly and lookup
    /// tables.
    /// </summary>
    internal class ProfileCheckCalculator : ProfileCheckBase, IDisposable
    {
        /// <summary>
        /// Facade settings used by every call: bay length, deflection limits, static scheme, flange
        /// type, double-profile flag, axial force, fire data and calculation settings. Nothing in
        /// this class writes to it.
        /// </summary>
        protected readonly FacadeData UniversalModel;

        /// <summary>
        /// The country code is used only to pick the ProfilesZ instance handed to the base
        /// constructor; the model is stored as given.
        /// </summary>
        internal ProfileCheckCalculator(FacadeData universalModel, CountryCode countryCode) :
            base(ProfilesZ.GetInstance(countryCode))
        {
            UniversalModel = universalModel;
        }

        /// <summary>
        /// Plain product, used to get a total profile weight from the weight per length and the bay
        /// length. For example, 5.2 and 6.0 give 31.2.
        /// </summary>
        internal static double Multiply(double lNetVariable, double numOfStruts)
        {
            double result = 0;

            result = numOfStruts * lNetVariable;
            return result;
        }

        /// <summary>
        /// Builds the result shell that the later checks fill in. The downward and upward
        /// deflection limits both use DeflectionLimit, while the second limit uses
        /// DeflectionLimit2. For example, a bay of 6.0 with DeflectionLimit 200 gives 0.03 for
        /// both, and with DeflectionLimit2 300 gives 0.02.
        /// </summary>
        protected static ProfileResult CreateProfileResult(FacadeData universalModel, ProfileChars profilRow, int numOfStruts,
                                                    double profHeight, double unitWeight, double totalWeight,
                                                    string typeOfStruts)
        {
            // The bay length is the span for all three limits. A zero limit in the model gives an
            // infinite limit, because this is double division.
            double span = universalModel.BayLength;

            var result = new ProfileResult()
            {
                Profile = profilRow.Name,

                ProfileType = profilRow.Type,

                Name = profilRow.Name,

                ProfileHeight = profHeight,

                UnitWeight = unitWeight,

                StrutsCount = numOfStruts,

                TotalWeight = totalWeight,

                LimitDeflectionD = span / universalModel.DeflectionLimit,

                LimitDeflectionU = span / universalModel.DeflectionLimit,

                LimitDeflection2 = span / universalModel.DeflectionLimit2,

                StrutsType = typeOfStruts
            };
            return result;
        }

        /// <summary>
        /// Produces a one-element result array for one combination. ULS combinations go through the
        /// gravity and/or uplift pass, chosen by load situation. SLS combinations only read
        /// deflections. A ULS combination whose situation matches neither situation test leaves
        /// only the fields set by CreateProfileResult. The profile row is changed temporarily
        /// inside the double-profile blocks, so the caller should not read it concurrently.
        /// </summary>
        internal ProfileResult[] CalculateProfileResults(ProfileCheckCalculator3 cache,
                                                                SectionForces3D[] sectionForces, CombinationCritical combination,
                                                                double maxNegativeMomentForHighPointULS,
                                                                double maxNegativeMomentForHighPointSLS,
                                                                ProfileChars profilRow, int numOfStruts)
        {
            // Copies each 3D force into a planar SectionForces: My to M, Nx to N, Vz to V, Pz to
            // P, Wz to w. Later steps halve and restore V on these copies, not on the caller's
            // array.
            List<SectionForces> cachedSect = new List<SectionForces>();
            foreach (var sectionForce in sectionForces)
            {
                cachedSect.Add(new SectionForces()
                {
                    IsEndBay = sectionForce.IsEndBay,
                    IsLapSection = sectionForce.IsLapSection,
                    M = sectionForce.My,
                    N = sectionForce.Nx,
                    V = sectionForce.Vz,
                    P = sectionForce.Pz,
                    w = sectionForce.Wz
                });
            }

            // The bay length acts as the net length for total weight, buckling parameters and the
            // interaction check.
            double lNet = UniversalModel.BayLength;

            // The profile height feeds both the reported ProfileHeight and the height thresholds
            // in GetStrutsTypeName.
            double sigmaD1 = profilRow.Values[(int)ProfileChar.Height];

            // The per-length weight value m from the profile row becomes the reported unit weight.
            double lNetVariable = profilRow.Values[(int)ProfileChar.m];

            // Total weight for one bay. For example, m = 5.2 with a bay of 6.0 gives 31.2.
            double lNetVariable2 = Multiply(lNetVariable, lNet);

            // The TwoBeams scheme reports twice the weight, so the example above becomes 62.4.
            if (UniversalModel.StaticScheme == StaticScheme.TwoBeams)
            {
                lNetVariable2 = lNetVariable2 * 2.0;
            }

            var resultProfile = CreateProfileResult(UniversalModel, profilRow, numOfStruts, sigmaD1, lNetVariable, lNetVariable2,
                GetStrutsTypeName(UniversalModel.TypeOfStruts, sigmaD1, UniversalModel.LoadWidth));

            // This critical length is passed as Lcrz to the buckling parameters and as the lcr
            // argument of CalculateMaxInteractionRatio.
            double lcrOut = ProfileCheckCalculator3.DivideByCount(UniversalModel.BayLength, numOfStruts, null);

            // The base axial force is the model's NormalForce only when IsNormalForce is set,
            // otherwise zero.
            double normalForceFRzk = (UniversalModel.IsNormalForce ? UniversalModel.NormalForce : 0);
            // In a fire situation, the value from the fire-resistance data replaces the base axial
            // force instead of adding to it.
            if (combination.LoadSituation.IsFire())
            {
                normalForceFRzk = FireResistanceHelper.GetNedFR(UniversalModel.FireResistanceData);
            }
            // The largest absolute N among the section forces is always added. For example, a base
            // of 10 with N values −3 and 2 gives 13. With an empty sectionForces array, Max throws
            // InvalidOperationException here, before any branch runs.
            normalForceFRzk += cachedSect.Max(x => Math.Abs(x.N));

            if (combination.CombinationType == CombinationType.ULS)
            {
                // Gravity pass for UDP, bottom-side ULS, fire and accidental situations. It uses
                // the ULS high-point moment as the design uplift value.
                if (IsGravitySituation(combination))
                {
                    double designUplift = maxNegativeMomentForHighPointULS;
                    IList<SectionForces> sectionForcesPropertyULS = null;
                    sectionForcesPropertyULS = cachedSect.ToList<SectionForces>();
                    if (sectionForcesPropertyULS != null)
                    {
                        if (sectionForcesPropertyULS.Any<SectionForces>())
                        {
                            // Largest absolute bending moment over all sections. It is the moment
                            // argument of every buckling call in this pass.
                            double normalForceFRzkCache = sectionForcesPropertyULS.Max(x => Math.Abs(x.M));
                            bool ForceFRCheckTypeIndependent = false;
                            // The independent fire check flag is set only when the axial force is
                            // non-zero and IsWithinShearCapacity rejects the axial and moment pair
                            // against LimitRatio.
                            if (normalForceFRzk.Equals(0.0))
                                ForceFRCheckTypeIndependent = false;
                            else if (IsWithinShearCapacity(normalForceFRzk, normalForceFRzkCache, profilRow, LimitRatio))
                                ForceFRCheckTypeIndependent = false;
                            else
                                ForceFRCheckTypeIndependent = true;

                            // Double profile: WyEffC_D on the shared profile row and every shear V
                            // are halved just for the section checks. This must stay paired with
                            // the restoring block below, or later combinations would see the
                            // reduced values.
                            if (UniversalModel.DoubleProfile)
                            {
                                profilRow.Values[(int)ProfileChar.WyEffC_D] = profilRow.Values[(int)ProfileChar.WyEffC_D] / 2.0;
                                ChangeTransversalForce(sectionForcesPropertyULS);
                            }

                            IList<SectionForces> sectionForceU0 =
                                Pelvilor.CalcController.Checks.SectionForcesHelper.SetNormalForce(sectionForcesPropertyULS, normalForceFRzk);
                            // The section checks run on the halved values when DoubleProfile is
                            // set. Shear settings carry the double-profile and distortion flags.
                            IList<Calibration> sectionForcesPropertyGPULS =
                                cache.CalculateSectionChecks(sectionForcesPropertyULS, profilRow,
                                                             CreateDistorsionSettings(UniversalModel.DoubleProfile,
                                                             UniversalModel.CalculationSettings.Distorsion));
                            // Restores WyEffC_D and V by doubling, returning the row and copies to
                            // the values they had before the halving.
                            if (UniversalModel.DoubleProfile)
                            {
                                profilRow.Values[(int)ProfileChar.WyEffC_D] = profilRow.Values[(int)ProfileChar.WyEffC_D] * 2.0;

                                UnChangeTransversalForce(sectionForcesPropertyULS);
                            }

                            // Stays 0.0 when the flange type is not FreeFlangeMin,
                            // ContinuousRestrained or FreeFlangeMax.
                            double mcrCoefValue = 0.0;

                            // Minimum free flange: the special kappa and M0fz delegates are filled
                            // and the Reduced end condition is used. The Free scheme uses
                            // GetReductionFactor, GetMomentCoefficient and GetPartialFactors;
                            // other schemes use the lateral, deflection and alternate variants.
                            if (UniversalModel.FlangeType == FlangeType.FreeFlangeMin)
                            {
                                var bucklingParameters = new ProfileCheckCalculator3.BucklingParameters();
                                bucklingParameters.Struts = numOfStruts;
                                bucklingParameters.Lcrz = new double?(lcrOut);
                                bucklingParameters.BayLength = lNet;
                                bucklingParameters.Distorsion = UniversalModel.CalculationSettings.Distorsion;
                                bucklingParameters.GetEta = new ProfileCheckCalculator3.BucklingParameters.EtaFunction(GetStiffnessCoefficients);

                                if (UniversalModel.StaticScheme == StaticScheme.Free)
                                {
                                    bucklingParameters.GetKappaRSpecial = new ProfileCheckCalculator3.BucklingParameters.KappaRFunction(GetReductionFactor);
                                    bucklingParameters.GetM0fzSpecial = new ProfileCheckCalculator3.BucklingParameters.M0fzFunction(GetMomentCoefficient);
                                    bucklingParameters.GetBetaFireResistance = new ProfileCheckCalculator3.BetaFireResistanceFunc(GetPartialFactors);
                                }
                                else
                                {
                                    bucklingParameters.GetKappaRSpecial = new ProfileCheckCalculator3.BucklingParameters.KappaRFunction(GetLateralReductionFactor);
                                    bucklingParameters.GetM0fzSpecial = new ProfileCheckCalculator3.BucklingParameters.M0fzFunction(GetDeflectionCoefficient);
                                    bucklingParameters.GetBetaFireResistance = new ProfileCheckCalculator3.BetaFireResistanceFunc(GetAlternatePartialFactors);
                                }

                                mcrCoefValue = cache.CalculateCompositeResistanceDetailed(profilRow, bucklingParameters, designUplift,
                                    normalForceFRzk, normalForceFRzkCache, false, true, default(double?),
                                    ProfileCheckCalculator3.EndCondition.Reduced, false, ForceFRCheckTypeIndependent);
                            }

                            // Continuous restraint fills the plain GetKappaR and GetM0fz slots
                            // instead of the Special ones, and uses the Free end condition. The
                            // delegate choice by scheme matches the minimum free flange case.
                            if (UniversalModel.FlangeType == FlangeType.ContinuousRestrained)
                            {
                                var bucklingParameters = new ProfileCheckCalculator3.BucklingParameters();
                                bucklingParameters.Struts = numOfStruts;
                                bucklingParameters.Lcrz = new double?(lcrOut);
                                bucklingParameters.BayLength = lNet;
                                bucklingParameters.Distorsion = UniversalModel.CalculationSettings.Distorsion;
                                bucklingParameters.GetEta = new ProfileCheckCalculator3.BucklingParameters.EtaFunction(GetStiffnessCoefficients);

                                if (UniversalModel.StaticScheme == StaticScheme.Free)
                                {
                                    bucklingParameters.GetKappaR = new ProfileCheckCalculator3.BucklingParameters.KappaRFunction(GetReductionFactor);
                                    bucklingParameters.GetM0fz = new ProfileCheckCalculator3.BucklingParameters.M0fzFunction(GetMomentCoefficient);
                                    bucklingParameters.GetBetaFireResistance = new ProfileCheckCalculator3.BetaFireResistanceFunc(GetPartialFactors);
                                }
                                else
                                {
                                    bucklingParameters.GetKappaR = new ProfileCheckCalculator3.BucklingParameters.KappaRFunction(GetLateralReductionFactor);
                                    bucklingParameters.GetM0fz = new ProfileCheckCalculator3.BucklingParameters.M0fzFunction(GetDeflectionCoefficient);
                                    bucklingParameters.GetBetaFireResistance = new ProfileCheckCalculator3.BetaFireResistanceFunc(GetAlternatePartialFactors);
                                }

                                mcrCoefValue = cache.CalculateCompositeResistanceDetailed(profilRow, bucklingParameters, designUplift,
                                    normalForceFRzk, normalForceFRzkCache, false, true, default(double?),
                                    ProfileCheckCalculator3.EndCondition.Free, false, ForceFRCheckTypeIndependent);
                            }
                            // Maximum free flange uses the interaction check instead of composite
                            // resistance. It takes one CheckParameters per load set from the
                            // scheme's coefficient table, with Zg on the positive side
                            // (isNegativeSide false).
                            if (UniversalModel.FlangeType == FlangeType.FreeFlangeMax)
                            {
                                ProfileCheckCalculator3.BetaFireResistanceFunc partialFactors;
                                IEnumerable<PurlinReportBase.LoadSet> loadSets;
                                if (UniversalModel.StaticScheme == StaticScheme.Free)
                                {
                                    partialFactors = GetPartialFactors;
                                    loadSets = GetMcrCoefficients(numOfStruts, UniversalModel.CalculationSettings);
                                }
                                else
                                {
                                    partialFactors = GetAlternatePartialFactors;
                                    loadSets = GetMcrCoefficientsAlternate(numOfStruts, UniversalModel.CalculationSettings);
                                }

                                IEnumerable<ProfileCheckCalculator3.CheckParameters> checkParameters = BuildMomentCoefficients(loadSets,
                                    profilRow, UniversalModel.DoubleProfile, UniversalModel.CalculationSettings, false,
                                    partialFactors, numOfStruts, UniversalModel.CalculationSettings.Distorsion);

                                mcrCoefValue = cache.CalculateMaxInteractionRatio(profilRow, lNet, lcrOut, lNet,
                                    normalForceFRzk, normalForceFRzkCache, checkParameters);
                            }

                            // The section check results and the chosen buckling value go, with the
                            // result object, to FindDownIndex.
                            int downIndex = FindDownIndex(resultProfile, sectionForcesPropertyGPULS, mcrCoefValue, null);
                        }
                    }
                }
            }

            if (combination.CombinationType == CombinationType.ULS)
            {
                // Uplift pass, for WUPL and top-side ULS only. Unlike the gravity pass, it takes
                // the SLS high-point moment as design uplift and splits moments by sign.
                if (IsUpliftSituation(combination))
                {
                    double designUplift = maxNegativeMomentForHighPointSLS;

                    IList<SectionForces> sectionForcesPropertySLS = null;
                    sectionForcesPropertySLS = cachedSect.ToList<SectionForces>();
                    if (sectionForcesPropertySLS != null)
                    {
                        if (sectionForcesPropertySLS.Any<SectionForces>())
                        {
                            // Same paired halving and restoring of WyEffC_D and V as in the
                            // gravity pass, around the section checks only.
                            if (UniversalModel.DoubleProfile)
                            {
                                profilRow.Values[(int)ProfileChar.WyEffC_D] = profilRow.Values[(int)ProfileChar.WyEffC_D] / 2.0;
                                ChangeTransversalForce(sectionForcesPropertySLS);
                            }

                            IList<SectionForces> sectionForceU0 =
                                Pelvilor.CalcController.Checks.SectionForcesHelper.SetNormalForce(sectionForcesPropertySLS, normalForceFRzk);

                            IList<Calibration> sectionForcesPropertyGPSLS =
                                cache.CalculateSectionChecks(sectionForcesPropertySLS, profilRow,
                                                             CreateDistorsionSettings(UniversalModel.DoubleProfile,
                                                             UniversalModel.CalculationSettings.Distorsion));

                            if (UniversalModel.DoubleProfile)
                            {
                                profilRow.Values[(int)ProfileChar.WyEffC_D] = profilRow.Values[(int)ProfileChar.WyEffC_D] * 2.0;

                                UnChangeTransversalForce(sectionForcesPropertySLS);
                            }

                            // Negative and positive moments are kept apart so each side can be
                            // checked with its own end condition. Zero moments fall in neither
                            // group.
                            IEnumerable<SectionForces> negativeMoments = sectionForcesPropertySLS.Where(x => x.M < 0.0);
                            IEnumerable<SectionForces> positiveMoments = sectionForcesPropertySLS.Where(x => x.M > 0.0);
                            double maxNegativeMoment = 0.0;
                            double maxPositiveMoment = 0.0;
                            // A side with no moments keeps 0.0. For example, M values −4, 2, −7
                            // and 5 give 7 for the negative side and 5 for the positive side.
                            if (negativeMoments.Any())
                            {
                                maxNegativeMoment = negativeMoments.Max(x => Math.Abs(x.M));
                            }
                            if (positiveMoments.Any())
                            {
                                maxPositiveMoment = positiveMoments.Max(x => Math.Abs(x.M));
                            }

                            double mcrCoefValue = 0.0;
                            bool ForceFRCheckTypeIndependent = false;
                            // Here only the negative-side moment decides the independent fire
                            // check flag, together with the axial force.
                            if (!normalForceFRzk.Equals(0.0))
                            {
                                if (!IsWithinShearCapacity(normalForceFRzk, maxNegativeMoment, profilRow, LimitRatio))
                                {
                                    ForceFRCheckTypeIndependent = true;
                                }
                            }

                            // The minimum free flange is checked twice with the same parameter
                            // object: the negative moment with the Reduced end condition, then the
                            // positive moment with Standard. The larger result is kept. The Free
                            // scheme uses GetUnitFactor for L0 and table A; other schemes use the
                            // 0.81 length scaling, identity for L0Mfz and table B.
                            if (UniversalModel.FlangeType == FlangeType.FreeFlangeMin)
                            {
                                ProfileCheckCalculator3.EndCondition negativeEndCondition = ProfileCheckCalculator3.EndCondition.Reduced;
                                ProfileCheckCalculator3.EndCondition positiveEndCondition = ProfileCheckCalculator3.EndCondition.Standard;
                                var bucklingParameters = new ProfileCheckCalculator3.BucklingParameters();
                                bucklingParameters.BayLength = lNet;
                                bucklingParameters.Struts = numOfStruts;
                                bucklingParameters.Distorsion = UniversalModel.CalculationSettings.Distorsion;
                                // This fire-factor delegate is a default; both scheme branches
                                // below assign it again.
                                bucklingParameters.GetBetaFireResistance = new ProfileCheckCalculator3.BetaFireResistanceFunc(GetPartialFactors);

                                if (UniversalModel.StaticScheme == StaticScheme.Free)
                                {
                                    bucklingParameters.GetL0 = new ProfileCheckCalculator3.BucklingParameters.L0Function(GetUnitFactor);
                                    bucklingParameters.GetKappaR = new ProfileCheckCalculator3.BucklingParameters.KappaRFunction(GetReductionFactor);
                                    bucklingParameters.GetEta = new ProfileCheckCalculator3.BucklingParameters.EtaFunction(GetBucklingCoefficientsA);
                                    bucklingParameters.GetM0fz = new ProfileCheckCalculator3.BucklingParameters.M0fzFunction(GetMomentCoefficient);
                                    bucklingParameters.GetBetaFireResistance = new ProfileCheckCalculator3.BetaFireResistanceFunc(GetPartialFactors);
                                }
                                else
                                {
                                    bucklingParameters.GetL0 = new ProfileCheckCalculator3.BucklingParameters.L0Function(ScaleByEightyOnePercent);
                                    bucklingParameters.GetL0Mfz = new ProfileCheckCalculator3.BucklingParameters.L0Function(GetIdentityFactor);
                                    bucklingParameters.GetKappaR = new ProfileCheckCalculator3.BucklingParameters.KappaRFunction(GetLateralReductionFactor);
                                    bucklingParameters.GetEta = new ProfileCheckCalculator3.BucklingParameters.EtaFunction(GetBucklingCoefficientsB);
                                    bucklingParameters.GetM0fz = new ProfileCheckCalculator3.BucklingParameters.M0fzFunction(GetDeflectionCoefficient);
                                    bucklingParameters.GetBetaFireResistance = new ProfileCheckCalculator3.BetaFireResistanceFunc(GetAlternatePartialFactors);
                                }

                                double negativeResult = cache.CalculateCompositeResistanceDetailed(profilRow, bucklingParameters, designUplift,
                                    normalForceFRzk, maxNegativeMoment, true, true, default(double?),
                                    negativeEndCondition, false, ForceFRCheckTypeIndependent);

                                // For TwoBeams, the L0 delegate for the positive-side call is the
                                // 0.81 scaling.
                                if (UniversalModel.StaticScheme == StaticScheme.TwoBeams)
                                {
                                    bucklingParameters.GetL0 = new ProfileCheckCalculator3.BucklingParameters.L0Function(ScaleByEightyOnePercent);
                                }

                                double positiveResult = cache.CalculateCompositeResistanceDetailed(profilRow, bucklingParameters, designUplift,
                                    normalForceFRzk, maxPositiveMoment, true, true, default(double?),
                                    positiveEndCondition, false, ForceFRCheckTypeIndependent);

                                // For example, negative 0.82 and positive 0.64 give 0.82.
                                mcrCoefValue = Math.Max(negativeResult, positiveResult);
                            }

                            // Continuous restraint does a single check with the larger of the two
                            // side moments and the Free end condition. Its delegates by scheme
                            // match the minimum free flange case.
                            if (UniversalModel.FlangeType == FlangeType.ContinuousRestrained)
                            {
                                var bucklingParameters = new ProfileCheckCalculator3.BucklingParameters();
                                bucklingParameters.BayLength = lNet;
                                bucklingParameters.Distorsion = UniversalModel.CalculationSettings.Distorsion;
                                bucklingParameters.Struts = numOfStruts;

                                if (UniversalModel.StaticScheme == StaticScheme.Free)
                                {
                                    bucklingParameters.GetL0 = new ProfileCheckCalculator3.BucklingParameters.L0Function(GetUnitFactor);
                                    bucklingParameters.GetKappaR = new ProfileCheckCalculator3.BucklingParameters.KappaRFunction(GetReductionFactor);
                                    bucklingParameters.GetEta = new ProfileCheckCalculator3.BucklingParameters.EtaFunction(GetBucklingCoefficientsA);
                                    bucklingParameters.GetM0fz = new ProfileCheckCalculator3.BucklingParameters.M0fzFunction(GetMomentCoefficient);
                                    bucklingParameters.GetBetaFireResistance = new ProfileCheckCalculator3.BetaFireResistanceFunc(GetPartialFactors);
                                }
                                else
                                {
                                    bucklingParameters.GetL0 = new ProfileCheckCalculator3.BucklingParameters.L0Function(ScaleByEightyOnePercent);
                                    bucklingParameters.GetKappaR = new ProfileCheckCalculator3.BucklingParameters.KappaRFunction(GetLateralReductionFactor);
                                    bucklingParameters.GetEta = new ProfileCheckCalculator3.BucklingParameters.EtaFunction(GetBucklingCoefficientsB);
                                    bucklingParameters.GetM0fz = new ProfileCheckCalculator3.BucklingParameters.M0fzFunction(GetDeflectionCoefficient);
                                    bucklingParameters.GetBetaFireResistance = new ProfileCheckCalculator3.BetaFireResistanceFunc(GetAlternatePartialFactors);
                                }

                                // Only TwoBeams sets the L0Mfz delegate in this case, to identity;
                                // other non-Free schemes leave it unassigned.
                                if (UniversalModel.StaticScheme == StaticScheme.TwoBeams)
                                {
                                    bucklingParameters.GetL0Mfz = new ProfileCheckCalculator3.BucklingParameters.L0Function(GetIdentityFactor);
                                }

                                mcrCoefValue = cache.CalculateCompositeResistanceDetailed(profilRow, bucklingParameters, designUplift,
                                    normalForceFRzk, Math.Max(maxNegativeMoment, maxPositiveMoment), true, true, default(double?),
                                    ProfileCheckCalculator3.EndCondition.Free, false, ForceFRCheckTypeIndependent);
                            }
                            // Maximum free flange as in the gravity pass, but with isNegativeSide
                            // true, so each Zg is the negated shear-centre offset. The moment
                            // argument is the larger side moment.
                            if (UniversalModel.FlangeType == FlangeType.FreeFlangeMax)
                            {
                                ProfileCheckCalculator3.BetaFireResistanceFunc partialFactors;
                                IEnumerable<PurlinReportBase.LoadSet> loadSets;
                                if (UniversalModel.StaticScheme == StaticScheme.Free)
                                {
                                    partialFactors = GetPartialFactors;
                                    loadSets = GetMcrCoefficients(numOfStruts, UniversalModel.CalculationSettings);
                                }
                                else
                                {
                                    partialFactors = GetAlternatePartialFactors;
                                    loadSets = GetMcrCoefficientsAlternate(numOfStruts, UniversalModel.CalculationSettings);
                                }

                                IEnumerable<ProfileCheckCalculator3.CheckParameters> checkParameters = BuildMomentCoefficients(loadSets,
                                    profilRow, UniversalModel.DoubleProfile, UniversalModel.CalculationSettings, true,
                                    partialFactors, numOfStruts, UniversalModel.CalculationSettings.Distorsion);

                                mcrCoefValue = cache.CalculateMaxInteractionRatio(profilRow, lNet, lcrOut, lNet,
                                    normalForceFRzk, Math.Max(maxNegativeMoment, maxPositiveMoment), checkParameters);
                            }

                            // The uplift section checks and buckling value go to FindUpIndex with
                            // the result object.
                            int upIndex = FindUpIndex(resultProfile, sectionForcesPropertyGPSLS, mcrCoefValue, null);
                        }
                    }
                }
            }

            if (combination.CombinationType == CombinationType.SLS)
            {
                //SLS - Deflection Check
                // The wall's wind-only combinations (All) give both the downward and the upward deflection.
                if (combination.LoadSituation == LoadSituationType.UDP || combination.LoadSituation == LoadSituationType.All)
                {
                    // Downward deflection is the absolute value of the largest signed w, not the
                    // largest magnitude. For example, w values −0.012 and 0.008 give 0.008.
                    resultProfile.DeflectionD = Math.Abs(cachedSect.Max(x => (x.w)));
                }
                if (combination.LoadSituation == LoadSituationType.WUPL || combination.LoadSituation == LoadSituationType.All)
                {
                    // Upward deflection keeps the sign of the smallest w, so the same example
                    // gives −0.012. The All situation fills both fields.
                    resultProfile.DeflectionU = cachedSect.Min(x => (x.w));
                }
                // Deflection 2 - SLS Combination
                if (combination.LoadSituation == LoadSituationType.SLS_Existing)
                {
                    // For CZ, the second deflection is the magnitude of the smallest w; other
                    // countries leave it unset for this situation.
                    if (UniversalModel.CountryCode == CountryCode.CZ)
                    {
                        resultProfile.Deflection2 = Math.Abs(cachedSect.Min(x => x.w));
                    }
                }
                if (combination.LoadSituation == LoadSituationType.SLSMaxBottom)
                {
                    // For SK, the second deflection is the largest magnitude of w over all
                    // sections, whatever its sign.
                    if (UniversalModel.CountryCode == CountryCode.SK)
                    {
                        resultProfile.Deflection2 = cachedSect.Max(x => Math.Abs(x.w));
                    }
                }
            }
            // Always a single result per profile and combination.
            return new[] { resultProfile };
        }

        /// <summary>
        /// Halves every shear force in place. The objects are shared with the copied list, so the
        /// change stays until UnChangeTransversalForce runs on the same list.
        /// </summary>
        private void ChangeTransversalForce(IList<SectionForces> sectionForces)
        {
            foreach (var sectionForce in sectionForces)
            {
                sectionForce.V /= 2.0;
            }
        }

        /// <summary>
        /// Doubles every shear force, undoing ChangeTransversalForce exactly when it is called on
        /// the same list.
        /// </summary>
        private void UnChangeTransversalForce(IList<SectionForces> sectionForces)
        {
            foreach (var sectionForce in sectionForces)
            {
                sectionForce.V *= 2.0;
            }
        }

        /// <summary>
        /// Starts from the library default shear settings and changes only the double-profile and
        /// distortion flags.
        /// </summary>
        protected ProfileCheckCalculator3.ShearCheckParameters CreateDistorsionSettings(bool doubleProfile, bool distorsion)
        {
            ProfileCheckCalculator3.ShearCheckParameters settings = ProfileCheckCalculator3.ShearCheckParameters.Default;
            settings.DoubleProfile = doubleProfile;
            settings.Distorsion = distorsion;
            return settings;
        }

        /// <summary>
        /// Picks a struts description text by struts type, profile height and load width. The
        /// three-corner type always takes text 2428. Otherwise, for example, height 0.25 with width
        /// 1.5 gives 2911, and height 0.35 with width 2.5 gives 2428.
        /// </summary>
        protected static string GetStrutsTypeName(TypeOfStruts typeOfStruts, double profileHeight, double loadWidth)
        {
            if (typeOfStruts == TypeOfStruts.TypeOfStruts3corners)
            {
                return TextResources.GetText(2428);
            }
            // The first test uses a bound slightly above 0.302. A height just over 0.302 with a
            // width under 2.0 therefore matches here before the next test, and gets 2911.
            if (profileHeight <= 0.3020001 && loadWidth < 2.0)
            {
                return TextResources.GetText(2911);
            }
            if (profileHeight > 0.302 && loadWidth < 2.0)
            {
                return TextResources.GetText(2918);
            }
            // For widths from 2.0 up to but not including 3.0, heights up to 0.302 get 2918 and
            // taller ones get 2428. Widths of 3.0 or more fall through to 2428.
            if (profileHeight <= 0.302 && loadWidth >= 2.0 && loadWidth < 3.0)
            {
                return TextResources.GetText(2918);
            }
            if (profileHeight > 0.302 && loadWidth >= 2.0 && loadWidth < 3.0)
            {
                return TextResources.GetText(2428);
            }
            return TextResources.GetText(2428);
        }

        /// <summary>
        /// Returns two load sets for the Free scheme's interaction check, chosen by struts count
        /// from 0 to 4. Custom coefficients from the settings override the table, with the same set
        /// returned twice. Any other count throws NotImplementedException.
        /// </summary>
        internal static IEnumerable<PurlinReportBase.LoadSet> GetMcrCoefficients(int strutsCount, CalculationSettingsUniversalModel calculationSettings)
        {
            if (calculationSettings.CustomMcrCoef)
            {
                double c1 = calculationSettings.C1;
                double c2 = calculationSettings.C2;
                double c3 = calculationSettings.C3;
                return new[] { new PurlinReportBase.LoadSet(c1, c2, c3, 1.0), new PurlinReportBase.LoadSet(c1, c2, c3, 1.0) };
            }

            switch (strutsCount)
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
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Coefficient table for non-Free schemes, with the same custom-coefficient override.
        /// Counts outside 0 to 4 do not throw; they get a single set of ones.
        /// </summary>
        internal static IEnumerable<PurlinReportBase.LoadSet> GetMcrCoefficientsAlternate(int strutsCount, CalculationSettingsUniversalModel calculationSettings)
        {
            if (calculationSettings.CustomMcrCoef)
            {
                double c1 = calculationSettings.C1;
                double c2 = calculationSettings.C2;
                double c3 = calculationSettings.C3;
                return new[] { new PurlinReportBase.LoadSet(c1, c2, c3, 1.0), new PurlinReportBase.LoadSet(c1, c2, c3, 1.0) };
            }

            switch (strutsCount)
            {
                case 0:
                    return new[] { new PurlinReportBase.LoadSet(1.229, 0.695, 1.0, 0.0), new PurlinReportBase.LoadSet(1.229, 0.695, 1.0, 0.0) };
                case 1:
                    return new[] { new PurlinReportBase.LoadSet(1.11, 0.326, 1.0, 0.0), new PurlinReportBase.LoadSet(1.187, 0.425, 1.0, -0.96) };
                case 2:
                    return new[] { new PurlinReportBase.LoadSet(1.085, 0.282, 1.0, 0.65), new PurlinReportBase.LoadSet(1.185, 0.469, 1.0, -0.63) };
                case 3:
                    return new[] { new PurlinReportBase.LoadSet(1.095, 0.303, 1.0, 0.36), new PurlinReportBase.LoadSet(1.187, 0.552, 1.0, -0.34) };
                case 4:
                    return new[] { new PurlinReportBase.LoadSet(1.082, 0.275, 1.0, 0.8), new PurlinReportBase.LoadSet(1.193, 0.641, 1.0, -0.13) };
                default:
                    return new[] { new PurlinReportBase.LoadSet(1.0, 1.0, 1.0, 1.0) };
            }
        }

        /// <summary>
        /// Maps each load set to one CheckParameters for CalculateMaxInteractionRatio: Moment,
        /// Shear, Axial and Reaction become C1, C2, C3 and Psi. The Select is lazy, so new
        /// parameter objects are built each time the result is enumerated.
        /// </summary>
        internal static IEnumerable<ProfileCheckCalculator3.CheckParameters> BuildMomentCoefficients(IEnumerable<PurlinReportBase.LoadSet> loadSets,
            ProfileChars profilRow, bool doubleProfile, CalculationSettingsUniversalModel calculationSettings, bool isNegativeSide,
            ProfileCheckCalculator3.BetaFireResistanceFunc partialFactors, int strutsCount, bool distorsion)
        {
            return loadSets.Select(loadSet =>
            {
                var parameters = new ProfileCheckCalculator3.CheckParameters();
                parameters.AlphaZg = 1.0;
                parameters.C1 = loadSet.Moment;
                parameters.C2 = loadSet.Shear;
                parameters.C3 = loadSet.Axial;
                parameters.CheckedConditions = calculationSettings.CheckedConditions;
                parameters.Psi = loadSet.Reaction;

                // The load height is the profile's shear-centre offset, negated on the negative
                // side. For example, an offset of 0.05 gives Zg −0.05 for uplift and 0.05 for
                // gravity.
                double eccentricity = profilRow[ProfileChar.ShearCenterZ];
                int sign = isNegativeSide ? -1 : 1;
                parameters.Zg = eccentricity * sign;
                parameters.Distorsion = distorsion;
                parameters.GetBetaFireResistance = partialFactors;
                parameters.Struts = strutsCount;
                parameters.DoubleProfile = doubleProfile;
                return parameters;
            });
        }

        /// <summary>
        /// Only the uplift (WUPL) and top-side situations count as uplift. The gravity branch is not
        /// entered for them.
        /// </summary>
        protected bool IsUpliftSituation(CombinationCritical combination)
        {
            if (combination.LoadSituation == LoadSituationType.WUPL ||
                combination.LoadSituation == LoadSituationType.ULS_Top_Side)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gravity situations are UDP, bottom-side ULS, any fire situation and accidental. A ULS
        /// combination that also passes IsUpliftSituation runs both passes.
        /// </summary>
        protected bool IsGravitySituation(CombinationCritical combination)
        {
            if (combination.LoadSituation == LoadSituationType.UDP ||
                combination.LoadSituation == LoadSituationType.ULS_Bottom_Side ||
                combination.LoadSituation.IsFire() ||
                combination.LoadSituation == LoadSituationType.Accidental)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Fire-resistance factors for the Free scheme. Only the first value depends on the struts
        /// count; the second is always 1.3 and the third 0.0. The boolean and double parameters are
        /// unused, and exist to match the BetaFireResistanceFunc signature.
        /// </summary>
        internal static (double, double, double) GetPartialFactors(int strutsCount, bool first, bool second, double value)
        {
            switch (strutsCount)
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
        /// Factors for non-Free schemes: (1.42, 1.42, 0.0) for no struts and (1.11, 1.42, 0.0) for
        /// every other count, including negative ones.
        /// </summary>
        internal static (double, double, double) GetAlternatePartialFactors(int strutsCount, bool first, bool second, double value)
        {
            switch (strutsCount)
            {
                case 0:
                    return (1.42, 1.42, 0.0);
                case 1:
                    return (1.11, 1.42, 0.0);
                case 2:
                    return (1.11, 1.42, 0.0);
                case 3:
                    return (1.11, 1.42, 0.0);
                case 4:
                    return (1.11, 1.42, 0.0);
                default:
                    return (1.11, 1.42, 0.0);
            }
        }

        /// <summary>
        /// Four eta coefficients by struts count. Counts 0, 1 and 2 have their own rows, and every
        /// other count, including negative ones, shares the default row. The flag is unused.
        /// </summary>
        internal static double[] GetStiffnessCoefficients(int strutsCount, bool flag)
        {
            double[] coefficients = new double[4];
            switch (strutsCount)
            {
                case 0:
                    coefficients[0] = 0.414;
                    coefficients[1] = 1.72;
                    coefficients[2] = 1.11;
                    coefficients[3] = -0.178;
                    break;
                case 1:
                    coefficients[0] = 0.515;
                    coefficients[1] = 1.26;
                    coefficients[2] = 0.868;
                    coefficients[3] = -0.242;
                    break;
                case 2:
                    coefficients[0] = 0.596;
                    coefficients[1] = 2.33;
                    coefficients[2] = 1.15;
                    coefficients[3] = -0.192;
                    break;
                default:
                    coefficients[0] = 0.694;
                    coefficients[1] = 5.45;
                    coefficients[2] = 1.27;
                    coefficients[3] = -0.168;
                    break;
            }
            return coefficients;
        }

        /// <summary>
        /// Instance method because the first coefficient for zero struts comes from the base
        /// class's LimitRatio. Counts other than 0 and 1 share the default row.
        /// </summary>
        internal double[] GetBucklingCoefficientsA(int strutsCount, bool flag)
        {
            double[] coefficients = new double[4];
            switch (strutsCount)
            {
                case 0:
                    coefficients[0] = LimitRatio;
                    coefficients[1] = 13.1;
                    coefficients[2] = 1.6;
                    coefficients[3] = -0.125;
                    break;
                case 1:
                    coefficients[0] = 0.74;
                    coefficients[1] = 6.75;
                    coefficients[2] = 1.49;
                    coefficients[3] = -0.155;
                    break;
                default:
                    coefficients[0] = 0.85;
                    coefficients[1] = 8.55;
                    coefficients[2] = 2.18;
                    coefficients[3] = -0.111;
                    break;
            }
            return coefficients;
        }

        /// <summary>
        /// Same layout as table A, but counts 1 and 2 share a row, and the first coefficient of the
        /// shared rows is lower than in A.
        /// </summary>
        internal double[] GetBucklingCoefficientsB(int strutsCount, bool flag)
        {
            double[] coefficients = new double[4];
            switch (strutsCount)
            {
                case 0:
                    coefficients[0] = LimitRatio;
                    coefficients[1] = 13.1;
                    coefficients[2] = 1.6;
                    coefficients[3] = -0.125;
                    break;
                case 1:
                case 2:
                    coefficients[0] = 0.69;
                    coefficients[1] = 6.75;
                    coefficients[2] = 1.49;
                    coefficients[3] = -0.155;
                    break;
                default:
                    coefficients[0] = 0.73;
                    coefficients[1] = 8.55;
                    coefficients[2] = 2.18;
                    coefficients[3] = -0.111;
                    break;
            }
            return coefficients;
        }

        /// <summary>
        /// Reduction factor as a ratio of two linear terms in the stiffness scaled by 1000. Every
        /// case gives 1.0 at zero stiffness. For example, stiffness 0.001 with no struts gives (1 −
        /// 0.0225) / (1 + 1.013) ≈ 0.486. Counts 2 and 4 share a formula, and counts above 4 or
        /// below 0 throw with a formatted text.
        /// </summary>
        internal static double GetReductionFactor(double stiffness, int strutsCount, bool flag)
        {
            stiffness *= 1000.0;
            switch (strutsCount)
            {
                case 0:
                    return (1.0 - 0.0225 * stiffness) / (1.0 + 1.013 * stiffness);
                case 1:
                    return (1.0 + 0.0314 * stiffness) / (1.0 + 0.396 * stiffness);
                case 2:
                case 4:
                    return (1.0 - 0.0125 * stiffness) / (1.0 + 0.198 * stiffness);
                case 3:
                    return (1.0 + 0.0178 * stiffness) / (1.0 + 0.191 * stiffness);
                default:
                    throw new NotImplementedException(string.Format(TextResources.GetText(2443), strutsCount));
            }
        }

        /// <summary>
        /// Same form as GetReductionFactor but with one formula for any struts count. For example,
        /// stiffness 0.002 gives (1 − 0.0282) / (1 + 0.832) ≈ 0.530.
        /// </summary>
        internal static double GetLateralReductionFactor(double stiffness, int strutsCount, bool flag)
        {
            stiffness *= 1000.0;
            return (1.0 - 0.0141 * stiffness) / (1.0 + 0.416 * stiffness);
        }

        /// <summary>
        /// Leaves the length unchanged; used as L0 for the Free scheme.
        /// </summary>
        internal static double GetUnitFactor(double length, bool flag)
        {
            return length;
        }

        /// <summary>
        /// For example, a length of 6.0 becomes 4.86.
        /// </summary>
        internal static double ScaleByEightyOnePercent(double length, bool flag)
        {
            return 0.81 * length;
        }

        /// <summary>
        /// Leaves the length unchanged; used for the L0Mfz slot.
        /// </summary>
        internal static double GetIdentityFactor(double length, bool flag)
        {
            return length;
        }

        /// <summary>
        /// Negative moment of load times length squared, scaled by struts count: one eighth for 0
        /// or 1, one twenty-fourth for 2 or 4, one twelfth for 3 or 5. For example, load 2 and
        /// length 6 give −9, −3 and −6. Other counts throw.
        /// </summary>
        internal static double GetMomentCoefficient(double load, double length, int strutsCount, bool flag)
        {
            switch (strutsCount)
            {
                case 0:
                case 1:
                    return -0.125 * load * length * length;
                case 2:
                case 4:
                    return -1.0 / 24.0 * load * length * length;
                case 3:
                case 5:
                    return -1.0 / 12.0 * load * length * length;
                default:
                    throw new NotImplementedException(string.Format(TextResources.GetText(2526), strutsCount));
            }
        }

        /// <summary>
        /// Positive value independent of struts count. For example, load 2 and length 6 give
        /// 0.0703125 × 72 = 5.0625.
        /// </summary>
        internal static double GetDeflectionCoefficient(double load, double length, int strutsCount, bool flag)
        {
            return 0.0703125 * load * length * length;
        }

        /// <summary>
        /// Empty body; disposing the calculator releases nothing in this class.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
