/*
 * Computes fire-situation utilisation ratios and check decisions for a profile by overriding the
 * base calculator's stability, interaction and reduction hooks. Two stored factors, ky_θ and kE_θ,
 * drive every adjustment: resistance terms are divided by ky_θ, and slenderness values are scaled
 * by sqrt(ky_θ / kE_θ). Both factors start at 1.0 in the constructor and are overwritten by
 * ApplyFireResistance with values copied from the FireResistance that the injected check fills in,
 * so ratios computed before that call carry no fire scaling. CalculateAllResistances drives that
 * step for each incoming result. The biaxial, composite and interaction-ratio methods share the
 * private CalculateInteractionFactors and take the larger of a flexural and a lateral sum.
 */
using CI;
using Pelvilor.CalcController;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using System;
using System.Collections.Generic;
using System.Linq;
using Pelvilor.CalcController.Checks;
using Pelvilor.Common.Helpers;

namespace PurlinChecks
{
    /// <summary>
    /// Holds the two fire factors as mutable instance state, so every result depends on whichever
    /// factors were stored last, by the constructor, a property setter or ApplyFireResistance.
    /// </summary>
    internal class ProfileFireCalculation : ProfileCheckCalculator3
    {
        private double kyTheta;
        private double kETheta;
        /// <summary>
        /// Fills each FireResistance and supplies the factors that ApplyFireResistance copies into
        /// ky_θ and kE_θ.
        /// </summary>
        private IFireResistanceCheck fireResistanceCheck;

        public ProfileFireCalculation(IFireResistanceCheck fireResistanceCheck, double firstParameter, double secondParameter)
          : base(firstParameter, secondParameter)
        {
            this.fireResistanceCheck = fireResistanceCheck;
            // Starting both factors at 1.0 makes sqrt(ky_θ / kE_θ) equal 1 and every division by
            // ky_θ neutral, so the overrides return unscaled results until real factors are
            // stored.
            this.ky_θ = 1.0;
            this.kE_θ = 1.0;
        }

        public override double ky_θ
        {
            get => this.kyTheta;
            set => this.kyTheta = value;
        }

        public override double kE_θ
        {
            get => this.kETheta;
            set => this.kETheta = value;
        }

        protected override bool IsCheckRequired(ProfileChars profileChars, 
                                                double axialForce, 
                                                double slenderness, 
                                                double resistance, 
                                                double moment, 
                                                double load, 
                                                double length, 
                                                ProfileCheckCalculator3.CheckParameters checkParameters)
        {
            // With no condition flags set, the check is always required.
            if (checkParameters.CheckedConditions == CheckedCond.None)
                return true;
            // The web flag lets the check be skipped when the fire-adjusted slenderness is small;
            // e.g. slenderness 0.5 with ky_θ 0.5 and kE_θ 0.8 gives 0.5 × sqrt(0.625) ≈ 0.395,
            // which is at most 0.4, so false is returned.
            if (checkParameters.CheckedConditions.HasFlag(CheckedCond.ToIndependentWebsChecked))
            {
                if (slenderness * Math.Sqrt(this.ky_θ / this.kE_θ) <= 0.4)
                    return false;
            }
            // Every branch below needs ShearBuckling; without it the check stays required.
            if (!checkParameters.CheckedConditions.HasFlag(CheckedCond.ShearBuckling))
                return true;
            // Without LoadNotIntroduced, a zero span count also forces the check.
            if (!checkParameters.CheckedConditions.HasFlag(CheckedCond.LoadNotIntroduced) && checkParameters.SpanCount == 0)
                return true;
            // MomentRatio 1 gives 1 / 1.0 = 1, and MomentRatio -1 gives 1 / 1.66 ≈ 0.602, so
            // opposite end moments shrink the left side of the comparison below.
            double momentFactor = 1.0 / (1.33 - 0.33 * checkParameters.MomentRatio);
            // Built from the stored ElasticModulus and YieldStrength with no fire factors applied.
            double lambda1 = Math.PI * Math.Sqrt(this.ElasticModulus / this.YieldStrength);
            // The check is required only when the scaled length term, divided by the sw
            // characteristic and lambda1, exceeds the factored load over resistance.
            return momentFactor * length * checkParameters.BucklingLengthFactor / (profileChars[ProfileChar.sw] * lambda1) > checkParameters.LoadFactor * load / resistance;
        }

