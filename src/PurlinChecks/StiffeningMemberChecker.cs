/*
 * Checks a single profile section for a stiffening member spanning the bay length. CheckProfile
 * derives the forces with CreateTriangularForces from the load in the input parameters. It then
 * runs the calculator's section checks and its composite buckling resistance, and records weight
 * and deflection limits in one ProfileResult. During the buckling step the calculator calls back
 * into this class through delegates that pick coefficients, reduction factors, end moments and
 * partial factors by material type. The profile values array is shared with the caller and is
 * halved at index 11 for a while when the profile is double.
 */
namespace PurlinChecks;

using System;
using System.Collections.Generic;
using System.Linq;
using Pelvilor.CalcController.Checks;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Universal;

internal class StiffeningMemberChecker : ProfileCheckBase, IDisposable
{
    /// <summary>
    /// Set at construction; read for the bay length, the double-profile flag and the calculation
    /// settings.
    /// </summary>
    protected readonly StiffeningMemberData MemberData;
    internal StiffeningMemberChecker(StiffeningMemberData memberData, CountryCode countryCode)
        : base(ProfilesZ.GetInstance(countryCode))
    {
        this.MemberData = memberData;
    }

    /// <summary>
    /// Builds two sections. The support at x = 0 carries shear load·length/2 and moment
    /// load·length²/88. The midpoint carries moment -load·length²/8.8 and no shear. Example: load 2
    /// and length 6 give shear 6, support moment 72/88 ≈ 0.82 and midpoint moment -72/8.8 ≈ -8.18.
    /// </summary>
    internal static IList<SectionForces> CreateTriangularForces(double load, double length, double normalForce = 0)
    {
        SectionForces[] sectionForces = new SectionForces[2];

        double v = load * length / 2;
        var e = 1d / 88 * load * length * length;
        // leftmost section is a support
        sectionForces[0] = new SectionForces(0, false, true, e, v, v, normalForce)
        {
            IsSupportSection = true
        };

        var m = -1d / 8.8 * load * length * length;
        sectionForces[1] = new SectionForces(length / 2, false, true, m, 0, 0, normalForce);
	    return sectionForces;
    }
    /// <summary>
    /// Same layout as the triangular case, but with no support moment and a midpoint moment of
    /// -load·length²/8; load 2 and length 6 give shear 6 and moment -9.
    /// </summary>
    internal static IList<SectionForces> CreateUniformForces(double load, double length, double normalForce = 0)
    {
        SectionForces[] sectionForces = new SectionForces[2];

        double v = load * length / 2;
        var e = 0;
        // leftmost section is a support
        sectionForces[0] = new SectionForces(0, false, true, e, v, v, normalForce)
        {
            IsSupportSection = true
        };

        var m = -1d / 8 * load * length * length;
        sectionForces[1] = new SectionForces(length / 2, false, true, m, 0, 0, normalForce);
        return sectionForces;
    }
    /// <summary>
    /// Unit weight times length, e.g. unit weight 5 over length 6 gives 30.
    /// </summary>
    internal static double ComputeTotalWeight(double unitWeight, double length)
    {
        return length * unitWeight ;
    }
    /// <summary>
    /// Creates the profile result.
    /// </summary>
    /// <param name="memberData">The stiffening member data.</param>
    /// <param name="profileChar">The profile Char.</param>
    /// <param name="count">The count.</param>
    /// <param name="height">The height.</param>
    /// <param name="unitWeight">The unit weight.</param>
    /// <param name="totalWeight">The total weight.</param>
    /// <returns> ProfileResult </returns>
    protected static ProfileResult CreateProfileResult(StiffeningMemberData memberData, ProfileChars profileChar, int count, double height, double unitWeight, double totalWeight)
    {
        // All three deflection limits equal the bay length itself, so a bay of 6000 gives 6000 for
        // each.
        double bayLenth = memberData.BayLength;
        return new ProfileResult
        {
            Profile = profileChar.Name,
            ProfileType = profileChar.Type,
            Name = profileChar.Name,
            ProfileHeight = height,
            UnitWeight = unitWeight,
            StrutsCount = count,
            TotalWeight = totalWeight,
            LimitDeflectionD = bayLenth / 1d,
            LimitDeflectionU = bayLenth / 1d,
            LimitDeflection2 = bayLenth / 1d,
            StrutsType = string.Empty
        };
    }
    /// <summary>
    /// Checks the profile of the stiffening member.
    /// </summary>
    /// <param name="calculator">The calculator.</param>
    /// <param name="inputParams">The input parameters.</param>
    /// <param name="femResults">The FEM results.</param>
    /// <param name="profileChar">Cross Section Characteristics</param>
    /// <param name="count">The struts count.</param>
    /// <returns>ProfileResult array</returns>
   internal Pelvilor.CalcController.Checks.ProfileResult[] CheckProfile(ProfileCheckCalculator3 calculator, Pelvilor.CalcController.Checks.InputParams inputParams, Pelvilor.CalcController.Checks.FemResultsForcesAndDeformations femResults, Pelvilor.DataModel.Profiles.ProfileChars profileChar, int count)
    {
        // Index 6 of the profile values is reported as the height, and index 15 as the unit weight
        // that the total weight is built from.
        double bayLenth = MemberData.BayLength;
        double kc = profileChar.Values[6];
        double sumWeight = profileChar.Values[15];
        double totalWeight = ComputeTotalWeight(sumWeight, bayLenth);
        ProfileResult profileResult = CreateProfileResult(MemberData, profileChar, count, kc, sumWeight, totalWeight);

        double length = ProfileCheckCalculator3.DivideByCount(MemberData.BayLength, count, null);

        double load = InputParamsFactory.GetLoad(inputParams, profileChar);

        IList<SectionForces> sectionForces = null;
        double normalForce = inputParams.NormalForce;
        // Forces are built over the whole bay length, and the helper then applies the input normal
        // force to the sections.
        sectionForces = SectionForcesHelper.SetNormalForce(CreateTriangularForces(load, bayLenth), normalForce);

        // If no sections come back, the checks are skipped and the result keeps only the profile,
        // weight and limit fields set above.
        if (sectionForces != null)
        {
            if (sectionForces.Any())
            {
                bool isShearCombCheckOut = false;

                // For double profiles, the value at index 11 and the support shear are halved only
                // for the section checks and restored right after. This lets the resistance
                // calculation below, and the caller's shared profile array, see the full values
                // again.
                if (MemberData.DoubleProfile)
                {
                    profileChar.Values[11] = profileChar.Values[11] / 2;
                    sectionForces[0].V = sectionForces[0].V / 2;
                }
                IList<Calibration> calibrations = calculator.CalculateSectionChecks(sectionForces, profileChar, null);
                if (MemberData.DoubleProfile)
                {
                    profileChar.Values[11] = profileChar.Values[11] * 2;
                    sectionForces[0].V = sectionForces[0].V * 2;
                }
                // Largest moment magnitude over the sections; in the triangular example above,
                // |-8.18| exceeds 0.82, giving 8.18.
                double max = sectionForces.Max(forces => Math.Abs(forces.M));
                ProfileCheckCalculator3.BucklingParameters bucklingParameters = new ProfileCheckCalculator3.BucklingParameters();
                bucklingParameters.Struts = count;
                bucklingParameters.BayLength = bayLenth;
                // These delegates let the calculator look up this class's material-type tables
                // during the buckling check.
                bucklingParameters.GetEta = new ProfileCheckCalculator3.BucklingParameters.EtaFunction(GetReductionCoefficients);
                bucklingParameters.GetKappaR = new ProfileCheckCalculator3.BucklingParameters.KappaRFunction(GetReductionFactor);
                bucklingParameters.GetM0fz = new ProfileCheckCalculator3.BucklingParameters.M0fzFunction(GetEndMoment);
                bucklingParameters.GetBetaFireResistance = new ProfileCheckCalculator3.BetaFireResistanceFunc(GetPartialFactors);
                double resistance;
                var parameters = bucklingParameters;
                // The composite resistance uses the full load, the normal force and the peak
                // moment, with standard end conditions.
                resistance = calculator.CalculateCompositeResistanceDetailed(profileChar, parameters, load, normalForce, max, false, true, null, ProfileCheckCalculator3.EndCondition.Standard, false, isShearCombCheckOut);
                int g = FindDownIndex(profileResult, calibrations, resistance, null);
            }
        }
        return new ProfileResult[] { profileResult };
    }

