using System;
using System.Collections.Generic;
using System.Linq;
using CI.Connections.Data.Detailing;
using CI.StructModel.Libraries.Material;
using PrideZa.ConnectionBasicTypes.Data;
using SyneLin.Connections.Model;

namespace SyneLin.ConnectionCalculator
{
    /// <summary>
    /// The Russian code's values for bolted and welded joints (SP 16.13330): bolts' design strengths
    /// and factors, plates' bearing strength, the friction joints' factors, and welds' strengths.
    /// </summary>
    public static class UtilSNIP
    {
        /// <summary>Class A where the hole is at most 0.3 mm over the bolt, else B.</summary>
        public static AccuracyClassSNIP GetAccuracyClassSNIP(IConnector connector)
        {
            return connector.Properties.BoreHole - connector.Properties.Diameter <= 0.0003 + 1e-9 ? AccuracyClassSNIP.A : AccuracyClassSNIP.B;
        }

        /// <summary>Rbt = 0.5 Rbun.</summary>
        public static double GetDesignTensileStrength(double fu)
        {
            return 0.5 * fu;
        }

        /// <summary>Rbs = 0.4 Rbun (0.35 Rbun for high-strength bolts, fy / fu of 0.9 and over).</summary>
        public static double GetDesignShearStrength(double fy, double fu)
        {
            return (fy / fu >= 0.9 ? 0.35 : 0.4) * fu;
        }

        /// <summary>gamma_b in shear: 1.0 for class A bolts and single bolts, 0.9 for the others.</summary>
        public static double GetGamaB_Shear(AccuracyClassSNIP accuracyClass, int numberOfBolts)
        {
            return accuracyClass == AccuracyClassSNIP.A || numberOfBolts <= 1 ? 1.0 : 0.9;
        }

        /// <summary>Rbp = (0.6 + 410 Run / E) Run.</summary>
        public static double GetPlateDesignBearingStrength(double fu, AccuracyClassSNIP accuracyClass, IMatSteel material)
        {
            double e = material.E > 0 ? material.E : 2.06e11;
            return (0.6 + 410.0 * fu / e) * fu;
        }

        /// <summary>
        /// gamma_b in bearing from the end distance a and spacing s along the force: up to Ryn 285 MPa
        /// min(0.4 a/d + 0.2, 0.4 s/d - 0.2, 1), above it min(0.5 a/d, 0.5 s/d - 0.5, 1). An end
        /// distance under 1.5 d or a spacing under 2 d is reported instead (and gives NaN).
        /// </summary>
        public static double GetGamaB_Bearing(IConnector connector, double endDistance, double spacing, double fy, int numberOfBolts, AccuracyClassSNIP accuracyClass, out DetailingChecksBolt errors)
        {
            double d = connector.Properties.Diameter;
            errors = new DetailingChecksBolt(connector);
            if (endDistance < 1.5 * d)
            {
                errors.AppendDetailingCheck(new DetailingCheck { DetailingCheckType = DetailingCheckType.Connector2EdgeTooSmall, LimitValue = 1.5 * d });
            }
            if (numberOfBolts > 1 && spacing < 2.0 * d)
            {
                errors.AppendDetailingCheck(new DetailingCheck { DetailingCheckType = DetailingCheckType.Connector2ConnectorTooSmall, LimitValue = 2.0 * d });
            }
            if (errors.Results.Count > 0)
            {
                return double.NaN;
            }

            return fy <= 2.85e8
                ? Math.Min(Math.Min(0.4 * endDistance / d + 0.2, 0.4 * spacing / d - 0.2), 1.0)
                : Math.Min(Math.Min(0.5 * endDistance / d, 0.5 * spacing / d - 0.5), 1.0);
        }

        /// <summary>gamma_h of a friction joint's bolts: 1.02 with holes up to 1 mm over the bolt, 1.17 with larger ones under static load; 1.12 and 1.35 under dynamic load.</summary>
        public static double GetBoltTighteningCoeff(double holeClearance, PreloadedBoltsLoadTypeSNIP loadType, double slipCoefficient)
        {
            bool tight = holeClearance <= 0.001 + 1e-9;
            return loadType == PreloadedBoltsLoadTypeSNIP.Dynamic ? (tight ? 1.12 : 1.35) : (tight ? 1.02 : 1.17);
        }

        /// <summary>gamma_b of a friction joint by its number of bolts: 0.8 under 5, 0.9 under 10, 1.0 from 10.</summary>
        public static double GetFrictionJointServiceFactor(int numberOfBolts)
        {
            return numberOfBolts < 5 ? 0.8 : numberOfBolts < 10 ? 0.9 : 1.0;
        }

        /// <summary>The factor the settings give, when they give one (a positive value).</summary>
        public static bool GetFrictionJointServiceFactorFromSetup(double setupValue, out double factor)
        {
            factor = setupValue;
            return setupValue > 0.0;
        }

        /// <summary>The number of bolts that pass through the same plates as the bolt.</summary>
        public static bool GetNumberOfPreBoltsOnCommonPlates(int connectorId, IDictionary<int, IList<IOpenConnectorGridPart>> connectedPlates, out int numberOfBolts)
        {
            return GetNumberOfPreBoltsOnCommonPlates(connectorId, connectedPlates, p => p.Plate.UniqueId, out numberOfBolts);
        }

        /// <summary>The number of bolts that pass through the same plates as the bolt, by the plates each connector joins.</summary>
        public static bool GetNumberOfPreBoltsOnCommonPlates(int connectorId, IDictionary<int, IList<IPlate>> connectedPlates, out int numberOfBolts)
        {
            return GetNumberOfPreBoltsOnCommonPlates(connectorId, connectedPlates, p => p.UniqueId, out numberOfBolts);
        }

        private static bool GetNumberOfPreBoltsOnCommonPlates<T>(int connectorId, IDictionary<int, IList<T>> connectedPlates, Func<T, int> plateId, out int numberOfBolts)
        {
            numberOfBolts = 0;
            if (!connectedPlates.TryGetValue(connectorId, out IList<T> plates))
            {
                return false;
            }

            var ids = plates.Select(plateId).OrderBy(i => i).ToList();
            numberOfBolts = connectedPlates.Values.Count(p => p.Select(plateId).OrderBy(i => i).SequenceEqual(ids));
            return numberOfBolts > 0;
        }

        /// <summary>Rwf = 0.55 Rwun / gamma_wm.</summary>
        public static double GetWeldMetalStrength(double fuw, double gammaM)
        {
            return 0.55 * fuw / gammaM;
        }

        /// <summary>Rwz = 0.45 Run of the weaker joined part.</summary>
        public static double GetBaseMetalStrength(double minFu)
        {
            return 0.45 * minFu;
        }

        /// <summary>beta_f: 0.7 for manual welding, 0.9 for automatic.</summary>
        public static double GetBetaFcoeff(WeldingTypeSNIP weldingType, WeldPositionSNIP position, double weldAreaInShearPerMeter)
        {
            return weldingType == WeldingTypeSNIP.Automatic ? 0.9 : 0.7;
        }

        /// <summary>beta_z: 1.0 for manual welding, 1.05 for automatic.</summary>
        public static double GetBetaZcoeff(WeldingTypeSNIP weldingType, WeldPositionSNIP position, double weldAreaInShearPerMeter)
        {
            return weldingType == WeldingTypeSNIP.Automatic ? 1.05 : 1.0;
        }
    }
}