        /// <summary>
        /// Returns the larger of the flexural and lateral utilisations as the first item and a
        /// separate eccentricity ratio as the second.
        /// </summary>
        internal override (double, double) CalculateBiaxialInteraction(
          ProfileChars profileChars,
          ProfileCheckCalculator3.StabilityLoadData loadY,
          ProfileCheckCalculator3.StabilityLoadData loadZ,
          ProfileCheckCalculator3.StabilityLoadData loadTorsion,
          double axialForce,
          ProfileCheckCalculator3.CheckParameters checkParameters)
        {
            // Only moment magnitudes enter the ratios, so the sign of either axis moment does not
            // matter.
            double momentY = Math.Abs(loadY.MaxMoment);
            double momentZ = Math.Abs(loadZ.MaxMoment);
            double eccentricity = profileChars[ProfileChar.wel_y];
            // The wel_y characteristic times the axial magnitude forms an extra moment that feeds
            // only the eccentricity ratio.
            double additionalMoment = Math.Abs(axialForce) * eccentricity;
            double momentCapacity = this.CalculateMomentCapacity(profileChars, loadZ.BucklingLength, momentY, checkParameters);
            // The ratio of GetSectionArea to the A characteristic is passed into each slenderness
            // reduction below.
            double areaRatio = ProfileCheckCalculator3.GetSectionArea(profileChars) / profileChars[ProfileChar.A];
            (double, double) bucklingY = this.CalculateSlendernessReduction(profileChars[ProfileChar.i_y], loadY.BucklingLength, ImperfectionFactor, areaRatio);
            (double, double) bucklingZ = this.CalculateSlendernessReduction(profileChars[ProfileChar.i_z], loadZ.BucklingLength, ImperfectionFactor, areaRatio);
            (double, double) webBuckling = this.CalculateWebBucklingTuple(profileChars, loadZ.BucklingLength, bucklingY);
            // The critical stress and web thickness computed here are passed on to
            // CalculateLocalBucklingFactor.
            double criticalStress = this.CalculateElasticCriticalStress(profileChars, loadZ.BucklingLength, momentY, checkParameters);
            double webThickness = this.GetWebThickness(profileChars, checkParameters.IsPressureSide);
            // Both moduli scale a thickness by the same SectionFactor; the web one serves the y
            // moment and the flange one the z moment.
            double webModulus = webThickness * checkParameters.SectionFactor;
            double flangeModulus = this.GetFlangeThickness(profileChars) * checkParameters.SectionFactor;
            double localBucklingFactor = this.CalculateLocalBucklingFactor(profileChars, loadZ.BucklingLength, momentY, checkParameters, criticalStress, webThickness);
            // The smallest of the three reduction factors governs the flexural sum, so whichever
            // mode is weakest controls it.
            double minChi = MathHelper.Min(new double[3] { bucklingY.Item1, bucklingZ.Item1, webBuckling.Item1 });
            double area = ProfileCheckCalculator3.GetSectionArea(profileChars);
            (double, double, double) interactionFactors = this.CalculateInteractionFactors(profileChars, axialForce, bucklingY, bucklingZ, bucklingZ, checkParameters.BetaFunction, checkParameters.SpanCount, checkParameters.IsContinuous, checkParameters.HasLateralRestraint, checkParameters.SpanRatio);
            // The factors are computed from the signed axial force, which is converted to its
            // magnitude only on the next line.
            double kY = interactionFactors.Item1;
            double kZ = interactionFactors.Item2;
            double kLT = interactionFactors.Item3;
            axialForce = Math.Abs(axialForce);
            // E.g. momentY 10, extra moment 2, capacity 40 and ky_θ 0.5 give 10/20 + 2/20 = 0.6.
            double eccentricityRatio = momentY / (momentCapacity * this.ky_θ) + additionalMoment / (momentCapacity * this.ky_θ);
            // Flexural sum: axial over minChi-reduced capacity, plus the y and z moment terms,
            // each divided by ky_θ.
            double ratioFlexural = Math.Abs(axialForce) / minChi / (area * this.YieldStrength * this.ky_θ) + kY * Math.Abs(momentY) / (webModulus * this.ky_θ) + kZ * Math.Abs(momentZ) / (flangeModulus * this.ky_θ);
            // Lateral sum: the same shape, but the z reduction factor is used for the axial term
            // and the y moment term is further divided by the local buckling factor.
            double ratioLateral = Math.Abs(axialForce) / bucklingZ.Item1 / (area * this.YieldStrength * this.ky_θ) + kLT * Math.Abs(momentY) / (localBucklingFactor * webModulus * this.ky_θ) + kZ * Math.Abs(momentZ) / (flangeModulus * this.ky_θ);
            // Whichever of the two sums is larger becomes the first item returned.
            return new ValueTuple<double, double>(Math.Max(ratioFlexural, ratioLateral), eccentricityRatio);
        }