    /// <summary>
    /// Returns a triple selected by material type. The first factor is 1.3, 1.6, 1.11, 1.28 and
    /// 1.11 for types 0 to 4, and 1 for any other type. The second is 1.3 and the third is 0 in
    /// every case.
    /// </summary>
    internal static (double, double, double) GetPartialFactors(int materialType, bool firstOption, bool secondOption, double value)
    {
        switch (materialType)
        {
            case 0:
                return (1.3, 1.3, 0);
            case 1:
                return (1.6, 1.3, 0);
            case 2:
                return (1.11, 1.3, 0);
            case 3:
                return (1.28, 1.3, 0);
            case 4:
                return (1.11, 1.3, 0);
            default:
                return (1, 1.3, 0);
        }
    }

    /// <summary>
    /// Gives four coefficients per material type; types 0, 1 and 2 have their own sets, and any
    /// other value, negatives included, falls to the default set.
    /// </summary>
    internal static double[] GetReductionCoefficients(int materialType, bool option)
    {
        double[] x = new double[4];
        switch (materialType)
        {
            case 0:
                x[0] = 0.414;
                x[1] = 1.72;
                x[2] = 1.11;
                x[3] = -0.178;
                break;
            case 1:
                x[0] = 0.515;
                x[1] = 1.26;
                x[2] = 0.868;
                x[3] = -0.242;
                break;
            case 2:
                x[0] = 0.596;
                x[1] = 2.33;
                x[2] = 1.15;
                x[3] = -0.192;
                break;
            default:
                x[0] = 0.694;
                x[1] = 5.45;
                x[2] = 1.27;
                x[3] = -0.168;
                break;
        }

        return x;
    }

