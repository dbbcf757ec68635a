/*
 * Checks mezzanine floor beams and girders for one chosen profile. Each calculation first turns
 * the floor loads into factored load series and section forces. It then runs the section checks, a
 * lateral stability ratio and two deflection calculations through ProfileCheckCalculator3. The
 * largest ratios and deflections, with their limits, go into a ProfileResult, and the governing
 * sections go into a FemResults. CalculateFloorBeam handles point and distributed floor loads on a
 * beam. CalculateGirder groups beam loads by position into point loads with BuildGirderLoadSeries
 * and checks stability segment by segment.
 */
#pragma warning disable CS0618
#pragma warning disable SA1209
#pragma warning disable SA1212
#pragma warning disable SA1313
#pragma warning disable SA1512
#pragma warning disable SA1627
#pragma warning disable SX1309
#pragma warning disable SX1309S
#pragma warning disable S907
#pragma warning disable SA1649
#pragma warning disable SA1518
using System;
using System.Collections.Generic;
using System.Linq;
using CI;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.MezzanineFloors;
using Pelvilor.DataModel;
using Pelvilor.DataModel.MezzanineFloors;
using Pelvilor.DataModel.Profiles;
using Pelvilor.Resources;
namespace PurlinChecks
{
    internal partial class MezzanineFloorCalculator : IDisposable
    {
        /// <summary>
        /// Returns the floor data captured by the constructor; the calculation methods below read
        /// their floor data from their own parameter instead of this property.
        /// </summary>
        public Pelvilor.DataModel.MezzanineFloors.MezzanineFloorsData Data {
            get { return floorData; }
        }
        public Pelvilor.DataModel.CountryCode CountryCode {
            get { return countryCode; }
        }
        private readonly Pelvilor.DataModel.MezzanineFloors.MezzanineFloorsData
            floorData;
        private readonly Pelvilor.DataModel.CountryCode
            countryCode;
        /// <summary>
        /// Stores both references as given, without null checks.
        /// </summary>
        public MezzanineFloorCalculator(
            Pelvilor.DataModel.MezzanineFloors.MezzanineFloorsData data,
            Pelvilor.DataModel.CountryCode code)
        {
            floorData = data;
            countryCode = code;
        }

        public void Dispose() {
        }

        /// <summary>
        /// Gets a value of selected load case's coeff as used in Checks
        /// </summary>
        private static double GetLoadCaseCoeff(CombinationCritical combination, TypeOfUILoadCase uiLoadCase, MezzanineFloorsData data) 
        {
            // A null combination, or one with no load case of the mapped type, gives 0, so a
            // missing case drops that load component instead of failing. The UI case is first
            // mapped to a calculation case with the data's country code and loading area; the
            // first matching case supplies the coefficient.
            if (combination == null) return 0;
            var lcCalc = combination.LoadCase.FirstOrDefault(lc => lc.TypeOfLoadCase ==
                uiLoadCase.GetTypeOfLoadCase(false, data.CountryCode, data.LoadingArea));
            if (lcCalc == null) return 0;
            return lcCalc.Coeff;
        }
        
        /// <summary>
        /// Gets a value of selected load case's coeff as used in Checks
        /// </summary>
        private static double GetLoadCaseCoeff(CombinationCritical combination, TypeOfLoadCase loadCase, MezzanineFloorsData data) 
        {
            // Same lookup as the UI overload, but it matches the calculation load case directly
            // with no mapping; null or no match gives 0.
            if (combination == null) return 0;
            var lcCalc = combination.LoadCase.FirstOrDefault(lc => lc.TypeOfLoadCase == loadCase);
            if (lcCalc == null) return 0;
            return lcCalc.Coeff;
        }
        