        /// <summary>
        /// Adds a secondary moment term to the ratio from CalculateCompositeResistanceDetailed,
        /// reusing the same lateral buckling pair to obtain kZ.
        /// </summary>
        internal override double CalculateCompositeResistance(
          ProfileChars profileChars,
          ProfileCheckCalculator3.BucklingParameters bucklingParameters,
          double shearForce,
          double axialForce,
          double moment,
          double secondaryMoment,
          bool isBraced,
          double? restraintStiffness,
          bool isDownwardLoad,
          bool ignoreEndCondition = false,
          ProfileCheckCalculator3.EndCondition endCondition = ProfileCheckCalculator3.EndCondition.Reduced)
        {
            // Only the shear magnitude is passed on.
            shearForce = Math.Abs(shearForce);
            // A near-zero moment or a disabled buckling check yields a ratio of 0 before any work.
            if (moment.IsZero(1e-09) || !this.IsBucklingCheckEnabled)
                return 0.0;
            // The detailed ratio is taken with keepRestraintEffect and ignoreEndCondition both
            // false, so its end-condition overrides apply.
            double bendingRatio = this.CalculateCompositeResistanceDetailed(profileChars, bucklingParameters, shearForce, axialForce, moment, isBraced, isDownwardLoad, restraintStiffness, endCondition, false, false);
            // UseFlangeResistance selects the divisor for the secondary moment term:
            // GetFlangeThickness, or the A_req_w characteristic times YieldStrength.
            double sectionResistance = bucklingParameters.UseFlangeResistance ? this.GetFlangeThickness(profileChars) : profileChars[ProfileChar.A_req_w] * this.YieldStrength;
            (double, double) bucklingY = this.CalculateSlendernessReduction(profileChars[ProfileChar.i_y],
                                                bucklingParameters.BucklingLength,
                                                ImperfectionFactor,
                                                ProfileCheckCalculator3.GetSectionArea(profileChars) / profileChars[ProfileChar.A]);
            // These three steps repeat those in CalculateCompositeResistanceDetailed to rebuild
            // the lateral buckling pair for the interaction factors.
            double reducedStress = ProfileCheckCalculator3.GetReducedStress(bucklingParameters, isBraced, isDownwardLoad);
            double rotationalStiffness = this.CalculateRotationalStiffness(reducedStress, profileChars, isBraced, restraintStiffness);
            // The elastic buckling result is scaled by sqrt(ky_θ / kE_θ) before it is used as the
            // slenderness item of the pair.
            double lambdaLT = this.CalculateElasticBucklingMoment(profileChars, bucklingParameters, isDownwardLoad, reducedStress, rotationalStiffness) * Math.Sqrt(this.ky_θ / this.kE_θ);
            // The reduction factor comes from its own base call, not from the scaled value above.
            double chiLT = this.CalculateReductionFactor(profileChars, 
                                                         bucklingParameters, 
                                                         isBraced, 
                                                         restraintStiffness, 
                                                         isDownwardLoad);
            (double, double) lateralBuckling = (chiLT, lambdaLT);
            (double, double, double) interactionFactors = this.CalculateInteractionFactors(profileChars, 
                                                                                  axialForce, 
                                                                                  bucklingY, 
                                                                                  lateralBuckling,  
                                                                                  lateralBuckling, 
                                                                                  bucklingParameters.BetaFunction, 
                                                                                  bucklingParameters.SpanCount, 
                                                                                  false, 
                                                                                  false, 
                                                                                  1.0);
            // Only kZ is used here; it is computed with the lateral pair in the z slot.
            double kZ = interactionFactors.Item2;
            // E.g. bendingRatio 0.7, secondary moment 5, kZ 1.2, resistance 30 and ky_θ 0.5 give
            // 0.7 + 6/15 = 1.1.
            return bendingRatio + Math.Abs(secondaryMoment * kZ) / (sectionResistance * this.ky_θ);
        }

