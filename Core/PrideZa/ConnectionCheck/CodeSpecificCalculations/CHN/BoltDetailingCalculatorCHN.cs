using System;
using System.Linq;
using CI.Connections.Data.Detailing;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionCheck.Detailing;
using PrideZa.ConnectionCheck.Detailing.Data;
using SyneLin.Connections.Model;

namespace PrideZa.ConnectionCheck.CodeSpecificCalculations.CHN
{
    /// <summary>
    /// A bolt's detailing under the Chinese code: its edge distance along its shear and across it,
    /// each against DetailingConstraintsCHN's limit for the bolt's kind (as BoltDetailingCalculatorSNIP).
    /// </summary>
    public class BoltDetailingCalculatorCHN : BoltDetailingCalculator
    {
        private readonly IBoltDetailingDataCHN boltDetailingDataCHN;

        public BoltDetailingCalculatorCHN(IConnector currentConnector, IBoltDetailingData boltDetailingData, IBoltDetailingConstraints boltDetailingConstraints, IBaseCheckResData baseCheckResData, IDetailingChecks boltDetailingChecks)
            : base(currentConnector, boltDetailingData, boltDetailingConstraints, baseCheckResData, boltDetailingChecks)
        {
            boltDetailingDataCHN = boltDetailingData as IBoltDetailingDataCHN ?? throw new InvalidCastException();
        }

        protected override void CheckBolt2EdgeMinimumDistance(IOpenPlate plate)
        {
            CheckBolt2EdgeMinimumDistance(plate, false);
            CheckBolt2EdgeMinimumDistance(plate, true);
        }

        private void CheckBolt2EdgeMinimumDistance(IOpenPlate plate, bool perpendicular)
        {
            double actual = 0;
            var distances = perpendicular ? boltDetailingDataCHN.BoltEdgePerpendicularDistances : boltDetailingDataCHN.BoltEdgeParallelDistances;
            if (distances != null && distances.TryGetValue(CurrentConnector.UniqueId, out var edges))
            {
                int index = BoltDetailingData.ConnectorGridParts.Select(p => p.Plate).ToList().IndexOf(plate);
                if (index >= 0 && index < edges.Count)
                {
                    actual = edges[index];
                }
            }

            double limit = BoltDetailingConstraints.GetMinimumBolt2EdgeDistanceConsideringShearDirection(boltDetailingDataCHN.BoltShearType, CurrentConnector, plate, perpendicular);
            if (ConnectorDetailingHelper.IsConnector2EdgeDistanceTooSmall(actual, limit))
            {
                DetailingChecks.AppendDetailingCheck(DetailingCheckHelper.CreateCheckConnector2EdgeTooSmall(plate, limit));
            }
        }
    }
}
