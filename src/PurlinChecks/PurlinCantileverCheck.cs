/*
 * Checks one purlin profile against the forces of a cantilever purlin system in two load
 * directions. CheckWithNegativeDeflection handles the downward case and stores its governing
 * forces in DownloadForces. CheckProfile handles uplift and stores them in UpliftForces. Each
 * check first applies a slenderness guard that can end it early, then applies the sandwich-panel
 * settings and runs the section checks. It then takes one of two ratio paths. The
 * composite-resistance path is used for sandwich-panel restraint on spans other than index 0. The
 * interaction-ratio path builds parameter sets from the static coefficient tables, with index 0
 * overridden as the cantilever span. All settings come from the base class's Cantilever; the class
 * keeps no state of its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelvilor.CalcController.Checks;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;
using CI;

namespace PurlinChecks
{
	internal sealed class PurlinCantileverCheck : CantileverCalculatorBase
	{
		internal PurlinCantileverCheck(Pelvilor.DataModel.Purlins.CantileverData cantilever, System.Collections.Generic.IList<Pelvilor.DataModel.Purlins.VariableSpan> spans)
			: base(cantilever, spans)
		{
		}

		protected override Pelvilor.DataModel.TalvedexSystem Section
		{
			get
			{
				return Pelvilor.DataModel.TalvedexSystem.Heb;
			}
		}

		/// <summary>
		/// Downward counterpart of CheckProfile. It differs by the optional shear-capacity step, by
		/// passing a and the negative-deflection flag to the composite calls, and by taking
		/// end-span rows from GetEndSpanFactors. forces must hold at least one entry for Max, and
		/// at least two when the sandwich-panel branch reads forces[1].
		/// </summary>
		protected override Pelvilor.CalcController.Checks.ProfileResult CheckWithNegativeDeflection(ProfileCheckCalculator3 calculator, System.Collections.Generic.IList<Pelvilor.CalcController.Checks.SectionForces> sectionForces, double factor, Pelvilor.DataModel.Profiles.ProfileChars profile, Pelvilor.DataModel.Purlins.VariableSpan span, int divisionCount, Pelvilor.CalcController.Checks.NegativeDeflectionInfo negativeDeflection)
		{
			var forces = sectionForces;
			double length = span.Length;
			Pelvilor.CalcController.Checks.ProfileResult profileResult = CreateProfileResult(profile, divisionCount);
			// The range check uses Cantilever.Lspan for every span, not span.Length. An
			// out-of-range profile gets SetResultsTo10 and returns before any forces are read or
			// DownloadForces is set.
			double height = profile.Values[6];
			if (ProfileCheckBase.IsOutOfRange(Cantilever.Lspan, height, Cantilever.CalculationSettings.SlendernessLimLowerHeb, Cantilever.CalculationSettings.SlendernessLimUpperButt))
			{
				profileResult.SetResultsTo10();
				return profileResult;
			}
			// The axial force maximum is signed, while the moment maximum below is taken by
			// magnitude, so a moment of -40 outranks one of 30.
			double maxNormalForce = forces.Max((Pelvilor.CalcController.Checks.SectionForces force) => force.N);
			double maxMoment = forces.Max((Pelvilor.CalcController.Checks.SectionForces force) => Math.Abs(force.M));
			if (Cantilever.IsNormalForce)
			{
				// This step runs only for systems flagged IsNormalForce. When the profile fails
				// IsWithinShearCapacity, any zero-moment positions are dropped. If no info was
				// passed in, a fresh one is created instead; the reassignment is local to this
				// call and feeds the negative-deflection flag at the composite calls.
				if (!ProfileCheckBase.IsWithinShearCapacity(maxNormalForce, maxMoment, profile, LimitRatio))
				{
					if (negativeDeflection != null)
					{
						negativeDeflection.ZeroMomentPositions = null;
					}
					else
					{
						negativeDeflection = new NegativeDeflectionInfo(0.0, 0.0);
					}
				}
			}
			double dividedLength = DivideBySpanCount(span.Length, divisionCount);
			Pelvilor.DataModel.StabilityRestriction purlinStability = Cantilever.PurlinStability;
			double? a = null;
			double? b = null;
			// ApplySandwichPanel may rewrite purlinStability, a and b through ref. It must run
			// before the branch test below, which reads the updated purlinStability. The downward
			// path consumes only a.
			ApplySandwichPanel(calculator, profile, profileResult, Cantilever.SandwichPanelDataPUR, Cantilever.SandwichPanelDataMW, span.Length, Cantilever.CalculationSettings.Condition_ForSP, false, ref purlinStability, ref a, ref b);
			// Section checks are computed here so that FindDownIndex can compare them against the
			// final ratio.
			IList<Calibration> sectionChecks = calculator.CalculateSectionChecks(forces, profile, CreateSteelModel());
			Pelvilor.CalcController.Checks.SectionForces maxMomentForces = forces.MaxByCustom((Pelvilor.CalcController.Checks.SectionForces force) => Math.Abs(force.M));
			double ratio;
			if (purlinStability == Pelvilor.DataModel.StabilityRestriction.SandwichPanel && span.Index != 0)
			{
				// Takes whichever of the first and third section moments is keyed larger by
				// magnitude, with 0.0 standing in when fewer than three sections exist. For
				// example, M0 = -5 and M2 = 3 are keyed as 5 and 3.
				double moment = new List<double>
				{
					forces[0].M,
					(forces.Count > 2) ? forces[2].M : 0.0
				}.MaxByCustom((double value) => Math.Abs(value));
				ProfileCheckCalculator3.BucklingParameters bucklingParameters = new ProfileCheckCalculator3.BucklingParameters
				{
					DivisionCount = divisionCount,
					Length = length,
					Eta = PurlinCheck.GetBaseCoefficients,
					KappaR = PurlinCheck.ApplyCoefficient,
					M0fz = PurlinCheck.CalculateMomentCoefficient,
					Distortion = Cantilever.CalculationSettings.Distorsion,
					Beta = GetCoefficientTriple
				};
				// endBay is true for every span index except 2, so the same buckling parameters are
				// evaluated with a different end flag for the span with index 2.
				bool endBay = span.Index != 2;
				double standardRatio = calculator.CalculateCompositeResistanceDetailed(profile, bucklingParameters, factor, maxNormalForce, moment, false, endBay, a, ProfileCheckCalculator3.EndCondition.Standard, negativeDeflection?.IsNegativeDeflection ?? false, false);
				// The second evaluation uses the middle section's moment with the Reduced end
				// condition, reusing the same bucklingParameters.
				moment = forces[1].M;
				double reducedRatio = calculator.CalculateCompositeResistanceDetailed(profile, bucklingParameters, factor, maxNormalForce, moment, false, endBay, a, ProfileCheckCalculator3.EndCondition.Reduced, negativeDeflection?.IsNegativeDeflection ?? false, false);
				// The governing ratio is the worse of the two end conditions; for example, 0.82
				// and 0.95 give 0.95.
				ratio = Math.Max(standardRatio, reducedRatio);
			}
			else
			{
				ProfileCheckCalculator3.CheckParameters[] parameterSets;
				// Indexes 0 and 1 use end-span factor rows, and index 2 and above use interior
				// rows. Index 0 always reaches this branch, because the sandwich-panel branch
				// excludes it.
				if (span.Index < 2)
				{
					parameterSets = PurlinReportBase.ConvertRows(GetEndSpanFactors(divisionCount, Cantilever.CalculationSettings), profile, Cantilever.CalculationSettings, false, GetCoefficientTriple, divisionCount).ToArray();
					if (span.Index == 0)
					{
						// Every row of the cantilever span is overridden in place, whatever
						// ConvertRows produced.
						foreach (ProfileCheckCalculator3.CheckParameters parameters in parameterSets)
						{
							parameters.TorsionFactor = 1.0;
							// Torsion stays at 1.0 unless the command-line flag is set and
							// CantileverTorsion is off.
							if (HasCommandLineFlag && !Cantilever.CalculationSettings.CantileverTorsion)
							{
								parameters.TorsionFactor = 0.0;
							}
							parameters.Psi = 0.0;
							// Custom C values apply only with the command-line flag.
							// GetEndSpanFactors checks CustomMcrCoef without that flag, so the
							// rows can carry settings values that are replaced here by the fixed
							// triple.
							if (HasCommandLineFlag && Cantilever.CalculationSettings.CustomMcrCoef)
							{
								parameters.C1 = Cantilever.CalculationSettings.C1c;
								parameters.C2 = Cantilever.CalculationSettings.C2c;
								parameters.C3 = Cantilever.CalculationSettings.C3c;
							}
							else
							{
								parameters.C1 = 2.544;
								parameters.C2 = 0.206;
								parameters.C3 = 1.0;
							}
							if (Cantilever.CantStabilityRestriction == Pelvilor.DataModel.Purlins.CantileverStabilityRestriction.NotRestrained)
							{
								parameters.RotationalRestraint = 0.0;
							}
							if (Cantilever.CantStabilityRestriction == Pelvilor.DataModel.Purlins.CantileverStabilityRestriction.NotRestrained)
							{
								parameters.Kz = 2.0;
								parameters.Kw = 2.0;
							}
							else
							{
								parameters.Kz = 1.0;
								// Defaults are assigned before the manual override below; swapping
								// the order would let the defaults overwrite manual Kz and Kw.
								parameters.Kw = LimitRatio;
							}
							if (HasCommandLineFlag && Cantilever.CalculationSettings.ManualInputKzKw)
							{
								parameters.Kz = Cantilever.CalculationSettings.Kz;
								parameters.Kw = Cantilever.CalculationSettings.Kw;
							}
							if (Cantilever.CantStabilityRestriction == Pelvilor.DataModel.Purlins.CantileverStabilityRestriction.Flexible)
							{
								// Only Flexible restraint sets this factor; other restrictions
								// keep the value produced by ConvertRows.
								parameters.EffectiveLengthFactor = 0.8;
							}
						}
					}
				}
				else
				{
					parameterSets = PurlinReportBase.ConvertRows(GetInteriorSpanFactors(divisionCount, Cantilever.CalculationSettings), profile, Cantilever.CalculationSettings, false, GetCoefficientTriple, divisionCount).ToArray();
				}
				// span.Length is passed in two positions, and dividedLength is used only by this
				// path.
				ratio = calculator.CalculateMaxInteractionRatio(profile, span.Length, dividedLength, span.Length, maxNormalForce, maxMomentForces.M, parameterSets);
			}
			int index = ProfileCheckBase.FindDownIndex(profileResult, sectionChecks, ratio, null);
			// A negative index from FindDownIndex falls back to the forces with the largest
			// absolute moment.
			profileResult.DownloadForces = ((index < 0) ? maxMomentForces : forces[index]);
			return profileResult;
		}

		/// <summary>
		/// Uplift counterpart of CheckWithNegativeDeflection. It has no IsNormalForce shear step,
		/// passes true where the downward method passes false, and uses b rather than a. The
		/// negative-deflection flag is always false. End-span rows come from
		/// PurlinCheck.GetSameSpanEndSets, and the governing forces go to UpliftForces through
		/// FindUpIndex.
		/// </summary>
		protected override Pelvilor.CalcController.Checks.ProfileResult CheckProfile(ProfileCheckCalculator3 calculator, System.Collections.Generic.IList<Pelvilor.CalcController.Checks.SectionForces> sectionForces, double factor, Pelvilor.DataModel.Profiles.ProfileChars profile, Pelvilor.DataModel.Purlins.VariableSpan span, int divisionCount)
		{
			var forces = sectionForces;
			double length = span.Length;
			Pelvilor.CalcController.Checks.ProfileResult profileResult = CreateProfileResult(profile, divisionCount);
			double height = profile.Values[6];
			if (ProfileCheckBase.IsOutOfRange(Cantilever.Lspan, height, Cantilever.CalculationSettings.SlendernessLimLowerHeb, Cantilever.CalculationSettings.SlendernessLimUpperButt))
			{
				profileResult.SetResultsTo10();
				return profileResult;
			}
			double dividedLength = DivideBySpanCount(span.Length, divisionCount);
			Pelvilor.DataModel.StabilityRestriction purlinStability = Cantilever.PurlinStability;
			double? a = null;
			double? b = null;
			ApplySandwichPanel(calculator, profile, profileResult, Cantilever.SandwichPanelDataPUR, Cantilever.SandwichPanelDataMW, span.Length, Cantilever.CalculationSettings.Condition_ForSP, false, ref purlinStability, ref a, ref b);
			IList<Calibration> sectionChecks = calculator.CalculateSectionChecks(forces, profile, CreateSteelModel());
			double maxNormalForce = forces.Max((Pelvilor.CalcController.Checks.SectionForces force) => force.N);
			Pelvilor.CalcController.Checks.SectionForces maxMomentForces = forces.MaxByCustom((Pelvilor.CalcController.Checks.SectionForces force) => Math.Abs(force.M));
			double ratio;
			if (purlinStability == Pelvilor.DataModel.StabilityRestriction.SandwichPanel && span.Index != 0)
			{
				double moment = new List<double>
				{
					forces[0].M,
					(forces.Count > 2) ? forces[2].M : 0.0
				}.MaxByCustom((double value) => Math.Abs(value));
				// Unlike the downward parameters, this set also supplies L0, and its Eta comes
				// from GetLtbCoefficients.
				ProfileCheckCalculator3.BucklingParameters bucklingParameters = new ProfileCheckCalculator3.BucklingParameters
				{
					DivisionCount = divisionCount,
					Length = length,
					Eta = PurlinCheck.GetLtbCoefficients,
					KappaR = PurlinCheck.ApplyCoefficient,
					L0 = PurlinCheck.GetSectionFactor,
					M0fz = PurlinCheck.CalculateMomentCoefficient,
					Distortion = Cantilever.CalculationSettings.Distorsion,
					Beta = GetCoefficientTriple
				};
				// As in the downward check, only span index 2 evaluates with endBay false.
				bool endBay = span.Index != 2;
				double standardRatio = calculator.CalculateCompositeResistanceDetailed(profile, bucklingParameters, factor, maxNormalForce, moment, true, endBay, b, ProfileCheckCalculator3.EndCondition.Standard, false, false);
				moment = forces[1].M;
				double reducedRatio = calculator.CalculateCompositeResistanceDetailed(profile, bucklingParameters, factor, maxNormalForce, moment, true, endBay, b, ProfileCheckCalculator3.EndCondition.Reduced, false, false);
				ratio = Math.Max(standardRatio, reducedRatio);
			}
			else
			{
				ProfileCheckCalculator3.CheckParameters[] parameterSets;
				if (span.Index < 2)
				{
					parameterSets = PurlinReportBase.ConvertRows(PurlinCheck.GetSameSpanEndSets(divisionCount, Cantilever.CalculationSettings), profile, Cantilever.CalculationSettings, true, GetCoefficientTriple, divisionCount).ToArray();
					if (span.Index == 0)
					{
						foreach (ProfileCheckCalculator3.CheckParameters parameters in parameterSets)
						{
							parameters.TorsionFactor = 1.0;
							if (HasCommandLineFlag && !Cantilever.CalculationSettings.CantileverTorsion)
							{
								parameters.TorsionFactor = 0.0;
							}
							parameters.Psi = 0.0;
							if (HasCommandLineFlag && Cantilever.CalculationSettings.CustomMcrCoef)
							{
								parameters.C1 = Cantilever.CalculationSettings.C1c;
								parameters.C2 = Cantilever.CalculationSettings.C2c;
								parameters.C3 = Cantilever.CalculationSettings.C3c;
							}
							else
							{
								parameters.C1 = 2.544;
								parameters.C2 = 0.206;
								parameters.C3 = 1.0;
							}
							if (Cantilever.CantStabilityRestriction == Pelvilor.DataModel.Purlins.CantileverStabilityRestriction.NotRestrained)
							{
								parameters.RotationalRestraint = 0.0;
							}
							if (Cantilever.CantStabilityRestriction == Pelvilor.DataModel.Purlins.CantileverStabilityRestriction.NotRestrained)
							{
								parameters.Kz = 2.0;
								parameters.Kw = 2.0;
							}
							else
							{
								parameters.Kz = 1.0;
								parameters.Kw = LimitRatio;
							}
							if (HasCommandLineFlag && Cantilever.CalculationSettings.ManualInputKzKw)
							{
								parameters.Kz = Cantilever.CalculationSettings.Kz;
								parameters.Kw = Cantilever.CalculationSettings.Kw;
							}
							if (Cantilever.CantStabilityRestriction == Pelvilor.DataModel.Purlins.CantileverStabilityRestriction.Flexible)
							{
								parameters.EffectiveLengthFactor = 0.8;
							}
						}
					}
				}
				else
				{
					parameterSets = PurlinReportBase.ConvertRows(GetInteriorSpanFactors(divisionCount, Cantilever.CalculationSettings), profile, Cantilever.CalculationSettings, true, GetCoefficientTriple, divisionCount).ToArray();
				}
				// The ratio comes from the same interaction call as the downward check, fed by
				// uplift rows.
				ratio = calculator.CalculateMaxInteractionRatio(profile, span.Length, dividedLength, span.Length, maxNormalForce, maxMomentForces.M, parameterSets);
			}
			// A negative index again falls back to the forces with the largest absolute moment.
			int index = ProfileCheckBase.FindUpIndex(profileResult, sectionChecks, ratio, null);
			profileResult.UpliftForces = ((index < 0) ? maxMomentForces : forces[index]);
			return profileResult;
		}

		/// <summary>
		/// Only divisionCount affects the result; isEndSpan, isUplift and value are ignored. Zero
		/// gives (1.42, 1.42, 0.0), and every other count, negative included, gives (1.11, 1.42,
		/// 0.0).
		/// </summary>
		internal static (double, double, double) GetCoefficientTriple(int divisionCount, bool isEndSpan, bool isUplift, double value)
		{
			switch (divisionCount)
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
		/// With CustomMcrCoef set, this returns one row of the settings' end-span values, whatever
		/// divisionCount is. Counts 0 to 4 each give two fixed rows. Any other count, negative
		/// included, gives a single row of 1.0 values.
		/// </summary>
		internal static IEnumerable<PurlinReportBase.LoadSet> GetEndSpanFactors(int divisionCount, Pelvilor.DataModel.Purlins.SameSpanDataCalculationSettings settings)
		{
			if (settings.CustomMcrCoef)
			{
				return new PurlinReportBase.LoadSet[1]
				{
					new PurlinReportBase.LoadSet(settings.C1e, settings.C2e, settings.C3e, settings.Psie)
				};
			}
			switch (divisionCount)
			{
			case 0:
				return new PurlinReportBase.LoadSet[2]
				{
					new PurlinReportBase.LoadSet(1.229, 0.695, 1.0, 0.0),
					new PurlinReportBase.LoadSet(1.193, 0.641, 1.0, 0.0)
				};
			case 1:
				return new PurlinReportBase.LoadSet[2]
				{
					new PurlinReportBase.LoadSet(1.11, 0.326, 1.0, 0.0),
					new PurlinReportBase.LoadSet(1.187, 0.425, 1.0, -0.96)
				};
			case 2:
				return new PurlinReportBase.LoadSet[2]
				{
					new PurlinReportBase.LoadSet(1.085, 0.282, 1.0, 0.65),
					new PurlinReportBase.LoadSet(1.185, 0.469, 1.0, -0.63)
				};
			case 3:
				return new PurlinReportBase.LoadSet[2]
				{
					new PurlinReportBase.LoadSet(1.095, 0.303, 1.0, 0.36),
					new PurlinReportBase.LoadSet(1.187, 0.552, 1.0, -0.34)
				};
			case 4:
				return new PurlinReportBase.LoadSet[2]
				{
					new PurlinReportBase.LoadSet(1.082, 0.275, 1.0, 0.8),
					new PurlinReportBase.LoadSet(1.193, 0.641, 1.0, -0.13)
				};
			default:
				return new PurlinReportBase.LoadSet[1]
				{
					new PurlinReportBase.LoadSet(1.0, 1.0, 1.0, 1.0)
				};
			}
		}

		/// <summary>
		/// Follows the same structure as GetEndSpanFactors, but uses the settings' interior values
		/// and its own fixed rows. For count 1, the two rows are identical, so that case evaluates
		/// the same parameters twice.
		/// </summary>
		internal static IEnumerable<PurlinReportBase.LoadSet> GetInteriorSpanFactors(int divisionCount, Pelvilor.DataModel.Purlins.SameSpanDataCalculationSettings settings)
		{
			if (settings.CustomMcrCoef)
			{
				return new PurlinReportBase.LoadSet[1]
				{
					new PurlinReportBase.LoadSet(settings.C1i, settings.C2i, settings.C3i, settings.Psii)
				};
			}
			switch (divisionCount)
			{
			case 0:
				return new PurlinReportBase.LoadSet[2]
				{
					new PurlinReportBase.LoadSet(1.232, 0.986, 1.0, 1.0),
					new PurlinReportBase.LoadSet(1.164, 0.539, 1.0, 1.0)
				};
			case 1:
				return new PurlinReportBase.LoadSet[2]
				{
					new PurlinReportBase.LoadSet(1.159, 0.433, 1.0, -1.0),
					new PurlinReportBase.LoadSet(1.159, 0.433, 1.0, -1.0)
				};
			case 2:
				return new PurlinReportBase.LoadSet[2]
				{
					new PurlinReportBase.LoadSet(1.093, 0.316, 1.0, 1.0),
					new PurlinReportBase.LoadSet(1.159, 0.461, 1.0, -0.78)
				};
			case 3:
				return new PurlinReportBase.LoadSet[2]
				{
					new PurlinReportBase.LoadSet(1.095, 0.319, 1.0, 0.5),
					new PurlinReportBase.LoadSet(1.162, 0.509, 1.0, -0.5)
				};
			case 4:
				return new PurlinReportBase.LoadSet[2]
				{
					new PurlinReportBase.LoadSet(1.09, 0.305, 1.0, 1.0),
					new PurlinReportBase.LoadSet(1.164, 0.535, 1.0, -0.28)
				};
			default:
				return new PurlinReportBase.LoadSet[1]
				{
					new PurlinReportBase.LoadSet(1.0, 1.0, 1.0, 1.0)
				};
			}
		}

		/// <summary>
		/// Multiplies the bay count by the sum of the cantilever and span lengths and by
		/// profile.Values[15]. For example, 3 bays with Lcant 1.5 and Lspan 6 give 3 × 7.5 = 22.5
		/// times that value.
		/// </summary>
		protected override double CalculateWeight(Pelvilor.DataModel.Profiles.ProfileChars profile)
		{
			return Cantilever.BaysCount * (Cantilever.Lcant + Cantilever.Lspan) * profile.Values[15];
		}
	}
}