        internal override double CalculateCompositeResistanceDetailed(
          ProfileChars profileChars,
          ProfileCheckCalculator3.BucklingParameters bucklingParameters,
          double shearForce,
          double axialForce,
          double moment,
          bool isBraced,
          bool isDownwardLoad,
          double? restraintStiffness,
          ProfileCheckCalculator3.EndCondition endCondition = ProfileCheckCalculator3.EndCondition.Reduced,
          bool keepRestraintEffect = false,
          bool ignoreEndCondition = false)
        {
            // Only the shear magnitude is passed on to CalculateSlenderCoefficient.
            shearForce = Math.Abs(shearForce);
            // A near-zero moment or a disabled buckling check yields a ratio of 0 before any work.
            if (moment.IsZero(1e-09) || !this.IsBucklingCheckEnabled)
                return 0.0;
            double reducedStress = ProfileCheckCalculator3.GetReducedStress(bucklingParameters, isBraced, isDownwardLoad);
            double rotationalStiffness = this.CalculateRotationalStiffness(reducedStress, profileChars, isBraced, restraintStiffness);
            // The lateral slenderness is scaled by sqrt(ky_θ / kE_θ), so a kE_θ below ky_θ raises
            // it.
            double lambdaLT = this.CalculateElasticBucklingMoment(profileChars, bucklingParameters, isDownwardLoad, reducedStress, rotationalStiffness) * Math.Sqrt(this.ky_θ / this.kE_θ);
            double chiLT = this.CalculateReductionFactor(profileChars, 
                                                         bucklingParameters, 
                                                         isBraced, 
                                                         restraintStiffness, 
                                                         isDownwardLoad);
            (double, double) bucklingY = this.CalculateSlendernessReduction(profileChars[ProfileChar.i_y],
                                                       bucklingParameters.BucklingLength,
                                                       ImperfectionFactor,
                                                       ProfileCheckCalculator3.GetSectionArea(profileChars) / profileChars[ProfileChar.A]);
            // The z length has three sources: LateralBucklingLength if present, otherwise
            // BucklingLength for a braced member with zero spans, otherwise the reducedStress
            // value.
            double bucklingLengthZ = reducedStress;
            // Both operands of this non-short-circuit & are evaluated; neither has side effects.
            if (bucklingParameters.SpanCount == 0 & isBraced)
                bucklingLengthZ = bucklingParameters.BucklingLength;
            if (bucklingParameters.LateralBucklingLength.HasValue)
                bucklingLengthZ = bucklingParameters.LateralBucklingLength.Value;
            (double, double) bucklingZ = this.CalculateSlendernessReduction(profileChars[ProfileChar.i_z],
                                                       bucklingLengthZ,
                                                       ImperfectionFactor,
                                                       ProfileCheckCalculator3.GetSectionArea(profileChars) / profileChars[ProfileChar.A]);
            (double, double) lateralBuckling = (chiLT, lambdaLT);
            // minChi is taken before the end-condition overrides below, so it keeps the original
            // chiLT even when chiLT is later set to 1.
            double minChi = Math.Min(chiLT, bucklingY.Item1);
            double slenderCoefficient = this.CalculateSlenderCoefficient(profileChars, bucklingParameters, shearForce, isBraced, isDownwardLoad, restraintStiffness, keepRestraintEffect, ignoreEndCondition);
            (double, double, double) interactionFactors = this.CalculateInteractionFactors(profileChars, 
                                                                                  axialForce,
                                                                                  bucklingY,
                                                                                  lateralBuckling,
                                                                                  lateralBuckling,
                                                                                  bucklingParameters.BetaFunction,
                                                                                  bucklingParameters.SpanCount,
                                                                                  false,
                                                                                  false,
                                                                                  1.0);
            // kZ is not needed because this ratio has no z moment term.
            double kY = interactionFactors.Item1;
            double kLT = interactionFactors.Item3;
            // A supplied LateralTorsionalFactor replaces the computed kLT before the end-condition
            // rules run, so those rules can still reset it to 1.
            if (bucklingParameters.LateralTorsionalFactor.HasValue)
                kLT = bucklingParameters.LateralTorsionalFactor.Value;
            // With a restraint stiffness, None drops the slender coefficient and Fixed also sets
            // chiLT to 1; Reduced keeps all values; keepRestraintEffect blocks both changes.
            if (restraintStiffness.HasValue)
            {
                if (!ignoreEndCondition)
                {
                    if (endCondition == ProfileCheckCalculator3.EndCondition.None && !keepRestraintEffect)
                        slenderCoefficient = 0.0;
                    if (endCondition == ProfileCheckCalculator3.EndCondition.Fixed && !keepRestraintEffect)
                    {
                        slenderCoefficient = 0.0;
                        chiLT = 1.0;
                    }
                }
            }
            else if (!ignoreEndCondition)
            {
                // Without a restraint stiffness, an unbraced member or a None or Fixed end removes
                // lateral effects entirely: chiLT, kLT and the slender coefficient become neutral.
                if (!isBraced || endCondition == ProfileCheckCalculator3.EndCondition.None || endCondition == ProfileCheckCalculator3.EndCondition.Fixed)
                {
                    if (!keepRestraintEffect)
                    {
                        chiLT = 1.0;
                        slenderCoefficient = 0.0;
                        kLT = 1.0;
                    }
                }
            }
            double minimumThickness = ProfileCheckCalculator3.GetMinimumThickness(profileChars, bucklingParameters.IsPressureSide);
            double area = ProfileCheckCalculator3.GetSectionArea(profileChars);
            double steelYield = ProfileCheckCalculator3.GetSteelYieldStrength(profileChars);
            // ShearFactor defaults to 1.0 when absent, so the slender coefficient term is only
            // divided by the steel yield strength.
            double sumFlexural = Math.Abs(axialForce) / minChi / area + kY * Math.Abs(moment) / minimumThickness + Math.Abs(slenderCoefficient) / steelYield * bucklingParameters.ShearFactor.GetValueOrDefault(1.0);
            // The lateral sum divides the moment term by chiLT and uses the z reduction for the
            // axial term.
            double sumLateral = Math.Abs(axialForce) / bucklingZ.Item1 / area + kLT * Math.Abs(moment) / chiLT / minimumThickness + Math.Abs(slenderCoefficient) / steelYield * bucklingParameters.ShearFactor.GetValueOrDefault(1.0);
            // E.g. a sum of 150e6 with YieldStrength 300e6 and ky_θ 0.5 gives 150e6 / 150e6 = 1.0.
            double ratioFlexural = sumFlexural / (this.YieldStrength * this.ky_θ);
            double ratioLateral = sumLateral / (this.YieldStrength * this.ky_θ);
            return MathHelper.Max(new double[2] { ratioFlexural, ratioLateral });
        }