    /// <summary>
    /// Starts from GetDefaultCoefficients and, when IsEta is set, replaces only the first
    /// coefficient with the configured Eta entry for this material type. Eta must therefore have an
    /// entry at that index. The defaults are a fresh array on each call, so the override does not
    /// carry into later calls.
    /// </summary>
    private double[] GetEtaCoefficients(int materialType, bool option)
    {
        double[] x = GetDefaultCoefficients(materialType, option);
        // if used, overrides eta in above methods
        if (MemberData.CalculationSettings.IsEta)
        {
            x[0] = MemberData.CalculationSettings.Eta[materialType];
        }

        return x;
    }

    /// <summary>
    /// Types 0 and 1 have their own sets; every other type, negatives included, uses the last set.
    /// </summary>
    internal static double[] GetDefaultCoefficients(int materialType, bool option)
    {
       
        double[] x = new double[4];

        switch (materialType)
        {
            case 0:
                x[0] = 0.72;
                x[1] = 5.45;
                x[2] = 1.27;
                x[3] = -0.168;
                break;
            case 1:

                x[0] = 0.74;
                x[1] = 6.75;
                x[2] = 1.49;
                x[3] = -0.155;
                break;
            default:
                x[0] = 0.85;
                x[1] = 8.55;
                x[2] = 2.18;
                x[3] = -0.111;

                break;
        }


        return x;
    }

    /// <summary>
    /// Scales the input by 1000, then takes a ratio (1 + a·v)/(1 + b·v) with constants chosen by
    /// type; types 2 and 4 share one formula. Example: type 0 with 0.002 gives v = 2 and (1 -
    /// 0.045)/(1 + 2.026) ≈ 0.316. Types outside 0 to 4 throw NotImplementedException.
    /// </summary>
    internal static double GetReductionFactor(double value, int materialType, bool option)
    {
        value *= 1000;
        switch (materialType)
        {
            case 0:
                return (1 - 0.0225 * value) / (1 + 1.013 * value);
            case 1:
                return (1 + 0.0314 * value) / (1 + 0.396 * value);
            case 2:
            case 4:
                return (1 - 0.0125 * value) / (1 + 0.198 * value);
            case 3:
                {
                    return (1 + 0.0178 * value) / (1 + 0.191 * value);
                }
            default:
                throw new NotImplementedException("Couldn't calculate alpha for material type " + materialType);
        }
    }

    internal static double IdentityFactor(double length, bool option)
    {
        return length;
    }

    /// <summary>
    /// Returns -load·length²/k, where k is 8 for types 0 and 1, 24 for types 2 and 4, and 12 for
    /// types 3 and 5. Load 2 and length 6 give -9, -3 and -6. Any other type throws
    /// NotImplementedException.
    /// </summary>
    internal static double GetEndMoment(double load, double length, int materialType, bool option)
    {
        switch (materialType)
        {
            case 0:
            case 1:
                return -1f/8 * load * length * length;
            case 2:
            case 4:
                return -1.0 / 24 * load * length * length;
            case 3:
            case 5:
	            return -1d / 12 * load * length * length;
            default:
                throw new NotImplementedException("Couldn't calculate alpha for material type " + materialType);
        }
    }
    /// <summary>
    /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
    /// </summary>
    public void Dispose()
    {
    }
}
