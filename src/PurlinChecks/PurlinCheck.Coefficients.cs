/*
 * Supplies fixed coefficient tables and small formulas for the purlin check, each chosen by bay
 * index and by whether the bay is an end bay. The array getters build a new four-element array on
 * each call, so the eta-adjusted getter can overwrite its first entry without affecting later
 * calls. The same-span getters return LoadSet sequences: either one set built from user settings,
 * or table sets picked by bay index. The four lateral buckling helpers read the calculator and
 * four deflection terms through ref structs, and each divides by the elastic modulus taken from
 * that calculator.
 */
using Pelvilor.DataModel.Purlins;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using static PurlinChecks.PurlinCheck;

namespace PurlinChecks
{
	/// <summary>Class for support methods used in calculation engine</summary>
	internal sealed partial class PurlinCheck : PurlinReportBase
	{
		/// <summary>Gets the eta parameters for uplift buckling.</summary>
		internal static double[] GetBaseCoefficients(int iBay, bool bEndBay)
		{
			double[] result = new double[4];
			// End and interior bays use separate tables, and any iBay of 3 or more falls to the
			// default row, as does any negative iBay.
			if (bEndBay)
			{
				switch (iBay)
				{
				case 0:
					result[0] = 0.414;
					result[1] = 1.72;
					result[2] = 1.11;
					result[3] = -0.178;
					break;
				case 1:
					result[0] = 0.515;
					result[1] = 1.26;
					result[2] = 0.868;
					result[3] = -0.242;
					break;
				case 2:
					result[0] = 0.596;
					result[1] = 2.33;
					result[2] = 1.15;
					result[3] = -0.192;
					break;
				default:
					result[0] = 0.694;
					result[1] = 5.45;
					result[2] = 1.27;
					result[3] = -0.168;
					break;
				}
			}
			else
			{
				// In the interior table bays 1 and 2 share one row, and that row is also the
				// end-bay row for bay 2.
				switch (iBay)
				{
				case 0:
					result[0] = 0.657;
					result[1] = 8.17;
					result[2] = 2.22;
					result[3] = -0.107;
					break;
				case 1:
					result[0] = 0.596;
					result[1] = 2.33;
					result[2] = 1.15;
					result[3] = -0.192;
					break;
				case 2:
					result[0] = 0.596;
					result[1] = 2.33;
					result[2] = 1.15;
					result[3] = -0.192;
					break;
				default:
					result[0] = 0.694;
					result[1] = 5.45;
					result[2] = 1.27;
					result[3] = -0.168;
					break;
				}
			}
			return result;
		}

		/// <summary>Gets the eta parameters, replacing the first one by the user eta when it is set.</summary>
		private double[] GetEtaAdjustedCoefficients(int iBay, bool bEndBay)
		{
			// Starts from the downward buckling table, not the uplift table, and only the first
			// entry can be replaced.
			double[] result = GetLtbCoefficients(iBay, bEndBay);
			if (SpanData.CalculationSettings.IsEta)
			{
				// Eta is indexed by iBay, so the settings must hold an entry for every bay index
				// passed in while IsEta is set.
				result[0] = SpanData.CalculationSettings.Eta[iBay];
			}
			return result;
		}

		/// <summary>Gets the eta parameters for downward buckling.</summary>
		internal static double[] GetLtbCoefficients(int iBay, bool bEndBay)
		{
			double[] result = new double[4];
			if (bEndBay)
			{
				// End bay 0 takes the row at the bottom of this branch, because the tests run in
				// the reverse order of the rows.
				if (iBay != 0)
				{
					// The unsigned cast maps iBay 1 and 2 to 0 and 1, so only those two pass. A
					// negative iBay wraps to a large value and takes the 0.8 row below.
					if ((uint)(iBay - 1) <= 1u)
					{
						result[0] = LimitRatio;
						result[1] = 6.75;
						result[2] = 1.49;
						result[3] = -0.155;
						return result;
					}
					result[0] = 0.8;
					result[1] = 8.55;
					result[2] = 2.18;
					result[3] = -0.111;
					return result;
				}
				result[0] = 0.61;
				result[1] = 1.26;
				result[2] = 0.868;
				result[3] = -0.242;
				return result;
			}
			// Interior bays of 2 or more share the default row, and so do negative indexes.
			switch (iBay)
			{
			case 0:
				result[0] = 0.44;
				result[1] = 0.232;
				result[2] = 0.742;
				result[3] = -0.279;
				break;
			case 1:
				result[0] = 0.58;
				result[1] = 1.26;
				result[2] = 0.868;
				result[3] = -0.242;
				break;
			default:
				result[0] = 0.72;
				result[1] = 6.75;
				result[2] = 1.49;
				result[3] = -0.155;
				break;
			}
			return result;
		}