        /// <summary>
        /// Builds section forces for the beam, runs section checks and a lateral stability ratio on
        /// them, then computes two deflections under the serviceability combination. A beam with
        /// nonzero user loads is analysed as loaded over beamLength. Otherwise it is analysed over
        /// calculationLength, either as a simple span or with continuous-beam forces. The result
        /// carries the check maxima plus the sections that govern shear, bending and web crushing.
        /// </summary>
        public FloorBeamResult CalculateFloorBeam(
            Pelvilor.DataModel.MezzanineFloors.MezzanineFloorsData data,
            ProfileCheckCalculator3 checker,
            string name,
            bool isContinuous, Pelvilor.CalcController.Checks.InputParams input,
            double beamLength, double calculationLength,
            double lateralLength, ProfileCheckCalculator3.ShearCheckParameters shearParameters,
            KeyValuePair<string, ProfileChars> profile, int restraintCount) 
        {
            // The uniform downward load is negated wherever it is passed on, like every load in
            // this method, so downward loads carry a negative sign.
            var e = InputParamsFactory.GetDownLoad(input, profile.Value);

            var res = 0.0;

            // Point or distributed loads count only when load forces are enabled and at least one
            // value exceeds 1e-9 in magnitude. A null collection yields null from ?.Any, and the
            // == true comparison turns that into false.
            var hasLoads = data.LoadForcesEnabled
                && (data.LoadForces?.Any(lf =>
                        !CI.Extension.IsZero(lf.Value, 1e-9) ||
                        !CI.Extension.IsZero(lf.Value2, 1e-9)) == true
                    || data.DistributedForces?.Any(df =>
                        !CI.Extension.IsZero(df.ValuePermanent, 1e-9) ||
                        !CI.Extension.IsZero(df.ValueSupplementary, 1e-9) ||
                        !CI.Extension.IsZero(df.ValueImposed, 1e-9)) == true);

            // sectionForces is assigned in exactly one of the three branches below: loaded beam,
            // simple span, or continuous beam.
            IList<SectionForces> sectionForces;
            (double Load, double Distance)[] pointLoads = null;
            var containsLoad = false;

            // Positions are cumulative. Each point load is placed DistanceToPrevious after the one
            // before it, using res as a running total inside the lazy Select.
            if (hasLoads) {
                // The load is the factored permanent-part value plus Value2 times the IL
                // coefficient, negated. TakeWhile keeps only the prefix that lies on the beam. For
                // example, gaps 1, 2 and 3 with beamLength 4 give positions 1, 3 and 6, so only
                // the first two loads are kept. Because the kept entries are a prefix, index i
                // still matches data.LoadForces[i].
                pointLoads = data.LoadForces.Select(lf => (
                        Load: -(lf.Value * GetLoadCaseCoeff(input.CombinationCritical, lf.TypeOfLoadCase01, data)
                            + lf.Value2 * GetLoadCaseCoeff(input.CombinationCritical, TypeOfUILoadCase.IL, data)),
                        Distance: res += lf.DistanceToPrevious))
                    .TakeWhile(t => t.Distance <= beamLength).ToArray();

                // res still holds the last accumulated position, so it must be reset before the
                // next cumulative pass or every distributed load would be shifted.
                res = 0;

                // Dx1 is the gap after the previous segment's end and Dx2 is the segment length.
                // For example, (Dx1 1, Dx2 2) followed by (0.5, 1) gives segments 1–3 and 3.5–4.5.
                // A segment ending past beamLength stops the sequence.
                var values = data.DistributedForces.Select(t => (
                    Value: -t.ValuePermanent,
                    Start: res += t.Dx1,
                    End: res += t.Dx2))
                    .TakeWhile(t => t.End <= beamLength).ToList();

                res = 0;

                // Supplementary and imposed components repeat the same cumulative walk. They only
                // feed the nonzero test below, because the loads actually analysed are rebuilt
                // with coefficients in nLoads.
                var supplementary = data.DistributedForces.Select(t => (
                    Value: -t.ValueSupplementary,
                    Start: res += t.Dx1,
                    End: res += t.Dx2))
                    .TakeWhile(t => t.End <= beamLength)
                    .ToList();

                values.AddRange(supplementary);

                res = 0;
                var imposed = data.DistributedForces.Select(t => (
                    Value: -t.ValueImposed,
                    Start: res += t.Dx1,
                    End: res += t.Dx2))
                    .TakeWhile(t => t.End <= beamLength).ToList();

                values.AddRange(imposed);

                // containsLoad becomes true only if some point load or unfactored distributed
                // component on the beam differs from 0 by more than 1e-10. Loads past the beam end
                // cannot trigger it.
                foreach (var t in pointLoads) {
                    if (!CI.Extension.IsEqual(t.Load, 0, 1e-10)) containsLoad = true;
                }

                foreach (var t in values) {
                    if (!CI.Extension.IsEqual(t.Value, 0, 1e-10)) containsLoad = true;
                }
            }

            // l is the imposed-load coefficient chosen by loading area. It stays 0 when there is
            // no critical combination, the area is not one of the three handled, or the matching
            // load case is absent.
            if (containsLoad) {
                var l = 0.0;

                if (input.CombinationCritical != null) {
                    switch (data.LoadingArea) {
                        case LoadingArea.LivingArea:
                            var livingLoadCase = input.CombinationCritical.LoadCase.FirstOrDefault(lc => lc.TypeOfLoadCase == TypeOfLoadCase.ILab);
                            if (livingLoadCase != null) l = livingLoadCase.Coeff;

                            break;
                        case LoadingArea.StorageArea:
                            var storageLoadCase = input.CombinationCritical.LoadCase.FirstOrDefault(lc => lc.TypeOfLoadCase == TypeOfLoadCase.ILe);
                            if (storageLoadCase != null) {
                                l = storageLoadCase.Coeff;
                            }

                            break;

                        case LoadingArea.ShoppingArea:
                            var shoppingLoadCase = input.CombinationCritical.LoadCase.FirstOrDefault(lc => lc.TypeOfLoadCase == TypeOfLoadCase.ILcd);
                            if (shoppingLoadCase != null) {
                                l = shoppingLoadCase.Coeff;
                            }

                            break;
                    }
                }

                // Each entry is a uniform segment load with equal values at both ends, a start
                // position, and the segment length from Dx2.
                var nLoads = new List<(double load1, double load2, double dist1, double dist2)>();

                if (input.CombinationCritical != null) {
                    // dst tracks where the previous segment ended. Each entry starts at dst + Dx1,
                    // and dst then advances by both the gap and the length. For example, Dx1 1 and
                    // Dx2 2 then Dx1 0.5 gives starts 1 and 3.5.
                    var dst = 0.0;
                    foreach (var dForce in data.DistributedForces) {
                        var permanentLoadCase = input.CombinationCritical.LoadCase.FirstOrDefault(lc => lc.TypeOfLoadCase == TypeOfLoadCase.DLr);
                        // The permanent component is scaled by FloorBeamCentres and the DLr
                        // coefficient. It is added only when the critical combination contains
                        // DLr.
                        if (permanentLoadCase != null) nLoads.Add((-dForce.ValuePermanent
                                * data.FloorBeamCentres
                                * permanentLoadCase.Coeff,
                            -dForce.ValuePermanent
                                * data.FloorBeamCentres
                                * permanentLoadCase.Coeff, dst + dForce.Dx1, dForce.Dx2));
                        var supplementaryLoadCase = input.CombinationCritical.LoadCase.FirstOrDefault(lc => lc.TypeOfLoadCase == TypeOfLoadCase.AL);
                        if (supplementaryLoadCase != null) nLoads.Add((-dForce.ValueSupplementary
                                * data.FloorBeamCentres
                                * supplementaryLoadCase.Coeff,
                            -dForce.ValueSupplementary
                                * data.FloorBeamCentres
                                * supplementaryLoadCase.Coeff, dst + dForce.Dx1, dForce.Dx2));
                        // The imposed component is always added, with coefficient l, which may be
                        // 0 and then yields a zero segment.
                        nLoads.Add((-dForce.ValueImposed
                            * data.FloorBeamCentres
                            * l,
                            -dForce.ValueImposed
                                * data.FloorBeamCentres
                                * l, dst + dForce.Dx1, dForce.Dx2));
                        dst += dForce.Dx1 + dForce.Dx2;
                    }
                }

                // The factored segment loads and the truncated point loads are combined with the
                // uniform load over beamLength. The normal force is applied negated to every
                // section.
                sectionForces = SectionForcesHelper.SetNormalForce(ProfileCheckCalculator3.BuildSectionForcesFromLoads(-e, nLoads, pointLoads,
                    beamLength, -1), -input.NormalForce);

                // Ss is set on every section except the first and last. A non-positive data.Ss
                // falls back to 0.05.
                SectionForcesHelper.SetSs(sectionForces.Take(sectionForces.Count - 1).Skip(1),
                    data.Ss > 0 ? data.Ss : 0.05);

                // For a point load acting on the top flange, P is cleared on the sections tied to
                // that load's index, so local-effect checks do not see it.
                for (var i = 0; i < pointLoads.Length; i++)
                {
                    if (data.LoadForces[i].LocalEffect == LocalEffectPosition.TopFlange)
                    {
                        SectionForcesHelper.SetP(sectionForces.Where(sf => sf.IndexOfPointLoad == i), 0);
                    }
                }
            } else if (data.UseSimpleMy || !isContinuous) {
                sectionForces = SectionForcesHelper.SetNormalForce(ProfileCheckCalculator3.BuildSectionForcesFromPairs(-e, null,
                    calculationLength, 0), -input.NormalForce);
            } else {
                sectionForces = CheckKeys.CalculateContinuousSectionForces(-e,
                                          calculationLength,
                                          -input.NormalForce);
            }

            // P is cleared at support sections in all three branches.
            SectionForcesHelper.SetP(sectionForces.Where(sf => sf.IsSupportSection), 0);

            // The check list that comes back is used position by position against sfStrengthCheck.
            // Later index lookups (idx, GetShearTbMaxForCrush) rely on that alignment.
            var sfStrengthCheck = SectionForcesHelper.ForStrengthCheck(sectionForces, calculationLength);

            var checks = checker.CalculateSectionChecks(sfStrengthCheck, profile.Value, shearParameters);

            // Picks the section with the largest bending moment by magnitude; its M keeps its sign
            // when passed to the stability checks.
            var maxMSf = sectionForces.MaxByCustom(sf => Math.Abs(sf.M));

            var span = beamLength;

            double bu;

            // A non-restrained beam gets its stability ratio from the detailed composite
            // resistance over the full span. It uses the uniform load, normal force and peak
            // moment.
            if (data.BeamStabRest == StabilityRestriction.NonRestrained) {
                var symF2Ex = new ProfileCheckCalculator3.BucklingParameters {
                    E1 = 0,
                    Length = span,
                    Eta = ElongationCalculator.GetSectionCoefficients,
                    Distortion = data.DistorsionBeamA,
                    BetaFunction = GetStrengthFactors
                };

                // The distortion flag depends on the beam name: names beginning with
                // Constants.TOP_FLANGE take DistorsionBeamA, and all others take DistorsionBeamB. This
                // overrides the value set in the initializer.
                if (name.StartsWith(Pelvilor.CalcController.MezzanineFloors.Constants.TOP_FLANGE))
                {
                    symF2Ex.Distortion = data.DistorsionBeamA;
                }
                else
                {
                    symF2Ex.Distortion = data.DistorsionBeamB;
                }

                var symF2 = symF2Ex;

                bu =
                   checker.CalculateCompositeResistanceDetailed(profile.Value, symF2, e, input.NormalForce, maxMSf.M,
                        false, true, null, ProfileCheckCalculator3.EndCondition.Reduced, false, false);
            } else {
                // A restrained beam uses the interaction ratio, with check parameters built from
                // the restraint count, module and distortion flag.
                ProfileCheckCalculator3.CheckParameters checkParameters = null;

                var distortionBeamA = false;
                // Same name-based choice of distortion flag as in the non-restrained branch.
                if (name.StartsWith(Pelvilor.CalcController.MezzanineFloors.Constants.TOP_FLANGE))
                {
                    distortionBeamA = data.DistorsionBeamA;
                }
                else
                {
                    distortionBeamA = data.DistorsionBeamB;
                }

                // Only the floor-beam module passes the adjustable buckling length flag and a flag
                // for enabled point loads. Other modules always pass false for both.
                if (data.SelectedModule == MezzanineFloorModule.FLOOR_BEAM)
                {
                    checkParameters = CreateCheckParameters(data, false, distortionBeamA,
                        profile.Value[ProfileChar.MomentOfInertiaY],
                        shearParameters.SupportWebStiffCond, restraintCount, data.SelectedModule,
                        data.CanChangeLateralBucklingLength,
                        data.LoadForcesEnabled && data.LoadForces.Count > 0,
                        GetStrengthFactors);
                }
                else
                {
                    checkParameters = CreateCheckParameters(data, false, distortionBeamA,
                        profile.Value[ProfileChar.MomentOfInertiaY],
                        shearParameters.SupportWebStiffCond, restraintCount, data.SelectedModule,
                        false, false,
                        GetStrengthFactors);
                }

                // The span between restraints: for example, beamLength 6 with restraintCount 2
                // gives 2.
                span /= restraintCount + 1;
                var spanSimpleFormu = 0.0;
                // The floor-beam module uses that restraint span unless a user lateral buckling
                // length is allowed. Other modules use the lateralLength argument.
                if (data.SelectedModule == MezzanineFloorModule.FLOOR_BEAM)
                {
                    spanSimpleFormu = !data.CanChangeLateralBucklingLength ?
                        span :
                            data.LateralBucklingLength;
                }
                else
                {
                    spanSimpleFormu = lateralLength;
                }

                bu = checker.CalculateInteractionRatio(profile.Value, 
                    beamLength, spanSimpleFormu, span, 
                    input.NormalForce, maxMSf.M, checkParameters);
            }

            // Total weight is beamLength times the profile's unit weight.
            var w = profile.Value[ProfileChar.Weight];

            var tw = beamLength * w;

            // Two deflections are computed with the same serviceability segment and point loads
            // but different uniform loads. The deflection load gives defl and the additional
            // deflection load gives defl2. Stiffness follows StiffForDefl.
            var l0p = InputParamsFactory.GetDeflectionLoad(input, profile.Value);
            var load = input.AdditionalDeflectionLoad;

            var iz = ProfileCheckBase.SelectStiffness(profile.Value, data.StiffForDefl);

            // res is reset so serviceability point-load positions start from 0 again.
            res = 0;

            (double, double)[] serviceabilityPointLoads = null;
            // Serviceability point loads use the serviceability coefficients. Unlike the strength
            // series, they are not cut at beamLength, and they exist only when load forces are
            // enabled, present, and a serviceability combination exists.
            if (data.LoadForcesEnabled && (data.LoadForces?.Count > 0)
                && input.CombinationServiceability != null) {
                serviceabilityPointLoads = data.LoadForces.Select(lf =>
                    (-(lf.Value * GetLoadCaseCoeff(input.CombinationServiceability, lf.TypeOfLoadCase01, data)
                        + lf.Value2 * GetLoadCaseCoeff(input.CombinationServiceability, TypeOfUILoadCase.IL, data))
                        , res += lf.DistanceToPrevious)).ToArray();
            }

            // These lookups use First rather than FirstOrDefault, so a serviceability combination
            // lacking the load case for the loading area throws InvalidOperationException.
            // Unhandled areas leave the coefficient at 0.
            var imposedCoeff = 0.0;
            if (data.DistributedForces != null) {
                if (input.CombinationServiceability != null) {

                    switch (data.LoadingArea) {
                        case LoadingArea.LivingArea:
                            imposedCoeff = input.CombinationServiceability.LoadCase.First(lc => lc.TypeOfLoadCase == TypeOfLoadCase.ILab).Coeff;
                            break;
                        case LoadingArea.StorageArea:
                            imposedCoeff = input.CombinationServiceability.LoadCase.First(lc => lc.TypeOfLoadCase == TypeOfLoadCase.ILe).Coeff;
                            break;

                        case LoadingArea.ShoppingArea:
                            imposedCoeff = input.CombinationServiceability.LoadCase.First(lc => lc.TypeOfLoadCase == TypeOfLoadCase.ILcd).Coeff;
                            break;
                    }
                }
            }

            // Built like nLoads, with the same start positions and lengths, but with
            // serviceability coefficients. DLr and AL are looked up with First, so each must be
            // present in the serviceability combination.
            var lls = new List<(double load1, double load2, double dist1, double dist2)>();

            if (data.LoadForcesEnabled && input.CombinationServiceability != null) {
                if (data.DistributedForces != null) {
                    var dst = 0.0;
                    foreach (var dForce in data.DistributedForces)
                    {
                        lls.Add((-dForce.ValuePermanent
                            * data.FloorBeamCentres
                            * input.CombinationServiceability.LoadCase.First(lc => lc.TypeOfLoadCase == TypeOfLoadCase.DLr).Coeff,
                            -dForce.ValuePermanent
                            * data.FloorBeamCentres
                            * input.CombinationServiceability.LoadCase.First(lc => lc.TypeOfLoadCase == TypeOfLoadCase.DLr).Coeff, dst + dForce.Dx1, dForce.Dx2));
                        lls.Add((-dForce.ValueSupplementary
                            * data.FloorBeamCentres
                            * input.CombinationServiceability.LoadCase.First(lc => lc.TypeOfLoadCase == TypeOfLoadCase.AL).Coeff,
                            -dForce.ValueSupplementary
                            * data.FloorBeamCentres
                            * input.CombinationServiceability.LoadCase.First(lc => lc.TypeOfLoadCase == TypeOfLoadCase.AL).Coeff, dst + dForce.Dx1, dForce.Dx2));
                        lls.Add((-dForce.ValueImposed
                            * data.FloorBeamCentres
                            * imposedCoeff,
                            -dForce.ValueImposed
                            * data.FloorBeamCentres
                            * imposedCoeff, dst + dForce.Dx1, dForce.Dx2));

                        dst += dForce.Dx1 + dForce.Dx2;
                    }
                }
            }

            var defl = -ProfileCheckCalculator3.MaxAbsCombinedLoadGrid(-l0p, lls, 
                serviceabilityPointLoads,
                calculationLength, checker.ElasticModulus * iz,
                checker.SectionDepthRatio * GetShearArea(profile.Value));

            var defl2 = -ProfileCheckCalculator3.MaxAbsCombinedLoadGrid(-load, lls, 
                serviceabilityPointLoads,
                calculationLength, checker.ElasticModulus * iz,
                checker.SectionDepthRatio * GetShearArea(profile.Value));

            // Each C field is the maximum of one check quantity over all sections; C4D is the
            // stability ratio. Limits divide beamLength by the deflection limit. For example, 6000
            // / 300 gives 20, and the down and up limits share the same divisor.
            var pr = new ProfileResult {
                Name = name,
                Profile = profile.Key,
                ProfileType = profile.Value.Type,
                ProfileHeight = profile.Value[ProfileChar.OverallDepth],
                UnitWeight = w,
                TotalWeight = tw,
                LoadWidth = data.FloorBeamCentres,

                C1D =
                    checks.Max(c => c.Weight),
                C2D =
                    checks.Max(c => c.Offset),
                C3D =
                    checks.Max(c => c.Scale),
                C4D = bu,
                C5D =
                    checks.Max(c => c.Bias),
                C6D =
                    checks.Max(c => c.Tolerance),
                C7D =
                    checks.Max(c => c.Limit),

                DeflectionD = defl,
                Deflection2 = defl2,
                LimitDeflectionD = beamLength / data.BeamDeflectionLimit,
                LimitDeflectionU = beamLength / data.BeamDeflectionLimit,
                LimitDeflection2 = beamLength / data.BeamDeflectionLimit2
            };

            // A null from GetShearTbMaxForCrush falls back to the peak-moment section.
            var shearTbMaxForCrush = GetShearTbMaxForCrush(pr, checks, sfStrengthCheck) ??
                                     maxMSf; // If there is nothing, just take max M position
            var c1withShear = GetBendingTbWithMaxShear(pr, checks, sfStrengthCheck) ??
                              SectionForces.Zero; // If there is nothing, take 0

            var webCrashCheck = pr.WebCrashCheck;

            // Finds the first section whose Tolerance or Limit check equals the result's web
            // crushing value within 1e-10. No match gives -1 and a zero section below.
            var idx = checks.FirstIndexOf(c => CI.Extension.IsEqual(c.Tolerance, webCrashCheck, 1e-10) ||
                                               CI.Extension.IsEqual(c.Limit, webCrashCheck, 1e-10));

            var ttb = idx < 0 ? SectionForces.Zero : sfStrengthCheck[idx];
            // Reactions are the shear at the first section and the negated shear at the last,
            // taken from the full section list, not the strength-check list.
            return new FloorBeamResult {
                Fem = new FemResults {
                    Forces = sfStrengthCheck,
                    Deflections = new double[] { defl },
                    Reactions = new double[] { sectionForces[0].V, -sectionForces[sectionForces.Count - 1].V },
                    ExtremeShearForces = c1withShear,
                    ExtremeBendingForces = shearTbMaxForCrush,
                    ExtremeWebCrashForces = ttb
                },
                ProfileResult = pr
            };
        }

