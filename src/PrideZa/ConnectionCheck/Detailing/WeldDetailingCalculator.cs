/*
 * Runs weld detailing checks: fillet throat limits, lap-joint size, minimum length, and a
 * butt-weld check on connected-part ultimate strength. Limits come from IWeldDetailingConstraints
 * as leg sizes and are turned into throats by dividing by √2. They are compared with the throat
 * from IWeldDetailingData under DetailingTolerance.WeldSize, and each failure is appended to
 * WeldDetailingChecks. GetConstraintFilletWeldSize turns a reported limit back into a leg size
 * when the checks object asks for leg sizes. Subclasses can override ExecuteChecks and
 * GetMinThroatSizeDecisive and can call the protected ultimate-strength check.
 */
using CI;
using CI.Connections.Data.Detailing;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionCheck.CodeSpecificCalculations.EN;
using PrideZa.ConnectionCheck.Detailing.Data;
using System;
using System.Linq;

namespace PrideZa.ConnectionCheck.Detailing
{
    public class WeldDetailingCalculator : IDetailingCalculator
    {
        protected IOpenWeld Weld { get; }
        protected IWeldDetailingData WeldDetailingData { get; }
        protected IWeldDetailingConstraints WeldDetailingConstraints { get; }
        protected IBaseCheckResData BaseCheckResData { get; }
        protected IDetailingChecks WeldDetailingChecks { get; }

        public WeldDetailingCalculator(
            IOpenWeld weld,
            IWeldDetailingData weldDetailingData,
            IWeldDetailingConstraints weldDetailingConstraints,
            IBaseCheckResData baseCheckResData,
            IDetailingChecks weldDetailingChecks)
        {
            Weld = weld;
            WeldDetailingData = weldDetailingData;
            WeldDetailingConstraints = weldDetailingConstraints;
            BaseCheckResData = baseCheckResData;
            WeldDetailingChecks = weldDetailingChecks;
        }

        /// <summary>
        /// Fillet checks run in a fixed order: throat range, then lap-joint maximum, then minimum
        /// length. Butt welds are checked through ExecuteChecksForButtWelds.
        /// </summary>
        public virtual void ExecuteChecks()
        {
            CheckFilletWeldThroatSize();
            CheckFilletWeldMaxSizeConsideringLapJoint();
            CheckFilletWeldMinLength();
        }

        public void ExecuteChecksForButtWelds()
        {
            CheckButtWeldMayFailForEdgePlateHigherSteelGrade();
        }

        private void CheckFilletWeldThroatSize()
        {
            double limitThroatMin = GetMinThroatSizeAllowed();
            double limitThroatMax = GetMaxThroatSizeAllowed();

            // Limits are rounded outward to five decimals, which widens the allowed range. For
            // example, a minimum of 0.0035355 becomes 0.00353, and a maximum of 0.0070711 becomes
            // 0.00708.
            var limitThroatMinCorrect = Math.Floor(limitThroatMin * 100000) / 100000;
            var limitThroatMaxCorrect = Math.Ceiling(limitThroatMax * 100000) / 100000;

            if (WeldDetailingData.ThroatSize.IsLesser(limitThroatMinCorrect, DetailingTolerance.WeldSize))
            {
                // The reported constraint uses the unrounded limit, not the rounded one used for
                // the comparison.
                WeldDetailingChecks.AppendDetailingCheck(DetailingCheckHelper.CreateCheckWeldTooSmall(GetConstraintFilletWeldSize(limitThroatMin)));
            }

            if (WeldDetailingData.ThroatSize.IsGreater(limitThroatMaxCorrect, DetailingTolerance.WeldSize))
            {
                WeldDetailingChecks.AppendDetailingCheck(DetailingCheckHelper.CreateCheckWeldTooBig(GetConstraintFilletWeldSize(limitThroatMax)));
            }
        }

