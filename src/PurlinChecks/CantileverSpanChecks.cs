/*
 * Checks cantilever purlin profiles of the Selsalix system one span at a time and gives each
 * profile a mass for the whole run. GetSectionForces turns cached FEM results into SectionForces,
 * halving them for profiles marked '+'. The two check methods then run the same sequence on those
 * forces: a slenderness range test, ApplySandwichPanel, section checks, and a stability ratio.
 * CheckWithNegativeDeflection stores its governing forces in DownloadForces, and CheckProfile
 * stores its in UpliftForces. The stability ratio comes from composite resistance at the start and
 * end moments, or from an interaction check fed by the coefficient tables at the bottom of the
 * class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI;
using Pelvilor.CalcController;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Purlins;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;

namespace PurlinChecks
{
	/// <summary>
	/// Base-class hooks specialised for the cantilever layout; the static helpers are exposed so
	/// they can be passed as delegates or reused elsewhere.
	/// </summary>
	internal sealed class CantileverSpanChecks : CantileverCalculatorBase
	{
		internal CantileverSpanChecks(CantileverData cantilever, IList<VariableSpan> spans) : base(cantilever, spans)
		{
		}

		protected override TalvedexSystem Section
		{
			get
			{
				return TalvedexSystem.Selsalix;
			}
		}

		/// <summary>
		/// Check that records DownloadForces; it adds the normal-force capacity test and the
		/// negative-deflection flag, and it passes ef_U and false where CheckProfile passes ef_L
		/// and true.
		/// </summary>
		protected override ProfileResult CheckWithNegativeDeflection(ProfileCheckCalculator3 controller, IList<SectionForces> sectionForces, double webBearingResistance, ProfileChars profile, VariableSpan span, int i, NegativeDeflectionInfo negativeDeflection)
		{
			IList<SectionForces> forces = sectionForces;
			double length = span.Length;
			ProfileResult profileResult = this.CreateProfileResult(profile, i);
			// Values[6] is what this check passes to the slenderness test as the profile height.
			double height = profile.Values[6];
			bool outOfRange = ProfileCheckBase.IsOutOfRange(Cantilever.Lspan, height, Cantilever.CalculationSettings.SlendernessLimLowerSelsalix, Cantilever.CalculationSettings.SlendernessLimUpperButt);
			// A profile outside the slenderness limits gets its results set by SetResultsTo10 and
			// returns without DownloadForces being assigned.
			if (outOfRange)
			{
				profileResult.SetResultsTo10();
				return profileResult;
			}

			// N is maximised with its sign while M is maximised by magnitude; on an empty force
			// list Enumerable.Max throws InvalidOperationException.
			double maxNormalForce = forces.Max((SectionForces _) => _.N);

			double maxMoment = forces.Max((SectionForces _) => Math.Abs(_.M));
			if (Cantilever.IsNormalForce)
			{
				// If the profile fails the capacity test, the zero-moment positions are discarded,
				// or a (0, 0) info is created; the new instance only lives in this call because
				// the parameter is not passed by ref.
				bool withinCapacity = ProfileCheckBase.IsWithinShearCapacity(maxNormalForce, maxMoment, profile, LimitRatio);
				if (!withinCapacity)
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

			// Used only by the interaction-ratio branch below.
			double elementLength = CantileverCalculatorBase.DivideBySpanCount(span.Length, i);
			StabilityRestriction purlinStability = Cantilever.PurlinStability;
			// Both stay null unless ApplySandwichPanel fills them through ref.
			double? ef_U = null;
			double? ef_L = null;

			// Must run before the branch test because it can change purlinStability through ref,
			// which decides which stability path is taken.
			ApplySandwichPanel(controller, profile, profileResult, Cantilever.SandwichPanelDataPUR, Cantilever.SandwichPanelDataMW, span.Length, Cantilever.CalculationSettings.Condition_ForSP, false, ref purlinStability, ref ef_U, ref ef_L);
			IList<Calibration> varCoefs = controller.CalculateSectionChecks(forces, profile, CreateSteelModel());
			// Largest-magnitude entry, used both as the interaction moment and as the fallback
			// governing forces.
			SectionForces maxMomentForces = forces.MaxByCustom((SectionForces _) => Math.Abs(_.M));
			double ratio;

			// Composite-resistance path for spans other than index 0 when no stability restraint
			// remains after the sandwich-panel step.
			if (purlinStability == 0 && span.Index != 0)
			{
				// Picks whichever of M at points 0 and 2 has the larger magnitude and keeps its
				// sign, for example -3.0 and 2.5 give -3.0; with two or fewer points the second
				// candidate is 0. At least two points are required because forces[1] is read
				// below.
				double startValue = new List<double>
				{
					forces[0].M,
					(forces.Count <= 2) ? 0.0 : forces[2].M
				}.MaxByCustom((double _) => Math.Abs(_));
				ProfileCheckCalculator3.BucklingParameters input = new ProfileCheckCalculator3.BucklingParameters();
				input.Index = i;
				input.Lef = length;
				input.Eta = ElongationCalculator.GetSectionCoefficients;
				input.KappaR = ElongationCalculator.CalculateCapacity;
				input.M0fz = ElongationCalculator.CalculateUniformMoment;
				input.Psi = Cantilever.CalculationSettings.Distorsion;
				input.Beta = GetSafetyFactors;
				ProfileCheckCalculator3.BucklingParameters sectionInfo = input;
				double webBearingResistance2 = webBearingResistance;
				// Only span index 2 is evaluated with startBased false.
				bool startBased = span.Index != 2;
				// The start and end calls differ only in the moment and the end condition; the
				// worse of the two becomes the ratio.
				double startRatio = controller.CalculateCompositeResistanceDetailed(profile, sectionInfo, webBearingResistance2, maxNormalForce, startValue, false, startBased, ef_U, ProfileCheckCalculator3.EndCondition.Standard, negativeDeflection?.IsNegativeDeflection ?? false, false);
				startValue = forces[1].M;
				double endRatio = controller.CalculateCompositeResistanceDetailed(profile, sectionInfo, webBearingResistance2, maxNormalForce, startValue, false, startBased, ef_U, ProfileCheckCalculator3.EndCondition.Reduced, negativeDeflection?.IsNegativeDeflection ?? false, false);
				ratio = Math.Max(startRatio, endRatio);
			}
			else
			{
				ProfileCheckCalculator3.CheckParameters[] up;
				// Spans 0 and 1 use the elastic coefficient table and later spans use the
				// inelastic one.
				if (span.Index < 2)
				{
					up = PurlinReportBase.ConvertRows(GetElasticCoefficients(i, Cantilever.CalculationSettings), profile, Cantilever.CalculationSettings, false, GetSafetyFactors, i).ToArray();
					// Span 0 is the cantilever itself, so each row built from the table is
					// overwritten with cantilever-specific values. CheckParameters must be a class
					// for these assignments in foreach to compile, so the changes stay in up.
					if (span.Index == 0)
					{
						foreach (ProfileCheckCalculator3.CheckParameters parameters in up)
						{
							// Psi is forced to 1, or to 0 when the command-line flag is set and
							// cantilever torsion is off, replacing any psi from the table.
							parameters.Psi = 1.0;
							if (HasCommandLineFlag)
							{
								if (!Cantilever.CalculationSettings.CantileverTorsion)
								{
									parameters.Psi = 0.0;
								}
							}
							parameters.k = 0.0;
							// Custom C1c to C3c apply only when both the flag and CustomMcrCoef
							// are set; otherwise fixed defaults are used.
							if (HasCommandLineFlag && Cantilever.CalculationSettings.CustomMcrCoef)
							{
								parameters.c_1 = Cantilever.CalculationSettings.C1c;
								parameters.c_2 = Cantilever.CalculationSettings.C2c;
								parameters.c_3 = Cantilever.CalculationSettings.C3c;
							}
							else
							{
								parameters.c_1 = 2.544;
								parameters.c_2 = 0.206;
								parameters.c_3 = 1.0;
							}
							if (Cantilever.CantStabilityRestriction == CantileverStabilityRestriction.NotRestrained)
							{
								parameters.ky = 0.0;
							}
							// NotRestrained gives Kz = Kw = 2, any other restriction gives Kz = 1
							// and Kw = LimitRatio, and flag plus ManualInputKzKw overrides both.
							if (Cantilever.CantStabilityRestriction == CantileverStabilityRestriction.NotRestrained)
							{
								parameters.Kz = 2.0;
								parameters.Kw = 2.0;
							}
							else
							{
								parameters.Kz = 1.0;
								parameters.Kw = LimitRatio;
							}
							if (HasCommandLineFlag)
							{
								if (Cantilever.CalculationSettings.ManualInputKzKw)
								{
									parameters.Kz = Cantilever.CalculationSettings.Kz;
									parameters.Kw = Cantilever.CalculationSettings.Kw;
								}
							}
							// Only the Flexible restriction sets n; other cases keep whatever
							// ConvertRows produced.
							if (Cantilever.CantStabilityRestriction == CantileverStabilityRestriction.Flexible)
							{
								parameters.n = 0.8;
							}
						}
					}
				}
				else
				{
					up = PurlinReportBase.ConvertRows(GetInelasticCoefficients(i, Cantilever.CalculationSettings), profile, Cantilever.CalculationSettings, false, GetSafetyFactors, i).ToArray();
				}
				// Returns the largest interaction ratio over all rows in up.
				ratio = controller.CalculateMaxInteractionRatio(profile, span.Length, elementLength, span.Length, maxNormalForce, maxMomentForces.M, up);
			}

			// A negative index means no governing section was found, so the largest-moment forces
			// are stored instead.
			int governingIndex = ProfileCheckBase.FindDownIndex(profileResult, varCoefs, ratio, null);
			profileResult.DownloadForces = ((governingIndex >= 0) ? forces[governingIndex] : maxMomentForces);
			return profileResult;
		}

		/// <summary>
		/// Check that records UpliftForces; unlike the download check it has no normal-force
		/// capacity test and passes no negative-deflection flag.
		/// </summary>
		protected override ProfileResult CheckProfile(ProfileCheckCalculator3 controller, IList<SectionForces> sectionForces, double webBearingResistance, ProfileChars profile, VariableSpan span, int i)
		{
			IList<SectionForces> forces = sectionForces;
			double length = span.Length;
			ProfileResult profileResult = this.CreateProfileResult(profile, i);
			double height = profile.Values[6];
			bool outOfRange = ProfileCheckBase.IsOutOfRange(Cantilever.Lspan, height, Cantilever.CalculationSettings.SlendernessLimLowerSelsalix, Cantilever.CalculationSettings.SlendernessLimUpperButt);
			if (outOfRange)
			{
				profileResult.SetResultsTo10();
				return profileResult;
			}

			double elementLength = CantileverCalculatorBase.DivideBySpanCount(span.Length, i);
			StabilityRestriction purlinStability = Cantilever.PurlinStability;
			double? ef_U = null;
			double? ef_L = null;
			ApplySandwichPanel(controller, profile, profileResult, Cantilever.SandwichPanelDataPUR, Cantilever.SandwichPanelDataMW, span.Length, Cantilever.CalculationSettings.Condition_ForSP, false, ref purlinStability, ref ef_U, ref ef_L);
			IList<Calibration> varCoefs = controller.CalculateSectionChecks(forces, profile, CreateSteelModel());
			// Despite the name, this is the algebraic maximum of N, the same value the download
			// check uses.
			double negativeMaxforce = forces.Max((SectionForces _) => _.N);
			SectionForces maxMomentForces = forces.MaxByCustom((SectionForces _) => Math.Abs(_.M));
			double ratio;
			if (purlinStability == 0 && span.Index != 0)
			{
				double startValue = new List<double>
				{
					forces[0].M,
					(forces.Count <= 2) ? 0.0 : forces[2].M
				}.MaxByCustom((double _) => Math.Abs(_));
				ProfileCheckCalculator3.BucklingParameters input = new ProfileCheckCalculator3.BucklingParameters();
				input.Index = i;
				input.Lef = length;
				// Uses base coefficients and adds the L0 bracing factor, which the download check
				// does not set.
				input.Eta = ElongationCalculator.GetBaseCoefficients;
				input.KappaR = ElongationCalculator.CalculateCapacity;
				input.L0 = ElongationCalculator.ApplyBracingFactor;
				input.M0fz = ElongationCalculator.CalculateUniformMoment;
				input.Psi = Cantilever.CalculationSettings.Distorsion;
				input.Beta = GetSafetyFactors;
				ProfileCheckCalculator3.BucklingParameters sectionInfo = input;
				double webBearingResistance2 = webBearingResistance;
				bool startBased = span.Index != 2;
				// Passes true and ef_L, the lower-flange counterpart of the download check's false
				// and ef_U.
				double startRatio = controller.CalculateCompositeResistanceDetailed(profile, sectionInfo, webBearingResistance2, negativeMaxforce, startValue, true, startBased, ef_L, ProfileCheckCalculator3.EndCondition.Standard, false, false);
				startValue = forces[1].M;
				double endRatio = controller.CalculateCompositeResistanceDetailed(profile, sectionInfo, webBearingResistance2, negativeMaxforce, startValue, true, startBased, ef_L, ProfileCheckCalculator3.EndCondition.Reduced, false, false);
				ratio = Math.Max(startRatio, endRatio);
			}
			else
			{
				ProfileCheckCalculator3.CheckParameters[] up;
				if (span.Index < 2)
				{
					up = PurlinReportBase.ConvertRows(GetElasticCoefficients(i, Cantilever.CalculationSettings), profile, Cantilever.CalculationSettings, true, GetSafetyFactors, i).ToArray();
					if (span.Index == 0)
					{
						foreach (ProfileCheckCalculator3.CheckParameters parameters in up)
						{
							parameters.Psi = 1.0;
							if (HasCommandLineFlag)
							{
								if (!Cantilever.CalculationSettings.CantileverTorsion)
								{
									parameters.Psi = 0.0;
								}
							}
							parameters.k = 0.0;
							if (HasCommandLineFlag && Cantilever.CalculationSettings.CustomMcrCoef)
							{
								parameters.c_1 = Cantilever.CalculationSettings.C1c;
								parameters.c_2 = Cantilever.CalculationSettings.C2c;
								parameters.c_3 = Cantilever.CalculationSettings.C3c;
							}
							else
							{
								parameters.c_1 = 2.544;
								parameters.c_2 = 0.206;
								parameters.c_3 = 1.0;
							}
							if (Cantilever.CantStabilityRestriction == CantileverStabilityRestriction.NotRestrained)
							{
								parameters.ky = 0.0;
							}
							if (Cantilever.CantStabilityRestriction == CantileverStabilityRestriction.NotRestrained)
							{
								parameters.Kz = 2.0;
								parameters.Kw = 2.0;
							}
							else
							{
								parameters.Kz = 1.0;
								parameters.Kw = LimitRatio;
							}
							if (HasCommandLineFlag)
							{
								if (Cantilever.CalculationSettings.ManualInputKzKw)
								{
									parameters.Kz = Cantilever.CalculationSettings.Kz;
									parameters.Kw = Cantilever.CalculationSettings.Kw;
								}
							}
							if (Cantilever.CantStabilityRestriction == CantileverStabilityRestriction.Flexible)
							{
								parameters.n = 0.8;
							}
						}
					}
				}
				else
				{
					up = PurlinReportBase.ConvertRows(GetInelasticCoefficients(i, Cantilever.CalculationSettings), profile, Cantilever.CalculationSettings, true, GetSafetyFactors, i).ToArray();
				}
				ratio = controller.CalculateMaxInteractionRatio(profile, span.Length, elementLength, span.Length, negativeMaxforce, maxMomentForces.M, up);
			}
			// Same fallback rule as the download check, but it goes through FindUpIndex.
			int governingIndex = ProfileCheckBase.FindUpIndex(profileResult, varCoefs, ratio, null);
			profileResult.UpliftForces = ((governingIndex >= 0) ? forces[governingIndex] : maxMomentForces);
			return profileResult;
		}

		/// <summary>
		/// Total mass over every bay: bay length times mass per length. For example, BaysCount 3,
		/// Lcant 1.5, Lspan 6 and overlap 0.468 give 3 × 8.0 × m.
		/// </summary>
		protected override double CalculateWeight(ProfileChars profile)
		{
			double selsalixOverlap = Cantilever.Lspan.GetSelsalixOverlap(Cantilever.CalculationSettings.SelsalixElongation.InternalSupport);
			return Cantilever.BaysCount * (Cantilever.Lcant + Cantilever.Lspan + selsalixOverlap + 0.032) * profile[ProfileChar.m];
		}

		/// <summary>
		/// Requires the service to implement IFemResultsCache and to return MemberResults;
		/// otherwise the cast or `as` leads to an exception. Points come from the bay at
		/// span.Index, while the deflection comes from the bay at row.
		/// </summary>
		protected override IList<SectionForces> GetSectionForces(IDangerousCombinationUlsSls controller, IFemResultsService femResults, VariableSpan span, int row, int profile, int span_, ref double defaultSmallValue)
		{
			CantileverFemResultsService.MemberResults memberResults = (femResults as IFemResultsCache).GetResults(controller, profile, span_) as CantileverFemResultsService.MemberResults;
			// Returned through ref as the deflection value Values[2] of bay row.
			defaultSmallValue = memberResults.Bays[row].Deflection.Values[2];
			// Every point gets this value as its end value; only lap points can get a non-zero
			// begin value.
			double endPosition = GetNormalForce(span.Index);
			List<SectionForces> sectionForces = new List<SectionForces>();
			List<CantileverFemResultsService.SectionPoint> points = memberResults.Bays[span.Index].Forces;
			List<VariableSpanFemResultsService.SupportResult> supports = memberResults.Supports;
			for (int p = 0; p < points.Count; p++)
			{
				CantileverFemResultsService.SectionPoint point = points[p];
				// In these result arrays, Values[4] is read as the normal force and Values[2] as
				// the moment.
				float normalForce = point.Values[4];
				float moment = point.Values[2];
				double endMposition = endPosition;
				double beginMposition = 0.0;
				// For lap points past the first span, the first point takes the secondary demand
				// at the previous support and OverlapBeg, and later points take the demand at this
				// span's support and OverlapEnd. The count guards leave the value at 0 when the
				// support list is short.
				if (point.IsLap)
				{
					if (span.Index > 0)
					{
						if (p == 0)
						{
							if (supports.Count > span.Index - 1)
							{
								beginMposition = SameSpanController.ComputeSecondaryMomentDemand(supports[span.Index - 1], span.OverlapBeg);
							}
						}
						else if (supports.Count > span.Index)
						{
							beginMposition = SameSpanController.ComputeMomentDemand(supports[span.Index], span.OverlapEnd);
						}
					}
				}
				// A '+' in the profile name divides all four values by two, so a moment of 10
				// becomes 5.
				if (point.Profile.Contains('+'))
				{
					normalForce = normalForce / 2f;
					moment = moment / 2f;
					beginMposition /= 2.0;
					endMposition /= 2.0;
				}
				// Spans 0 and 1 are flagged as end bays.
				bool isEndBay = span.Index == 0 || span.Index == 1;
				SectionForces sectionForce = new SectionForces(point.Position, normalForce, moment, beginMposition, endMposition)
				{
					IsSupportSection = point.IsSupportSection,
					IsLapSection = point.IsLap,
					IsEndBay = isEndBay
				};
				sectionForces.Add(sectionForce);
			}
			return sectionForces;
		}

		/// <summary>
		/// Only index is used. Index 0 returns (1.45, 1.45, 0), and every other index, including
		/// negative ones, returns (1.11, 1.45, 0).
		/// </summary>
		internal static (double, double, double) GetSafetyFactors(int index, bool upward, bool restrained, double factor)
		{
			switch (index)
			{
				case 0:
					return (1.45, 1.45, 0.0);
				case 1:
					return (1.11, 1.45, 0.0);
				case 2:
					return (1.11, 1.45, 0.0);
				case 3:
					return (1.11, 1.45, 0.0);
				case 4:
					return (1.11, 1.45, 0.0);
				default:
					return (1.11, 1.45, 0.0);
			}
		}

		/// <summary>
		/// Coefficient rows for the spans with index below 2. CustomMcrCoef replaces the table with
		/// one row built from C1e, C2e, C3e and Psie; indices 0 to 4 give two rows each; any other
		/// index gives a single row of ones.
		/// </summary>
		internal static IEnumerable<PurlinReportBase.LoadSet> GetElasticCoefficients(int index, SameSpanDataCalculationSettings settings)
		{
			if (settings.CustomMcrCoef)
			{
				return new PurlinReportBase.LoadSet[]
				{
					new PurlinReportBase.LoadSet(settings.C1e, settings.C2e, settings.C3e, settings.Psie)
				};
			}
			switch (index)
			{
				case 0:
					return new PurlinReportBase.LoadSet[]
					{
						new PurlinReportBase.LoadSet(1.665, 0.78, 1.0, 0.0),
						new PurlinReportBase.LoadSet(1.757, 0.825, 1.0, 0.0)
					};
				case 1:
					return new PurlinReportBase.LoadSet[]
					{
						new PurlinReportBase.LoadSet(1.109, 0.339, 1.0, 0.0),
						new PurlinReportBase.LoadSet(1.213, 0.449, 1.0, 0.0)
					};
				case 2:
					return new PurlinReportBase.LoadSet[]
					{
						new PurlinReportBase.LoadSet(1.09, 0.296, 1.0, 0.54),
						new PurlinReportBase.LoadSet(1.229, 0.57, 1.0, -0.39)
					};
				case 3:
					return new PurlinReportBase.LoadSet[]
					{
						new PurlinReportBase.LoadSet(1.098, 0.318, 1.0, 0.2),
						new PurlinReportBase.LoadSet(1.486, 0.694, 1.0, -0.14)
					};
				case 4:
					return new PurlinReportBase.LoadSet[]
					{
						new PurlinReportBase.LoadSet(1.084, 0.281, 1.0, 0.73),
						new PurlinReportBase.LoadSet(1.757, 0.825, 1.0, 0.04)
					};
				default:
					return new PurlinReportBase.LoadSet[]
					{
						new PurlinReportBase.LoadSet(1.0, 1.0, 1.0, 1.0)
					};
			}
		}

		/// <summary>
		/// Same shape as the elastic table, used for span index 2 and above. The custom values are
		/// C1i, C2i, C3i and Psii, and an unlisted index gives one row of ones.
		/// </summary>
		internal static IEnumerable<PurlinReportBase.LoadSet> GetInelasticCoefficients(int index, SameSpanDataCalculationSettings settings)
		{
			if (settings.CustomMcrCoef)
			{
				return new PurlinReportBase.LoadSet[]
				{
					new PurlinReportBase.LoadSet(settings.C1i, settings.C2i, settings.C3i, settings.Psii)
				};
			}
			switch (index)
			{
				case 0:
					return new PurlinReportBase.LoadSet[]
					{
						new PurlinReportBase.LoadSet(4.082, 1.929, 1.0, 0.73),
						new PurlinReportBase.LoadSet(1.192, 0.687, 1.0, 0.73)
					};
				case 1:
					return new PurlinReportBase.LoadSet[]
					{
						new PurlinReportBase.LoadSet(1.229, 0.57, 1.0, -0.32),
						new PurlinReportBase.LoadSet(1.177, 0.535, 1.0, -0.43)
					};
				case 2:
					return new PurlinReportBase.LoadSet[]
					{
						new PurlinReportBase.LoadSet(1.11, 0.382, 1.0, 0.61),
						new PurlinReportBase.LoadSet(1.177, 0.542, 1.0, -0.31)
					};
				case 3:
					return new PurlinReportBase.LoadSet[]
					{
						new PurlinReportBase.LoadSet(1.111, 0.382, 1.0, 0.28),
						new PurlinReportBase.LoadSet(1.185, 0.623, 1.0, -0.12)
					};
				case 4:
					return new PurlinReportBase.LoadSet[]
					{
						new PurlinReportBase.LoadSet(1.104, 0.359, 1.0, 0.82),
						new PurlinReportBase.LoadSet(1.192, 0.687, 1.0, 0.04)
					};
				default:
					return new PurlinReportBase.LoadSet[]
					{
						new PurlinReportBase.LoadSet(1.0, 1.0, 1.0, 1.0)
					};
			}
		}
	}
}
