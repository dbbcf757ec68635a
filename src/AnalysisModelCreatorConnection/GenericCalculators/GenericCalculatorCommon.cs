/*
 * Supplies section properties of a solid circular connector computed from its diameter, plus unit
 * conversions to and from SI, for the code-specific calculators.
 */
using System;

namespace AnalysisModelCreatorConnection.GenericCalculators
{
	public class GenericCalculatorCommon
	{
		public static double GetConnectorElasticSectionModulus(double diameter)
		{
			return Math.PI * Math.Pow(diameter, 3) / 32;
		}

		public static double GetConnectorPlasticSectionModulus(double diameter)
		{
			// For d = 0.02 m this gives 8e-6 / 6 = 1.333e-6 m3.
			return (Math.Pow(diameter, 3) / 6);
		}

		public static double GetConnectorMomentOfInertia(double diameter)
		{
			return Math.PI * Math.Pow(diameter, 4) / 64;
		}

		public static double GetConnectorDiameterReducedByThread(double connectorTensileArea)
		{
			// Inverts A = pi d^2 / 4, giving the diameter of a solid circle whose area equals the
			// tensile stress area.
			return Math.Sqrt(4 * connectorTensileArea / Math.PI);
		}

		public static double InchesToMeters(double inches)
		{
			return inches * 0.0254;
		}

		public static double PoundsPerCubicFootToKilogramPerCubicMetre(double poundsPerCubicFoot)
		{
			return poundsPerCubicFoot * 16.01846337396;
		}

		public static double PascalToPsi(double pascal)
		{
			return pascal / 6894.7572931783;
		}
	}
}
