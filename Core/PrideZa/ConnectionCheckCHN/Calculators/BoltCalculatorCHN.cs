using System;
using System.Collections.Generic;
using System.Linq;
using CI.Analysis;
using CI.Geometry3D;
using CI.StructModel.Libraries.Material;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionCheck;
using SyneLin.ConnectionCalculator;
using SyneLin.Connections.Model;

namespace PrideZa.ConnectionCheckCHN.Calculators
{
    /// <summary>
    /// A bearing bolt's checks in one load case by GB 50017-2017 11.4.1: shear per plane
    /// Nvb = pi d^2 / 4 fvb, bearing on each plate Ncb = d t fcb, tension Ntb = Ae ftb, and
    /// sqrt((Nv / Nvb)^2 + (Nt / Ntb)^2) &lt;= 1. fcb of a plate: 305 MPa (Q235), 385 (Q355), 400
    /// above, for grade 4.6/4.8 bolts (class C); 405, 510, 530 for the others (class A/B).
    /// </summary>
    public class BoltCalculatorCHN
    {
        private readonly BoltCheckResDataExt ctx;
        private IList<IOpenConnectorGridPart> plates;

        public BoltCalculatorCHN(BoltCheckResDataExt ctx)
        {
            ArgumentNullException.ThrowIfNull(ctx, nameof(ctx));
            this.ctx = ctx;
        }

        public void Initialize(IConnector connector, IList<IOpenConnectorGridPart> plates, KeyValuePair<int, string> loadCase, BoltInternalForcesShearPlanes forces, IMatrix44 lcs, IConnectorData connectorData)
        {
            this.plates = plates;
            ctx.Id = connector.UniqueId;
            ctx.Name = ConnectionBasicConstants.BoltLabel + connector.UniqueId;
            ctx.LoadCaseId = loadCase.Key;
            ctx.LoadCase = loadCase.Value;
            ctx.BoltAssemblyName = connector.Properties.BoltAssemblyName;
            ctx.ConnectorDiameter = connector.Properties.Diameter;
            ctx.ConnectorTensileArea = connector.Properties.ConnectorTensileArea;
            ctx.ConnectorGrossArea = connector.Properties.ConnectorGrossArea;
            ctx.ConnectorFu = connector.Properties.fu;
            ctx.BoltTensionForce = Math.Max(0.0, forces.GetTensionForce());
            ctx.BoltShearForces = CalculatorUtil.CalculateShearForces(forces);
            ctx.BoltShearForce = ctx.BoltShearForces.DefaultIfEmpty(0.0).Max();
            ctx.BoltBearForces = CalculatorUtil.CalculateBearForces(forces.ToList<IInternalForce>());
            ctx.ShearForcesInShearPlanes = CalculatorUtil.GetShearForcesInShearPlanes(lcs, forces);
            ctx.NumberOfShearPlanes = forces.Count;
            ctx.IsBoltInBending = CalculatorUtil.IsConnectorInCollection(connector, connectorData?.ConnectorsInBending);
            ctx.fbt_CHN = UtilCHN.GetBoltTensileStrength(ctx.ConnectorFu);
            ctx.fbv_CHN = UtilCHN.GetBoltShearStrength(ctx.ConnectorFu);
        }

        public void ExecuteChecks()
        {
            ctx.BoltTensionResistance = ctx.ConnectorTensileArea * ctx.fbt_CHN;
            ctx.BoltShearResistance = ctx.ConnectorGrossArea * ctx.fbv_CHN;
            ctx.UnityCheckTension = ctx.BoltTensionForce / ctx.BoltTensionResistance;
            ctx.UnityCheckShear = ctx.BoltShearForce / ctx.BoltShearResistance;

            ctx.UnityCheckBearing = 0.0;
            for (int i = 0; i < plates.Count; i++)
            {
                IOpenPlate plate = plates[i].Plate;
                double fcb = BearingStrength(plate);
                double resistance = ctx.ConnectorDiameter * plate.Thickness * fcb;
                ctx.BoltBearingResistancesByPlateID[plate.UniqueId] = resistance;
                double force = i < ctx.BoltBearForces.Count ? ctx.BoltBearForces[i] : 0.0;
                if (force / resistance >= ctx.UnityCheckBearing)
                {
                    ctx.UnityCheckBearing = force / resistance;
                    ctx.BoltBearingResistance = resistance;
                    ctx.BoltBearingForce = force;
                    ctx.CriticalPlateThickness = plate.Thickness;
                    ctx.fbc_CHN = fcb;
                }
            }

            ctx.UnityCheckShearMax = Math.Max(ctx.UnityCheckShear, ctx.UnityCheckBearing);
            ctx.InteractionTensionShear = Math.Sqrt(Math.Pow(ctx.UnityCheckShear, 2) + Math.Pow(ctx.UnityCheckTension, 2));
            ctx.MaxUnityCheck = new[] { ctx.UnityCheckTension, ctx.UnityCheckShearMax, ctx.InteractionTensionShear }.Max();
            ctx.CheckStatus = ctx.MaxUnityCheck <= 1.0;
        }

        private double BearingStrength(IOpenPlate plate)
        {
            double fy = plate.Material is IMatSteel steel ? steel.GetFy(plate.Thickness) : 0.0;
            bool classC = ctx.ConnectorFu < 5.0e8 - 1;
            if (fy <= 2.35e8 + 1)
            {
                return classC ? 305e6 : 405e6;
            }
            if (fy <= 3.55e8 + 1)
            {
                return classC ? 385e6 : 510e6;
            }
            return classC ? 400e6 : 530e6;
        }
    }
}