        protected double GetMinThroatSizeAllowed()
        {
            // Converts leg to throat; for example, a minimum leg of 0.005 gives a throat of about
            // 0.003536.
            return WeldDetailingConstraints.GetWeldMinLegSize(WeldDetailingData) / Math.Sqrt(2);
        }

        private double GetMaxThroatSizeAllowed()
        {
            return WeldDetailingConstraints.GetWeldMaxLegSize(WeldDetailingData) / Math.Sqrt(2);
        }

        private void CheckFilletWeldMaxSizeConsideringLapJoint()
        {
            // Only one-side fillets in lap joints get this check.
            if (!CheckFilletWeldUsedInLapJoint(WeldDetailingData))
            {
                return;
            }

            // Unlike the throat range check, this limit is compared without rounding.
            double limitThroatMax = WeldDetailingConstraints.GetFilletWeldMaxLegSizeConsideringLapJoint(WeldDetailingData) / Math.Sqrt(2);

            if (WeldDetailingData.ThroatSize.IsGreater(limitThroatMax, DetailingTolerance.WeldSize))
            {
                // If the smallest allowed throat is still below the lap limit, the check reports
                // the weld as too big for a lap joint. Otherwise it reports that deep penetration
                // is necessary.
                if (GetMinThroatSizeDecisive() < limitThroatMax)
                {
                    WeldDetailingChecks.AppendDetailingCheck(DetailingCheckHelper.CreateCheckWeldIsTooBigForLapJoint(GetConstraintFilletWeldSize(limitThroatMax)));
                }
                else
                {
                    WeldDetailingChecks.AppendDetailingCheck(DetailingCheckHelper.CreateCheckWeldIsTooBigDeepPenetrationNecessary(GetConstraintFilletWeldSize(limitThroatMax)));
                }
            }
        }

        /// <summary>
        /// A subclass can override this to choose which minimum throat decides between the two
        /// lap-joint messages. Here it is the general minimum.
        /// </summary>
        protected virtual double GetMinThroatSizeDecisive()
        {
            return GetMinThroatSizeAllowed();
        }

        private void CheckFilletWeldMinLength()
        {
            double minWeldLength = WeldDetailingConstraints.GetWeldMinLength(WeldDetailingData);

            // Circular welds skip the minimum length check.
            if (!WeldDetailingData.IsWeldCircular
                && WeldDetailingData.WeldLength.IsLesser(minWeldLength, DetailingTolerance.WeldSize))
            {
                WeldDetailingChecks.AppendDetailingCheck(DetailingCheckHelper.CreateCheckWeldTooShort(minWeldLength));
            }
        }

        protected void CheckFilletWeldMaxUltimateStrength()
        {
            // Takes each connected part's ultimate strength for its thickness, with a non-steel
            // material counting as 0; the smallest value is the limit. Min throws on an empty list
            // of parts.
            var minOfConnectedWeldable = Weld.ConnectedParts.Select(x => (x.Material as CI.StructModel.Libraries.Material.IMatSteel)?.GetFu(x.Thickness) ?? 0).Min();

            // If the weld metal's ultimate strength exceeds that minimum by more than 1e-10, the
            // check is added, carrying the minimum.
            if (AnalysisModelCreatorConnection.AnalysisModelCreatorOperations.GetWeldMaterialFu(Weld).IsGreater(minOfConnectedWeldable, 1e-10))
            {
                WeldDetailingChecks.AppendDetailingCheck(DetailingCheckHelper.CreateCheckWeldMaximumUltimateStrength(minOfConnectedWeldable));
            }
        }

        protected double GetConstraintFilletWeldSize(double throatSize)
        {
            // Throws InvalidCastException if the checks object is not an IDetailingChecksWeld.
            bool useFilletWeldSize = (WeldDetailingChecks as IDetailingChecksWeld ?? throw new InvalidCastException()).UseFilletWeldLegSize;
            // Fillet welds are reported as leg sizes when requested; for example, a throat of
            // 0.00353 gives about 0.004992. In all other cases the throat is reported unchanged.
            return useFilletWeldSize && Weld.WeldType.IsFillet()
                ? throatSize * Math.Sqrt(2)
                : throatSize;
        }

