using SyneLin.Connections.Model;
using System.Collections.Generic;
namespace AnalysisModelCreatorConnection.GenericCalculators
{
	public static class GenericCalculatorAUS
	{
		internal static double BoltShearFillersReductionFactorAUS(IList<IPlate> allConnectedPlates, IList<int> fillerPlatesIDs)
		{
			if (GenericCalculatorAISC.GetFillerPlatesThickness(allConnectedPlates, fillerPlatesIDs, out double fillerPlatesPackTh))
			{
				// Packs of 6 mm or less take no reduction.
				if (fillerPlatesPackTh > 0.006)
				{
					/*
					AS4100-2016
					reduction for filler plates of total thickness fc:
					1.0 - 15.4 (fc - 0.006), if fc > 0.006 m but not more than 0.020 m
					0.7844, if fc > 0.020 m
					*/
					if (fillerPlatesPackTh > 0.020)
					{
						// At exactly 0.020 m the linear formula gives 1 - 15.4*0.014 = 0.7844, so
						// this constant keeps the curve continuous.
						return 0.7844;
					}
					else
						return 1.0 - 15.4 * (fillerPlatesPackTh - 0.006);
				}
			}
			return 1.0;
		}

		public static bool UseCalculatedSafetyFactorForAnchorShearResistance(double yieldStrength, double ultimateStrength)
		{
			// Note 3 in Table 17.3.3 i) (b): In consideration of the ductility limit 1.25*fy/fu≤1.4, equation fy/fu≤0.8 was applied to enable this clause.
			return ultimateStrength <= 8e+8 && (yieldStrength / ultimateStrength) <= 0.8;
		}
	}
}
