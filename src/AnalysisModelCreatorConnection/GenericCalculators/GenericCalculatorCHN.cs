/*
 * Computes bolt and anchor resistances for the Chinese code. Bolt tension and shear multiply an
 * area by a strength that UtilCHN derives from the connector's ultimate strength. Preloaded bolts
 * take their pretension force from a lookup table. Anchor methods return characteristic
 * resistances, which AnchorDesignResistance then divides by a partial safety factor.
 */
using SyneLin.Connections.Model;
using SyneLin.ConnectionCalculator;

namespace AnalysisModelCreatorConnection.GenericCalculators
{
	public static class GenericCalculatorCHN
	{
		internal static double BoltTensionResistance(double connectorFu, double connectorTensileArea)
		{
			var boltStrength = UtilCHN.GetBoltTensileStrength(connectorFu);
			return connectorTensileArea * boltStrength;
		}

		internal static double PreloadedBoltTensionResistance(IConnector connector)
		{
			// Table B.6 and B.7 in CHN standard
			var boltPretensionForcesTable = UtilCHN.InitializeBoltPretensionForcesTable();
			// When the table has no entry for this connector, the pretension is rebuilt from the
			// design tensile strength divided by 0.8.
			if (!UtilCHN.GetBoltPretensionForce(connector, boltPretensionForcesTable, out double boltPretensionForce))
			{
				var boltStrength = UtilCHN.GetBoltTensileStrength(connector.Properties.fu);
				boltPretensionForce = connector.Properties.ConnectorTensileArea * boltStrength /*design value*/ / 0.8;
			}
			// With the fallback, the 0.8 cancels the earlier division, so the result is exactly
			// area times design tensile strength; a table value of 100 kN gives 80 kN.
			return 0.8 * boltPretensionForce;
		}

		internal static double BoltShearResistance(double connectorFu, double connectorGrossArea)
		{
			var boltStrength = UtilCHN.GetBoltShearStrength(connectorFu);
			return connectorGrossArea * boltStrength;
		}

		internal static double GetPreloadedForce(IConnector connector)
		{
			// Table B.6 and B.7 in CHN standard
			var boltPretensionForcesTable = UtilCHN.InitializeBoltPretensionForcesTable();
			var isDefined = UtilCHN.GetBoltPretensionForce(connector, boltPretensionForcesTable, out double boltPretensionForce);
			// Same table and fallback as PreloadedBoltTensionResistance, but the force is returned
			// without the 0.8 factor. An undefined bolt therefore gets 1.25 times area times
			// design strength.
			if (!isDefined)
			{
				var boltStrength = UtilCHN.GetBoltTensileStrength(connector.Properties.fu);
				return connector.Properties.ConnectorTensileArea * boltStrength /*design value*/ / 0.8;
			}
			return boltPretensionForce;
		}

		public static double AnchorTensionResistanceCharacteristic(double yieldStrength, double tensileArea)
		{
			//Formula 7.1.20-1 in CHB-606-2011
			return yieldStrength * tensileArea;
		}

		public static double AnchorShearResistanceCharacteristic(double yieldStrength, double tensileArea)
		{
			//Formula 7.1.20-2 in CHB-606-2011
			return 0.5 * yieldStrength * tensileArea;
		}

		public static double AnchorDesignResistance(double characteristicResistance, double partialSafetyFactor)
		{
			//Formula 7.1.20-1 and 7.1.20-2 in CHB-606-2011
			return characteristicResistance / partialSafetyFactor;
		}
		public static double AnchorBendingResistanceCharacteristic(double elasticSectionModulus, double yieldStrength)
		{
			//Formula 7.1.20-3 in CHB-606-2011
			return 1.2 * elasticSectionModulus * yieldStrength;
		}

	}
}