        protected static string GetNameForConnectedPart(IWeldable part)
        {
            var name = part.Name;
            // Only unnamed plates fall back to a combined assembly and plate name. Other parts
            // return their name as is, even if it is empty.
            if (string.IsNullOrEmpty(name) && part is IPlate plate)
            {
                return plate.GetAssemblyNameCombinedWithShortPlateNameWithSequenceNumber();
            }
            return name;
        }

        private void CheckButtWeldMayFailForEdgePlateHigherSteelGrade()
        {
            if (ButtWeldMayFail(Weld))
            {
                WeldDetailingChecks.AppendDetailingCheck(DetailingCheckHelper.CreateButtWeldMayFailForEdgePlateHigherSteelGrade());
                
                // The result must be a WeldCheckResDataExt, or this throws InvalidCastException.
                // It is flagged only after the check has been appended.
                WeldCheckResDataExt boltRes = BaseCheckResData as WeldCheckResDataExt ?? throw new InvalidCastException();
                boltRes.IsButtWeldThatMayFail = true;
            }
        }

        private static bool ButtWeldMayFail(IOpenWeld weld)
        {
            // Edge placement: true when the second part's ultimate strength for its thickness
            // exceeds the first part's. If either material is not steel, the nullable comparison
            // is false.
            if (weld.Placement == WeldLinePlacemet.Edge)
            {
                double? connectedPartFyStiffness = ((weld.ConnectedParts[0].Material as CI.StructModel.Libraries.Material.IMatSteel)?.GetFu(weld.ConnectedParts[0].Thickness));
                double? connectedPartFyPlate = ((weld.ConnectedParts[1].Material as CI.StructModel.Libraries.Material.IMatSteel)?.GetFu(weld.ConnectedParts[1].Thickness));
                if (connectedPartFyPlate > connectedPartFyStiffness)
                {
                    return true;
                }

            }
            else
            {
                if (weld.Placement == WeldLinePlacemet.Centre)
                {
                    double thicknessOfPlateConnectedByEdge = weld.ConnectedParts[0].Thickness;
                    double thicknessOfPlateConnectedPerpendicular = weld.ConnectedParts[1].Thickness;
                    double? connectedPartFyConnectedByEdge = ((weld.ConnectedParts[0].Material as CI.StructModel.Libraries.Material.IMatSteel)?.GetFu(thicknessOfPlateConnectedByEdge));
                    double? constitedPartFyConnectedPerpendicular = ((weld.ConnectedParts[1].Material as CI.StructModel.Libraries.Material.IMatSteel)?.GetFu(thicknessOfPlateConnectedPerpendicular));

                    // Centre placement: true when the thicker part has the lower ultimate
                    // strength. For example, thicknesses 20 and 10 with strengths 360 and 510 give
                    // true. Equal thicknesses give false.
                    if (thicknessOfPlateConnectedByEdge > thicknessOfPlateConnectedPerpendicular)
                    {
                        if (connectedPartFyConnectedByEdge < constitedPartFyConnectedPerpendicular)
                        {
                            return true;
                        }
                    }
                    else
                    {
                        if (thicknessOfPlateConnectedPerpendicular > thicknessOfPlateConnectedByEdge)
                        {
                            if (constitedPartFyConnectedPerpendicular < connectedPartFyConnectedByEdge)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        public static bool CheckFilletWeldUsedInLapJoint(IWeldDetailingData weldDetailingData)
        {
            // Static, needing only the data object. The weld must be in a lap joint and also have
            // a one-side fillet type.
            return weldDetailingData.IsWeldUsedInLapJoint && weldDetailingData.WeldTypeCode.IsOneSideFillet();
        }
    }
}
