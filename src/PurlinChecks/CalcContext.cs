/*
 * Runs purlin checks for one load combination and returns the outcome as a one-element
 * ProfileResult array. Analysis forces are copied into SectionForces objects. For ULS
 * combinations, the load situation selects a positive or a negative path. Each path runs section
 * checks and then either a restrained buckling resistance or an interaction ratio, and records the
 * governing values. For SLS combinations, only extreme deflections are stored.
 * CalculateUpliftProfileResult repeats the ULS paths without section checks and writes the single
 * stability ratio straight into C4D or C4U. FindCriticalResultIndex spreads per-section check
 * maxima into the C1D to C7D fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelvilor.DataModel.Universal;
using Pelvilor.DataModel.Purlins;
using Pelvilor.CalcController.Checks;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel;
using CountryCode = Pelvilor.DataModel.CountryCode;
using CI;
namespace PurlinChecks
{
  /// <summary>
  /// Relies on state and helpers from DeflectionCheckBase, such as universalData, LimitRatio and
  /// the coefficient and factor methods passed into the calculator as delegates.
  /// </summary>
  internal class CalcContext : DeflectionCheckBase
  {
    internal CalcContext(UniversalData universalData, CountryCode countryCode) : base(universalData, countryCode)
    {
    }

    /// <summary>
    /// Only one of the ULS or SLS blocks can run, because each tests combCrit.CombinationType
    /// against a different value. Parameters that no block reads have no effect on the result.
    /// </summary>
    internal virtual ProfileResult[] CheckCombinationLoads(MemberData purlinData, ProfileCheckCalculator3 calculator, SectionForces3D[] forces, double nUpliftMax, double nPressDeflectionMax, double nSuctionDeflectionMax, CombinationCritical combCrit, FemResultsForcesAndDeformations supportForces, ProfileChars profileChars, int solutionMethod, double nUpliftEldevia)
    {

      List<SectionForces> forcesChecked = new List<SectionForces>();
      foreach (var force in forces)
      {
        // Maps the 3D forces onto the in-plane fields: My to M, Nx to N, Vz to V, Pz to P and Wz
        // to w. SectionId is carried over here so results can refer back to sections.
        forcesChecked.Add(new SectionForces() { IsEndBay = force.IsEndBay, SectionId = force.SectionId, IsLapSection = force.IsLapSection, M = force.My, N = force.Nx, V = force.Vz, P = force.Pz, w = force.Wz });
      }

      var bayLength = MemberDataHelper.GetBayLength(universalData, purlinData);

      // The entries at indices 6 and 15 of profileChars.Values are passed on under these names;
      // their meaning is fixed by how ProfileChars is filled.
      var topFlangeWidth = profileChars.Values[6];
      var height = profileChars.Values[15];
      // lD goes only into CreateProfileResult. stepValue below becomes Lcrz for the buckling
      // checks and the second length for the interaction ratio.
      double lD = ComputeScaledTerm(height, bayLength, 1);
      var profileResult = CreateProfileResult(universalData, purlinData, profileChars, solutionMethod, topFlangeWidth, height, lD);
      double stepValue = ComputeStepValue(bayLength, solutionMethod);

      StabilityRestriction stability = purlinData.PurlinStability;
      double normalForce = purlinData.NormalForce;
      // Fire situations drop the member's normal force, so the capacity test below is skipped and
      // the checks see zero axial load.
      if (combCrit.LoadSituation.IsFire())
        normalForce = 0;

      if (combCrit.CombinationType == CombinationType.ULS)
      {
        if (IsPositiveLoadSituation(combCrit))
        {
          double nMax = nUpliftMax;
          // ToList copies the list but not the SectionForces objects. Changes made through
          // forcesForCheck, such as halving V, also show in forcesChecked.
          IList<SectionForces> forcesForCheck = forcesChecked.ToList();
          SectionForcesHelper.SetNormalForce(forcesForCheck, normalForce);

          if (forcesForCheck != null && forcesForCheck.Any())
          {
            // The governing moment is the largest magnitude over all sections. For example, M
            // values 4, -7 and 2 give 7.
            double criticalMoment = forcesForCheck.Max(m => Math.Abs(m.M));
            bool cilindricalBending = false;
            // The capacity test runs only with a nonzero normal force. If it fails, the calculator
            // is told to use cylindrical bending.
            if (!normalForce.Equals(0))
            {
              if (!ProfileCheckBase.IsWithinShearCapacity(normalForce, criticalMoment, profileChars, LimitRatio))
                cilindricalBending = true;
            }

            if (purlinData.DoubleProfile)
            {
              // For a double profile, each profile takes half the shear, so V is halved only
              // around the section checks. It is doubled straight after, which restores the shared
              // objects exactly, because halving and doubling a double is lossless in normal
              // ranges.
              DividForceByTwo(forcesForCheck);
            }
            var checkResults = calculator.CalculateSectionChecks(forcesForCheck, profileChars, CreateCalcFlags(purlinData.DoubleProfile, purlinData.Distorsion));

            if (purlinData.DoubleProfile)
            {
              MultipleForceByTwo(forcesForCheck);
            }

            double result;

            // Restrained purlins use the detailed composite resistance with buckling parameters.
            // All others use the maximum interaction ratio built from coefficient sets.
            if (stability == StabilityRestriction.Restrained)
            {
              var bucklingParameters = new ProfileCheckCalculator3.BucklingParameters
              {
                Struts = solutionMethod,
                Lcrz = stepValue,
                UniversalModuleCase = ClassifyLoadRatio(nUpliftEldevia, bayLength),
                BayLength = bayLength,
                Eta = GetCoefficientsA,
                GetKappaRSpecial = ComputeRatioFactor,
                GetM0fzSpecial = ComputeMomentTerm,
                Distorsion = purlinData.Distorsion,
                BetaFireResistance = GetFactorTuple
              };
              // The false here, and the false passed to CalculateProfileResults in the other
              // branch, are what separate this path from the negative one, which passes true.
              result = calculator.CalculateCompositeResistanceDetailed(profileChars, bucklingParameters, nMax, normalForce, criticalMoment, false, true, null, ProfileCheckCalculator3.EndCondition.Reduced, false, cilindricalBending);
            }
            else
            {
              var checkParameters = CalculateProfileResults(GetCoefficientSets(CompareToLimit(nUpliftEldevia, bayLength), universalData), profileChars, purlinData.DoubleProfile, universalData.CalculationSettings, false, GetFactorTuple, solutionMethod, purlinData.Distorsion);
              result = calculator.CalculateMaxInteractionRatio(profileChars, bayLength, stepValue, bayLength, normalForce, criticalMoment, checkParameters);
            }
            // Spreads the section-check maxima into C1D to C7D and puts the stability ratio into
            // C4D. The returned index is not used here.
            FindCriticalResultIndex(profileResult, checkResults, result);
          }
        }
        else if (IsNegativeLoadSituation(combCrit))
        {
          // This path uses nPressDeflectionMax as the limit and, in the restrained case,
          // GetCoefficients with L0 set, where the positive path uses GetCoefficientsA.
          double nMax = nPressDeflectionMax;
          IList<SectionForces> forcesForCheck = forcesChecked.ToList();
          SectionForcesHelper.SetNormalForce(forcesForCheck, normalForce);

          if (forcesForCheck != null && forcesForCheck.Any())
          {
            // Unlike the positive path, V stays halved through every check below. It is restored
            // only at the end, even when the deflection test skips the checks.
            if (purlinData.DoubleProfile)
            {
              DividForceByTwo(forcesForCheck);
            }

            // The negative checks run only if some section has w below a small tolerance, so
            // values such as -1e-12 count as zero.
            if (forcesForCheck.Min(m => m.w) < -1e-09)
            {
              var checkResults = calculator.CalculateSectionChecks(forcesForCheck, profileChars, CreateCalcFlags(purlinData.DoubleProfile, purlinData.Distorsion));
              // Only sagging-sign moments govern here. For example, M values 4, -7 and 2 give 7,
              // while 4 and 2 give 0, which leaves the capacity test to run with a zero moment.
              var negativeForces = forcesForCheck.Where(m => m.M < 0);
              double criticalMoment = 0;
              if (negativeForces.Any())
              {
                criticalMoment = negativeForces.Max(m => Math.Abs(m.M));
              }

              double result;
              bool cilindricalBending = false;
              if (!normalForce.Equals(0))
              {
                if (!ProfileCheckBase.IsWithinShearCapacity(normalForce, criticalMoment, profileChars, LimitRatio))
                  cilindricalBending = true;
              }

              if (stability == StabilityRestriction.Restrained)
              {
                var bucklingParameters = new ProfileCheckCalculator3.BucklingParameters
                {
                  BayLength = bayLength,
                  Lcrz = stepValue,
                  Struts = solutionMethod,
                  UniversalModuleCase = ClassifyLoadRatio(nUpliftEldevia, bayLength),
                  Eta = GetCoefficients,
                  GetKappaRSpecial = ComputeRatioFactor,
                  L0 = PassThrough,
                  GetM0fzSpecial = ComputeMomentTerm,
                  Distorsion = purlinData.Distorsion,
                  BetaFireResistance = GetFactorTuple
                };
                result = calculator.CalculateCompositeResistanceDetailed(profileChars, bucklingParameters, nMax, normalForce, criticalMoment, true, true, null, ProfileCheckCalculator3.EndCondition.Reduced, false, cilindricalBending);
              }
              else
              {
                var checkParameters = CalculateProfileResults(GetCoefficientSets(CompareToLimit(nUpliftEldevia, bayLength), universalData), profileChars, purlinData.DoubleProfile, universalData.CalculationSettings, true, GetFactorTuple, solutionMethod, purlinData.Distorsion);
                result = calculator.CalculateMaxInteractionRatio(profileChars, bayLength, stepValue, bayLength, normalForce, criticalMoment, checkParameters);
              }
              // Records into the up-direction result fields through ProfileCheckBase instead of
              // FindCriticalResultIndex.
              ProfileCheckBase.FindUpIndex(profileResult, checkResults, result);
            }

            if (purlinData.DoubleProfile)
            {
              MultipleForceByTwo(forcesForCheck);
            }
          }
        }
      }
      // Max and Min throw on an empty sequence, so forces must not be empty for SLS combinations.
      // For example, w values -3, 1 and 5 give 5 for UDP and DeflectionU -3 for WUPL. They give
      // Deflection2 3 for LEVER_SLS in SK, and 5 for SKZ1_SLS in HR.
      if (combCrit.CombinationType == CombinationType.SLS)
      {
        var maxDeflection = forcesChecked.Max(m => m.w);
        var minDeflection = forcesChecked.Min(m => m.w);

        if (combCrit.LoadSituation == LoadSituationType.UDP)
        {
          profileResult.DeflectionD = maxDeflection;
        }

        if (combCrit.LoadSituation == LoadSituationType.WUPL)
        {
          profileResult.DeflectionU = minDeflection;
        }
        if (combCrit.LoadSituation == LoadSituationType.LEVER_SLS)
        {
          // For LEVER_SLS, a deflection is stored only for SK; other countries leave Deflection2
          // as CreateProfileResult set it.
          if (universalData.CountryCode == CountryCode.SK)
          {
            profileResult.Deflection2 = Math.Abs(minDeflection);
          }
        }
        if (combCrit.LoadSituation == LoadSituationType.SKZ1_SLS && universalData.CountryCode == CountryCode.HR)
        {
          profileResult.Deflection2 = maxDeflection;
        }
      }
      return new ProfileResult[] { profileResult };
    }
    /// <summary>
    /// Starts from ShearCheckParameters.Default so that every other flag keeps its default, and
    /// overrides only the two member options.
    /// </summary>
    protected ProfileCheckCalculator3.ShearCheckParameters CreateCalcFlags(bool doubleProfile, bool distorsion)
    {
      var parameters = ProfileCheckCalculator3.ShearCheckParameters.Default;
      parameters.DoubleProfile = doubleProfile;
      parameters.Distorsion = distorsion;
      return parameters;
    }
    /// <summary>
    /// WUPL and LEVER count as negative. This set and the positive set share no member, so the
    /// order of the if and else-if above does not matter. Any other situation skips the ULS checks
    /// entirely.
    /// </summary>
    protected bool IsNegativeLoadSituation(CombinationCritical designCombination)
    {
      if (designCombination.LoadSituation == LoadSituationType.WUPL || designCombination.LoadSituation == LoadSituationType.LEVER)
      {
        return true;
      }
      return false;
    }
    /// <summary>
    /// UDP, SKZ1, SKZ2 and FC1 make up the positive set for a combination.
    /// </summary>
    protected bool IsPositiveLoadSituation(CombinationCritical designCombination)
    {
      if (designCombination.LoadSituation == LoadSituationType.UDP || designCombination.LoadSituation == LoadSituationType.SKZ1 || designCombination.LoadSituation == LoadSituationType.SKZ2 || designCombination.LoadSituation == LoadSituationType.FC1)
      {
        return true;
      }
      return false;
    }
    /// <summary>
    /// This overload reads LoadSituationTypeUls from FEM results, where LIVE2 takes the place of
    /// WUPL in the negative set.
    /// </summary>
    protected bool IsNegativeLoadSituation(FemResultsForcesAndDeformations designCombination)
    {
      if (designCombination.LoadSituationTypeUls == LoadSituationType.LIVE2 || designCombination.LoadSituationTypeUls == LoadSituationType.LEVER)
      {
        return true;
      }
      return false;
    }
    /// <summary>
    /// The FEM-result positive set uses LIVE1 where the combination set uses UDP; it shares no
    /// member with the negative set above.
    /// </summary>
    protected static bool IsPositiveLoadSituation(FemResultsForcesAndDeformations designCombination)
    {
      if (designCombination.LoadSituationTypeUls == LoadSituationType.LIVE1 || designCombination.LoadSituationTypeUls == LoadSituationType.SKZ1 || designCombination.LoadSituationTypeUls == LoadSituationType.SKZ2 || designCombination.LoadSituationTypeUls == LoadSituationType.FC1)
      {
        return true;
      }
      return false;
    }
    /// <summary>
    /// Takes stepValue from the caller instead of deriving it from the bay length, and skips both
    /// the section checks and the shear halving. Only the stability ratio is produced, and SLS
    /// combinations return the profile result unchanged.
    /// </summary>
    internal virtual ProfileResult[] CalculateUpliftProfileResult(MemberData purlinData, ProfileCheckCalculator3 calculator, SectionForces3D[] forces, double nUpliftMax, double nPressDeflectionMax, double nSuctionDeflectionMax, CombinationCritical combCrit, FemResultsForcesAndDeformations supportForces, ProfileChars profileChars, double stepValue, double nUpliftEldevia)
    {

      List<SectionForces> forcesChecked = new List<SectionForces>();
      foreach (var force in forces)
      {
        // SectionId is not copied here, which fits the absence of section checks in this method.
        forcesChecked.Add(new SectionForces() { IsEndBay = force.IsEndBay, IsLapSection = force.IsLapSection, M = force.My, N = force.Nx, V = force.Vz, P = force.Pz, w = force.Wz });
      }

      var bayLength = MemberDataHelper.GetBayLength(universalData, purlinData);

      var topFlangeWidth = profileChars.Values[6];
      var height = profileChars.Values[15];

      // Solution method 0 and an lD of 1 are passed in place of the values CheckCombinationLoads
      // derives.
      ProfileResult profileResult = CreateProfileResult(universalData, purlinData, profileChars, 0, topFlangeWidth, height, 1);
      // With solutionMethod fixed at 0, Struts and the coefficient calculation always see 0 in
      // this method.
      int solutionMethod = 0;
      StabilityRestriction stability = purlinData.PurlinStability;
      double normalForce = purlinData.NormalForce;
      if (combCrit.LoadSituation.IsFire())
        normalForce = 0;

      if (combCrit.CombinationType == CombinationType.ULS)
      {
        if (IsPositiveLoadSituation(combCrit))
        {
          double nMax = nUpliftMax;
          IList<SectionForces> forcesForCheck = forcesChecked.ToList();
          SectionForcesHelper.SetNormalForce(forcesForCheck, normalForce);

          if (forcesForCheck != null)
          {
            if (forcesForCheck.Any())
            {
              double criticalMoment = forcesForCheck.Max(m => Math.Abs(m.M));
              bool cilindricalBending = false;
              if (!normalForce.Equals(0))
              {
                if (!ProfileCheckBase.IsWithinShearCapacity(normalForce, criticalMoment, profileChars, LimitRatio))
                  cilindricalBending = true;
              }

              double result;
              if (stability == StabilityRestriction.Restrained)
              {
                var bucklingParameters = new ProfileCheckCalculator3.BucklingParameters
                {
                  Struts = solutionMethod,
                  UniversalModuleCase = ClassifyLoadRatio(nUpliftEldevia, bayLength),
                  Lcrz = stepValue,
                  BayLength = bayLength,
                  Eta = GetCoefficientsA,
                  GetKappaRSpecial = ComputeRatioFactor,
                  GetM0fzSpecial = ComputeMomentTerm,
                  BetaFireResistance = GetFactorTuple
                };
                result = calculator.CalculateCompositeResistanceDetailed(profileChars, bucklingParameters, nMax, normalForce, criticalMoment, false, true, null, ProfileCheckCalculator3.EndCondition.Reduced, false, cilindricalBending);
              }
              else
              {
                var checkParameters = CalculateProfileResults(GetCoefficientSets(CompareToLimit(nUpliftEldevia, bayLength), universalData), profileChars, purlinData.DoubleProfile, universalData.CalculationSettings, false, GetFactorTuple, solutionMethod, purlinData.Distorsion);
                result = calculator.CalculateMaxInteractionRatio(profileChars, bayLength, stepValue, bayLength, normalForce, criticalMoment, checkParameters);
              }

              // The positive ratio goes straight into C4D, the same field FindCriticalResultIndex
              // fills from checkValue.
              profileResult.C4D = result;
            }
          }
        }
        else if (IsNegativeLoadSituation(combCrit))
        {
          double nMax = nPressDeflectionMax;
          IList<SectionForces> forcesForCheck = forcesChecked.ToList();
          SectionForcesHelper.SetNormalForce(forcesForCheck, normalForce);

          if (forcesForCheck != null)
          {
            if (forcesForCheck.Any())
            {
              // The same tolerance as in CheckCombinationLoads decides whether any section is
              // deflecting negatively enough to check.
              if (forcesForCheck.Min(m => m.w) < -1e-09)
              {
                var negativeForces = forcesForCheck.Where(m => m.M < 0);
                double criticalMoment = 0;
                if (negativeForces.Any())
                {
                  criticalMoment = negativeForces.Max(m => Math.Abs(m.M));
                }

                double result;
                bool cilindricalBending = false;
                if (!normalForce.Equals(0) && !ProfileCheckBase.IsWithinShearCapacity(normalForce, criticalMoment, profileChars, LimitRatio))
                {
                  cilindricalBending = true;
                }

                if (stability == StabilityRestriction.Restrained)
                {
                  var bucklingParameters = new ProfileCheckCalculator3.BucklingParameters
                  {
                    BayLength = bayLength,
                    Lcrz = stepValue,
                    Struts = solutionMethod,
                    UniversalModuleCase = ClassifyLoadRatio(nUpliftEldevia, bayLength),
                    Eta = GetCoefficients,
                    GetKappaRSpecial = ComputeRatioFactor,
                    L0 = PassThrough,
                    GetM0fzSpecial = ComputeMomentTerm,
                    BetaFireResistance = GetFactorTuple
                  };
                  result = calculator.CalculateCompositeResistanceDetailed(profileChars, bucklingParameters, nMax, normalForce, criticalMoment, true, true, null, ProfileCheckCalculator3.EndCondition.Reduced, false, cilindricalBending);
                }
                else
                {
                  var checkParameters = CalculateProfileResults(GetCoefficientSets(CompareToLimit(nUpliftEldevia, bayLength), universalData), profileChars, purlinData.DoubleProfile, universalData.CalculationSettings, true, GetFactorTuple, solutionMethod, purlinData.Distorsion);
                  result = calculator.CalculateMaxInteractionRatio(profileChars, bayLength, stepValue, bayLength, normalForce, criticalMoment, checkParameters);
                }

                // The negative ratio goes into C4U. If no section passes the deflection test, C4U
                // keeps the value from CreateProfileResult.
                profileResult.C4U = result;
              }
            }
          }
        }
      }
      return new ProfileResult[] { profileResult };
    }


    /// <summary>
    /// Returns the position in checkResults of the check row that produced result.UpliftCheck, or
    /// -1 if the stability ratio matches it or no row does.
    /// </summary>
    internal static int FindCriticalResultIndex(ProfileResult result, IList<Calibration> checkResults, double checkValue, int[] numberOfQuality = null)
    {
      IList<Calibration> extremsGetResult;
      // numberOfQuality lists indexes into checkResults to keep. Maxima are then taken only over
      // those rows, but the returned index still refers to the full list.
      if (numberOfQuality == null)
        extremsGetResult = checkResults;
      else
        extremsGetResult = checkResults.Where((m, i) => numberOfQuality.Contains(i)).ToArray();

      // One row per quantity is chosen by its maximum, so the six entries may repeat the same row.
      Calibration[] extremForces = new Calibration[]
          {
              extremsGetResult.MaxByCustom(m => m.Weight),
              extremsGetResult.MaxByCustom(m => m.Offset),
              extremsGetResult.MaxByCustom(m => m.Scale),
              extremsGetResult.MaxByCustom(m => m.Bias),
              extremsGetResult.MaxByCustom(m => m.Tolerance),
              extremsGetResult.MaxByCustom(m => m.Limit)
          };

      double[] results = new double[6];

      result.C1D = results[0] = extremForces[0].Weight;
      result.C2D = results[1] = extremForces[1].Offset;
      result.C3D = results[2] = extremForces[2].Scale;
      // Slot four holds the stability ratio, so results keeps only the six section-check values
      // and their positions map one-to-one onto extremForces.
      result.C4D = checkValue;
      result.C5D = results[3] = extremForces[3].Bias;
      result.C6D = results[4] = extremForces[4].Tolerance;
      result.C7D = results[5] = extremForces[5].Limit;

      // An exact match with checkValue means the stability check governs, and no section row is
      // reported.
      if (result.UpliftCheck == checkValue)
        return -1;

      // For example, with results 0.3, 0.5, 0.2, 0.1, 0.4, 0.2 and UpliftCheck 0.5, the index is
      // 1. That selects the row with the largest Offset.
      var indexExtrem = results.FirstIndexOf(m => m == result.UpliftCheck);

      if (indexExtrem >= 0)
      {
        var extrem = extremForces[indexExtrem];
        // The row is found again by Equals in the unfiltered list, so the returned index refers to
        // checkResults and not to the filtered rows.
        return checkResults.FirstIndexOf(m => m.Equals(extrem));
      }
      return -1;
    }

    /// <summary>
    /// Halves V in place on the shared SectionForces objects. Every caller pairs it with
    /// MultipleForceByTwo to undo the change.
    /// </summary>
    private void DividForceByTwo(IList<SectionForces> forces)
    {
      foreach (var force in forces)
      {
        force.V /= 2;
      }
    }

    /// <summary>
    /// Doubles V in place, reversing DividForceByTwo on the same objects.
    /// </summary>
    private void MultipleForceByTwo(IList<SectionForces> forces)
    {
      foreach (var force in forces)
      {
        force.V *= 2;
      }
    }

  }
}