        /// <summary>
        /// Only ratio affects the result. For example, ratio 0.5 gives (1.45, 1.3, 1.3).
        /// </summary>
        internal static ValueTuple<double, double, double> GetLateralFactors(int restraintCount, bool isRestrained, bool hasPointLoads, double ratio) {
            return (1.8 - 0.7 * ratio, 1.3, 1.3);
        }

        /// <summary>
        /// Restrained beams and beams with point loads always get (1.3, 1.3, 1.3). Otherwise the
        /// first factor depends on restraintCount: for example, 1 gives 1.68. Counts outside 0–4
        /// fall back to 1.3.
        /// </summary>
        internal static ValueTuple<double, double, double> GetStrengthFactors(int restraintCount, bool isRestrained, bool hasPointLoads, double ratio) {
            if (isRestrained || hasPointLoads) return (1.3, 1.3, 1.3);

            switch (restraintCount) {
                case 0: return (1.3, 1.3, 1.3);
                case 1: return (1.68, 1.3, 1.3);
                case 2: return (1.12, 1.3, 1.3);
                case 3: return (1.28, 1.3, 1.3);
                case 4: return (1.11, 1.3, 1.3);
                default: return (1.3, 1.3, 1.3);
            }
        }

        /// <summary>
        /// Produces the ProfileCheckCalculator3 parameters for the restrained stability check:
        /// moment coefficients c1–c3, support condition c4, and the flags passed in.
        /// </summary>
        private static ProfileCheckCalculator3.CheckParameters CreateCheckParameters(Pelvilor.DataModel.MezzanineFloors.MezzanineFloorsData data, bool twoBeams, bool distortion, double momentOfInertia, double supportWebStiffCond, int restraintCount, Pelvilor.DataModel.MezzanineFloorModule module,
            bool canChangeBucklingLength, bool hasPointLoads, 
            ProfileCheckCalculator3.BetaFireResistanceFunc betaFunction) {
            // These defaults survive only when the restraint switch runs with a count outside 0–4.
            double c1 = 1, c2 = 0, c3 = 1, c4 = 1;

            // The non-short-circuit | evaluates both operands but gives the same result as ||. The
            // floor-structure module or an adjustable buckling length always gets the single fixed
            // set.
            if (module == MezzanineFloorModule.FLOOR_STRUCTURE |
                canChangeBucklingLength) {
                c1 = 1.114;
                c2 = 0.283;
                c3 = 1.0;
                c4 = 0;
            } else {
                switch (restraintCount) {
                    case 0:
                        c1 = 1.127;
                        c2 = 0.454;
                        c3 = 1.0;
                        c4 = 1;
                        break;
                    case 1:
                        c1 = 1.114;
                        c2 = 0.283;
                        c3 = 1.0;
                        c4 = 0;
                        break;
                    case 2:
                        c1 = 1.112;
                        c2 = 0.296;
                        c3 = 1.0;
                        c4 = 1;
                        break;
                    case 3:
                        c1 = 1.110;
                        c2 = 0.313;
                        c3 = 1.0;
                        c4 = 0.750;
                        break;
                    case 4:
                        c1 = 1.110;
                        c2 = 0.329;
                        c3 = 1.0;
                        c4 = 1;
                        break;
                }
            }

            // If any of the user coefficients C1–C3 is nonzero, all three replace the table
            // values, including any that are zero. c4 is never overridden.
            if (data.C1 != 0 || data.C2 != 0 || data.C3 != 0) {
                c1 = data.C1;
                c2 = data.C2;
                c3 = data.C3;
            }

            // LoadPlacement is fixed at 1. Struts receives the restraint count, and the two Ex
            // flags carry the buckling-length and point-load switches.
            return new ProfileCheckCalculator3.CheckParameters {
                DoubleProfile = twoBeams,
                Distorsion = distortion,
                MomentOfInertia = momentOfInertia,
                C1 = c1,
                C2 = c2,
                C3 = c3,
                SupportCondition = c4,
                CheckedConditions = data.CheckedConditionsBeam,
                SupportWebStiffCond = supportWebStiffCond,
                LoadPlacement = 1,
                Struts = restraintCount,
                BetaFunction = betaFunction,
                ExLengthForLtb = canChangeBucklingLength,
                ExLoadForces = hasPointLoads
            };
        }

