using SyneLin.Connections.Data;

namespace SyneLin.ConnectionCalculator.Helpers
{
    /// <summary>
    /// The families an anchor's kind belongs to, which choose its formulas.
    /// </summary>
    public static class AnchorCalculatorHelper
    {
        public static bool IsStraightAnchor(AnchorType anchorType) => anchorType == AnchorType.Bolt;

        public static bool IsHeadedStudAnchor(AnchorType anchorType) => anchorType == AnchorType.HeadedStud;

        public static bool IsReinforcementAnchor(AnchorType anchorType) => anchorType == AnchorType.BentReinforcement;

        public static bool IsHeadedStudOrReinforcementAnchor(AnchorType anchorType) => IsHeadedStudAnchor(anchorType) || IsReinforcementAnchor(anchorType);

        public static bool IsGeneralAnchor(AnchorType anchorType) => anchorType == AnchorType.Anchor1 || anchorType == AnchorType.Anchor2;

        public static bool IsCircularWasherPlateAnchor(AnchorType anchorType) => anchorType == AnchorType.WasherPlateCircular;

        public static bool IsRectangularWasherPlateAnchor(AnchorType anchorType) => anchorType == AnchorType.WasherPlateRectangular;

        public static bool IsWasherPlateOrHookAnchor(AnchorType anchorType) => IsCircularWasherPlateAnchor(anchorType) || IsRectangularWasherPlateAnchor(anchorType) || anchorType == AnchorType.Hook;

        public static bool IsWasherPlateOrHeadedStudAnchor(AnchorType anchorType) => IsCircularWasherPlateAnchor(anchorType) || IsRectangularWasherPlateAnchor(anchorType) || IsHeadedStudAnchor(anchorType);
    }
}
