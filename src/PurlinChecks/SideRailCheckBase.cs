/*
 * Holds shared rails data and helper calculations for side-rail profile checks, and zeroes the
 * rails' normal force when that force is disabled. Subclasses supply the factors, the cladding
 * system and the result calculation, and can combine their base factor with profile
 * characteristics and the calculator's modulus E.
 */
using Pelvilor.CalcController.Checks;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.SideRails;

namespace PurlinChecks
{
	internal abstract class SideRailCheckBase : ProfileCheckBase
	{
		protected readonly SideRailsData2 railsData;

		protected abstract double BaseFactor { get; }

		protected abstract double SecondaryFactor { get; }

		protected abstract TalvedexSystem CladdingSystem { get; }

		protected SideRailCheckBase(SideRailsData2 i_railsData, IProfiles i_profiles)
			: base(i_profiles)
		{
			railsData = i_railsData;
			if (!railsData.IsNormalForceEnabled)
			{
				railsData.NormalForce = 0.0;
			}
		}

		internal abstract ProfileResult[] CalculateResults(ProfileCheckCalculator3 calculator, InputParams params_safe_zone, InputParams params_mps, ProfileChars prof_char, int colorIndex);

		protected static string SelectLimitText(double bodyTh, double H)
		{
			// A body thickness just above 0.3 (with a small tolerance) or H above 2.5 selects text
			// 2918; for example, bodyTh 0.3 with H 2.5 gives text 4159.
			if (bodyTh > 0.300001 || H > 2.5)
			{
				return TextResources.GetText(2918);
			}
			return TextResources.GetText(4159);
		}

		protected static double CalculateCladdingFactor(WallCladdingType mps_approach, InputParams params_approach, ProfileChars prof_char)
		{
			// The down-load combination wins over uplift, and with neither combination the factor
			// is 0.0.
			if (params_approach.CombinationCriticalDownLoad != null)
			{
				// Self-bearing cladding always yields a zero factor, even when wind moments are present.
				if (mps_approach != WallCladdingType.SelfBearing)
				{
					return InputParamsFactory.Compute(params_approach.CombinationCriticalDownLoad, params_approach.Qdd, prof_char);
				}
				return 0.0;
			}
			if (params_approach.CombinationCriticalUplift != null)
			{
				if (mps_approach != WallCladdingType.SelfBearing)
				{
					return InputParamsFactory.Compute(params_approach.CombinationCriticalUplift, params_approach.Qdd, prof_char);
				}
				return 0.0;
			}
			return 0.0;
		}

		protected double CalculateLoadFactor(ProfileCheckCalculator3 calculator, ProfileChars prof_char)
		{
			double baseFactor = BaseFactor;
			double factor;
			// With distortion enabled the height term becomes the developed height (Lh) in place of h.
			if (!railsData.CalculationSettings.Distorsion)
			{
				factor = prof_char[ProfileChar.h];
			}
			else
			{
				factor = prof_char[ProfileChar.Lh];
			}
			// Evaluates left to right: for example, base 2, height 100, It 50, St 10 and E 4 give
			// 2*100/50*10/4 = 10.
			return baseFactor * factor / prof_char[ProfileChar.It] * prof_char[ProfileChar.St] / calculator.E;
		}
	}
}