        /// <summary>
        /// Shear area is overall depth times t; callers scale it by SectionDepthRatio.
        /// </summary>
        private static double GetShearArea(ProfileChars profile) => 
            profile[ProfileChar.OverallDepth] * 
                    profile[ProfileChar.t];

        /// <summary>
        /// Returns null when the stability ratio C4D equals the BendingCheck value within 1e-10.
        /// Otherwise it returns the section at the first check whose Weight matches that value, or
        /// null if none matches. Index alignment between checks and sectionForces is assumed.
        /// </summary>
        private static SectionForces GetShearTbMaxForCrush(ProfileResult profileResult, IList<Calibration> checks, IList<SectionForces> sectionForces) {
            var v = profileResult.BendingCheck;
            if (CI.Extension.IsEqual(profileResult.C4D, v, 1e-10))
                return null;
            var foundIndex = checks.FirstIndexOf(c => CI.Extension.IsEqual(c.Weight, v, 1e-10));
            return foundIndex >= 0 ? sectionForces[foundIndex] : null;
        }

        /// <summary>
        /// Returns the section at the first check whose Offset or Scale equals ShearCheck within
        /// 1e-10, or null when none matches.
        /// </summary>
        private static SectionForces GetBendingTbWithMaxShear(ProfileResult profileResult, IList<Calibration> checks, IList<SectionForces> sectionForces) {
            var v = profileResult.ShearCheck;
            var foundIndex = checks.FirstIndexOf(c =>
                 CI.Extension.IsEqual(c.Offset, v, 1e-10)
                || CI.Extension.IsEqual(c.Scale, v, 1e-10));
            return foundIndex >= 0 ? sectionForces[foundIndex] : null;
        }