		/// <summary>Gets elastic moment multiplier</summary>
		/// <param name="iBay">Bay index</param>
		/// <param name="bEndBay">Is end bay</param>
		internal static double ApplyCoefficient(double value, int iBay, bool bEndBay)
		{
			// Passes the same arguments straight to CalculateReductionFactor and returns its
			// result unchanged.
			return CalculateReductionFactor(value, iBay, bEndBay);
		}

		/// <summary>Gets span length</summary>
		/// <param name="bEndBay">Is end bay</param>
		internal static double GetSectionFactor(double span, bool bEndBay)
		{
			// For example, a span of 6.0 gives 4.38 for an interior bay and 4.86 for an end bay.
			if (!bEndBay)
			{
				return 0.73 * span;
			}
			return 0.81 * span;
		}

		/// <summary>Calculates uniform load coefficient</summary>
		/// <param name="kBeff">Bay beff coefficient</param>
		/// <param name="bEndBay">Is end bay</param>
		/// <param name="iBay">Bay index</param>
		internal static double CalculateMomentCoefficient(double kBeff, double span, int iBay, bool bEndBay)
		{
			// End bays use one factor whatever their index: with kBeff 1 and span 4, the result is
			// 0.0703125 × 16 = 1.125.
			if (bEndBay)
			{
				return 0.0703125 * kBeff * span * span;
			}
			if (!bEndBay)
			{
				// Interior bays alternate by parity, and a negative odd index also counts as odd.
				// With kBeff 1 and span 4, bay 1 gives about 1.333 and bay 2 about 0.667.
				if (iBay % 2 != 0)
				{
					return 0.08333333333333333 * kBeff * span * span;
				}
				return 0.041666666666666664 * kBeff * span * span;
			}
			return 0.0703125 * kBeff * span * span;
		}

		/// <summary>
		/// Get lateral-torsional Mcr equivalent uniform moment factors for end bays
		/// iBay: Bay index
		/// </summary>
		/// <remarks>Result[0] Left span - Start</remarks>
		/// <remarks>Result[1] Left span - End</remarks>
		internal static System.Collections.Generic.IEnumerable<PurlinReportBase.LoadSet> GetSameSpanEndSets(int iBay, Pelvilor.DataModel.Purlins.SameSpanDataCalculationSettings settings)
		{
			// When custom factors are set, they apply to every bay index, and one set is returned
			// in place of the usual two.
			if (settings.CustomMcrCoef)
			{
				return new LoadSet[1]
				{
					new LoadSet(settings.C1e, settings.C2e, settings.C3e, settings.Psie)
				};
			}
			switch (iBay)
			{
			case 0:
				return new LoadSet[2]
				{
					new LoadSet(1.229, 0.695, 1.0, 0.0),
					new LoadSet(1.229, 0.695, 1.0, 0.0)
				};
			case 1:
				return new LoadSet[2]
				{
					new LoadSet(1.11, 0.326, 1.0, 0.0),
					new LoadSet(1.187, 0.425, 1.0, -0.96)
				};
			case 2:
				return new LoadSet[2]
				{
					new LoadSet(1.085, 0.282, 1.0, 0.65),
					new LoadSet(1.185, 0.469, 1.0, -0.63)
				};
			case 3:
				return new LoadSet[2]
				{
					new LoadSet(1.095, 0.303, 1.0, 0.36),
					new LoadSet(1.187, 0.552, 1.0, -0.34)
				};
			case 4:
				return new LoadSet[2]
				{
					new LoadSet(1.082, 0.275, 1.0, 0.8),
					new LoadSet(1.193, 0.641, 1.0, -0.13)
				};
			// Indexes above 4, and negative ones, get a single set of all ones.
			default:
				return new LoadSet[1]
				{
					new LoadSet(1.0, 1.0, 1.0, 1.0)
				};
			}
		}