        /// <summary>
        /// Uniaxial bending plus axial force, with a torsional term added to the larger of the
        /// flexural and lateral ratios.
        /// </summary>
        internal override double CalculateInteractionRatio(
          ProfileChars profileChars,
          double lengthY,
          double lengthZ,
          double torsionLength,
          double axialForce,
          double moment,
          ProfileCheckCalculator3.CheckParameters checkParameters)
        {
            // Magnitudes are taken first here, so the interaction factors below use the unsigned
            // force, unlike in CalculateBiaxialInteraction.
            axialForce = Math.Abs(axialForce);
            moment = Math.Abs(moment);
            double areaRatio = ProfileCheckCalculator3.GetSectionArea(profileChars) / profileChars[ProfileChar.A];
            (double, double) bucklingY = this.CalculateSlendernessTuple(profileChars[ProfileChar.i_y], lengthY, ImperfectionFactor, areaRatio);
            (double, double) bucklingZ = this.CalculateSlendernessTuple(profileChars[ProfileChar.i_z], lengthZ, ImperfectionFactor, areaRatio);
            (double, double) webBuckling = this.CalculateWebBucklingTuple(profileChars, lengthZ, bucklingY);
            // Each slenderness is scaled by sqrt(ky_θ / kE_θ) and its reduction factor is then
            // recomputed from the scaled value, replacing the one that CalculateSlendernessTuple
            // returned.
            bucklingY.Item2 *= Math.Sqrt(this.ky_θ / this.kE_θ);
            bucklingY.Item1 = this.CalculatePlasticityFactor(bucklingY.Item2, ImperfectionFactor);
            bucklingZ.Item2 *= Math.Sqrt(this.ky_θ / this.kE_θ);
            bucklingZ.Item1 = this.CalculatePlasticityFactor(bucklingZ.Item2, ImperfectionFactor);
            webBuckling.Item2 *= Math.Sqrt(this.ky_θ / this.kE_θ);
            webBuckling.Item1 = this.CalculatePlasticityFactor(webBuckling.Item2, ImperfectionFactor);
            // The smallest recomputed factor governs the flexural sum.
            double minChi = MathHelper.Min(new double[3] { bucklingY.Item1, bucklingZ.Item1, webBuckling.Item1 });
            double criticalStress = this.CalculateElasticCriticalStress(profileChars, lengthZ, moment, checkParameters);
            double webThickness = this.GetWebThickness(profileChars, checkParameters.IsPressureSide);
            double webModulus = webThickness * checkParameters.SectionFactor;
            double localBucklingFactor = this.CalculateLocalBucklingFactor(profileChars, lengthZ, moment, checkParameters, criticalStress, webThickness);
            // The torsional load, scaled by TorsionFactor, is set against the section-modulus
            // ratio times SectionFactor.
            double torsionalLoad = this.CalculateTorsionalBucklingLoad(profileChars, moment, torsionLength) * checkParameters.TorsionFactor;
            double torsionalResistance = this.CalculateSectionModulusRatio(profileChars) * checkParameters.SectionFactor;
            double area = ProfileCheckCalculator3.GetSectionArea(profileChars);
            (double, double, double) interactionFactors = this.CalculateInteractionFactors(profileChars, axialForce, 
                                                                                  bucklingY, 
                                                                                  bucklingZ, 
                                                                                  bucklingZ,
                                                                                  checkParameters.BetaFunction,
                                                                                  checkParameters.SpanCount,
                                                                                  checkParameters.IsContinuous,
                                                                                  checkParameters.HasLateralRestraint,
                                                                                  checkParameters.SpanRatio);

            // Only kY and kLT are used because there is no z moment here.
            double kY = interactionFactors.Item1;
            double kLT = interactionFactors.Item3;
            double ratioFlexural = Math.Abs(axialForce) / minChi / (area * this.YieldStrength * this.ky_θ) + kY * Math.Abs(moment) / (webModulus * this.ky_θ);
            double ratioLateral = Math.Abs(axialForce) / bucklingZ.Item1 / (area * this.YieldStrength * this.ky_θ) + kLT * Math.Abs(moment) / (localBucklingFactor * webModulus * this.ky_θ);
            // The torsional term is added after the maximum is taken, so it raises both candidate
            // ratios alike.
            return MathHelper.Max(new double[2] { ratioFlexural, ratioLateral }) + torsionalLoad / (torsionalResistance * this.ky_θ);
        }

