/*
 * Runs the tension, default tension, shear and blowout cone geometry on the wrapper. It then reads
 * the tension, default, shear and blowout values, followed by the anchor ID lists for tension and
 * shear.
 */
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionCheck.Common;
using PrideZa.ConnectionCheck.GeometricCalculations.ConeBreakoutAreas;

namespace PrideZa.ConnectionCheck.CodeSpecificCalculations;

public class ConeBreakoutChecksAUS: IConeBreakoutSpecificCheck
{
    public void ExecuteConeBreakoutChecks(ConeBreakoutAreasCalculatorWrapper coneBreakoutAreasCalculatorWrapper)
    {
        coneBreakoutAreasCalculatorWrapper.ExecuteTensionConeGeometricCalculations();
        coneBreakoutAreasCalculatorWrapper.ExecuteDefaultTensionConeGeometricCalculations();
        coneBreakoutAreasCalculatorWrapper.ExecuteShearConeGeometricCalculations();
        // Blowout runs last and adds a step that the AISC, CHN, CISC and IS variants do not have.
        coneBreakoutAreasCalculatorWrapper.ExecuteBlowoutConeGeometricCalculations();
    }

    public void GetAnchorGeometryData(ConeBreakoutAreasCalculatorWrapper coneBreakoutAreasCalculatorWrapper)
    {
        coneBreakoutAreasCalculatorWrapper.GetAncValues();
        coneBreakoutAreasCalculatorWrapper.GetDefaultValues();
        coneBreakoutAreasCalculatorWrapper.GetAvcValues();
        // Blowout data is read after the shear values and before the two ID lists.
        coneBreakoutAreasCalculatorWrapper.GetBlowOutData();
        coneBreakoutAreasCalculatorWrapper.GetListOfAncAnchorIDs();
        coneBreakoutAreasCalculatorWrapper.GetListOfAvcAnchorIDs();
    }
}