		/// <summary>
		/// Get lateral-torsional Mcr equivalent uniform moment factors for interior bays
		/// iBay: Bay index
		/// </summary>
		/// <remarks>Result[0] Left span - Start</remarks>
		/// <remarks>Result[1] Left span - End</remarks>
		internal static System.Collections.Generic.IEnumerable<PurlinReportBase.LoadSet> GetSameSpanInteriorSets(int iBay, Pelvilor.DataModel.Purlins.SameSpanDataCalculationSettings settings)
		{
			// Custom mode reads the interior-bay fields of the settings, which are separate from
			// the end-bay fields used by the end-bay getter.
			if (settings.CustomMcrCoef)
			{
				return new LoadSet[1]
				{
					new LoadSet(settings.C1i, settings.C2i, settings.C3i, settings.Psii)
				};
			}
			switch (iBay)
			{
			case 0:
				return new LoadSet[2]
				{
					new LoadSet(1.232, 0.986, 1.0, 1.0),
					new LoadSet(1.232, 0.986, 1.0, 1.0)
				};
			case 1:
				return new LoadSet[2]
				{
					new LoadSet(1.159, 0.433, 1.0, -1.0),
					new LoadSet(1.159, 0.433, 1.0, -1.0)
				};
			case 2:
				return new LoadSet[2]
				{
					new LoadSet(1.093, 0.316, 1.0, 1.0),
					new LoadSet(1.159, 0.461, 1.0, -0.78)
				};
			case 3:
				return new LoadSet[2]
				{
					new LoadSet(1.095, 0.319, 1.0, 0.5),
					new LoadSet(1.162, 0.509, 1.0, -0.5)
				};
			case 4:
				return new LoadSet[2]
				{
					new LoadSet(1.09, 0.305, 1.0, 1.0),
					new LoadSet(1.164, 0.535, 1.0, -0.28)
				};
			// Indexes above 4, and negative ones, get a single set of all ones.
			default:
				return new LoadSet[1]
				{
					new LoadSet(1.0, 1.0, 1.0, 1.0)
				};
			}
		}

		/// <summary>Calculates kz coeficients</summary>
		private static double CalculateLateralBucklingMomentPinned(double kBeff, ref CalcContext context, ref DeflectionTerms terms)
		{
			// The result is kBeff × FirstValue² / (SecondValue × modulus × ThirdValue). A zero
			// denominator term yields infinity or NaN rather than an exception.
			return kBeff * terms.FirstValue * terms.FirstValue / (terms.SecondValue * context.Payload.ElasticModulus * terms.ThirdValue);
		}

		/// <summary>Calculates kw coeficients</summary>
		private static double CalculateLateralBucklingMomentFixed(double kBeff, ref CalcContext context, ref DeflectionTerms terms)
		{
			// Uses the same formula as the pinned form, but divides by FourthValue where that form
			// uses SecondValue.
			return kBeff * terms.FirstValue * terms.FirstValue / (terms.FourthValue * context.Payload.ElasticModulus * terms.ThirdValue);
		}

		/// <summary>Calculates kzt coeficients</summary>
		private static double CalculateLateralBucklingMomentContinuous(double kBeff, ref CheckState state, ref DeflectionData data)
		{
			// Uses the pinned formula, but reads its terms from CheckState and DeflectionData.
			return kBeff * data.FirstValue * data.FirstValue / (data.SecondValue * state.Payload.ElasticModulus * data.ThirdValue);
		}

		/// <summary>Calculates kwt coeficients</summary>
		private static double CalculateLateralBucklingMomentContinuousFixed(double kBeff, ref CheckState state, ref DeflectionData data)
		{
			// Uses the fixed formula, dividing by FourthValue, with CheckState and DeflectionData
			// as inputs.
			return kBeff * data.FirstValue * data.FirstValue / (data.FourthValue * state.Payload.ElasticModulus * data.ThirdValue);
		}
		/// <summary>Passed by ref so the deflection helpers read the calculator without copying.</summary>
		private struct CalcContext
		{
			public ProfileCheckCalculator3 Payload;
		}

		/// <summary>
		/// Carries the same single calculator field as CalcContext and is passed by ref to the
		/// continuous helpers.
		/// </summary>
		private struct CheckState
		{
			public ProfileCheckCalculator3 Payload;
		}

		/// <summary>Span squared, the pinned and fixed coefficients and the stiffness.</summary>
		private struct DeflectionTerms
		{
			/// <summary>
			/// Squared in every buckling helper, so its sign does not affect the result.
			/// </summary>
			public double FirstValue;
			public double SecondValue;
			public double ThirdValue;
			public double FourthValue;
		}

		/// <summary>
		/// Has the same layout as DeflectionTerms and feeds the continuous helpers in the same
		/// positions: FirstValue is squared, SecondValue or FourthValue is the coefficient, and
		/// ThirdValue is the stiffness.
		/// </summary>
		private struct DeflectionData
		{
			public double FirstValue;
			public double SecondValue;
			public double ThirdValue;
			public double FourthValue;
		}
	}
}