        /// <summary>
        /// Returns (kY, kZ, kLT); beta Item1 feeds the lateral factor, Item2 the y factor and Item3
        /// the z factor.
        /// </summary>
        private (double, double, double) CalculateInteractionFactors(
            ProfileChars profileChars,
            double axialForce,
            (double, double) bucklingY,
            (double, double) bucklingZ,
            (double, double) bucklingLT,
            ProfileCheckCalculator3.BetaFireResistanceFunc betaFunction,
            int spanCount,
            bool isContinuous,
            bool hasLateralRestraint,
            double spanRatio)
        {
            (double, double, double) betaFactors = (1.0, 1.0, 1.0);
            // Without a beta function, all three betas stay 1.0.
            if (betaFunction != null)
                betaFactors = betaFunction(spanCount, isContinuous, hasLateralRestraint, spanRatio);
            // With beta 1, a slenderness of 1.0 gives 0.15 − 0.15 = 0 and kLT = 1; a slenderness
            // of 2.0 gives 0.15. Mu is capped at 0.9.
            double muLT = Math.Min(0.9, 0.15 * bucklingLT.Item2 * betaFactors.Item1 - 0.15);
            // kLT is capped at 1, so a negative mu or a tensile force cannot raise it above 1.
            double kLT = Math.Min(1.0, 1.0 - muLT * axialForce / (bucklingLT.Item1 * ProfileCheckCalculator3.GetSectionArea(profileChars) * this.ky_θ * this.YieldStrength));
            // With beta 1, mu is −3 × min(1.1, λ) + 0.73; e.g. λ 0.5 gives −0.77, so compression
            // makes kY exceed 1, up to the cap of 3.
            double muY = Math.Min(0.8, (2.0 * betaFactors.Item2 - 5.0) * Math.Min(1.1, bucklingY.Item2) + 0.44 * betaFactors.Item2 + 0.29);
            double kY = Math.Min(3.0, 1.0 - muY * axialForce / (bucklingY.Item1 * ProfileCheckCalculator3.GetSectionArea(profileChars) * this.ky_θ * this.YieldStrength));
            // With beta 1, mu is −1.8 × min(1.1, λ) + 0.42; e.g. λ 0.5 gives −0.48. kZ is also
            // capped at 3.
            double muZ = Math.Min(0.8, (1.2 * betaFactors.Item3 - 3.0) * Math.Min(1.1, bucklingZ.Item2) + 0.71 * betaFactors.Item3 - 0.29);
            double kZ = Math.Min(3.0, 1.0 - muZ * axialForce / (bucklingZ.Item1 * ProfileCheckCalculator3.GetSectionArea(profileChars) * this.ky_θ * this.YieldStrength));
            return (kY, kZ, kLT);
        }

