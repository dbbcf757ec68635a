/*
 * Holds user-given tension and shear parameters for an anchor, read by name from a list of
 * property descriptors, and turns each set of four into a resistance. Values are parsed once in
 * the constructor, and any missing or unconvertible entry is stored as NaN. Validity is therefore
 * decided later, by IsValidTension and IsValidShear. GetTensionResistance and GetShearResistance
 * throw unless their set is valid, and AreCustomPropertiesSpecified tells callers whether the
 * constructor will accept the list.
 */
using SyneLin.MprlModel.DataContract;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace AnalysisModelCreatorConnection
{
	public class GeneralAnchor
	{
		public const string KT_NAME = "KT";
		public const string KTN_NAME = "KTN";
		public const string FLT_NAME = "FLT";
		public const string ULT_NAME = "ULT";
		public const string KS_NAME = "KS";
		public const string KSN_NAME = "KSN";
		public const string FLS_NAME = "FLS";
		public const string ULS_NAME = "ULS";

		private readonly double kt;
		private readonly double ktn;

		private readonly double flt;
		private readonly double ult;

		private readonly double ks;
		private readonly double ksn;

		private readonly double fls;
		private readonly double uls;

		/// <summary>
		/// Throws on a null or empty list. Name matching is exact and case-sensitive, and when a
		/// name appears more than once the first entry wins.
		/// </summary>
		public GeneralAnchor(IList<PropertyDescriptor> customProperties)
		{
			ArgumentNullException.ThrowIfNull(customProperties);
			if (customProperties.Count == 0)
			{
				throw new ArgumentException("The collection is empty.", nameof(customProperties));
			}

			PropertyDescriptor kt = customProperties.FirstOrDefault(m => m.Name == KT_NAME);
			PropertyDescriptor ktn = customProperties.FirstOrDefault(m => m.Name == KTN_NAME);
			PropertyDescriptor flt = customProperties.FirstOrDefault(m => m.Name == FLT_NAME);
			PropertyDescriptor ult = customProperties.FirstOrDefault(m => m.Name == ULT_NAME);
			PropertyDescriptor ks = customProperties.FirstOrDefault(m => m.Name == KS_NAME);
			PropertyDescriptor ksn = customProperties.FirstOrDefault(m => m.Name == KSN_NAME);
			PropertyDescriptor fls = customProperties.FirstOrDefault(m => m.Name == FLS_NAME);
			PropertyDescriptor uls = customProperties.FirstOrDefault(m => m.Name == ULS_NAME);

			this.kt = GetDoubleFromPropertyDescriptor(kt);
			this.ktn = GetDoubleFromPropertyDescriptor(ktn);
			this.flt = GetDoubleFromPropertyDescriptor(flt);
			this.ult = GetDoubleFromPropertyDescriptor(ult);
			this.ks = GetDoubleFromPropertyDescriptor(ks);
			this.ksn = GetDoubleFromPropertyDescriptor(ksn);
			this.fls = GetDoubleFromPropertyDescriptor(fls);
			this.uls = GetDoubleFromPropertyDescriptor(uls);
		}

		/// <summary>
		/// Converts using the invariant culture, so string values are read with '.' as the decimal
		/// separator. A null descriptor, a value that is not IConvertible, or a failed conversion
		/// gives NaN rather than an exception.
		/// </summary>
		private static double GetDoubleFromPropertyDescriptor(PropertyDescriptor property)
		{
			if (property?.Value is IConvertible convertibleValue)
			{
				try
				{
					return convertibleValue.ToDouble(CultureInfo.InvariantCulture);
				}
				catch
				{
					return double.NaN;
				}
			}
			else
			{
				return double.NaN;
			}
		}

		public double KT
		{
			get => kt;
		}

		public double KTN
		{
			get => ktn;
		}

		public double FLT
		{
			get => flt;
		}

		public double ULT
		{
			get => ult;
		}

		public double KS
		{
			get => ks;
		}

		public double KSN
		{
			get => ksn;
		}

		public double FLS
		{
			get => fls;
		}

		public double ULS
		{
			get => uls;
		}

		/// <summary>
		/// Valid only when all four tension values are positive numbers and ult exceeds flt/kt. For
		/// example, flt 10 and kt 5 require ult above 2.
		/// </summary>
		public bool IsValidTension()
		{
			var tensionalParameters = new double[] { kt, ktn, flt, ult };

			if (IsAnyNaNOrZeroOrNegative(tensionalParameters) ||
				IsLimitDeformationNotValidInput(ult, flt, kt))
			{
				return false;
			}

			return true;
		}

		public bool IsValidShear()
		{
			var shearParameters = new double[] { ks, ksn, fls, uls };

			if (IsAnyNaNOrZeroOrNegative(shearParameters) ||
				IsLimitDeformationNotValidInput(uls, fls, ks))
			{
				return false;
			}

			return true;
		}

		private static bool IsAnyNaNOrZeroOrNegative(IEnumerable<double> parameters)
		{
			// NaN needs its own test because NaN <= 0 evaluates to false.
			return parameters.Any(double.IsNaN) || parameters.Any(p => p <= 0);
		}

		private static bool IsLimitDeformationNotValidInput(double ul, double fl, double k)
		{
			//a constraint specified by Eurocode EN 1992-4 (kit.edu - chapter 8)
			return ul <= fl / k;
		}

		public double GetTensionResistance()
		{
			if (!IsValidTension())
			{
				throw new InvalidOperationException("The anchor tension properties are not valid.");
			}

			return CalculateResistance(FLT, KTN, KT, ULT);
		}

		public double GetShearResistance()
		{
			if (!IsValidShear())
			{
				throw new InvalidOperationException("The anchor shear properties are not valid.");
			}

			return CalculateResistance(FLS, KSN, KS, ULS);
		}

		/// <summary>
		/// The resistance is fl plus kn times the deformation beyond fl/k. With fl 10, k 5, kn 1
		/// and ul 4 it is 10 + 1 × (4 − 2) = 12. After a validity check, ul exceeds fl/k and kn is
		/// positive, so the result is above fl.
		/// </summary>
		private static double CalculateResistance(double fl, double kn, double k, double ul)
		{
			return fl + kn * (ul - fl / k);
		}

		/// <summary>
		/// The constructor rejects null and empty lists, so checking here first lets callers avoid
		/// those exceptions.
		/// </summary>
		public static bool AreCustomPropertiesSpecified(IList<PropertyDescriptor> customProperties)
		{
			return customProperties != null && customProperties.Any();
		}
	}
}
