using SyneLin.Connections.Model;

namespace CI.Connections.Data.Detailing
{
    /// <summary>
    /// Makes the detailing check that reports a broken rule, with the limit the code sets and the
    /// item it concerns.
    /// </summary>
    public static class DetailingCheckHelper
    {
        public static DetailingCheck CreateCheckConnector2ConnectorTooSmall(IConnector connector, double limit) => Create(DetailingCheckType.Connector2ConnectorTooSmall, limit, connector.UniqueId.ToString());

        public static DetailingCheck CreateCheckConnector2EdgeTooSmall(IOpenPlate plate, double limit) => Create(DetailingCheckType.Connector2EdgeTooSmall, limit, plate.Name);

        public static DetailingCheck CreateCheckMinimumPlateThicknessForBolts(IOpenPlate plate, double limit) => Create(DetailingCheckType.MinimumPlateThicknessForBolts, limit, plate.Name);

        public static DetailingCheck CreateCheckMaximumPlateThicknessForBoltsConsideringDuctility(IOpenPlate plate, double limit) => Create(DetailingCheckType.MaximumPlateThicknessForBoltsConsideringDuctility, limit, plate.Name);

        public static DetailingCheck CreateCheckBoltGripLengthTooBig(double limit) => Create(DetailingCheckType.BoltGripLengthTooBig, limit, null);

        public static DetailingCheck CreateCheckPreloadedBoltsAndBearingBoltsUsedTogether() => Create(DetailingCheckType.PreloadedBoltsAndBearingBoltsUsedTogether, double.NaN, null);

        public static DetailingCheck CreateCheckBearingBoltsAndWeldsUsedTogether() => Create(DetailingCheckType.BearingBoltsAndWeldsUsedTogether, double.NaN, null);

        public static DetailingCheck CreateCheckMaximumDiameterForHeadedStudAnchor(double limit) => Create(DetailingCheckType.MaximumDiameterForHeadedStudAnchor, limit, null);

        public static DetailingCheck CreateCheckMinimumLengthToDiameterRatioForHeadedStudAnchor(double limit) => Create(DetailingCheckType.MinimumLengthToDiameterRatioForHeadedStudAnchor, limit, null);

        public static DetailingCheck CreateCheckMinimumStraightExtensionLengthForReinforcementAnchor(double limit) => Create(DetailingCheckType.MinimumStraightExtensionLengthForReinforcementAnchor, limit, null);

        public static DetailingCheck CreateCheckPinMinimumClearEdgeDistance(IOpenPlate plate, double limit) => Create(DetailingCheckType.PinMinimumClearEdgeDistance, limit, plate.Name);

        public static DetailingCheck CreateCheckPinMinimumClearEndDistance(IOpenPlate plate, double limit) => Create(DetailingCheckType.PinMinimumClearEndDistance, limit, plate.Name);

        public static DetailingCheck CreateCheckWeldTooSmall(double limit) => Create(DetailingCheckType.WeldTooSmall, limit, null);

        /// <summary>A throat below the recommended one: a recommendation, which the report's status lets pass.</summary>
        public static DetailingCheck CreateCheckWeldTooSmallRecommended(double limit) => Create(DetailingCheckType.WeldTooSmallRecommended, limit, null, true);

        public static DetailingCheck CreateCheckWeldTooSmallConsideringDuctility(double limit) => Create(DetailingCheckType.WeldTooSmallConsideringDuctility, limit, null);

        public static DetailingCheck CreateCheckWeldTooBig(double limit) => Create(DetailingCheckType.WeldTooBig, limit, null);

        public static DetailingCheck CreateCheckWeldIsTooBigForLapJoint(double limit) => Create(DetailingCheckType.WeldIsTooBigForLapJoint, limit, null);

        public static DetailingCheck CreateCheckWeldIsTooBigDeepPenetrationNecessary(double limit) => Create(DetailingCheckType.WeldIsTooBigDeepPenetrationNecessary, limit, null);

        public static DetailingCheck CreateCheckWeldTooShort(double limit) => Create(DetailingCheckType.WeldTooShort, limit, null);

        public static DetailingCheck CreateCheckWeldMaximumUltimateStrength(double limit) => Create(DetailingCheckType.WeldMaximumUltimateStrength, limit, null);

        public static DetailingCheck CreateCheckMinimumPlateThicknessForWelds(string partName, double limit) => Create(DetailingCheckType.MinimumPlateThicknessForWelds, limit, partName);

        public static DetailingCheck CreateButtWeldMayFailForEdgePlateHigherSteelGrade() => Create(DetailingCheckType.ButtWeldMayFailForEdgePlateHigherSteelGrade, double.NaN, null);

        private static DetailingCheck Create(DetailingCheckType type, double limit, string relatedItem, bool isRecommendation = false)
        {
            return new DetailingCheck { DetailingCheckType = type, LimitValue = limit, RelatedItem = relatedItem, IsRecommendation = isRecommendation };
        }
    }
}