        /// <summary>
        /// Slenderness up to 0.2 returns 1 at once; otherwise the result is capped at 1.
        /// </summary>
        protected override double CalculatePlasticityFactor(double slenderness, double imperfectionFactor)
        {
            if (slenderness <= 0.2)
                return 1.0;
            // The YieldStrength is divided by 1e6 before use; e.g. 235e6 gives alpha 0.65.
            double alpha = 0.65 * Math.Sqrt(235.0 / (this.YieldStrength / 1000000.0));
            double phi = 0.5 * (1.0 + alpha * slenderness + slenderness * slenderness);
            // With alpha 0.65 and slenderness 1: phi = 1.325 and the result is 1 / (1.325 + 0.869)
            // ≈ 0.456.
            return Math.Min(1.0 / (phi + Math.Sqrt(phi * phi - slenderness * slenderness)), 1.0);
        }

        /// <summary>
        /// The same formula as CalculatePlasticityFactor without the 0.2 shortcut, so slenderness
        /// 0.1 with alpha 0.65 gives phi 0.5375 and ≈ 0.938 instead of 1.
        /// </summary>
        protected override double CalculateChiReduction(double slenderness, double imperfectionFactor)
        {
            double alpha = 0.65 * Math.Sqrt(235.0 / (this.YieldStrength / 1000000.0));
            double phi = 0.5 * (1.0 + alpha * slenderness + slenderness * slenderness);
            return Math.Min(1.0 / (phi + Math.Sqrt(phi * phi - slenderness * slenderness)), 1.0);
        }

        /// <summary>
        /// Scales the slenderness by sqrt(ky_θ / kE_θ) itself and applies no cap at 1.
        /// </summary>
        protected override double CalculateChiFromLambda(double slenderness, double imperfectionFactor)
        {
            double alpha = 0.65 * Math.Sqrt(235.0 / (this.YieldStrength / 1000000.0));
            double fireSlenderness = slenderness * Math.Sqrt(this.ky_θ / this.kE_θ);
            double phi = 0.5 * (1.0 + alpha * fireSlenderness + fireSlenderness * fireSlenderness);
            return 1.0 / (phi + Math.Sqrt(phi * phi - fireSlenderness * fireSlenderness));
        }