        /// <summary>
        /// For a doubled member, each profile is checked for half of V, M, P and N; Ss is not
        /// halved. A single member gets the same list instance back.
        /// </summary>
        private static IList<SectionForces> SplitBetweenBeams(IList<SectionForces> sectionForces, bool twoBeams) {
            if (!twoBeams) return sectionForces;
            return sectionForces.Select(sf => {
                var half = new SectionForces(sf);
                half.V /= 2;
                half.M /= 2;
                half.P /= 2;
                half.N /= 2;
                return half;
            }).ToArray();
        }

        /// <summary>
        /// Checks a single or doubled girder carrying grouped loads. Deflections come from
        /// serviceability-factored loads, strength from critical-factored section forces, and
        /// stability from one interaction ratio per segment between self-weight load positions,
        /// keeping the largest.
        /// </summary>
        public GirderResults CalculateGirder(Pelvilor.DataModel.MezzanineFloors.MezzanineFloorsData data, IList<LoadForceWrapper> loads, 
            Pelvilor.CalcController.Checks.InputParams input, ProfileCheckCalculator3 checker, ProfileChars profile) 
        {
            // A doubled girder doubles weight, stiffness and shear area for the combined analysis.
            // Forces are halved again per profile for the section and stability checks.
            var twoBeams = data.GirderType == GirderTypeEnum.Doubled;

            var w = InputParamsFactory.GetUnitWeight(profile);
            var iz = ProfileCheckBase.SelectStiffness(profile, Pelvilor.DataModel.Purlins.StiffnessesType.Full);
            var shearArea = GetShearArea(profile);

            if (twoBeams)
            {
                w *= 2.0;
                iz *= 2.0;
                shearArea *= 2.0;
            }

            var selfWeightLoad = 0.0;

            // The strength self-weight load is taken from w before w is rescaled below, so it uses
            // the critical SW coefficient on the unfactored, possibly doubled, weight.
            if (input.CombinationCritical != null) 
            {
                var l0 = input.CombinationCritical.LoadCase.FirstOrDefault(lc => lc.TypeOfLoadCase == TypeOfLoadCase.SW);
                
                if (l0 != null) {
                    selfWeightLoad += w * l0.Coeff;
                }
            }

            // w is rescaled in place by the serviceability SW coefficient for the deflection run.
            // Without that load case it stays unfactored.
            if (input.CombinationServiceability != null) {
                var l0 = input.CombinationServiceability.LoadCase.FirstOrDefault(lc => lc.TypeOfLoadCase == TypeOfLoadCase.SW);

                if (l0 != null) {
                    w *= l0.Coeff;
                }
            }

            // Loads at the same SDistance merge into one group, and each group becomes one point
            // load at its key position.
            var group = loads
                    .GroupBy(lf => lf.SDistance)
                    .ToArray();
                    
            BuildGirderLoadSeries(data, input, selfWeightLoad, group, out var jsf, out var mnt, out var sfOnGirder);

            // maxLmb combines the serviceability self weight with the serviceability point loads.
            // minLmb uses the load-type factored point loads with no uniform load.
            var maxLmb =
                -ProfileCheckCalculator3.MaxAbsCombinedLoad(-w, jsf, data.GirderLength,
                    checker.ElasticModulus * iz,
                    checker.SectionDepthRatio * shearArea);

            var minLmb = -ProfileCheckCalculator3.MaxAbsCombinedLoad(0, mnt, data.GirderLength,
                checker.ElasticModulus * iz,
                checker.SectionDepthRatio * shearArea);

            // Like the floor beam, the returned check list is indexed in step with the
            // strength-check sections.
            var sfStrengthCheck =
                SectionForcesHelper.ForStrengthCheck(sfOnGirder, data.GirderLength);

            // The web stiffness factor depends on the floor structure type and the profile
            // thickness; see GetFloorStiffnessFactor.
            var beamFkOptions = new ProfileCheckCalculator3.ShearCheckParameters {
                Distorsion = data.DistorsionGirder,
                DoubleProfile = twoBeams,
                SupportWebStiffCond = GetFloorStiffnessFactor(profile, data)
            };

            var checks = checker.CalculateSectionChecks(SplitBetweenBeams(sfStrengthCheck, twoBeams), profile, beamFkOptions);

            var maxHz = 0.0;
            var relevantSfs = new List<KeyValuePair<SectionForces, double>>();

            var profileChars = data.ProfileBeamName.GetProfileChars(data.CountryCode);

            // Self-weight load positions, sorted, plus a final entry at GirderLength, split the
            // girder into stability segments. For example, positions 2 and 4 on a girder of length
            // 6 give segments 0–2, 2–4 and 4–6.
            var shearCheck = loads
                .Where(lf => lf.Type == LoadType.SelfWeight)
                .OrderBy(lf => lf.SDistance)
                .ToList();

            shearCheck.Add(new LoadForceWrapper(LoadType.SelfWeight, data.LoadingArea, data.GirderLength, 0, 0));
            
            // maxHz holds the start of the current segment and advances to each end in turn, so
            // segment order follows the sorted list.
            if (data.GirderStabRest == StabilityRestriction.Restrained)
            {
                foreach (var lf in shearCheck)
                {
                    var lfv = lf.SDistance;
                    
                    // Largest absolute moment within the segment; an empty range yields a zero
                    // section.
                    var sfMaxHz = sfOnGirder.Where(sf => sf.SectionId >= maxHz && sf.SectionId <= lfv).DefaultIfEmpty(SectionForces.Zero)
                        .MaxByCustom(sf => Math.Abs(sf.M));
                    
                    // End moments come from the first section at or after the segment start and
                    // the last section at or before the end, with a 1e-14 tolerance on the end.
                    // FirstOrDefault and LastOrDefault return null when no section qualifies.
                    var sfp = sfOnGirder.FirstOrDefault(sf => sf.SectionId >= maxHz);
                    
                    var sf2 = sfOnGirder.LastOrDefault(sf => sf.SectionId <= (lfv + 1e-14));

                    var m = sfMaxHz.M;
                    var normalForce = input.NormalForce;
                    var m1 = sfp.M;
                    var m2 = sf2.M;
                    
                    // For a doubled girder, normal force and moments are halved so each profile is
                    // checked for its share.
                    if (data.GirderType == GirderTypeEnum.Doubled) {
                        normalForce /= 2;
                        m /= 2;
                        m1 /= 2;
                        m2 /= 2;
                    }

                    // The reported section carries the full negated normal force, not the halved
                    // value.
                    var sfMax = new SectionForces(sfMaxHz) {
                        N = -input.NormalForce
                    };
 
                    // End-moment ratio min/max when the larger end moment is positive, else 0. For
                    // example, end moments 10 and 20 give 0.5.
                    var maxMaxMyRatio = Math.Max(m1, m2) > 0 ? (Math.Min(m1, m2) / Math.Max(m1, m2)) : 0;

                    var beamFkForLtbck = CreateGirderCheckParameters(data,
                        data.GirderType == GirderTypeEnum.Doubled,
                        data.DistorsionGirder, profile[ProfileChar.MomentOfInertiaY], beamFkOptions.SupportWebStiffCond,
                        data.NumberOfStruts,
                        data.CanChangeLateralBucklingLength, data.CanChangeLateralBucklingLength, maxMaxMyRatio);

                    // The restrained branch always uses the segment length as the buckling length.
                    var al = checker.CalculateInteractionRatio(profile, data.GirderLength, lfv - maxHz,
                        data.GirderLength, normalForce, m, beamFkForLtbck);

                    relevantSfs.Add(new KeyValuePair<SectionForces, double>(sfMax, al));

                    maxHz = lfv;
                }
            }
            else
            {
                // The non-restrained branch takes end moments only from sections exactly at the
                // segment ends, with zero sections when none exists. It passes false for the
                // doubled flag.
                foreach (var lf in shearCheck)
                {
                    var lfv = lf.SDistance;
                    
                    var sfMaxHz = sfOnGirder.Where(sf => sf.SectionId >= maxHz && sf.SectionId <= lfv).DefaultIfEmpty(SectionForces.Zero)
                        .MaxByCustom(sf => Math.Abs(sf.M));
                    
                    var sfp = sfOnGirder.Where(sf => sf.SectionId == maxHz).DefaultIfEmpty(SectionForces.Zero)
                        .MaxByCustom(sf => Math.Abs(sf.M));

                    var sfEnd = sfOnGirder.Where(sf => sf.SectionId == lfv).DefaultIfEmpty(SectionForces.Zero)
                        .MaxByCustom(sf => Math.Abs(sf.M));

                    var m = sfMaxHz.M;
                    var normalForce = input.NormalForce;
                    var m1 = sfp.M;
                    var m2 = sfEnd.M;

                    if (data.GirderType == GirderTypeEnum.Doubled) {
                        normalForce /= 2;
                        m /= 2;
                        m1 /= 2;
                        m2 /= 2;
                    }

                    var sfMax = new SectionForces(sfMaxHz) {
                        N = -input.NormalForce
                    };

                    var maxMaxMyRatio = Math.Max(m1, m2) > 0 ? (Math.Min(m1, m2) / Math.Max(m1, m2)) : 0;

                    var beamFkForLtbck = CreateGirderCheckParameters(data,
                        false,
                        data.DistorsionGirder, profile[ProfileChar.MomentOfInertiaY], beamFkOptions.SupportWebStiffCond,
                        data.NumberOfStruts,
                        data.CanChangeLateralBucklingLength, data.CanChangeLateralBucklingLength, maxMaxMyRatio);

                    // The buckling length is the segment length unless a user lateral buckling
                    // length is allowed.
                    var l0 = !data.CanChangeLateralBucklingLength ? 
                        (lfv - maxHz) 
                        : data.LateralBucklingLength;
                    
                    var al = checker.CalculateInteractionRatio(profile, data.GirderLength, l0,
                        data.GirderLength, normalForce, m, beamFkForLtbck);

                    relevantSfs.Add(new KeyValuePair<SectionForces, double>(sfMax, al));

                    maxHz = lfv;
                }
            }

            // The governing segment is the one with the largest ratio. relevantSfs holds one entry
            // per shearCheck item, and that list always has the final GirderLength entry.
            var maxSigLmb = relevantSfs.MaxByOrDefault(kv => kv.Value);

            // Reported weights use the profile's own unit weight, not the factored or doubled w
            // used in the analysis.
            var unitWeight = profile[ProfileChar.Weight];
            var length = data.GirderLength;
            var tLen = length * unitWeight;

            var profileResult = new ProfileResult {
                Profile = profile.Name,
                ProfileType = profile.Type,
                ProfileHeight = profile[ProfileChar.OverallDepth],
                UnitWeight = unitWeight,
                TotalWeight = tLen,

                C1D = checks.Max(c => c.Weight),
                C2D = checks.Max(c => c.Offset),
                C3D = checks.Max(c => c.Scale),
                C4D = maxSigLmb.Value,
                C5D = checks.Max(c => c.Bias),
                C6D = checks.Max(c => c.Tolerance),
                C7D = checks.Max(c => c.Limit),

                DeflectionD = maxLmb,
                Deflection2 = minLmb,
                LimitDeflectionD = length / data.GirderDeflectionLimit,
                LimitDeflectionU = length / data.GirderDeflectionLimit,
                LimitDeflection2 = length / data.GirderDeflectionLimit2
            };

            // Girder is on two beams and thus weight is doubled
            if (twoBeams) {
                // Doubling here covers both profiles after TotalWeight was set for one.
                profileResult.TotalWeight *= 2;
            }

            // Falls back to the governing stability segment's section when no bending match is
            // found.
            var shearTbMaxForCrush = GetShearTbMaxForCrush(profileResult, checks, sfOnGirder) ??
                                     maxSigLmb.Key;

            var c1WithShear = GetBendingTbWithMaxShear(profileResult, checks, sfOnGirder) ??
                              SectionForces.Zero; // If there is nothing, take 0

            var webCrashCheck = profileResult.WebCrashCheck;

            var findIndex = checks.FirstIndexOf(c => CI.Extension.IsEqual(c.Tolerance, webCrashCheck, 1e-10) ||
                                                     CI.Extension.IsEqual(c.Limit, webCrashCheck, 1e-10));

            var tTb = sfOnGirder[findIndex];

            // Forces reports sfOnGirder, the full section list; the deflection array holds only
            // maxLmb.
            var femres = new FemResults {
                Forces = sfOnGirder,
                Deflections = new double[] { maxLmb },
                Reactions = new double[] { sfOnGirder[0].V, -sfOnGirder[sfOnGirder.Count - 1].V },
                ExtremeShearForces = c1WithShear,
                ExtremeBendingForces = shearTbMaxForCrush,
                ExtremeWebCrashForces = tTb
            };

            return new GirderResults {
                Fem = femres,
                Extreme = profileResult
            };
        }

