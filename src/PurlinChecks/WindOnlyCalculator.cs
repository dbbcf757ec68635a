/*
 * Computes utilization ratios and deflections of one purlin profile for one load combination. Both
 * entry methods first copy the section forces, take the largest Nx and pass the copies with that
 * value to SectionForces3DHelper.SetNormalForce. For ULS combinations they then loop over every
 * section, turning the absolute My and Mz into a ratio. Restrained purlins get that ratio from the
 * calculator's composite resistance, and all other restraints get it from CalculateStabilityRatio.
 * CheckCombinationLoads also runs section checks and fills SLS deflections.
 * CalculateUpliftProfileResult writes its ratios into C4D and C4U. Each returns a one-element
 * ProfileResult array.
 */
using Pelvilor.CalcController.Checks;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.Universal;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PurlinChecks
{
    /// <summary>
    /// A CalcContext variant whose two overrides share the same ULS loop, split into a downward
    /// branch and an upward branch, plus private helpers for the stability ratio and for shear
    /// scaling.
    /// </summary>
    internal sealed class WindOnlyCalculator : CalcContext
    {
        internal WindOnlyCalculator(UniversalData universalData, CountryCode countryCode) : base(universalData, countryCode)
        {
        }

        /// <summary>
        /// Gets the result object from DeflectionCheckBase.CreateProfileResult and derives its
        /// scaled term and step value from the bay length and modeIndex. It then evaluates up to
        /// three independent blocks: ULS downward, ULS upward and SLS. A combination that matches
        /// none of them returns the unmodified result.
        /// </summary>
        internal override ProfileResult[] CheckCombinationLoads(MemberData memberData, ProfileCheckCalculator3 calculator, SectionForces3D[] sectionForces, double downForce, double upForce, double otherForce, CombinationCritical combination, FemResultsForcesAndDeformations femResults, ProfileChars profile, int modeIndex, double stabilityLength)
        {
            // The checks below edit shear and normal force in place, so they work on new
            // SectionForces3D instances built from each input rather than on the caller's array
            // elements.
            var copiedForces = new List<SectionForces3D>();
            foreach (var item in sectionForces)
            {
                var copy = new SectionForces3D(item);
                copiedForces.Add(copy);
            }
            // The bay length feeds the scaled term, the step value and every buckling or stability
            // call below, so all checks for this member use one length.
            var bayLength = MemberDataHelper.GetBayLength(universalData, memberData);
            var characteristic6 = profile.Values[6];
            var characteristic15 = profile.Values[15];
            var scaledTerm = DeflectionCheckBase.ComputeScaledTerm(characteristic15, bayLength, 1);
            var result = DeflectionCheckBase.CreateProfileResult(universalData, memberData, profile, modeIndex, characteristic6, characteristic15, scaledTerm);
            // The step value later becomes Lcrz for restrained purlins and the step Lcr in
            // CalculateStabilityRatio.
            var stepValue = DeflectionCheckBase.ComputeStepValue(bayLength, modeIndex);
            var purlinStability = memberData.PurlinStability;
            // Max over an empty sequence of doubles throws InvalidOperationException, so an empty
            // sectionForces fails here before any branch runs. One largest Nx is used for every
            // section, so compression is checked at its peak everywhere.
            var maxNormalForce = copiedForces.Max((SectionForces3D force) => force.Nx);
            // The downward and upward ULS blocks are tested separately, so each situation check
            // decides on its own whether its branch runs.
            if (combination.CombinationType == CombinationType.ULS)
            {
                if (this.IsPositiveLoadSituation(combination))
                {
                    // The downward branch resists downForce, and the upward branch uses upForce
                    // instead.
                    var axialForce = downForce;
                    var forces = copiedForces.ToList<SectionForces3D>();
                    SectionForces3DHelper.SetNormalForce(forces, maxNormalForce);
                    if (forces != null && forces.Any<SectionForces3D>())
                    {
                        if (memberData.DoubleProfile)
                        {
                            // For double profiles the shear components are halved only around the
                            // section-check call and then multiplied back. For example, a Vz of 10
                            // is seen as 5 by CalculateSectionChecks3D and is 10 again afterwards.
                            // Scaling by 2 is exact in floating point, so the restored values
                            // equal the originals unless they overflow or underflow.
                            HalveShearForces(forces);
                        }
                        var checks = calculator.CalculateSectionChecks3D(forces, profile, memberData.Distorsion, memberData.DoubleProfile, true);
                        if (memberData.DoubleProfile)
                        {
                            DoubleShearForces(forces);
                        }
                        // Starts at zero, so a section whose ratio is zero or negative never
                        // raises the maximum.
                        var maxRatio = 0.0;
                        foreach (var force in forces)
                        {
                            // Only the moment magnitudes matter to the resistance and stability
                            // calls, so a hogging and a sagging moment of equal size give the same
                            // ratio.
                            var momentY = Math.Abs(force.My);
                            var momentZ = Math.Abs(force.Mz);
                            var ratio = 0.0;
                            if (purlinStability == StabilityRestriction.Restrained)
                            {
                                // This parameter set is identical for every section in the loop.
                                // It uses the A variant of the eta coefficients and sets no L0
                                // function, unlike the upward branch.
                                var parameters = new ProfileCheckCalculator3.BucklingParameters();
                                parameters.Struts = modeIndex;
                                parameters.Lcrz = new double?(stepValue);
                                parameters.UniversalModuleCase = ClassifyLoadRatio(stabilityLength, bayLength);
                                parameters.BayLength = bayLength;
                                parameters.GetEta = new ProfileCheckCalculator3.BucklingParameters.EtaFunction(DeflectionCheckBase.GetCoefficientsA);
                                parameters.GetKappaRSpecial = new ProfileCheckCalculator3.BucklingParameters.KappaRFunction(DeflectionCheckBase.ComputeRatioFactor);
                                parameters.GetM0fzSpecial = new ProfileCheckCalculator3.BucklingParameters.M0fzFunction(DeflectionCheckBase.ComputeMomentTerm);
                                parameters.GetBetaFireResistance = new ProfileCheckCalculator3.BetaFireResistanceFunc(DeflectionCheckBase.GetFactorTuple);
                                // KLT is fixed at 1.0 for every section in this branch.
                                parameters.KLT = new double?(1.0);
                                // The false argument is the one that differs from the upward
                                // branch, which passes true for this position.
                                ratio = calculator.CalculateCompositeResistance(profile, parameters, axialForce, maxNormalForce, momentY, momentZ, false, null, true, false, ProfileCheckCalculator3.EndCondition.Reduced);
                            }
                            else
                            {
                                // The false argument selects the downward coefficient sets inside
                                // CalculateStabilityRatio, and the 0 is the mode index it uses.
                                ratio = CalculateStabilityRatio(calculator, universalData, memberData, profile, false, 0, stepValue, stabilityLength, maxNormalForce, momentY, momentZ);
                            }
                            // Keeps the worst ratio over all sections. For example, ratios of 0.4,
                            // 0.9 and 0.7 leave maxRatio at 0.9.
                            if (maxRatio < ratio)
                            {
                                maxRatio = ratio;
                            }
                        }
                        // Receives the result, the section checks and the worst stability ratio of
                        // the downward branch.
                        var downIndex = ProfileCheckBase.FindDownIndex(result, checks, maxRatio, null);
                    }
                }
            }
            if (combination.CombinationType == CombinationType.ULS)
            {
                if (this.IsNegativeLoadSituation(combination))
                {
                    var axialForce = upForce;
                    IList<SectionForces3D> forces = null;
                    forces = copiedForces.ToList<SectionForces3D>();
                    SectionForces3DHelper.SetNormalForce(forces, maxNormalForce);
                    if (forces != null && forces.Any<SectionForces3D>())
                    {
                        if (memberData.DoubleProfile)
                        {
                            HalveShearForces(forces);
                        }
                        // The same halve, check and restore sequence as the downward branch,
                        // applied to the new list of this branch.
                        var checks = calculator.CalculateSectionChecks3D(forces, profile, memberData.Distorsion, memberData.DoubleProfile, true);
                        if (memberData.DoubleProfile)
                        {
                            DoubleShearForces(forces);
                        }
                        var maxRatio = 0.0;
                        foreach (var force in forces)
                        {
                            var momentY = Math.Abs(force.My);
                            var momentZ = Math.Abs(force.Mz);
                            var ratio = 0.0;
                            if (purlinStability == StabilityRestriction.Restrained)
                            {
                                var parameters = new ProfileCheckCalculator3.BucklingParameters();
                                parameters.BayLength = bayLength;
                                parameters.Lcrz = new double?(stepValue);
                                parameters.Struts = modeIndex;
                                parameters.UniversalModuleCase = ClassifyLoadRatio(stabilityLength, bayLength);
                                // The upward parameter set differs from the downward one only in
                                // two delegates: it uses the inherited GetCoefficients for eta and
                                // sets GetL0 to DeflectionCheckBase.PassThrough.
                                parameters.GetEta = new ProfileCheckCalculator3.BucklingParameters.EtaFunction(GetCoefficients);
                                parameters.GetKappaRSpecial = new ProfileCheckCalculator3.BucklingParameters.KappaRFunction(DeflectionCheckBase.ComputeRatioFactor);
                                parameters.GetL0 = new ProfileCheckCalculator3.BucklingParameters.L0Function(DeflectionCheckBase.PassThrough);
                                parameters.GetM0fzSpecial = new ProfileCheckCalculator3.BucklingParameters.M0fzFunction(DeflectionCheckBase.ComputeMomentTerm);
                                parameters.GetBetaFireResistance = new ProfileCheckCalculator3.BetaFireResistanceFunc(DeflectionCheckBase.GetFactorTuple);
                                parameters.KLT = new double?(1.0);
                                // The true argument marks the upward case, against false in the
                                // downward branch. The other arguments match the downward call
                                // apart from using upForce as the axial force.
                                ratio = calculator.CalculateCompositeResistance(profile, parameters, axialForce, maxNormalForce, momentY, momentZ, true, null, true, false, ProfileCheckCalculator3.EndCondition.Reduced);
                            }
                            else
                            {
                                // The true argument makes CalculateStabilityRatio build its
                                // coefficient sets for the upward case.
                                ratio = CalculateStabilityRatio(calculator, universalData, memberData, profile, true, 0, stepValue, stabilityLength, maxNormalForce, momentY, momentZ);
                            }
                            if (maxRatio < ratio)
                            {
                                maxRatio = ratio;
                            }
                        }
                        // Receives the same kinds of inputs as FindDownIndex, but with the worst
                        // ratio of the upward branch.
                        var upIndex = ProfileCheckBase.FindUpIndex(result, checks, maxRatio, null);
                    }
                }
            }
            if (combination.CombinationType == CombinationType.SLS)
            {
                // Wz is read from the copies. By this point the copies hold their original shear
                // values and any normal force written by SetNormalForce.
                var maxDeflection = copiedForces.Max((SectionForces3D force) => force.Wz);
                var minDeflection = copiedForces.Min((SectionForces3D force) => force.Wz);
                // Each load situation fills one deflection field. For example, with Wz values of
                // -4, 2 and 7, UDP stores 7 in DeflectionD and WUPL stores -4 in DeflectionU.
                if (combination.LoadSituation == LoadSituationType.UDP)
                {
                    result.DeflectionD = maxDeflection;
                }
                if (combination.LoadSituation == LoadSituationType.WUPL)
                {
                    result.DeflectionU = minDeflection;
                }
                if (combination.LoadSituation == LoadSituationType.LEVER_SLS)
                {
                    // Deflection2 is written only when the universal data's country code matches
                    // the situation: Cz takes the magnitude of the smallest Wz (4 in the example),
                    // and Sk takes the largest (7).
                    if (universalData.CountryCode == CountryCode.Cz)
                    {
                        result.Deflection2 = Math.Abs(minDeflection);
                    }
                }
                if (combination.LoadSituation == LoadSituationType.SKZ1_SLS)
                {
                    if (universalData.CountryCode == CountryCode.Sk)
                    {
                        result.Deflection2 = maxDeflection;
                    }
                }
            }
            return new ProfileResult[] { result };
        }

        /// <summary>
        /// Runs the same two ULS branches as CheckCombinationLoads, but without section checks or
        /// shear scaling, and writes the ratios straight into the result. The step value arrives as
        /// a parameter instead of being derived from a mode index.
        /// </summary>
        internal override ProfileResult[] CalculateUpliftProfileResult(MemberData memberData, ProfileCheckCalculator3 calculator, SectionForces3D[] sectionForces, double downForce, double upForce, double otherForce, CombinationCritical combination, FemResultsForcesAndDeformations femResults, ProfileChars profile, double stepValue, double stabilityLength)
        {
            var copiedForces = new List<SectionForces3D>();
            foreach (var item in sectionForces)
            {
                var copy = new SectionForces3D(item);
                copiedForces.Add(copy);
            }
            var bayLength = MemberDataHelper.GetBayLength(universalData, memberData);
            var characteristic6 = profile.Values[6];
            var characteristic15 = profile.Values[15];
            // The result is created with mode index 0 and a scaled term of 1.0, unlike
            // CheckCombinationLoads, which derives the scaled term from the bay length.
            var result = DeflectionCheckBase.CreateProfileResult(universalData, memberData, profile, 0, characteristic6, characteristic15, 1.0);
            // Mode index 0 is passed as Struts in both restrained branches.
            var modeIndex = 0;
            var purlinStability = memberData.PurlinStability;
            // Throws on empty input, just as in CheckCombinationLoads.
            var maxNormalForce = copiedForces.Max((SectionForces3D force) => force.Nx);
            if (combination.CombinationType == CombinationType.ULS)
            {
                if (this.IsPositiveLoadSituation(combination))
                {
                    var axialForce = downForce;
                    var forces = copiedForces.ToList<SectionForces3D>();
                    SectionForces3DHelper.SetNormalForce(forces, maxNormalForce);
                    if (forces != null && forces.Any<SectionForces3D>())
                    {
                        foreach (var force in forces)
                        {
                            var momentY = Math.Abs(force.My);
                            var momentZ = Math.Abs(force.Mz);
                            var ratio = 0.0;
                            if (purlinStability == StabilityRestriction.Restrained)
                            {
                                var parameters = new ProfileCheckCalculator3.BucklingParameters();
                                parameters.Struts = modeIndex;
                                parameters.UniversalModuleCase = ClassifyLoadRatio(stabilityLength, bayLength);
                                parameters.Lcrz = new double?(stepValue);
                                parameters.BayLength = bayLength;
                                parameters.GetEta = new ProfileCheckCalculator3.BucklingParameters.EtaFunction(DeflectionCheckBase.GetCoefficientsA);
                                parameters.GetKappaRSpecial = new ProfileCheckCalculator3.BucklingParameters.KappaRFunction(DeflectionCheckBase.ComputeRatioFactor);
                                parameters.GetM0fzSpecial = new ProfileCheckCalculator3.BucklingParameters.M0fzFunction(DeflectionCheckBase.ComputeMomentTerm);
                                parameters.GetBetaFireResistance = new ProfileCheckCalculator3.BetaFireResistanceFunc(DeflectionCheckBase.GetFactorTuple);
                                parameters.KLT = new double?(1.0);
                                ratio = calculator.CalculateCompositeResistance(profile, parameters, axialForce, maxNormalForce, momentY, momentZ, false, null, true, false, ProfileCheckCalculator3.EndCondition.Reduced);
                            }
                            else
                            {
                                ratio = CalculateStabilityRatio(calculator, universalData, memberData, profile, false, 0, stepValue, stabilityLength, maxNormalForce, momentY, momentZ);
                            }
                            // Compares against C4D itself rather than against a local maximum
                            // starting at zero. Whatever value CreateProfileResult left in C4D
                            // therefore stays if no section exceeds it.
                            if (result.C4D < ratio)
                            {
                                result.C4D = ratio;
                            }
                        }
                    }
                }
            }
            if (combination.CombinationType == CombinationType.ULS)
            {
                if (this.IsNegativeLoadSituation(combination))
                {
                    var axialForce = upForce;
                    IList<SectionForces3D> forces = null;
                    forces = copiedForces.ToList<SectionForces3D>();
                    SectionForces3DHelper.SetNormalForce(forces, maxNormalForce);
                    if (forces != null && forces.Any<SectionForces3D>())
                    {
                        // The upward branch starts at zero and overwrites C4U afterwards. Any
                        // earlier C4U value is replaced, even when every ratio is lower.
                        var maxRatio = 0.0;
                        foreach (var force in forces)
                        {
                            var momentY = Math.Abs(force.My);
                            var momentZ = Math.Abs(force.Mz);
                            var ratio = 0.0;
                            if (purlinStability == StabilityRestriction.Restrained)
                            {
                                var parameters = new ProfileCheckCalculator3.BucklingParameters();
                                parameters.BayLength = bayLength;
                                parameters.Lcrz = new double?(stepValue);
                                parameters.Struts = modeIndex;
                                parameters.UniversalModuleCase = ClassifyLoadRatio(stabilityLength, bayLength);
                                // The same upward-specific delegates as in CheckCombinationLoads:
                                // the inherited GetCoefficients and the PassThrough L0 function.
                                parameters.GetEta = new ProfileCheckCalculator3.BucklingParameters.EtaFunction(GetCoefficients);
                                parameters.GetKappaRSpecial = new ProfileCheckCalculator3.BucklingParameters.KappaRFunction(DeflectionCheckBase.ComputeRatioFactor);
                                parameters.GetL0 = new ProfileCheckCalculator3.BucklingParameters.L0Function(DeflectionCheckBase.PassThrough);
                                parameters.GetM0fzSpecial = new ProfileCheckCalculator3.BucklingParameters.M0fzFunction(DeflectionCheckBase.ComputeMomentTerm);
                                parameters.GetBetaFireResistance = new ProfileCheckCalculator3.BetaFireResistanceFunc(DeflectionCheckBase.GetFactorTuple);
                                parameters.KLT = new double?(1.0);
                                ratio = calculator.CalculateCompositeResistance(profile, parameters, axialForce, maxNormalForce, momentY, momentZ, true, null, true, false, ProfileCheckCalculator3.EndCondition.Reduced);
                            }
                            else
                            {
                                ratio = CalculateStabilityRatio(calculator, universalData, memberData, profile, true, 0, stepValue, stabilityLength, maxNormalForce, momentY, momentZ);
                            }
                            if (maxRatio < ratio)
                            {
                                maxRatio = ratio;
                            }
                        }
                        // C4U holds the worst upward ratio over all sections. For example, ratios
                        // of 0.3 and 0.55 store 0.55.
                        result.C4U = maxRatio;
                    }
                }
            }
            return new ProfileResult[] { result };
        }

        /// <summary>
        /// Builds coefficient sets for the downward or upward case and describes the lengths and
        /// moments with four StabilityLoadData objects. It runs the biaxial interaction twice and
        /// returns the largest of the four resulting values.
        /// </summary>
        private double CalculateStabilityRatio(ProfileCheckCalculator3 calculator, UniversalData universalData, MemberData memberData, ProfileChars profile, bool negative, int modeIndex, double stepValue, double stabilityLength, double normalForce, double momentY, double momentZ)
        {
            // The bay length is looked up again from the member rather than passed in, so it
            // matches the value the callers computed.
            var bayLength = MemberDataHelper.GetBayLength(universalData, memberData);
            // CompareToLimit weighs the stability length against the bay length to pick the
            // coefficient sets. Each set is then turned into check parameters for this profile,
            // the double-profile flag, the negative flag and the mode index.
            var coefficientSets = DeflectionCheckBase.CalculateProfileResults(DeflectionCheckBase.GetCoefficientSets(CompareToLimit(stabilityLength, bayLength), universalData), profile, memberData.DoubleProfile, universalData.CalculationSettings, negative, new ProfileCheckCalculator3.BetaFireResistanceFunc(DeflectionCheckBase.GetFactorTuple), modeIndex, memberData.Distorsion);
            foreach (var checkParameters in coefficientSets)
            {
                // Every parameter set gets ExLengthForLtb true only when the wall cladding is
                // LiberatedSheeting, and false for any other cladding.
                checkParameters.ExLengthForLtb = universalData.Load.CladdingType == WallCladdingType.LiberatedSheeting;
            }
            // The bay-length data carries My. The step-length data and the bay-length Z data both
            // carry Mz. All of them share Mh0, Mh1 and Ms of 1.0 with MsRelPos 0.5.
            var bayData = new ProfileCheckCalculator3.StabilityLoadData();
            bayData.Lcr = bayLength;
            bayData.Mh0 = 1.0;
            bayData.Mh1 = 1.0;
            bayData.Ms = 1.0;
            bayData.MsRelPos = 0.5;
            bayData.MedMkp = new double?(momentY);
            var stepData = new ProfileCheckCalculator3.StabilityLoadData();
            stepData.Lcr = stepValue;
            stepData.Mh0 = 1.0;
            stepData.Mh1 = 1.0;
            stepData.Ms = 1.0;
            stepData.MsRelPos = 0.5;
            stepData.MedMkp = new double?(momentZ);
            var stepDataAlt = new ProfileCheckCalculator3.StabilityLoadData();
            stepDataAlt.Lcr = stepValue;
            stepDataAlt.Mh0 = 1.0;
            stepDataAlt.Mh1 = 1.0;
            stepDataAlt.Ms = 1.0;
            stepDataAlt.MsRelPos = 0.5;
            stepDataAlt.MedMkp = new double?(momentZ);
            var bayDataZ = new ProfileCheckCalculator3.StabilityLoadData();
            bayDataZ.Lcr = bayLength;
            bayDataZ.Mh0 = 1.0;
            bayDataZ.Mh1 = 1.0;
            bayDataZ.Ms = 1.0;
            bayDataZ.MsRelPos = 0.5;
            bayDataZ.MedMkp = new double?(momentZ);
            // The two calls differ only in which step-length object they receive.
            var interaction = calculator.CalculateMaxBiaxialInteraction(profile, bayData, stepData, bayDataZ, normalForce, coefficientSets);
            var interactionAlt = calculator.CalculateMaxBiaxialInteraction(profile, bayData, stepDataAlt, bayDataZ, normalForce, coefficientSets);
            // Returns the largest of both tuple components from both calls. For example, (0.6,
            // 0.8) and (0.5, 0.7) give 0.8.
            return Pelvilor.Common.Helpers.MathHelper.Max(new double[] { interaction.Item1, interactionAlt.Item1, interaction.Item2, interactionAlt.Item2 });
        }

        /// <summary>
        /// Divides Vy and Vz of every element by two, leaving the forces and moments in the other
        /// directions untouched. It is undone by DoubleShearForces.
        /// </summary>
        private void HalveShearForces(IList<SectionForces3D> forces)
        {
            using (IEnumerator<SectionForces3D> enumerator = forces.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    var force = enumerator.Current;
                    force.Vy /= 2.0;
                    force.Vz /= 2.0;
                }
            }
        }

        /// <summary>
        /// Multiplies Vy and Vz of every element by two. It reverses HalveShearForces when run on
        /// the same list.
        /// </summary>
        private void DoubleShearForces(IList<SectionForces3D> forces)
        {
            using (IEnumerator<SectionForces3D> enumerator = forces.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    var force = enumerator.Current;
                    force.Vy *= 2.0;
                    force.Vz *= 2.0;
                }
            }
        }
    }
}