        /// <summary>
        /// Multiplies by the same factor that ApplyWidthFactor divides by; e.g. ky_θ 0.64 and kE_θ
        /// 0.16 give a factor of 2, so 0.5 becomes 1.0 here and 0.25 there.
        /// </summary>
        protected override double ApplyShapeFactor(double slenderness)
        {
            return slenderness * Math.Sqrt(this.ky_θ / this.kE_θ);
        }

        protected override double ApplyWidthFactor(double slenderness)
        {
            return slenderness / Math.Sqrt(this.ky_θ / this.kE_θ);
        }

        protected override double CalculateLoadSpreadFactor(ProfileChars profileChars, double firstValue, double secondValue, double axialForce)
        {
            return 0.0;
        }

        /// <summary>
        /// E.g. force 10 over resistance 50 and moment 4 over resistance 20 with ky_θ 0.5 give 0.4
        /// + 0.4 = 0.8, unless the minimum is larger.
        /// </summary>
        protected override double CalculateInteractionPower(double axialForce, double moment, ProfileCheckCalculator3.CheckParameters checkParameters, double axialResistance, double momentResistance, double minimum)
        {
            return Math.Max(minimum, axialForce / (axialResistance * this.ky_θ) + moment / (momentResistance * this.ky_θ));
        }

        /// <summary>
        /// Produces one FireResistance per result, in the same order, and leaves the instance
        /// holding the factors from the last element.
        /// </summary>
        public Pelvilor.CalcController.Checks.FireResistance[] CalculateAllResistances(
          ProfileChars profileChars,
          Pelvilor.CalcController.Checks.ProfileResult[] profileResults,
          FireResistanceData fireResistanceData,
          bool firstOption,
          bool secondOption)
        {
            // The array length comes from the LINQ count of the results.
            Pelvilor.CalcController.Checks.FireResistance[] fireResistanceArray = new Pelvilor.CalcController.Checks.FireResistance[profileResults.Count<Pelvilor.CalcController.Checks.ProfileResult>()];
            for (int index = 0; index < profileResults.Count<Pelvilor.CalcController.Checks.ProfileResult>(); ++index)
            {
                // Each entry is created fresh with the method, type and an empty ProfileResult
                // before the check evaluates it by reference.
                fireResistanceArray[index] = new Pelvilor.CalcController.Checks.FireResistance();
                fireResistanceArray[index].FireResistanceMethod = fireResistanceData.FireResistanceMethod;
                fireResistanceArray[index].FireResistanceType = fireResistanceData.FireResistanceType;
                fireResistanceArray[index].ProfileResult = new Pelvilor.CalcController.Checks.ProfileResult();
                this.fireResistanceCheck.Evaluate(profileChars, fireResistanceData, ref fireResistanceArray[index], firstOption, secondOption);
                // The governing downward and upward ratios are the largest of the five matching
                // result fields of the same index.
                this.ApplyFireResistance(profileChars, MathHelper.Max(profileResults[index].C1D, profileResults[index].C2D, profileResults[index].C5D, profileResults[index].C6D, profileResults[index].C7D), MathHelper.Max(profileResults[index].C1U, profileResults[index].C2U, profileResults[index].C5U, profileResults[index].C6U, profileResults[index].C7U), fireResistanceData.FireResistanceMethod, ref fireResistanceArray[index], firstOption, secondOption);
            }
            return fireResistanceArray;
        }

        /// <summary>
        /// Lets the check evaluate the entry with the two ratios, then stores the factors it wrote,
        /// so every later calculation on this instance is fire-scaled by them.
        /// </summary>
        internal void ApplyFireResistance(
          ProfileChars profileChars,
          double downwardRatio,
          double upwardRatio,
          FireResistanceMethod fireResistanceMethod,
          ref Pelvilor.CalcController.Checks.FireResistance fireResistance,
          bool firstOption,
          bool secondOption)
        {
            this.fireResistanceCheck.EvaluateWithSize(profileChars, downwardRatio, upwardRatio, ref fireResistance, firstOption, secondOption);
            // The copy must follow EvaluateWithSize, which sets the factors on the referenced
            // entry.
            this.ky_θ = fireResistance.ky_θ;
            this.kE_θ = fireResistance.kE_θ;
        }
    }
}