        /// <summary>
        /// Turns each load group into a point-load triple set: serviceability (deflectionLoads),
        /// critical (strength) and load-type factored (loadTypeLoads), all at the group's position
        /// and negated as downward. The strength series alone builds the girder's section forces.
        /// Group i pairs with data.GirderJointLoads[i] when that list is long enough.
        /// </summary>
        public static void BuildGirderLoadSeries(Pelvilor.DataModel.MezzanineFloors.MezzanineFloorsData data, Pelvilor.CalcController.Checks.InputParams input, double selfWeightLoad, IGrouping<double, LoadForceWrapper>[] groups, out List<ValueTuple<double, double>> deflectionLoads, out List<ValueTuple<double, double>> loadTypeLoads, out List<SectionForces> sectionForces) 
        {
            deflectionLoads = new List<(double, double)>();
            List<(double, double)> strengthLoads = new List<(double, double)>();
            loadTypeLoads = new List<(double, double)>();

            for (var i = 0; i < groups.Length; i++) {
                JointForce js = null;

                if (data.GirderJointLoads?.Count > i) {
                    js = data.GirderJointLoads[i];
                }

                // && binds tighter than ||, so the group's own loads are used when there is no
                // joint load or both of its values are within 1e-09 of zero.
                if (js == null || CI.Extension.IsZero(js.Value, 1e-09) && CI.Extension.IsZero(js.Value2, 1e-09)) {
                    if (input.CombinationServiceability != null) {
                        // Sums the group with per-load coefficients. For example, loads 10 and 5
                        // with coefficients 1.35 and 1.5 at 1.5 give (-21, 1.5).
                        deflectionLoads.Add((
                            groups[i].Sum(lf => -lf.Value * GetLoadCaseCoeff(input.CombinationServiceability, lf.TypeOfLoadCase, data))
                            , groups[i].Key)
                        );
                    }

                    // Strength loads are always added; with no critical combination every
                    // coefficient is 0, so the entry is a zero load.
                    strengthLoads.Add((groups[i].Sum(lf => -lf.Value * GetLoadCaseCoeff(input.CombinationCritical, lf.TypeOfLoadCase, data))
                        , groups[i].Key));

                    // Load-type factors are indexed by the integer value of each load's type.
                    if (input.LoadTypeFactors != null) {
                        loadTypeLoads.Add((
                            groups[i].Sum(lf => -lf.Value * input.LoadTypeFactors[(int)lf.Type])
                            , groups[i].Key)
                            );
                    }                    
                } else {
                    // A nonzero joint load replaces the group's own loads in the serviceability
                    // and strength series. Value uses the coefficient of the left load's case and
                    // Value2 uses IL, while the load-type series still sums the group.
                    if (input.CombinationServiceability != null) {
                        deflectionLoads.Add((-(
                             js.Value * GetLoadCaseCoeff(input.CombinationServiceability, js.Left.TypeOfLoadCase01, data)
                            + js.Value2
                            * GetLoadCaseCoeff(input.CombinationServiceability, TypeOfUILoadCase.IL, data)), groups[i].Key));
                    }

                    strengthLoads.Add((-(js.Value * GetLoadCaseCoeff(input.CombinationCritical, js.Left.TypeOfLoadCase01, data)
                        + js.Value2 * GetLoadCaseCoeff(input.CombinationCritical, TypeOfUILoadCase.IL, data)), groups[i].Key));

                    if (input.LoadTypeFactors != null) {
                        loadTypeLoads.Add((
                            groups[i].Sum(lf => -lf.Value * input.LoadTypeFactors[(int)lf.Type])
                            , groups[i].Key));
                    }
                }
            }

            // Section forces come from the strength loads and the critical self weight over
            // GirderLength, with the negated normal force. P is cleared on every section.
            sectionForces = SectionForcesHelper.SetP(SectionForcesHelper.SetNormalForce(ProfileCheckCalculator3.BuildSectionForcesFromPairs(-selfWeightLoad,
                    strengthLoads, data.GirderLength, -1), -input.NormalForce), 0).ToList();

            // With more than two connection nuts, both end sections get the first section's Ss
            // multiplied by half the nut count. For example, 6 nuts give a factor of 3, so an Ss
            // of 0.05 becomes 0.15 at both ends. The right side is read before either end is
            // written.
            if (data.NumOfGirderConnNuts > 2) {
                var l = data.NumOfGirderConnNuts / 2;
                sectionForces[0].Ss = sectionForces[sectionForces.Count - 1].Ss = sectionForces[0].Ss * l;
            }
        }

        /// <summary>
        /// Returns Km for M profiles and Kcp for Cp profiles on a steel deck when t is at least the
        /// matching thickness threshold, within 1e-10.
        /// </summary>
        public static double GetFloorStiffnessFactor(ProfileChars profile, Pelvilor.DataModel.MezzanineFloors.MezzanineFloorsData data) 
        {
            var floorStructureType = data.FloorStructureType;
            if (floorStructureType == FloorStructureTypeEnum.SteelDeck) {
                if (profile.Type == ProfileType.M) {
                    if (CI.Extension.IsGreaterOrEqual(profile[ProfileChar.t], data.KmTh, 1e-10)) {
                        return data.Km;
                    }
                }
            }

            if (floorStructureType == FloorStructureTypeEnum.SteelDeck && profile.Type == ProfileType.Cp) {
                if (CI.Extension.IsGreaterOrEqual(profile[ProfileChar.t], data.KcpTh, 1e-10)) {
                    return data.Kcp;
                }
            }

            // Any other structure type, profile type, or a thickness below the threshold gives a
            // neutral factor of 1.0.
            return 1.0;
        }
    }
}
