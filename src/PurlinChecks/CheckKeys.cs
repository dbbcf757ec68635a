/*
 * Checks a purlin profile under ultimate and serviceability loads and writes the outcome into one
 * ProfileResult, reporting Butt as its system type. CalculateCombinations works on 2D section
 * forces: it takes them from FEM results when the load situation matches, and otherwise from the
 * static force helpers at the top of the class. CalculateSimple combines normal and tangential
 * components into 3D sections and checks biaxial bending. Both methods run a downward and then an
 * upward ULS pass, then the SLS deflections, each gated by the critical combination's type. The
 * coefficient tables below are handed to the calculator as delegates keyed by an integer system
 * index; some throw NotSupportedException for an unknown index while others fall back to a default
 * row.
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
	/// The class declares no fields; every method reads span geometry and settings through the
	/// inherited SpanData, so the checks depend only on that and the arguments passed in.
	/// </summary>
	internal sealed class CheckKeys : PurlinReportBase
	{
		internal CheckKeys(SameSpanData sameSpanData, CountryCode pCountryCode) : base(sameSpanData, pCountryCode)
		{
		}

		/// <summary>
		/// Tells the base report which system these checks belong to; the value is fixed at Butt.
		/// </summary>
		protected override TalvedexSystem TalvedexType
		{
			get
			{
				return TalvedexSystem.Butt;
			}
		}

		/// <summary>
		/// Returns two sections for a uniform load q over one bay: the support at x = 0 and mid-bay
		/// at L/2. Shear and reaction at the support are both qL/2, and mid-bay shear is zero. The
		/// support moment is positive and the span moment negative, and their coefficients add up
		/// to 0.125. Example q = 2, L = 6: v = 6, support M ≈ 0.818, span M ≈ -8.182, together 9 =
		/// 2·36/8.
		/// </summary>
		internal static IList<SectionForces> CreateSimpleSupportForces(double q, double bayLength, double normalForce = 0.0)
		{
			SectionForces[] sectionForces = new SectionForces[2];
			double v = q * bayLength / 2.0;
			double m = 0.011363636363636364 * q * bayLength * bayLength;
			sectionForces[0] = new SectionForces(0.0, false, true, m, v, v, normalForce) { IsSupportSection = true };
			double mSpan = -0.11363636363636363 * q * bayLength * bayLength;
			sectionForces[1] = new SectionForces(bayLength / 2.0, false, true, mSpan, 0.0, 0.0, normalForce);
			return sectionForces;
		}

		/// <summary>
		/// The partial-fixity forces of CreateSimpleSupportForces for a load q that is negative
		/// downwards, the sign of BuildSectionForcesFromLoads: the support section's shear and
		/// reaction are the support's upward force, -qL/2.
		/// </summary>
		internal static IList<SectionForces> CalculateContinuousSectionForces(double q, double bayLength, double normalForce = 0.0)
		{
			IList<SectionForces> sectionForces = CreateSimpleSupportForces(q, bayLength, normalForce);
			// The chained assignment writes the negated shear into V and then into P, so both end
			// up equal. The mid-bay section, with zero shear, and the support moment are left as
			// built. Example q = -2, L = 6: V and P go from -6 to 6.
			sectionForces[0].V = sectionForces[0].P = -sectionForces[0].V;
			return sectionForces;
		}

		/// <summary>
		/// Same two-section layout as CreateSimpleSupportForces but with no support moment, so the
		/// whole 0.125qL² sits at mid-bay. For q = 2, L = 6 the span moment is -9 and the support
		/// shear 6.
		/// </summary>
		internal static IList<SectionForces> CreateSimpleButtForces(double q, double bayLength, double normalForce = 0.0)
		{
			SectionForces[] sectionForces = new SectionForces[2];
			double v = q * bayLength / 2.0;
			double m = 0.0;
			sectionForces[0] = new SectionForces(0.0, false, true, m, v, v, normalForce) { IsSupportSection = true };
			double mSpan = -0.125 * q * bayLength * bayLength;
			sectionForces[1] = new SectionForces(bayLength / 2.0, false, true, mSpan, 0.0, 0.0, normalForce);
			return sectionForces;
		}

		/// <summary>
		/// Multiplies the profile value from index 15 by the total length of all bays. For il =
		/// 0.5, L = 6 and 3 bays the result is 9; in this class it only feeds BuildProfileResult.
		/// </summary>
		internal static double ComputeSpanFactor(double il, double bayLength, int baysCount)
		{
			return baysCount * bayLength * il;
		}

		/// <summary>
		/// Runs the checks on 2D section forces and returns a one-element array holding the result.
		/// A null pCriticalCombination runs both the ULS and the SLS blocks; otherwise only the
		/// block matching its type runs. When pFemResults is given, it replaces the default forces,
		/// loads and deflections.
		/// </summary>
		internal override ProfileResult[] CalculateCombinations(
			ProfileCheckCalculator3 pCalculator,
			InputParams pInput, InputParams pInputErn, CombinationCritical pCriticalCombination,
			FemResultsForcesAndDeformations pFemResults, ProfileChars pProfileChars, int pIsPos)
		{
			ProfileCheckCalculator3 calculator = pCalculator;
			double bayLength = SpanData.BayLength;
			// Values[6] serves both as the slenderness for the range test and as a value stored in
			// the result; Values[15] drives the span factor.
			double slendernessZ = pProfileChars.Values[6];
			double il = pProfileChars.Values[15];
			double it = ComputeSpanFactor(il, bayLength, SpanData.BaysCount);
			ProfileResult result = BuildProfileResult(SpanData, pProfileChars, pIsPos, slendernessZ, il, it);
			// Slenderness out of range for this bay length ends the check early. The result is
			// filled by SetResultsTo10 and none of the ULS or SLS steps run.
			if (ProfileCheckBase.IsOutOfRange(bayLength, slendernessZ, SpanData.CalculationSettings.SlendernessLimLowerButt, SpanData.CalculationSettings.SlendernessLimUpperButt))
			{
				result.SetResultsTo10();
				return new[] { result };
			}
			// Segment length for the unrestrained interaction check, splitting the bay according
			// to pIsPos; only the non-restrained branches use it.
			double segmentLength = ProfileCheckCalculator3.DivideByCount(SpanData.BayLength, pIsPos, null);
			StabilityRestriction restriction = SpanData.PurlinStability;
			double? deflLimitDead = null;
			double? deflLimitUse = null;
			// ApplySandwichPanel may change restriction and set both deflection limits through the
			// ref arguments. It must therefore run before the resistance calls below read those
			// values.
			ApplySandwichPanel(calculator, pProfileChars, result, SpanData.SandwichPanelDataPUR,
				SpanData.SandwichPanelDataMW, SpanData.BayLength,
				SpanData.CalculationSettings.Condition_ForSP, false, ref restriction, ref deflLimitDead,
				ref deflLimitUse);
			if (pCriticalCombination == null || pCriticalCombination.CombinationType == CombinationType.ULS)
			{
				// Downward design load from the input; it is replaced by the FEM Qdd when FEM
				// forces are used.
				double qd = InputParamsFactory.GetQd(pInput, pProfileChars);
				IList<SectionForces> sectionForces = null;
				double fx = pInput.NormalForce;
				if (pFemResults != null)
				{
					// FEM results feed this check only for the downward situations listed. For any
					// other situation, sectionForces stays null and the downward check is skipped.
					LoadSituationType? loadSituationType = pFemResults.LoadSituationTypeUls;
					if (loadSituationType == LoadSituationType.UDP || loadSituationType == LoadSituationType.DownwardCompression
						|| loadSituationType == LoadSituationType.DownwardVariantA || loadSituationType == LoadSituationType.DownwardVariantB)
					{
						sectionForces = pFemResults.ListSectionForces;
						// Normal force is cleared first and restored only for climatic
						// combinations. For other combinations fx is zeroed too, so the capacity
						// test and the resistance call see no axial force.
						SectionForcesHelper.SetNormalForce(sectionForces, 0.0);
						if (SameSpanStructuralModelBuilder.IsClimaticLoad(pFemResults.Combi.Uls.CombiDescr.CombiRule))
						{
							SectionForcesHelper.SetNormalForce(sectionForces, pInput.NormalForce);
						}
						else
						{
							fx = 0.0;
						}
						qd = pFemResults.Qdd;
					}
				}
				else
				{
					// Without FEM results, the default two-section forces are built from qd and
					// carry the input normal force.
					sectionForces = SectionForcesHelper.SetNormalForce(GetDefaultSectionForces(qd, bayLength), fx);
				}
				if (sectionForces != null && sectionForces.Any())
				{
					// Largest absolute moment over all sections, used here only to decide whether
					// Mcr is reduced.
					double mx = sectionForces.Max((SectionForces x) => Math.Abs(x.M));
					bool reduceMcr = false;
					// reduceMcr is raised only when the axial force is non-zero and fails the
					// capacity test; with fx exactly 0 the test is not evaluated.
					if (!fx.Equals(0.0) && !ProfileCheckBase.IsWithinShearCapacity(fx, mx, pProfileChars, SpanData.CalculationSettings.CompressedFlangeCoeff))
					{
						reduceMcr = true;
					}
					// For double profiles, Values[11] and the support shear are halved for the
					// section checks so that each profile carries half. Both are multiplied back
					// afterwards because pProfileChars and the section list are read again by the
					// later passes in this call.
					if (SpanData.DoubleProfile)
					{
						pProfileChars.Values[11] /= 2.0;
						sectionForces[0].V /= 2.0;
					}
					IList<Calibration> distortList = calculator.CalculateSectionChecks(sectionForces, pProfileChars, CreateDistortionModel());
					if (SpanData.DoubleProfile)
					{
						pProfileChars.Values[11] *= 2.0;
						sectionForces[0].V *= 2.0;
					}
					double maxMoment = sectionForces.Max((SectionForces x) => Math.Abs(x.M));
					double resistance;
					// Restrained purlins go through the detailed composite resistance with the
					// downward delegates and the dead-load deflection limit. Any other restriction
					// uses the maximum interaction ratio over the rows built from
					// GetMomentCoefficients.
					if (restriction == StabilityRestriction.Restrained)
					{
						ProfileCheckCalculator3.BucklingParameters parameters = new ProfileCheckCalculator3.BucklingParameters();
						parameters.Struts = pIsPos;
						parameters.BayLength = bayLength;
						parameters.GetEta = new ProfileCheckCalculator3.BucklingParameters.EtaFunction(GetStiffnessCoefficients);
						parameters.GetKappaR = new ProfileCheckCalculator3.BucklingParameters.KappaRFunction(ComputeReductionFactor);
						parameters.GetM0fz = new ProfileCheckCalculator3.BucklingParameters.M0fzFunction(ComputeLoadCoefficient);
						parameters.Distorsion = SpanData.CalculationSettings.Distorsion;
						parameters.GetBetaFireResistance = new ProfileCheckCalculator3.BetaFireResistanceFunc(GetLoadFactors);
						resistance = calculator.CalculateCompositeResistanceDetailed(pProfileChars, parameters, qd, fx, maxMoment, false, true, deflLimitDead, ProfileCheckCalculator3.EndCondition.Reduced, false, reduceMcr);
					}
					else
					{
						IEnumerable<ProfileCheckCalculator3.CheckParameters> rows = ConvertRows(GetMomentCoefficients(pIsPos, SpanData.CalculationSettings), pProfileChars, SpanData.CalculationSettings, false, new ProfileCheckCalculator3.BetaFireResistanceFunc(GetLoadFactors), pIsPos);
						resistance = calculator.CalculateMaxInteractionRatio(pProfileChars, SpanData.BayLength, segmentLength, SpanData.BayLength, fx, maxMoment, rows);
					}
					// Records the downward section checks and resistance on the result.
					ProfileCheckBase.FindDownIndex(result, distortList, resistance, null);
				}

				// Upward pass: the same steps as the downward one, using qu, the uplift FEM
				// situations and the FEM Qud load.
				double qu = InputParamsFactory.GetQu(pInput, pProfileChars);
				IList<SectionForces> shearForces = null;
				// fx is reloaded because the downward pass may have set it to zero.
				fx = pInput.NormalForce;
				if (pFemResults != null)
				{
					LoadSituationType? loadSituationType = pFemResults.LoadSituationTypeUls;
					if (loadSituationType == LoadSituationType.WUPL || loadSituationType == LoadSituationType.UpwardCompression)
					{
						shearForces = pFemResults.ListSectionForces;
						SectionForcesHelper.SetNormalForce(shearForces, 0.0);
						if (SameSpanStructuralModelBuilder.IsClimaticLoad(pFemResults.Combi.Uls.CombiDescr.CombiRule))
						{
							SectionForcesHelper.SetNormalForce(shearForces, pInput.NormalForce);
						}
						else
						{
							fx = 0.0;
						}
						qu = pFemResults.Qud;
					}
				}
				else
				{
					// Default uplift forces take the input normal force directly, matching the fx
					// value reloaded above.
					shearForces = SectionForcesHelper.SetNormalForce(GetDefaultSectionForces(qu, bayLength), pInput.NormalForce);
				}
				if (shearForces != null && shearForces.Any())
				{
					if (SpanData.DoubleProfile)
					{
						pProfileChars.Values[11] /= 2.0;
						shearForces[0].V /= 2.0;
					}
					IList<Calibration> distortListShear = calculator.CalculateSectionChecks(shearForces, pProfileChars, CreateDistortionModel());
					if (SpanData.DoubleProfile)
					{
						pProfileChars.Values[11] *= 2.0;
						shearForces[0].V *= 2.0;
					}
					double mShear = shearForces.Max((SectionForces x) => Math.Abs(x.M));
					double shearResistance;
					bool reduceShearMcr = false;
					if (!fx.Equals(0.0) && !ProfileCheckBase.IsWithinShearCapacity(fx, mShear, pProfileChars, SpanData.CalculationSettings.CompressedFlangeCoeff))
					{
						reduceShearMcr = true;
					}
					// The upward detailed resistance differs from the downward one in several
					// inputs. It uses GetEtaCoefficients, which honours the settings' Eta
					// override, GetPlainLength as L0, the uplift flag set to true and the use
					// deflection limit.
					if (restriction == StabilityRestriction.Restrained)
					{
						ProfileCheckCalculator3.BucklingParameters parameters = new ProfileCheckCalculator3.BucklingParameters();
						parameters.BayLength = SpanData.BayLength;
						parameters.Struts = pIsPos;
						parameters.GetEta = new ProfileCheckCalculator3.BucklingParameters.EtaFunction(GetEtaCoefficients);
						parameters.GetKappaR = new ProfileCheckCalculator3.BucklingParameters.KappaRFunction(ComputeReductionFactor);
						parameters.GetL0 = new ProfileCheckCalculator3.BucklingParameters.L0Function(GetPlainLength);
						parameters.GetM0fz = new ProfileCheckCalculator3.BucklingParameters.M0fzFunction(ComputeLoadCoefficient);
						parameters.Distorsion = SpanData.CalculationSettings.Distorsion;
						parameters.GetBetaFireResistance = new ProfileCheckCalculator3.BetaFireResistanceFunc(GetLoadFactors);
						shearResistance = calculator.CalculateCompositeResistanceDetailed(pProfileChars, parameters, qu, fx, mShear, true, true, deflLimitUse, ProfileCheckCalculator3.EndCondition.Reduced, false, reduceShearMcr);
					}
					else
					{
						IEnumerable<ProfileCheckCalculator3.CheckParameters> rows = ConvertRows(GetMomentCoefficients(pIsPos, SpanData.CalculationSettings), pProfileChars, SpanData.CalculationSettings, true, new ProfileCheckCalculator3.BetaFireResistanceFunc(GetLoadFactors), pIsPos);
						shearResistance = calculator.CalculateMaxInteractionRatio(pProfileChars, SpanData.BayLength, segmentLength, SpanData.BayLength, fx, mShear, rows);
					}
					ProfileCheckBase.FindUpIndex(result, distortListShear, shearResistance, null);
				}
			}
			if (pCriticalCombination == null || pCriticalCombination.CombinationType == CombinationType.SLS)
			{
				// Without FEM results, three deflections come from the characteristic downward
				// load, the characteristic upward load and the additional deflection load, all
				// with one formula and one stiffness.
				if (pFemResults == null)
				{
					double qdChar = InputParamsFactory.GetQdChar(pInput, pProfileChars);
					double quChar = InputParamsFactory.GetQuChar(pInput, pProfileChars);
					double q2 = pInput.AdditionalDeflectionLoad;
					double stiffness = ProfileCheckBase.SelectStiffness(pProfileChars, SpanData.CalculationSettings.StiffForDefl);
					double deflectionD = Deflection(qdChar);
					double deflectionU = Deflection(quChar);
					double deflection2 = Deflection(q2);
					result.DeflectionD = deflectionD;
					result.DeflectionU = deflectionU;
					result.Deflection2 = deflection2;

					double Deflection(double q)
					{
						// Example q = 1, L = 6: 5·1296/384 = 16.875, which is then divided by
						// SectionDepth·stiffness. The result grows with the fourth power of the
						// bay length.
						return 5.0 * q * bayLength * bayLength * bayLength * bayLength / (384.0 * calculator.SectionDepth * stiffness);
					}
				}
				else
				{
					// With FEM results, only the field matching the characteristic load situation
					// is written, and the other fields keep their prior values. Downward
					// deflection is stored as an absolute value and upward with its sign flipped.
					// The secondary deflection is stored only for Cz with variant A or RU with
					// variant B.
					if (pFemResults.LoadSituationTypeChar == LoadSituationType.UDP)
					{
						result.DeflectionD = Math.Abs(pFemResults.Deflection);
					}
					if (pFemResults.LoadSituationTypeChar == LoadSituationType.WUPL)
					{
						result.DeflectionU = -pFemResults.Deflection;
					}
					if (pFemResults.LoadSituationTypeChar == LoadSituationType.SecondaryDeflectionA && SpanData.CountryCode == CountryCode.Cz)
					{
						result.Deflection2 = pFemResults.Deflection;
					}
					if (pFemResults.LoadSituationTypeChar == LoadSituationType.SecondaryDeflectionB && SpanData.CountryCode == CountryCode.RU)
					{
						result.Deflection2 = pFemResults.Deflection;
					}
				}
			}
			return new[] { result };
		}

		private IList<SectionForces> GetDefaultSectionForces(double q, double bayLength)
		{
			// SimpleButtBeam selects the forces with zero support moment; otherwise the
			// partial-fixity forces with a support moment are used. Normal force is 0 here and
			// callers set it afterwards.
			if (!SpanData.CalculationSettings.SimpleButtBeam)
			{
				return CreateSimpleSupportForces(q, bayLength, 0.0);
			}
			return CreateSimpleButtForces(q, bayLength, 0.0);
		}

		/// <summary>
		/// 3D counterpart of CalculateCombinations without FEM input. The roof angle resolves each
		/// load into a normal part from pInput and a tangential part from pInputErn, and both parts
		/// are checked together for biaxial bending. The early exit, the sandwich panel step and
		/// the ULS/SLS gating are the same as in CalculateCombinations.
		/// </summary>
		internal override ProfileResult[] CalculateSimple(ProfileCheckCalculator3 pCalculator, InputParams pInput,
			InputParams pInputErn, CombinationCritical pCriticalCombination, ProfileChars pProfileChars, int pIsPos)
		{
			ProfileCheckCalculator3 calculator = pCalculator;
			double bayLength = SpanData.BayLength;
			double slendernessZ = pProfileChars.Values[6];
			double il = pProfileChars.Values[15];
			double it = ComputeSpanFactor(il, bayLength, SpanData.BaysCount);
			ProfileResult result = BuildProfileResult(SpanData, pProfileChars, pIsPos, slendernessZ, il, it);
			if (ProfileCheckBase.IsOutOfRange(bayLength, slendernessZ, SpanData.CalculationSettings.SlendernessLimLowerButt, SpanData.CalculationSettings.SlendernessLimUpperButt))
			{
				result.SetResultsTo10();
				return new[] { result };
			}
			StabilityRestriction restriction = SpanData.PurlinStability;
			double? deflLimitDead = null;
			double? deflLimitUse = null;
			ApplySandwichPanel(calculator, pProfileChars, result, SpanData.SandwichPanelDataPUR,
				SpanData.SandwichPanelDataMW, SpanData.BayLength,
				SpanData.CalculationSettings.Condition_ForSP, false, ref restriction, ref deflLimitDead,
				ref deflLimitUse);

			if (pCriticalCombination == null || pCriticalCombination.CombinationType == CombinationType.ULS)
			{
				double qz = InputParamsFactory.GetQdNormal(pInput, pProfileChars, SpanData.RoofAngle);
				double qy = InputParamsFactory.GetQdTangential(pInputErn, pProfileChars, SpanData.RoofAngle);
				double fx = pInput.NormalForce;
				// Tangential forces come from the calculator's generic builder for
				// SpanData.System, while the normal forces come from GetDefaultSectionForces. Zip
				// pairs them by position and stops at the shorter list, so at most two combined
				// sections result.
				IList<SectionForces> tangentialForces = ProfileCheckCalculator3.CreateSectionForces(SpanData.System, qy, bayLength, pIsPos, 0.0);
				IList<SectionForces3D> sectionsSum = SectionForces3DHelper.SetNormalForce(GetDefaultSectionForces(qz, bayLength).Zip(tangentialForces, SectionForces3DHelper.Combine).ToArray(), fx);
				if (sectionsSum != null && sectionsSum.Any())
				{
					double mySum = sectionsSum.Max((SectionForces3D x) => Math.Abs(x.My));
					bool reduceMcr = false;
					if (!fx.Equals(0.0) && !ProfileCheckBase.IsWithinShearCapacity(fx, mySum, pProfileChars, SpanData.CalculationSettings.CompressedFlangeCoeff))
					{
						reduceMcr = true;
					}
					// Halves and later restores Values[11] and the support Vz, for the same reason
					// as in the 2D check.
					if (SpanData.DoubleProfile)
					{
						pProfileChars.Values[11] /= 2.0;
						sectionsSum[0].Vz /= 2.0;
					}
					IList<Calibration> ltbResults = calculator.CalculateSectionChecks3D(sectionsSum, pProfileChars, SpanData.CalculationSettings.Distorsion, false, true);
					if (SpanData.DoubleProfile)
					{
						pProfileChars.Values[11] *= 2.0;
						sectionsSum[0].Vz *= 2.0;
					}
					double myd = sectionsSum.Max((SectionForces3D x) => Math.Abs(x.My));
					double mzd = sectionsSum.Max((SectionForces3D x) => Math.Abs(x.Mz));
					double mxd = 0.0;
					// Restrained purlins use the composite resistance with both moment axes and
					// GetLoadFactorsExtended. Otherwise the biaxial interaction ratio is computed
					// from the component loads.
					if (restriction == StabilityRestriction.Restrained)
					{
						ProfileCheckCalculator3.BucklingParameters parameters = new ProfileCheckCalculator3.BucklingParameters();
						parameters.Struts = pIsPos;
						parameters.BayLength = bayLength;
						parameters.GetEta = new ProfileCheckCalculator3.BucklingParameters.EtaFunction(GetStiffnessCoefficients);
						parameters.GetKappaR = new ProfileCheckCalculator3.BucklingParameters.KappaRFunction(ComputeReductionFactor);
						parameters.GetM0fz = new ProfileCheckCalculator3.BucklingParameters.M0fzFunction(ComputeLoadCoefficient);
						parameters.Distorsion = SpanData.CalculationSettings.Distorsion;
						parameters.GetBetaFireResistance = new ProfileCheckCalculator3.BetaFireResistanceFunc(GetLoadFactorsExtended);
						mxd = calculator.CalculateCompositeResistance(pProfileChars, parameters, qz, fx, myd, mzd, false, deflLimitDead, true, reduceMcr, ProfileCheckCalculator3.EndCondition.Reduced);
					}
					else
					{
						mxd = CalculateBiaxialRatio(calculator, pProfileChars, pIsPos, qz, fx, qy, false);
					}
					ProfileCheckBase.FindDownIndex(result, ltbResults, mxd, null);
				}

				// Uplift pass repeats the steps with the upward normal and tangential components;
				// fx is reloaded from the input.
				double quz = InputParamsFactory.GetQuNormal(pInput, pProfileChars, SpanData.RoofAngle);
				double quy = InputParamsFactory.GetQuTangential(pInputErn, pProfileChars, SpanData.RoofAngle);
				fx = pInput.NormalForce;
				tangentialForces = ProfileCheckCalculator3.CreateSectionForces(SpanData.System, quy, bayLength, pIsPos, 0.0);
				IList<SectionForces3D> upliftSections = SectionForces3DHelper.SetNormalForce(GetDefaultSectionForces(quz, bayLength).Zip(tangentialForces, SectionForces3DHelper.Combine).ToArray(), fx);
				if (upliftSections != null && upliftSections.Any())
				{
					if (SpanData.DoubleProfile)
					{
						pProfileChars.Values[11] /= 2.0;
						upliftSections[0].Vz /= 2.0;
					}
					IList<Calibration> upliftResults = calculator.CalculateSectionChecks3D(upliftSections, pProfileChars, SpanData.CalculationSettings.Distorsion, false, true);
					if (SpanData.DoubleProfile)
					{
						pProfileChars.Values[11] *= 2.0;
						upliftSections[0].Vz *= 2.0;
					}
					double myUp = upliftSections.Max((SectionForces3D x) => Math.Abs(x.My));
					double mzUp = upliftSections.Max((SectionForces3D x) => Math.Abs(x.Mz));
					double upliftResistance;
					bool reduceUpliftMcr = false;
					if (!fx.Equals(0.0) && !ProfileCheckBase.IsWithinShearCapacity(fx, myUp, pProfileChars, SpanData.CalculationSettings.CompressedFlangeCoeff))
					{
						reduceUpliftMcr = true;
					}
					if (restriction == StabilityRestriction.Restrained)
					{
						ProfileCheckCalculator3.BucklingParameters parameters = new ProfileCheckCalculator3.BucklingParameters();
						parameters.BayLength = SpanData.BayLength;
						parameters.Struts = pIsPos;
						parameters.GetEta = new ProfileCheckCalculator3.BucklingParameters.EtaFunction(GetEtaCoefficients);
						parameters.GetKappaR = new ProfileCheckCalculator3.BucklingParameters.KappaRFunction(ComputeReductionFactor);
						parameters.GetL0 = new ProfileCheckCalculator3.BucklingParameters.L0Function(GetPlainLength);
						parameters.GetM0fz = new ProfileCheckCalculator3.BucklingParameters.M0fzFunction(ComputeLoadCoefficient);
						parameters.Distorsion = SpanData.CalculationSettings.Distorsion;
						parameters.GetBetaFireResistance = new ProfileCheckCalculator3.BetaFireResistanceFunc(GetLoadFactorsExtended);
						upliftResistance = calculator.CalculateCompositeResistance(pProfileChars, parameters, quz, fx, myUp, mzUp, true, deflLimitUse, true, reduceUpliftMcr, ProfileCheckCalculator3.EndCondition.Reduced);
					}
					else
					{
						upliftResistance = CalculateBiaxialRatio(calculator, pProfileChars, pIsPos, quz, fx, quy, true);
					}
					ProfileCheckBase.FindUpIndex(result, upliftResults, upliftResistance, null);
				}
			}
			if (pCriticalCombination == null || pCriticalCombination.CombinationType == CombinationType.SLS)
			{
				// Characteristic loads are re-derived from SpanData for the critical combination
				// alone, passed as a one-entry list that holds null when no combination was given.
				// The additional deflection load is still read from pInput.
				InputParams combinationInput = SameSpanController.GetInputParams(SpanData, new List<CombinationCritical> { pCriticalCombination }, null);
				double qdChar = InputParamsFactory.GetQdChar(combinationInput, pProfileChars);
				double quChar = InputParamsFactory.GetQuChar(combinationInput, pProfileChars);
				double q2 = pInput.AdditionalDeflectionLoad;
				double stiffness = ProfileCheckBase.SelectStiffness(pProfileChars, SpanData.CalculationSettings.StiffForDefl);
				double deflectionD = Deflection(qdChar);
				double deflectionU = Deflection(quChar);
				double deflection2 = Deflection(q2);
				result.DeflectionD = deflectionD;
				result.DeflectionU = deflectionU;
				result.Deflection2 = deflection2;

				double Deflection(double q)
				{
					// Same deflection formula as in CalculateCombinations, with the characteristic
					// loads derived above.
					return 5.0 * q * bayLength * bayLength * bayLength * bayLength / (384.0 * calculator.SectionDepth * stiffness);
				}
			}
			return new[] { result };
		}

		/// <summary>
		/// Builds the interaction rows for system and marks each one with ExLengthForLtb. It then
		/// assembles three load descriptions: tangential, support and span. The calculator returns
		/// two ratios, and the larger one is the result.
		/// </summary>
		private double CalculateBiaxialRatio(ProfileCheckCalculator3 calculator, ProfileChars pProfileChars, int system, double qz, double fx, double qy, bool isUplift)
		{
			SameSpanDataCalculationSettings settings = SpanData.CalculationSettings;
			ProfileCheckCalculator3.CheckParameters[] rows = ConvertRows(GetMomentCoefficients(system, settings), pProfileChars, settings, isUplift, new ProfileCheckCalculator3.BetaFireResistanceFunc(GetLoadFactorsExtended), system).ToArray();
			foreach (ProfileCheckCalculator3.CheckParameters row in rows)
			{
				row.ExLengthForLtb = true;
			}
			ProfileCheckCalculator3.StabilityLoadData tangentialLoad = CreateTangentialLoadData(SpanData.BayLength, qy, system);
			IList<SectionForces> tangentialForces = ProfileCheckCalculator3.CreateSectionForces(SpanData.System, qy, SpanData.BayLength, system, 0.0);
			// The tangential span moment is read from the second section of the generic builder,
			// so that builder must return at least two sections for SpanData.System.
			tangentialLoad.MedMkp = new double?(tangentialForces[1].M);
			ProfileCheckCalculator3.StabilityLoadData supportLoad = CreateSupportLoadData(SpanData.BayLength, qz);
			ProfileCheckCalculator3.StabilityLoadData spanLoad = CreateSpanLoadData(SpanData.BayLength, qz, system);
			(double, double) ratios = calculator.CalculateMaxBiaxialInteraction(pProfileChars, supportLoad, tangentialLoad, spanLoad, fx, rows);
			return MathHelper.Max(new[] { ratios.Item1, ratios.Item2 });
		}

		/// <summary>
		/// Per-system coefficients give the two end moments and the mid moment as multiples of qL².
		/// The buckling length is the bay split by system, and the mid moment sits at relative
		/// position 0.5. System 0 has no end moments; for q = 1, L = 6 it gives Ms = 0.125·36 =
		/// 4.5. Any system outside 0 to 4 throws.
		/// </summary>
		private static ProfileCheckCalculator3.StabilityLoadData CreateTangentialLoadData(double bayLength, double q, int system)
		{
			double m1, m2, m0;
			switch (system)
			{
				case 0:
					m1 = m2 = 0.0;
					m0 = 0.125;
					break;
				case 1:
					m1 = -0.03125;
					m2 = 0.0;
					m0 = 0.017575;
					break;
				case 2:
					m1 = m2 = -0.011111111111111112;
					m0 = 0.002777777777777778;
					break;
				case 3:
					m1 = -0.006622516556291391;
					m2 = -0.0044625;
					m0 = 0.002275;
					break;
				case 4:
					m1 = m2 = -0.003164;
					m0 = 0.001836;
					break;
				default:
					throw new NotSupportedException();
			}
			double length = ProfileCheckCalculator3.DivideByCount(bayLength, system, null);
			ProfileCheckCalculator3.StabilityLoadData data = new ProfileCheckCalculator3.StabilityLoadData();
			data.Lcr = length;
			data.Mh0 = m1 * q * bayLength * bayLength;
			data.Mh1 = m2 * q * bayLength * bayLength;
			data.Ms = m0 * q * bayLength * bayLength;
			data.MsRelPos = 0.5;
			return data;
		}

		/// <summary>
		/// Uses the CreateSimpleSupportForces coefficients with opposite signs over the full bay
		/// length: both ends get -0.01136qL² and mid-bay gets +0.11364qL². For q = 2, L = 6: Mh0 =
		/// Mh1 ≈ -0.818 and Ms ≈ 8.182.
		/// </summary>
		private static ProfileCheckCalculator3.StabilityLoadData CreateSupportLoadData(double bayLength, double q)
		{
			double supportMoment = -0.011363636363636364 * q * bayLength * bayLength;
			double spanMoment = 0.11363636363636363 * q * bayLength * bayLength;
			ProfileCheckCalculator3.StabilityLoadData data = new ProfileCheckCalculator3.StabilityLoadData();
			data.Lcr = bayLength;
			data.Mh0 = supportMoment;
			data.Mh1 = supportMoment;
			data.Ms = spanMoment;
			data.MsRelPos = 0.5;
			return data;
		}

		/// <summary>
		/// Describes the stretch between restraints for each system. End moments are read from the
		/// moment line M(x) = (qL/2)x - qx²/2 - 0.01136qL² at the positions each system uses, and
		/// MsRelPos gives the relative position of Ms.
		/// </summary>
		private static ProfileCheckCalculator3.StabilityLoadData CreateSpanLoadData(double bayLength, double q, int system)
		{
			double length = ProfileCheckCalculator3.DivideByCount(bayLength, system, null);
			double m1, m2, m0, ratio;
			double spanMoment = 0.11363636363636363 * q * bayLength * bayLength;
			double reaction = q * bayLength / 2.0;
			switch (system)
			{
				case 0:
					m1 = m2 = -0.011363636363636364 * q * bayLength * bayLength;
					m0 = 0.11363636363636363 * q * bayLength * bayLength;
					ratio = 0.5;
					break;
				case 1:
				{
					// At x = L/2 the line gives 0.125qL² - 0.01136qL² ≈ 0.1136qL², equal to
					// spanMoment. The far end takes the support moment, and there is no separate
					// mid moment.
					double x = 0.5 * bayLength;
					m1 = reaction * x - q * x * x / 2.0 - 0.011363636363636364 * q * bayLength * bayLength;
					m2 = -0.011363636363636364 * q * bayLength * bayLength;
					m0 = 0.0;
					ratio = 0.0;
					break;
				}
				case 2:
				{
					// At x = L/3 and 2L/3 the first two terms both give qL²/9, so m1 = m2 ≈
					// 0.0997qL². For q = 1, L = 9 that is 9 - 0.92 ≈ 8.08.
					double x = 0.3333333333333333 * bayLength;
					m1 = reaction * x - q * x * x / 2.0 - 0.011363636363636364 * q * bayLength * bayLength;
					x = 0.6666666666666666 * bayLength;
					m2 = reaction * x - q * x * x / 2.0 - 0.011363636363636364 * q * bayLength * bayLength;
					m0 = spanMoment;
					ratio = 0.3333;
					break;
				}
				case 3:
					// The first end takes the full span moment and the second takes the moment
					// line at the divided length.
					m1 = 0.11363636363636363 * q * bayLength * bayLength;
					m2 = reaction * length - q * length * length / 2.0 - 0.011363636363636364 * q * bayLength * bayLength;
					m0 = 0.0;
					ratio = 0.0;
					break;
				case 4:
				{
					// Both ends take the moment line at twice the divided length, and Ms is the
					// full span moment at mid position.
					double x = 2.0 * length;
					m1 = m2 = reaction * x - q * x * x / 2.0 - 0.011363636363636364 * q * bayLength * bayLength;
					m0 = 0.11363636363636363 * q * bayLength * bayLength;
					ratio = 0.5;
					break;
				}
				default:
					throw new NotSupportedException();
			}
			ProfileCheckCalculator3.StabilityLoadData data = new ProfileCheckCalculator3.StabilityLoadData();
			data.Lcr = length;
			data.Mh0 = m1;
			data.Mh1 = m2;
			data.Ms = m0;
			data.MsRelPos = ratio;
			return data;
		}

		/// <summary>
		/// Returns a triple that depends on system alone. The third entry is 0 in every case, and
		/// an unknown system falls back to (1.0, 1.3, 0.0). The 2D checks use it as the beta
		/// delegate.
		/// </summary>
		internal static (double, double, double) GetLoadFactors(int system, bool option, bool secondOption, double value)
		{
			switch (system)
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
		/// Same first two entries as GetLoadFactors but with a non-zero third entry: 1.3 for system
		/// 0, 1.42 for system 1 and 1.5 otherwise. The 3D checks in CalculateSimple and
		/// CalculateBiaxialRatio use it.
		/// </summary>
		internal static (double, double, double) GetLoadFactorsExtended(int system, bool option, bool secondOption, double value)
		{
			switch (system)
			{
				case 0:
					return (1.3, 1.3, 1.3);
				case 1:
					return (1.6, 1.3, 1.42);
				case 2:
					return (1.11, 1.3, 1.5);
				case 3:
					return (1.28, 1.3, 1.5);
				case 4:
					return (1.11, 1.3, 1.5);
				default:
					return (1.0, 1.3, 1.5);
			}
		}

		/// <summary>
		/// Four coefficients for the downward restrained checks. Systems 0, 1 and 2 have their own
		/// rows, and every other value, including 3, 4 and negatives, gets the last row. A new
		/// array is built on each call, so callers may modify it.
		/// </summary>
		internal static double[] GetStiffnessCoefficients(int system, bool option)
		{
			double[] coefficients = new double[4];
			switch (system)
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
		/// Starts from the default rows and, when IsEta is set, replaces only the first coefficient
		/// with the settings' Eta value for this system, so Eta needs an entry at that index. In
		/// this class only the upward restrained checks use it.
		/// </summary>
		private double[] GetEtaCoefficients(int system, bool option)
		{
			double[] coefficients = GetDefaultStiffnessCoefficients(system, option);
			if (SpanData.CalculationSettings.IsEta)
			{
				coefficients[0] = SpanData.CalculationSettings.Eta[system];
			}
			return coefficients;
		}

		/// <summary>
		/// Systems 0 and 1 have their own rows, and every other system gets the third row. A fresh
		/// array is built per call, so the override in GetEtaCoefficients never alters shared data.
		/// </summary>
		internal static double[] GetDefaultStiffnessCoefficients(int system, bool option)
		{
			double[] coefficients = new double[4];
			if (system == 0)
			{
				coefficients[0] = 0.72;
				coefficients[1] = 5.45;
				coefficients[2] = 1.27;
				coefficients[3] = -0.168;
			}
			else if (system == 1)
			{
				coefficients[0] = 0.74;
				coefficients[1] = 6.75;
				coefficients[2] = 1.49;
				coefficients[3] = -0.155;
			}
			else
			{
				coefficients[0] = 0.85;
				coefficients[1] = 8.55;
				coefficients[2] = 2.18;
				coefficients[3] = -0.111;
			}
			return coefficients;
		}

		internal static double ComputeReductionFactor(double stiffness, int system, bool option)
		{
			// Stiffness is scaled by 1000 before the per-system formula. Example system 0,
			// stiffness 0.001: s = 1, (1 - 0.0225)/(1 + 1.013) ≈ 0.486. Systems 2 and 4 share a
			// formula; any other system throws with a formatted TextResources message.
			stiffness *= 1000.0;
			switch (system)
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
					throw new NotSupportedException(string.Format(TextResources.GetText(2443), system));
			}
		}

		/// <summary>
		/// Returns the bay length unchanged; it serves as the L0 delegate of the upward restrained
		/// checks.
		/// </summary>
		internal static double GetPlainLength(double bayLength, bool option)
		{
			return bayLength;
		}

		/// <summary>
		/// Reference moment as a negative multiple of qL²: 1/8 for systems 0 and 1, 1/24 for
		/// systems 2 and 4, and 1/12 for systems 3 and 5. For q = 3, L = 4 and system 2 it gives
		/// -48/24 = -2. Other systems throw.
		/// </summary>
		internal static double ComputeLoadCoefficient(double q, double bayLength, int system, bool option)
		{
			switch (system)
			{
				case 0:
				case 1:
					return -0.125 * q * bayLength * bayLength;
				case 2:
				case 4:
					return -0.041666666666666664 * q * bayLength * bayLength;
				case 3:
				case 5:
					return -0.08333333333333333 * q * bayLength * bayLength;
				default:
					throw new NotSupportedException(string.Format(TextResources.GetText(2526), system));
			}
		}

		/// <summary>
		/// With CustomMcrCoef set, it returns one LoadSet built from C1e, C2e, C3e and Psie.
		/// Otherwise systems 0 to 4 each have two fixed LoadSets, identical for systems 0 and 1,
		/// and other systems throw. Callers turn these into check rows with ConvertRows.
		/// </summary>
		internal static IEnumerable<PurlinReportBase.LoadSet> GetMomentCoefficients(int system, SameSpanDataCalculationSettings settings)
		{
			if (settings.CustomMcrCoef)
			{
				return new[] { new PurlinReportBase.LoadSet(settings.C1e, settings.C2e, settings.C3e, settings.Psie) };
			}
			switch (system)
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
					throw new NotSupportedException();
			}
		}
	}
}
