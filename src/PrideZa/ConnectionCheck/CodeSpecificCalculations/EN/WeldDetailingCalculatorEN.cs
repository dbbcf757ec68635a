/*
 * Adds EN-specific weld detailing checks on top of the base weld calculator and appends every
 * failed check to the shared detailing-check collector. Fillet-related checks run only for welds
 * that are not PJP. The minimum plate thickness check runs for every weld. The decisive minimum
 * throat size is overridden to be the largest of three separately derived minima.
 */
namespace PrideZa.ConnectionCheck.CodeSpecificCalculations.EN;

using System.Collections.Generic;
using System.Linq;

using CI;
using CI.Connections.Data.Detailing;

using SyneLin.Connections.Data;
using SyneLin.Connections.Model;

using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionCheck.Detailing;
using PrideZa.ConnectionCheck.Detailing.Data;

/// <summary>
/// Class for checking weld detailing - EN.
/// </summary>
public class WeldDetailingCalculatorEN : WeldDetailingCalculator
{
    /// <summary>
    /// Initializes a new instance of the <see cref="WeldDetailingCalculatorEN"/> class.
    /// </summary>
    /// <param name="weld">Short weld part.</param>
    /// <param name="weldDetailingData">Weld detailing data.</param>
    /// <param name="weldDetailingConstraints">Weld detailing constraint.</param>
    /// <param name="baseCheckResData">Base check result data.</param>
    /// <param name="weldDetailingChecks">Weld detailing checks.</param>
    public WeldDetailingCalculatorEN(
        IOpenWeld weld,
        IWeldDetailingData weldDetailingData,
        IWeldDetailingConstraints weldDetailingConstraints,
        IBaseCheckResData baseCheckResData,
        IDetailingChecks weldDetailingChecks)
        : base(weld, weldDetailingData, weldDetailingConstraints, baseCheckResData, weldDetailingChecks)
    {
    }

    /// <inheritdoc />
    public override void ExecuteChecks()
    {
        // The base checks run first; the EN checks below add their results to the same collector.
        base.ExecuteChecks();

        // PJP welds skip all three fillet checks, but still reach the plate thickness check.
        if (!WeldDetailingData.WeldTypeCode.IsPJP())
        {
            CheckFilletWeldRecommendedMinThroatSize();
            CheckFilletWeldMinThroatSizeConsideringDuctility();
            CheckFilletWeldMaxUltimateStrength();
        }

        CheckMinimumPlateThickness();
    }

    private void CheckFilletWeldRecommendedMinThroatSize()
    {
        double minThroatSizeAllowed = GetMinThroatSizeAllowed();
        double minThroatSize = WeldDetailingConstraints.GetFilletWeldRecommendedMinThroatSize(WeldDetailingData);
        // The recommendation is reported only for throats between the allowed minimum and the
        // recommended size. A throat below the allowed minimum is not reported by this check.
        if (WeldDetailingData.ThroatSize.IsGreaterOrEqual(minThroatSizeAllowed) && WeldDetailingData.ThroatSize.IsLesser(minThroatSize))
        {
            WeldDetailingChecks.AppendDetailingCheck(DetailingCheckHelper.CreateCheckWeldTooSmallRecommended(GetConstraintFilletWeldSize(minThroatSize)));
        }
    }

    private void CheckFilletWeldMinThroatSizeConsideringDuctility()
    {
        double minThroatSize = GetMinimumThroatSizeConsideringDuctility();

        if (WeldDetailingData.ThroatSize.IsLesser(minThroatSize))
        {
            WeldDetailingChecks.AppendDetailingCheck(DetailingCheckHelper.CreateCheckWeldTooSmallConsideringDuctility(GetConstraintFilletWeldSize(minThroatSize)));
        }
    }

    private double GetMinimumThroatSizeConsideringDuctility()
    {
        // If the base result data is not a weld formulas context, the ductility minimum is 0. The
        // ductility check then never fires, and this value drops out of the decisive maximum.
        if (BaseCheckResData is IWeldFormulasContext weldCheckResData)
        {
            IList<double> minimumThroatSizeConsideringDuctility = new List<double>();

            // With TWO_WELDS placement, only the connected part at index 1 is evaluated.
            // Otherwise, every connected part is evaluated and the largest requirement wins.
            if (Weld.Placement == WeldLinePlacemet.TWO_WELDS)
            {
                minimumThroatSizeConsideringDuctility.Add(WeldDetailingConstraints.GetFilletWeldMinThroatSizeConsideringDuctility(Weld, Weld.ConnectedParts[1], weldCheckResData));
            }
            else
            {
                foreach (IWeldable weldable in Weld.ConnectedParts)
                {
                    double minimumThroatSize = WeldDetailingConstraints.GetFilletWeldMinThroatSizeConsideringDuctility(Weld, weldable, weldCheckResData);
                    minimumThroatSizeConsideringDuctility.Add(minimumThroatSize);
                }
            }

            // For example, parts needing 0.0031 and 0.0044 give a required throat of 0.0044.
            return minimumThroatSizeConsideringDuctility.Max();
        }

        return 0;
    }

    private void CheckMinimumPlateThickness()
    {
        foreach (IWeldable connectedPart in Weld.ConnectedParts)
        {
            double minPlateThickness = WeldDetailingConstraints.GetMinimumPlateThicknessForWelds(connectedPart);
            // Each connected part is judged against its own limit, so each thin part produces its
            // own check entry.
            if (connectedPart.Thickness.IsLesser(minPlateThickness))
            {
                WeldDetailingChecks.AppendDetailingCheck(DetailingCheckHelper.CreateCheckMinimumPlateThicknessForWelds(GetNameForConnectedPart(connectedPart), minPlateThickness));
            }
        }
    }

    /// <inheritdoc/>
    protected override double GetMinThroatSizeDecisive()
    {
        double minThroatSize = GetMinThroatSizeAllowed();
        double recommendedMinThroatSize = WeldDetailingConstraints.GetFilletWeldRecommendedMinThroatSize(WeldDetailingData);
        double minThroatSizeConsideringDuracity = GetMinimumThroatSizeConsideringDuctility();

        // The decisive minimum is the strictest of the three. For example, 0.003, 0.0035 and
        // 0.0044 give 0.0044.
        return new[] { minThroatSize, recommendedMinThroatSize, minThroatSizeConsideringDuracity }.Max();
    }
}
