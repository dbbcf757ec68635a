/*
 * Produces the profile check results for one purlin profile in the sleeved variant of the
 * same-span report, from either a two-dimensional path (CalculateCombinations, which can take
 * forces from a critical finite element) or a three-dimensional path (CalculateSimple, which adds
 * lateral loads). Both paths build a ProfileResult and return early when the bay length and
 * thickness are out of range. They then apply sandwich panel data, which may change the stability
 * mode through a ref argument. For ULS they run a downward and then an upward branch of section
 * checks and a resistance calculation, and for SLS they fill the deflections. The static tables,
 * coefficient sets and moment builders lower in the class reach ProfileCheckCalculator3 as
 * delegates or load data, and BuildSectionForces and the overlap builders share one support-moment
 * constant.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Purlins;
using Pelvilor.Common.Helpers;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;

namespace PurlinChecks
{
    /// <summary>
    /// Supplies the pieces PurlinReportBase needs for this system: the two calculation overrides,
    /// coefficient tables keyed by the strut index indexC, and builders that turn a uniform load
    /// and span into section forces or StabilityLoadData.
    /// </summary>
    internal sealed class ExtendedSystemCalculation : PurlinReportBase
    {
        internal ExtendedSystemCalculation(SameSpanData data, CountryCode country)
            : base(data, country)
        {
        }

        /// <summary>
        /// The base class gets the sleeved system from this override, so every result built here
        /// belongs to TalvedexSystem.Sleeved.
        /// </summary>
        protected override TalvedexSystem TalvedexType => TalvedexSystem.Sleeved;

        /// <summary>
        /// For indexC 1 to 4 the pair equals the first arguments of the two LoadSet rows that
        /// GetLtbCoefficientSets returns for the same index, e.g. index 2 gives (1.085, 1.185).
        /// </summary>
        internal static Tuple<double, double> GetStiffnessRatios(int index)
        {
            if (index == 0) return Tuple.Create(1.229, 1.193);
            else if (index == 1) return Tuple.Create(1.11, 1.187);
            else if (index == 2) return Tuple.Create(1.085, 1.185);
            else if (index == 3) return Tuple.Create(1.095, 1.187);
            else if (index == 4) return Tuple.Create(1.082, 1.193);
            // Any index outside 0 to 4, negatives included, falls through to (1, 1); the two
            // methods below use the same fallback.
            return Tuple.Create(1d, 1d);
        }

        /// <summary>
        /// For indexC 1 to 4 the pair equals the second arguments of the two LoadSet rows in
        /// GetLtbCoefficientSets, e.g. index 3 gives (0.303, 0.552).
        /// </summary>
        internal static Tuple<double, double> GetLtbKappaPairs(int index)
        {
            if (index == 0) return Tuple.Create(0.695, 0.641);
            else if (index == 1) return Tuple.Create(0.326, 0.425);
            else if (index == 2) return Tuple.Create(0.282, 0.469);
            else if (index == 3) return Tuple.Create(0.303, 0.552);
            else if (index == 4) return Tuple.Create(0.275, 0.641);
            return Tuple.Create(1d, 1d);
        }

        /// <summary>
        /// The pair equals the fourth arguments of the two LoadSet rows in GetLtbCoefficientSets
        /// for indexC 0 to 4, e.g. index 1 gives (0, -0.96).
        /// </summary>
        internal static Tuple<double, double> GetLoadPositionFactors(int index)
        {
            if (index == 0) return Tuple.Create(0d, 0d);
            else if (index == 1) return Tuple.Create(0d, -0.96);
            else if (index == 2) return Tuple.Create(0.65, -0.63);
            else if (index == 3) return Tuple.Create(0.36, -0.34);
            else if (index == 4) return Tuple.Create(0.8, -0.13);
            return Tuple.Create(1d, 1d);
        }

        /// <summary>
        /// Passed as the GetEta delegate for the downward restrained checks in both calculation
        /// paths, which is why it takes steepRoof even though the selected set depends only on
        /// indexC.
        /// </summary>
        internal static double[] GetRestraintCoefficients(int indexC, bool steepRoof)
        {
            // A new array is built on every call, so a caller may overwrite an element without
            // changing the table for later calls.
            double[] consts = new double[4];

            switch (indexC)
            {
                case 0:
                    consts[0] = 0.414;
                    consts[1] = 1.72;
                    consts[2] = 1.11;
                    consts[3] = -0.178;
                    break;
                case 1:
                    consts[0] = 0.515;
                    consts[1] = 1.26;
                    consts[2] = 0.868;
                    consts[3] = -0.242;
                    break;
                case 2:
                    consts[0] = 0.596;
                    consts[1] = 2.33;
                    consts[2] = 1.15;
                    consts[3] = -0.192;
                    break;
                // Every indexC of 3 or more, and any negative index, gets this last set.
                default:
                    consts[0] = 0.694;
                    consts[1] = 5.45;
                    consts[2] = 1.27;
                    consts[3] = -0.168;
                    break;
            }

            return consts;
        }

        /// <summary>
        /// Upward counterpart of GetRestraintCoefficients. It is an instance method because it
        /// reads SpanData, and it is passed as GetEta only in the upward restrained branches.
        /// </summary>
        private double[] GetSleevedCoefficientsWithEta(int indexC, bool steepRoof)
        {
            // GetSleevedCoefficients returns a fresh array, so the override below affects this
            // call's result only.
            double[] consts = GetSleevedCoefficients(indexC, steepRoof);

            // When IsEta is set, the user-given Eta value for this strut index replaces the first
            // coefficient, and the other three stay as tabled. indexC must then be a valid index
            // into Eta.
            if (SpanData.CalculationSettings.IsEta) consts[0] = SpanData.CalculationSettings.Eta[indexC];

            return consts;
        }

        /// <summary>
        /// Four coefficients chosen by indexC, with steepRoof accepted only to match the delegate
        /// shape used for GetEta.
        /// </summary>
        internal static double[] GetSleevedCoefficients(int indexC, bool steepRoof)
        {
            double[] consts = new double[4];

            switch (indexC)
            {
                case 0:
                    consts[0] = 0.61;
                    consts[1] = 1.26;
                    consts[2] = 0.868;
                    consts[3] = -0.242;
                    break;
                // Strut indices 1 and 2 share a single set; 3 and above, and negatives, take the
                // default.
                case 1:
                case 2:
                    consts[0] = 0.69;
                    consts[1] = 6.75;
                    consts[2] = 1.49;
                    consts[3] = -0.155;
                    break;
                default:
                    consts[0] = 0.73;
                    consts[1] = 8.55;
                    consts[2] = 2.18;
                    consts[3] = -0.111;
                    break;
            }

            return consts;
        }

        /// <summary>
        /// Passed as the GetKappaR delegate; the factor is a rational function of kl alone.
        /// </summary>
        internal static double GetDistortionFactor(double kl, int indexC, bool steepRoof)
        {
            // kl is scaled by 1000 first, so kl = 0.01 becomes 10 and the result is (1 − 0.141) /
            // (1 + 4.16) ≈ 0.1665.
            kl *= 1000;
            return (1 - 0.0141 * kl) / (1 + 0.416 * kl);
        }

        /// <summary>
        /// Passed as GetL0 in the upward restrained branches only; a max of 10 gives 8.1.
        /// </summary>
        internal static double GetLateralFactor(double max, bool steepRoof)
        {
            return 0.81 * max;
        }

        /// <summary>
        /// Passed as GetM0fz. Scales the moment by the square of the bay length: myMaxNoSup = 2 and
        /// baylength = 6 give 0.0703125 × 2 × 36 = 5.0625.
        /// </summary>
        internal static double GetWarpingFactor(double myMaxNoSup, double baylength, int indexC, bool steepRoof)
        {
            return 0.0703125 * myMaxNoSup * baylength * baylength;
        }

        /// <summary>
        /// Two-dimensional check. When criticalFiniteElement is given, forces and deflections come
        /// from that element for the matching load situations only. Otherwise forces are built
        /// analytically from the inpULS1 loads. combination chooses whether the ULS block, the SLS
        /// block, or both (when it is null) run. The result is always a one-element array.
        /// </summary>
        internal override ProfileResult[] CalculateCombinations(ProfileCheckCalculator3 calculator, InputParams inpULS1, InputParams inpULS2, CombinationCritical combination, FemResultsForcesAndDeformations criticalFiniteElement, ProfileChars ch, int indexC)
        {
            double bayLength = SpanData.BayLength;
            // Thickness and width are read from fixed positions of the profile's value array; the
            // deflection formula and the total length both depend on them.
            double thickness = ch.Values[6];
            double width = ch.Values[15];
            double overlap = ch.GetSleevedOverlap();
            // Total length adds one overlap per sleeve to the bays. With 5 bays of 6 the term is
            // 30·w + (2 + floor(1))·overlap·w, so three overlaps. With 3 or 4 bays there are two
            // overlaps, and with 2 bays floor(−0.5) = −1 leaves one.
            double totalLength = SpanData.BaysCount * bayLength * width + (2d + Math.Floor((SpanData.BaysCount - 3d) / 2d)) * overlap * width;
            ProfileResult profileResult = BuildProfileResult(SpanData, ch, indexC, thickness, width, totalLength);
            // An out-of-range profile gets SetResultsTo10 and returns before any sandwich, ULS or
            // SLS work.
            if (ProfileCheckBase.IsOutOfRange(bayLength, thickness, SpanData.CalculationSettings.SlendernessLimLowerSleeved, SpanData.CalculationSettings.SlendernessLimUpperButt))
            {
                profileResult.SetResultsTo10();
                return new ProfileResult[] { profileResult };
            }

            // spanPart is used only by the non-restrained interaction ratio below.
            double spanPart = ProfileCheckCalculator3.DivideByCount(SpanData.BayLength, indexC, null);
            StabilityRestriction stability = SpanData.PurlinStability;
            double? sandwichDown = null;
            double? sandwichUp = null;
            // stability starts from the span data but may be changed here through ref. When
            // sandwichDown receives a value, the later filters use SuppressLtbSP and the Fixed end
            // condition instead of SuppressLtb and Standard.
            ApplySandwichPanel(calculator, ch, profileResult, SpanData.SandwichPanelDataPUR, SpanData.SandwichPanelDataMW, SpanData.BayLength, SpanData.CalculationSettings.Condition_ForSP, true, ref stability, ref sandwichDown, ref sandwichUp);

            // A null combination runs both this block and the SLS block; a ULS combination runs
            // only this one.
            if (combination == null || combination.CombinationType == CombinationType.ULS)
            {
                // These analytic values are the defaults; the finite element branch below
                // overwrites them when its load situation matches.
                double loadDown = InputParamsFactory.GetDownLoad(inpULS1, ch);
                IList<SectionForces> forcesDown = null;
                double normalForce = inpULS1.NormalForce;
                NegativeDeflectionInfo negativeDeflectionInfo = null;

                if (criticalFiniteElement != null)
                {
                    // Only these four load situations supply downward forces. For any other
                    // situation forcesDown stays null, and the whole downward check is skipped by
                    // the guard below.
                    if (criticalFiniteElement.LoadSituationTypeUls == LoadSituationType.UDP || criticalFiniteElement.LoadSituationTypeUls == LoadSituationType.DesignPurlinsLevel0 || criticalFiniteElement.LoadSituationTypeUls == LoadSituationType.Level0NegPossitive || criticalFiniteElement.LoadSituationTypeUls == LoadSituationType.Level0PossitiveNeg)
                    {
                        forcesDown = criticalFiniteElement.ListSectionForces;
                        negativeDeflectionInfo = criticalFiniteElement.NegativeDeflection;
                        // A DesignPurlinsLevel0 combination drops the negative deflection info, so
                        // the resistance calls then receive false for it.
                        if (criticalFiniteElement.Combi.Uls?.LoadSituation == LoadSituationType.DesignPurlinsLevel0) negativeDeflectionInfo = null;

                        // The normal force is cleared on every section first and put back only for
                        // climatic combination rules. In the other case the local normalForce is
                        // also zeroed, which skips the shear capacity tests and passes zero to the
                        // resistance calls.
                        SectionForcesHelper.SetNormalForce(forcesDown, 0);
                        if (SameSpanStructuralModelBuilder.IsClimaticLoad(criticalFiniteElement.Combi.Uls.CombiDescr.CombiRule))
                        {
                            SectionForcesHelper.SetNormalForce(forcesDown, inpULS1.NormalForce);
                        }
                        else
                        {
                            normalForce = 0;
                        }

                        // The load passed to the resistance calls becomes the element's downward
                        // value, so it matches the element forces.
                        loadDown = criticalFiniteElement.Qdd;
                    }
                }
                else
                {
                    // Without an element, the two analytic sections from BuildSectionForces carry
                    // the ULS normal force.
                    forcesDown = SectionForcesHelper.SetNormalForce(BuildSectionForces(loadDown, bayLength, overlap), inpULS1.NormalForce);
                }

                if (forcesDown != null && forcesDown.Any())
                {
                    double maxMoment = forcesDown.Max(c => Math.Abs(c.M));
                    bool restrictToElastic = false;
                    if (criticalFiniteElement != null)
                    {
                        // Even bay indices 0, 2, 4 and 6 test the moment of section 1, and the
                        // others test section 2. The element's section list therefore needs at
                        // least three entries for odd bays.
                        if (criticalFiniteElement.BayIndex == 0 || criticalFiniteElement.BayIndex == 2 || criticalFiniteElement.BayIndex == 4 || criticalFiniteElement.BayIndex == 6)
                        {
                            // The elastic restriction is set only when there is a normal force and
                            // the capacity test fails; both resistance calls below receive it.
                            if (!normalForce.Equals(0) && !ProfileCheckBase.IsWithinShearCapacity(normalForce, Math.Abs(forcesDown[1].M), ch, SpanData.CalculationSettings.CompressedFlangeCoeff))
                            {
                                restrictToElastic = true;
                            }
                        }
                        else if (!normalForce.Equals(0))
                        {
                            if (!ProfileCheckBase.IsWithinShearCapacity(normalForce, Math.Abs(forcesDown[2].M), ch, SpanData.CalculationSettings.CompressedFlangeCoeff))
                            {
                                restrictToElastic = true;
                            }
                        }
                    }
                    else if (!normalForce.Equals(0))
                    {
                        if (!ProfileCheckBase.IsWithinShearCapacity(normalForce, maxMoment, ch, SpanData.CalculationSettings.CompressedFlangeCoeff))
                        {
                            restrictToElastic = true;
                        }
                    }

                    // The per-section checks are kept for FindDownIndex, which combines them with
                    // the stability resistance.
                    IList<Calibration> checksDown = calculator.CalculateSectionChecks(forcesDown, ch, CreateDistortionModel());
                    double maxMomentAll = forcesDown.Max(c => Math.Abs(c.M));
                    double maxSuppressed = 0;
                    double maxNotSuppressed = 0;
                    ProfileCheckCalculator3.EndCondition endCondition = ProfileCheckCalculator3.EndCondition.Standard;
                    double resistance;
                    IEnumerable<SectionForces> filtered = null;
                    // With sandwich data the SP suppression flag decides which sections count as
                    // restrained, and the lateral call uses the Fixed end condition.
                    if (sandwichDown.HasValue)
                    {
                        filtered = forcesDown.Where(c => c.SuppressLtbSP);
                        endCondition = ProfileCheckCalculator3.EndCondition.Fixed;
                    }
                    else
                    {
                        filtered = forcesDown.Where(c => c.SuppressLtb);
                    }

                    // Either maximum stays 0 when no section falls in its group. For example, a
                    // suppressed section at |M| = 12 and an unsuppressed one at 8 give
                    // maxSuppressed = 12 and maxNotSuppressed = 8.
                    if (filtered.Any()) maxSuppressed = filtered.Max(c => Math.Abs(c.M));

                    if (sandwichDown.HasValue)
                    {
                        filtered = forcesDown.Where(c => !c.SuppressLtbSP);
                    }
                    else
                    {
                        filtered = forcesDown.Where(c => !c.SuppressLtb);
                    }

                    if (filtered.Any()) maxNotSuppressed = filtered.Max(c => Math.Abs(c.M));

                    // Restrained purlins get two detailed calls with the same parameters: one on
                    // the suppressed moment with the chosen end condition, one on the unsuppressed
                    // moment with the Reduced end condition.
                    if (stability == StabilityRestriction.Restrained)
                    {
                        var parameters = new ProfileCheckCalculator3.BucklingParameters();
                        parameters.Struts = indexC;
                        parameters.BayLength = bayLength;
                        // The downward branch takes its eta set from GetRestraintCoefficients,
                        // which has no Eta override, and sets no GetL0.
                        parameters.GetEta = GetRestraintCoefficients;
                        parameters.GetKappaR = GetDistortionFactor;
                        parameters.GetM0fz = GetWarpingFactor;
                        parameters.Distorsion = SpanData.CalculationSettings.Distorsion;
                        parameters.GetBetaFireResistance = GetBucklingFactors;

                        double lateral = calculator.CalculateCompositeResistanceDetailed(ch, parameters, loadDown, normalForce, maxSuppressed, false, true, sandwichDown, endCondition, negativeDeflectionInfo?.IsNegativeDeflection ?? false, restrictToElastic);
                        double buckling = calculator.CalculateCompositeResistanceDetailed(ch, parameters, loadDown, normalForce, maxNotSuppressed, false, true, sandwichDown, ProfileCheckCalculator3.EndCondition.Reduced, negativeDeflectionInfo?.IsNegativeDeflection ?? false, restrictToElastic);
                        // The larger of the two outcomes is the value passed on as the resistance.
                        resistance = Math.Max(lateral, buckling);
                    }
                    else
                    {
                        // When stability is not Restrained, the interaction ratio takes the
                        // largest absolute moment over all sections, whatever their suppression
                        // flags.
                        IEnumerable<ProfileCheckCalculator3.CheckParameters> checkParameters = ConvertRows(GetLtbCoefficientSets(indexC, SpanData.CalculationSettings), ch, SpanData.CalculationSettings, false, GetBucklingFactors, indexC);
                        // BayLength is passed in two argument positions, with spanPart between
                        // them.
                        resistance = calculator.CalculateMaxInteractionRatio(ch, SpanData.BayLength, spanPart, SpanData.BayLength, normalForce, maxMomentAll, checkParameters);
                    }

                    // Records the downward outcome into profileResult from the section checks and
                    // the stability value.
                    ProfileCheckBase.FindDownIndex(profileResult, checksDown, resistance, null);
                }

                double loadUp = InputParamsFactory.GetUpLoad(inpULS1, ch);
                IList<SectionForces> forcesUp = null;
                // Reset because the downward branch may have zeroed normalForce for a non-climatic
                // element.
                normalForce = inpULS1.NormalForce;

                if (criticalFiniteElement != null)
                {
                    // Only WUPL and DesignPurlinsLevel3 supply upward element forces. As in the
                    // downward branch, any other situation leaves forcesUp null and skips the
                    // upward check.
                    if (criticalFiniteElement.LoadSituationTypeUls == LoadSituationType.WUPL || criticalFiniteElement.LoadSituationTypeUls == LoadSituationType.DesignPurlinsLevel3)
                    {
                        forcesUp = criticalFiniteElement.ListSectionForces;
                        SectionForcesHelper.SetNormalForce(forcesUp, 0);
                        if (SameSpanStructuralModelBuilder.IsClimaticLoad(criticalFiniteElement.Combi.Uls.CombiDescr.CombiRule))
                        {
                            SectionForcesHelper.SetNormalForce(forcesUp, inpULS1.NormalForce);
                        }
                        else
                        {
                            normalForce = 0;
                        }

                        loadUp = criticalFiniteElement.Qud;
                    }
                }
                else
                {
                    // The analytic upward forces use the same two-section layout as the downward
                    // ones, with the upward load.
                    forcesUp = SectionForcesHelper.SetNormalForce(BuildSectionForces(loadUp, bayLength, overlap), normalForce);
                }

                if (forcesUp != null && forcesUp.Any())
                {
                    IList<Calibration> checksUp = calculator.CalculateSectionChecks(forcesUp, ch, CreateDistortionModel());
                    double maxSuppressedUp = 0;
                    double maxNotSuppressedUp = 0;
                    double maxMomentUp = forcesUp.Max(c => Math.Abs(c.M));
                    ProfileCheckCalculator3.EndCondition endConditionUp = ProfileCheckCalculator3.EndCondition.Standard;
                    IEnumerable<SectionForces> filteredUp = null;
                    // The filter choice here also follows sandwichDown, while sandwichUp is what
                    // the upward resistance calls receive.
                    if (sandwichDown.HasValue)
                    {
                        filteredUp = forcesUp.Where(c => c.SuppressLtbSP);
                        endConditionUp = ProfileCheckCalculator3.EndCondition.Fixed;
                    }
                    else
                    {
                        filteredUp = forcesUp.Where(c => c.SuppressLtb);
                    }

                    if (filteredUp.Any()) maxSuppressedUp = filteredUp.Max(c => Math.Abs(c.M));

                    if (sandwichDown.HasValue)
                    {
                        filteredUp = forcesUp.Where(c => !c.SuppressLtbSP);
                    }
                    else
                    {
                        filteredUp = forcesUp.Where(c => !c.SuppressLtb);
                    }

                    if (filteredUp.Any()) maxNotSuppressedUp = filteredUp.Max(c => Math.Abs(c.M));

                    bool restrictToElasticUp = false;
                    if (criticalFiniteElement != null)
                    {
                        // In the upward branch even bays test section 2 and odd bays section 1,
                        // the reverse of the downward pairing.
                        if (criticalFiniteElement.BayIndex == 0 || criticalFiniteElement.BayIndex == 2 || criticalFiniteElement.BayIndex == 4 || criticalFiniteElement.BayIndex == 6)
                        {
                            if (!normalForce.Equals(0) && !ProfileCheckBase.IsWithinShearCapacity(normalForce, Math.Abs(forcesUp[2].M), ch, SpanData.CalculationSettings.CompressedFlangeCoeff))
                            {
                                restrictToElasticUp = true;
                            }
                        }
                        else if (!normalForce.Equals(0))
                        {
                            if (!ProfileCheckBase.IsWithinShearCapacity(normalForce, Math.Abs(forcesUp[1].M), ch, SpanData.CalculationSettings.CompressedFlangeCoeff))
                            {
                                restrictToElasticUp = true;
                            }
                        }
                    }
                    else if (!normalForce.Equals(0))
                    {
                        // Without an element the capacity test uses the signed moment of the first
                        // analytic section, which sits at the overlap end.
                        if (!ProfileCheckBase.IsWithinShearCapacity(normalForce, forcesUp[0].M, ch, SpanData.CalculationSettings.CompressedFlangeCoeff))
                        {
                            restrictToElasticUp = true;
                        }
                    }

                    double resistanceUp;
                    if (stability == StabilityRestriction.Restrained)
                    {
                        // Unlike the downward branch, the upward parameters use the Eta-aware
                        // coefficients and also set GetL0.
                        var parameters = new ProfileCheckCalculator3.BucklingParameters();
                        parameters.BayLength = SpanData.BayLength;
                        parameters.Struts = indexC;
                        parameters.GetEta = GetSleevedCoefficientsWithEta;
                        parameters.GetKappaR = GetDistortionFactor;
                        parameters.GetL0 = GetLateralFactor;
                        parameters.GetM0fz = GetWarpingFactor;
                        parameters.Distorsion = SpanData.CalculationSettings.Distorsion;
                        parameters.GetBetaFireResistance = GetBucklingFactors;

                        // negativeDeflectionInfo still holds whatever the downward branch set,
                        // since this branch does not assign it.
                        double lateral = calculator.CalculateCompositeResistanceDetailed(ch, parameters, loadUp, normalForce, maxSuppressedUp, true, true, sandwichUp, endConditionUp, negativeDeflectionInfo?.IsNegativeDeflection ?? false, restrictToElasticUp);
                        double buckling = calculator.CalculateCompositeResistanceDetailed(ch, parameters, loadUp, normalForce, maxNotSuppressedUp, true, true, sandwichUp, ProfileCheckCalculator3.EndCondition.Reduced, negativeDeflectionInfo?.IsNegativeDeflection ?? false, restrictToElasticUp);
                        resistanceUp = Math.Max(lateral, buckling);
                    }
                    else
                    {
                        // ConvertRows gets upward = true here, against false in the downward call,
                        // with the same coefficient sets.
                        IEnumerable<ProfileCheckCalculator3.CheckParameters> checkParameters = ConvertRows(GetLtbCoefficientSets(indexC, SpanData.CalculationSettings), ch, SpanData.CalculationSettings, true, GetBucklingFactors, indexC);
                        resistanceUp = calculator.CalculateMaxInteractionRatio(ch, SpanData.BayLength, spanPart, SpanData.BayLength, normalForce, maxMomentUp, checkParameters);
                    }

                    ProfileCheckBase.FindUpIndex(profileResult, checksUp, resistanceUp, null);
                }
            }

            // A null combination also reaches this block after the ULS block has run.
            if (combination == null || combination.CombinationType == CombinationType.SLS)
            {
                if (criticalFiniteElement == null)
                {
                    // Analytic deflections are computed only without an element; with one they are
                    // read from it.
                    double loadDeflectionDown = InputParamsFactory.GetDownDeflectionLoad(inpULS1, ch);
                    double loadDeflectionUp = InputParamsFactory.GetUpDeflectionLoad(inpULS1, ch);
                    double loadDeflection2 = inpULS1.AdditionalDeflectionLoad;
                    double spanSquared = bayLength * bayLength;
                    double stiffness = ProfileCheckBase.SelectStiffness(ch, SpanData.CalculationSettings.StiffForDefl);

                    // The deflection is load·L⁴ / (384·SectionDepth·stiffness) times (2 +
                    // 200·t/L²) / (1 + 40·t/L²). For load 1, L = 10, SectionDepth·stiffness = 1000
                    // and t = 5, the base is 10000/384000 ≈ 0.02604 and the factor is 12/3 = 4,
                    // giving ≈ 0.1042.
                    double GetDeflection(double load) =>
                        load * spanSquared * spanSquared / (384d * calculator.SectionDepth * stiffness) * (2d + 200d * thickness / spanSquared) / (1d + 40d * thickness / spanSquared);

                    double deflectionDown = GetDeflection(loadDeflectionDown);
                    double deflectionUp = GetDeflection(loadDeflectionUp);
                    double deflection2 = GetDeflection(loadDeflection2);
                    profileResult.DeflectionD = deflectionDown;
                    profileResult.DeflectionU = deflectionUp;
                    profileResult.Deflection2 = deflection2;
                }
                else
                {
                    // Each element situation fills only its own field; fields with no matching
                    // situation keep what BuildProfileResult gave them.
                    if (criticalFiniteElement.LoadSituationTypeChar == LoadSituationType.UDP)
                    {
                        profileResult.DeflectionD = Math.Abs(criticalFiniteElement.Deflection);
                    }

                    if (criticalFiniteElement.LoadSituationTypeChar == LoadSituationType.WUPL)
                    {
                        // Upward deflection is stored with its sign flipped, while the downward
                        // one is stored as an absolute value.
                        profileResult.DeflectionU = -criticalFiniteElement.Deflection;
                    }

                    // The second deflection is taken from a snow situation only for GB and from
                    // ACEXSD only for IE.
                    if (criticalFiniteElement.LoadSituationTypeChar == LoadSituationType.SituSnow && SpanData.CountryCode == CountryCode.GB)
                    {
                        profileResult.Deflection2 = criticalFiniteElement.Deflection;
                    }

                    if (criticalFiniteElement.LoadSituationTypeChar == LoadSituationType.ACEXSD)
                    {
                        if (SpanData.CountryCode == CountryCode.IE)
                        {
                            profileResult.Deflection2 = criticalFiniteElement.Deflection;
                        }
                    }
                }
            }

            return new ProfileResult[] { profileResult };
        }

        /// <summary>
        /// Three-dimensional check. Normal and lateral load components come from the roof angle,
        /// the lateral one from inpULS2, and they are combined section by section. Its SLS
        /// deflections are always analytic, from input parameters rebuilt for the combination.
        /// </summary>
        internal override ProfileResult[] CalculateSimple(ProfileCheckCalculator3 calculator, InputParams inpULS1, InputParams inpULS2, CombinationCritical combination, ProfileChars ch, int indexC)
        {
            double bayLength = SpanData.BayLength;
            double thickness = ch.Values[6];
            double width = ch.Values[15];
            double overlap = ch.GetSleevedOverlap();
            double totalLength = SpanData.BaysCount * bayLength * width + (2d + Math.Floor((SpanData.BaysCount - 3d) / 2d)) * overlap * width;
            ProfileResult profileResult = BuildProfileResult(SpanData, ch, indexC, thickness, width, totalLength);

            if (ProfileCheckBase.IsOutOfRange(bayLength, thickness, SpanData.CalculationSettings.SlendernessLimLowerSleeved, SpanData.CalculationSettings.SlendernessLimUpperButt))
            {
                profileResult.SetResultsTo10();
                return new ProfileResult[] { profileResult };
            }

            StabilityRestriction stability = SpanData.PurlinStability;
            double? sandwichDown = null;
            double? sandwichUp = null;
            ApplySandwichPanel(calculator, ch, profileResult, SpanData.SandwichPanelDataPUR, SpanData.SandwichPanelDataMW, SpanData.BayLength, SpanData.CalculationSettings.Condition_ForSP, true, ref stability, ref sandwichDown, ref sandwichUp);

            if (combination == null || combination.CombinationType == CombinationType.ULS)
            {
                // The normal component comes from inpULS1 and the lateral one from inpULS2, both
                // split by SpanData.RoofAngle.
                double loadNormal = InputParamsFactory.GetDownLoadNormal(inpULS1, ch, SpanData.RoofAngle);
                double loadLateral = InputParamsFactory.GetDownLoadLateral(inpULS2, ch, SpanData.RoofAngle);
                IList<SectionForces3D> forcesDown = null;
                double normalForce = inpULS1.NormalForce;
                // Lateral section forces come from the calculator's own builder for the span
                // system, with no overlap term.
                IList<SectionForces> lateralForces = ProfileCheckCalculator3.CreateSectionForces(SpanData.System, loadLateral, bayLength, indexC, 0);

                // Zip pairs sections by position and stops at the shorter list, so at most the two
                // analytic sections from BuildSectionForces survive the combination.
                forcesDown = SectionForces3DHelper.SetNormalForce(BuildSectionForces(loadNormal, bayLength, overlap).Zip(
                    lateralForces
                    , SectionForces3DHelper.Combine).ToArray(),
                    inpULS1.NormalForce);

                if (forcesDown != null && forcesDown.Any())
                {
                    double maxMy = forcesDown.Max(c => Math.Abs(c.My));
                    double maxMz = forcesDown.Max(c => Math.Abs(c.Mz));
                    bool restrictToElastic = false;
                    // Here the capacity test always uses the largest major-axis moment, since no
                    // element bay index is involved.
                    if (!normalForce.Equals(0))
                    {
                        if (!ProfileCheckBase.IsWithinShearCapacity(normalForce, maxMy, ch, SpanData.CalculationSettings.CompressedFlangeCoeff))
                        {
                            restrictToElastic = true;
                        }
                    }

                    IList<Calibration> checksDown = calculator.CalculateSectionChecks3D(forcesDown, ch, SpanData.CalculationSettings.Distorsion, false, true);
                    double resistance;
                    if (stability == StabilityRestriction.Restrained)
                    {
                        var parameters = new ProfileCheckCalculator3.BucklingParameters();
                        parameters.Struts = indexC;
                        parameters.BayLength = bayLength;
                        parameters.GetEta = GetRestraintCoefficients;
                        parameters.GetKappaR = GetDistortionFactor;
                        parameters.GetM0fz = GetWarpingFactor;
                        parameters.Distorsion = SpanData.CalculationSettings.Distorsion;
                        // This path passes the extended buckling factors, whose third value is
                        // non-zero, where the two-dimensional path passes GetBucklingFactors.
                        parameters.GetBetaFireResistance = GetExtendedBucklingFactors;

                        // A single call covers both axes with the Reduced end condition, where the
                        // two-dimensional path makes two calls and keeps the larger result.
                        resistance = calculator.CalculateCompositeResistance(ch, parameters, loadNormal, normalForce, maxMy, maxMz, false, sandwichDown, true, restrictToElastic, ProfileCheckCalculator3.EndCondition.Reduced);
                    }
                    else
                    {
                        // The flexible resistance gets the normal load in its downward slot and 0
                        // upward. Its load-data builders throw for an indexC outside 0 to 4.
                        resistance = CalculateFlexibleResistance(calculator, SpanData, ch, loadNormal, 0, loadLateral, false, indexC, inpULS1.NormalForce);
                    }

                    ProfileCheckBase.FindDownIndex(profileResult, checksDown, resistance, null);
                }

                double loadUpNormal = InputParamsFactory.GetUpLoadNormal(inpULS1, ch, SpanData.RoofAngle);
                double loadUpLateral = InputParamsFactory.GetUpLoadLateral(inpULS2, ch, SpanData.RoofAngle);
                IList<SectionForces3D> forcesUp = null;
                normalForce = inpULS1.NormalForce;
                lateralForces = ProfileCheckCalculator3.CreateSectionForces(SpanData.System, loadUpLateral, bayLength, indexC, 0);

                forcesUp = SectionForces3DHelper.SetNormalForce(BuildSectionForces(loadUpNormal, bayLength, overlap).Zip(
                     lateralForces
                     , SectionForces3DHelper.Combine).ToArray(), normalForce);

                if (forcesUp != null && forcesUp.Any())
                {
                    IList<Calibration> checksUp = calculator.CalculateSectionChecks3D(forcesUp, ch, SpanData.CalculationSettings.Distorsion, false, true);
                    double maxMyUp = forcesUp.Max(c => Math.Abs(c.My));
                    double maxMzUp = forcesUp.Max(c => Math.Abs(c.Mz));
                    bool restrictToElasticUp = false;
                    if (!normalForce.Equals(0))
                    {
                        if (!ProfileCheckBase.IsWithinShearCapacity(normalForce, maxMyUp, ch, SpanData.CalculationSettings.CompressedFlangeCoeff))
                        {
                            restrictToElasticUp = true;
                        }
                    }

                    double resistanceUp;
                    if (stability == StabilityRestriction.Restrained)
                    {
                        var parameters = new ProfileCheckCalculator3.BucklingParameters();
                        parameters.BayLength = SpanData.BayLength;
                        parameters.Struts = indexC;
                        parameters.GetEta = GetSleevedCoefficientsWithEta;
                        parameters.GetKappaR = GetDistortionFactor;
                        parameters.GetL0 = GetLateralFactor;
                        parameters.GetM0fz = GetWarpingFactor;
                        parameters.Distorsion = SpanData.CalculationSettings.Distorsion;
                        parameters.GetBetaFireResistance = GetExtendedBucklingFactors;

                        // Passes true for the upward direction together with sandwichUp, in the
                        // same argument slots where the downward call passes false and
                        // sandwichDown.
                        resistanceUp = calculator.CalculateCompositeResistance(ch, parameters, loadUpNormal, normalForce, maxMyUp, maxMzUp, true, sandwichUp, true, restrictToElasticUp, ProfileCheckCalculator3.EndCondition.Reduced);
                    }
                    else
                    {
                        // Mirror of the downward call: 0 downward, the upward normal load upward,
                        // and upward = true.
                        resistanceUp = CalculateFlexibleResistance(calculator, SpanData, ch, 0, loadUpNormal, loadUpLateral, true, indexC, inpULS1.NormalForce);
                    }

                    ProfileCheckBase.FindUpIndex(profileResult, checksUp, resistanceUp, null);
                }
            }

            if (combination == null || combination.CombinationType == CombinationType.SLS)
            {
                // SLS loads are rebuilt from a list holding only this combination, which is null
                // when the call covers both states. The additional deflection load below still
                // comes from inpULS1.
                InputParams slsParams = SameSpanController.GetInputParams(SpanData, new List<CombinationCritical>() { combination }, null);
                double loadDeflectionDown = InputParamsFactory.GetDownDeflectionLoad(slsParams, ch);
                double loadDeflectionUp = InputParamsFactory.GetUpDeflectionLoad(slsParams, ch);
                double loadDeflection2 = inpULS1.AdditionalDeflectionLoad;
                double spanSquared = bayLength * bayLength;
                double stiffness = ProfileCheckBase.SelectStiffness(ch, SpanData.CalculationSettings.StiffForDefl);

                double GetDeflection(double load) =>
                    load * spanSquared * spanSquared / (384d * calculator.SectionDepth * stiffness) * (2d + 200d * thickness / spanSquared) / (1d + 40d * thickness / spanSquared);

                double deflectionDown = GetDeflection(loadDeflectionDown);
                double deflectionUp = GetDeflection(loadDeflectionUp);
                double deflection2 = GetDeflection(loadDeflection2);
                profileResult.DeflectionD = deflectionDown;
                profileResult.DeflectionU = deflectionUp;
                profileResult.Deflection2 = deflection2;
            }

            return new ProfileResult[] { profileResult };
        }

        /// <summary>
        /// Takes the larger of two biaxial interaction results, one with both ends of the segment
        /// loaded and one with a single end. One of loadDown or loadUp is 0 in each call from
        /// CalculateSimple.
        /// </summary>
        private double CalculateFlexibleResistance(ProfileCheckCalculator3 calculator, SameSpanData spanData, ProfileChars ch, double loadDown, double loadUp, double loadLateral, bool upward, int indexC, double normalForce, double? limit = null)
        {
            // A private settings copy forces CustomMcrCoef off, so GetLtbCoefficientSets uses the
            // indexC table. AlphaZg and Kw are fixed at 1, and only the conditions, distortion and
            // C values come from the span data.
            var settings = new SameSpanDataCalculationSettings()
            {
                CustomMcrCoef = false,
                AlphaZg = 1,
                Kw = 1,

                CheckedConditions = spanData.CalculationSettings.CheckedConditions,
                Distorsion = spanData.CalculationSettings.Distorsion,
                C1i = spanData.CalculationSettings.C1i,
                C1e = spanData.CalculationSettings.C1e,
                C2i = spanData.CalculationSettings.C2i,
                C2e = spanData.CalculationSettings.C2e,
                C3i = spanData.CalculationSettings.C3i,
                C3e = spanData.CalculationSettings.C3e
            };

            ProfileCheckCalculator3.CheckParameters[] checkParameters = ConvertRows(GetLtbCoefficientSets(indexC, settings), ch, settings, upward, GetExtendedBucklingFactors, indexC).ToArray();
            foreach (ProfileCheckCalculator3.CheckParameters checkParameter in checkParameters)
            {
                // Each parameter row gets the ExLengthForLtb flag set before either interaction is
                // computed.
                checkParameter.ExLengthForLtb = true;
            }

            double bothEnds = CalculateInteractionBothEnds(calculator, spanData, ch, loadDown, loadUp, loadLateral, indexC, checkParameters, normalForce);
            double singleEnd = CalculateInteractionSingleEnd(calculator, spanData, ch, loadDown, loadUp, loadLateral, indexC, checkParameters, normalForce);
            return MathHelper.Max(bothEnds, singleEnd);
        }

        /// <summary>
        /// Builds the both-ends set of load data and evaluates it for the downward and the upward
        /// load. The lateral data is shared by both calls, and the result is the largest of the
        /// four returned values.
        /// </summary>
        private double CalculateInteractionBothEnds(ProfileCheckCalculator3 calculator, SameSpanData spanData, ProfileChars ch, double loadDown, double loadUp, double loadLateral, int indexC, ProfileCheckCalculator3.CheckParameters[] checkParameters, double normalForce)
        {
            ProfileCheckCalculator3.StabilityLoadData lateralData = CreateSpanLoadData(spanData.BayLength, loadLateral, indexC);
            ProfileCheckCalculator3.StabilityLoadData downSupport = CreateSupportLoadData(spanData.BayLength, loadDown);
            IList<SectionForces> lateralForces = ProfileCheckCalculator3.CreateSectionForces(spanData.System, loadLateral, spanData.BayLength, indexC, 0);
            // The lateral data's MedMkp takes the moment of the first section from the
            // calculator's lateral builder.
            lateralData.MedMkp = lateralForces[0].M;
            ProfileCheckCalculator3.StabilityLoadData upSupport = CreateSupportLoadData(spanData.BayLength, loadUp);
            ProfileCheckCalculator3.StabilityLoadData downOverlap = CreateOverlapLoadData(spanData.BayLength, loadDown, indexC);
            ProfileCheckCalculator3.StabilityLoadData upOverlap = CreateOverlapLoadData(spanData.BayLength, loadUp, indexC);
            (double, double) down = calculator.CalculateMaxBiaxialInteraction(ch, downSupport, lateralData, downOverlap, normalForce, checkParameters);
            (double, double) up = calculator.CalculateMaxBiaxialInteraction(ch, upSupport, lateralData, upOverlap, normalForce, checkParameters);
            // With one of the two loads at 0, its support and overlap data carry zero moments.
            return MathHelper.Max(down.Item1, up.Item1, down.Item2, up.Item2);
        }

        /// <summary>
        /// Same as CalculateInteractionBothEnds except that the lateral data and the overlap data
        /// come from the single-end builders, which take a different moment at the segment end.
        /// </summary>
        private double CalculateInteractionSingleEnd(ProfileCheckCalculator3 calculator, SameSpanData spanData, ProfileChars ch, double loadDown, double loadUp, double loadLateral, int indexC, ProfileCheckCalculator3.CheckParameters[] checkParameters, double normalForce)
        {
            ProfileCheckCalculator3.StabilityLoadData lateralData = CreateSpanLoadDataSingleEnd(spanData.BayLength, loadLateral, indexC);
            ProfileCheckCalculator3.StabilityLoadData downSupport = CreateSupportLoadData(spanData.BayLength, loadDown);
            IList<SectionForces> lateralForces = ProfileCheckCalculator3.CreateSectionForces(spanData.System, loadLateral, spanData.BayLength, indexC, 0);
            lateralData.MedMkp = lateralForces[0].M;
            ProfileCheckCalculator3.StabilityLoadData upSupport = CreateSupportLoadData(spanData.BayLength, loadUp);
            ProfileCheckCalculator3.StabilityLoadData downOverlap = CreateOverlapLoadDataEnd(spanData.BayLength, loadDown, indexC);
            ProfileCheckCalculator3.StabilityLoadData upOverlap = CreateOverlapLoadDataEnd(spanData.BayLength, loadUp, indexC);
            (double, double) down = calculator.CalculateMaxBiaxialInteraction(ch, downSupport, lateralData, downOverlap, normalForce, checkParameters);
            (double, double) up = calculator.CalculateMaxBiaxialInteraction(ch, upSupport, lateralData, upOverlap, normalForce, checkParameters);
            return MathHelper.Max(down.Item1, up.Item1, down.Item2, up.Item2);
        }

        /// <summary>
        /// Builds StabilityLoadData for one strut segment of length span divided by indexC. The
        /// moments at the segment ends come from a parabolic moment line whose left end carries the
        /// support moment. indexC outside 0 to 4 throws.
        /// </summary>
        private static ProfileCheckCalculator3.StabilityLoadData CreateOverlapLoadData(double span, double load, int indexC)
        {
            double length = ProfileCheckCalculator3.DivideByCount(span, indexC, null);
            double momentStart, momentEnd, momentSupport, position, x;
            // supportMoment and momentSupport come from the same expression and hold the same
            // value; the constant matches BuildSectionForces.
            double supportMoment = 0.08578536501672815 * load * span * span;
            double shear = load * span / 2d - supportMoment / span;
            // For q = 1 and L = 6: support moment ≈ 3.0883, shear = 3 − 0.5147 ≈ 2.4853, and
            // MomentAt(3) ≈ 7.4559 − 4.5 ≈ 2.9559.
            double MomentAt(double distance) => shear * distance - load * distance * distance / 2d;
            momentSupport = 0.08578536501672815 * load * span * span;

            switch (indexC)
            {
                case 0:
                    // Without struts the segment runs from the negative support moment to zero.
                    momentStart = -supportMoment;
                    momentEnd = 0;
                    position = 0.5;
                    break;
                case 1:
                    // With one strut the start takes the moment at midspan, so q = 1 and L = 6
                    // give about 2.956 and an end of 0.
                    momentEnd = 0;
                    x = 0.5 * span;
                    momentStart = MomentAt(x);
                    position = 0.5;
                    break;
                case 2:
                    // With two struts the moments are taken at the third points, and the relative
                    // position is 0.3333 instead of 0.5.
                    x = 0.3333333333333333 * span;
                    momentStart = MomentAt(x);
                    x = 0.6666666666666666 * span;
                    momentEnd = MomentAt(x);
                    position = 0.3333;
                    break;
                case 3:
                    x = 0.25 * span;
                    momentEnd = MomentAt(x);
                    x = 0.5 * span;
                    momentStart = MomentAt(x);
                    position = 0.25;
                    break;
                case 4:
                    x = 0.6 * span;
                    momentEnd = MomentAt(x);
                    x = 0.4 * span;
                    momentStart = MomentAt(x);
                    position = 0.5;
                    break;
                default:
                    // Any other strut count has no layout here, so callers must keep indexC within
                    // 0 to 4.
                    throw new ArgumentOutOfRangeException(nameof(indexC));
            }

            return CreateLoadData(length, momentStart, momentEnd, momentSupport, position);
        }

        /// <summary>
        /// Variant for the end segment: from one strut upward the start is the negative support
        /// moment, and the end is either the positive support moment or the parabolic moment
        /// further along the span.
        /// </summary>
        private static ProfileCheckCalculator3.StabilityLoadData CreateOverlapLoadDataEnd(double span, double load, int indexC)
        {
            double length = ProfileCheckCalculator3.DivideByCount(span, indexC, null);
            double momentStart, momentEnd, momentSupport, position, x;
            double supportMoment = 0.08578536501672815 * load * span * span;
            double shear = load * span / 2d - supportMoment / span;
            double MomentAt(double distance) => shear * distance - load * distance * distance / 2d;
            momentSupport = 0.08578536501672815 * load * span * span;

            switch (indexC)
            {
                case 0:
                    momentStart = -supportMoment;
                    momentEnd = 0;
                    position = 0.5;
                    break;
                case 1:
                    // With one strut the segment spans from −Ms to +Ms with relative position 0.
                    momentEnd = momentSupport;
                    momentStart = -0.08578536501672815 * load * span * span;
                    position = 0;
                    break;
                case 2:
                    momentStart = -0.08578536501672815 * load * span * span;
                    x = 0.6666666666666666 * span;
                    momentEnd = MomentAt(x);
                    position = 0.5;
                    break;
                case 3:
                    // Three struts take the end moment at 0.75 of the span and relative position
                    // 0.
                    x = 0.75 * span;
                    momentEnd = MomentAt(x);
                    momentStart = -0.08578536501672815 * load * span * span;
                    position = 0;
                    break;
                case 4:
                    momentStart = -0.08578536501672815 * load * span * span;
                    x = 0.8 * span;
                    momentEnd = MomentAt(x);
                    position = 0.5;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(indexC));
            }

            return CreateLoadData(length, momentStart, momentEnd, momentSupport, position);
        }

        /// <summary>
        /// Whole-span data running from −Ms at the start to zero at the end, with +Ms as support
        /// moment at relative position 0.5. For q = 1 and L = 6 the start is about −3.088.
        /// </summary>
        private static ProfileCheckCalculator3.StabilityLoadData CreateSupportLoadData(double span, double load)
        {
            double momentStart = -0.08578536501672815 * load * span * span;
            double momentSupport = 0.08578536501672815 * load * span * span;
            return CreateLoadData(span, momentStart, 0, momentSupport, 0.5);
        }

        /// <summary>
        /// Lateral load data: each moment is a tabled factor times load·span², over a segment of
        /// span divided by indexC.
        /// </summary>
        private static ProfileCheckCalculator3.StabilityLoadData CreateSpanLoadData(double span, double load, int indexC)
        {
            double startFactor, endFactor, supportFactor;
            switch (indexC)
            {
                case 0:
                    startFactor = endFactor = 0;
                    supportFactor = 0.125;
                    break;
                case 1:
                    startFactor = -0.03125;
                    endFactor = 0;
                    supportFactor = 0.017575;
                    break;
                case 2:
                    startFactor = endFactor = -0.011111111111111112;
                    supportFactor = 0.002777777777777778;
                    break;
                case 3:
                    startFactor = -0.006622516556291391;
                    endFactor = -0.0044625;
                    supportFactor = 0.002275;
                    break;
                case 4:
                    startFactor = endFactor = -0.003164;
                    supportFactor = 0.001836;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(indexC));
            }

            double length = ProfileCheckCalculator3.DivideByCount(span, indexC, null);
            // For indexC = 1, q = 2 and L = 6 the base is 72, giving a start of −2.25, an end of 0
            // and a support moment of 0.017575 × 72 ≈ 1.2654.
            double baseMoment = load * span * span;
            return CreateLoadData(length, startFactor * baseMoment, endFactor * baseMoment, supportFactor * baseMoment, 0.5);
        }

        /// <summary>
        /// Same start and support factors as CreateSpanLoadData, but the end factor is always 0, so
        /// each segment is loaded at one end only.
        /// </summary>
        private static ProfileCheckCalculator3.StabilityLoadData CreateSpanLoadDataSingleEnd(double span, double load, int indexC)
        {
            double startFactor, endFactor, supportFactor;
            switch (indexC)
            {
                case 0:
                    startFactor = endFactor = 0;
                    supportFactor = 0.125;
                    break;
                case 1:
                    startFactor = -0.03125;
                    endFactor = 0;
                    supportFactor = 0.017575;
                    break;
                case 2:
                    startFactor = -0.011111111111111112;
                    endFactor = 0;
                    supportFactor = 0.002777777777777778;
                    break;
                case 3:
                    startFactor = -0.006622516556291391;
                    endFactor = 0;
                    supportFactor = 0.002275;
                    break;
                case 4:
                    startFactor = -0.003164;
                    endFactor = 0;
                    supportFactor = 0.001836;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(indexC));
            }

            double length = ProfileCheckCalculator3.DivideByCount(span, indexC, null);
            double baseMoment = load * span * span;
            return CreateLoadData(length, startFactor * baseMoment, endFactor * baseMoment, supportFactor * baseMoment, 0.5);
        }

        /// <summary>
        /// Copies the five values into a new StabilityLoadData in the order length, start, end,
        /// support and relative position.
        /// </summary>
        private static ProfileCheckCalculator3.StabilityLoadData CreateLoadData(double length, double momentStart, double momentEnd, double momentSupport, double position)
        {
            var data = new ProfileCheckCalculator3.StabilityLoadData();
            data.Lcr = length;
            data.Mh0 = momentStart;
            data.Mh1 = momentEnd;
            data.Ms = momentSupport;
            data.MsRelPos = position;
            return data;
        }

        /// <summary>
        /// Three factors chosen by indexC alone, matching the GetBetaFireResistance delegate shape.
        /// Index 0 gives (1.42, 1.42, 0), and every other index, negatives included, gives (1.11,
        /// 1.42, 0).
        /// </summary>
        internal static (double, double, double) GetBucklingFactors(int indexC, bool upward, bool restrained, double ratio)
        {
            switch (indexC)
            {
                case 0:
                    return (1.42, 1.42, 0d);
                case 1:
                    return (1.11, 1.42, 0d);
                case 2:
                    return (1.11, 1.42, 0d);
                case 3:
                    return (1.11, 1.42, 0d);
                case 4:
                    return (1.11, 1.42, 0d);
                default:
                    return (1.11, 1.42, 0d);
            }
        }

        /// <summary>
        /// Same first two values as GetBucklingFactors, but with a non-zero third value: 1.3 for
        /// index 0, 1.42 for index 1, and 1.5 for every other index.
        /// </summary>
        internal static (double, double, double) GetExtendedBucklingFactors(int indexC, bool upward, bool restrained, double ratio)
        {
            switch (indexC)
            {
                case 0:
                    return (1.42, 1.42, 1.3);
                case 1:
                    return (1.11, 1.42, 1.42);
                case 2:
                    return (1.11, 1.42, 1.5);
                case 3:
                    return (1.11, 1.42, 1.5);
                case 4:
                    return (1.11, 1.42, 1.5);
                default:
                    return (1.11, 1.42, 1.5);
            }
        }

        /// <summary>
        /// Two analytic sections for a uniform load: section 0 sits at the overlap end and section
        /// 1 at the support. Both calculation paths use these when no element forces are given.
        /// </summary>
        internal static IList<SectionForces> BuildSectionForces(double load, double span, double overlap)
        {
            SectionForces[] forces = new SectionForces[2];
            double supportMoment = 0.08578536501672815 * load * span * span;
            double reaction = load * span / 2d - supportMoment / span;
            // Section 0 lies half an overlap before the support. For q = 1, L = 6 and overlap 1 it
            // is at 5.5, with reaction ≈ 2.4853.
            double position = span - overlap / 2d;
            double shear = reaction - load * position;
            // Continuing the example, shear = 2.4853 − 5.5 ≈ −3.0147 and moment ≈ 13.669 − 15.125
            // ≈ −1.456.
            double moment = reaction * position - load * position * position / 2d;
            forces[0] = new SectionForces(0, false, true, moment, shear, 0, 0);
            // The support section stores the positive support moment with zero shear.
            forces[1] = new SectionForces(1, false, true, supportMoment, 0, 0, 0);
            return forces;
        }

        /// <summary>
        /// Returns the LoadSet rows that ConvertRows turns into check parameters. The set is tabled
        /// by indexC unless the settings ask for custom coefficients.
        /// </summary>
        internal static IEnumerable<LoadSet> GetLtbCoefficientSets(int indexC, SameSpanDataCalculationSettings settings)
        {
            if (settings.CustomMcrCoef)
            {
                // Custom coefficients give a single row built from the settings' C1e, C2e, C3e and
                // Psie values.
                return new LoadSet[] { new LoadSet(settings.C1e, settings.C2e, settings.C3e, settings.Psie) };
            }

            switch (indexC)
            {
                case 0:
                    // For index 0 the two rows are identical; for 1 to 4 the rows differ in every
                    // argument except the third.
                    return new LoadSet[] { new LoadSet(1.229, 0.695, 1, 0), new LoadSet(1.229, 0.695, 1, 0) };
                case 1:
                    return new LoadSet[] { new LoadSet(1.11, 0.326, 1, 0), new LoadSet(1.187, 0.425, 1, -0.96) };
                case 2:
                    return new LoadSet[] { new LoadSet(1.085, 0.282, 1, 0.65), new LoadSet(1.185, 0.469, 1, -0.63) };
                case 3:
                    return new LoadSet[] { new LoadSet(1.095, 0.303, 1, 0.36), new LoadSet(1.187, 0.552, 1, -0.34) };
                case 4:
                    return new LoadSet[] { new LoadSet(1.082, 0.275, 1, 0.8), new LoadSet(1.193, 0.641, 1, -0.13) };
                default:
                    // Any other index gets one row of ones.
                    return new LoadSet[] { new LoadSet(1, 1, 1, 1) };
            }
        }
    }
}
