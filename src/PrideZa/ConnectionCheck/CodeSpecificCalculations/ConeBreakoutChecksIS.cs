/*
 * Runs only the tension and shear cone geometry on the wrapper and reads only the matching tension
 * and shear values and both anchor ID lists. Unlike every other variant here, it skips the default
 * tension step and the default value read.
 */
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionCheck.Common;
using PrideZa.ConnectionCheck.GeometricCalculations.ConeBreakoutAreas;

namespace PrideZa.ConnectionCheck.CodeSpecificCalculations;

public class ConeBreakoutChecksIS: IConeBreakoutSpecificCheck
{
    public void ExecuteConeBreakoutChecks(ConeBreakoutAreasCalculatorWrapper coneBreakoutAreasCalculatorWrapper)
    {
        coneBreakoutAreasCalculatorWrapper.ExecuteTensionConeGeometricCalculations();
        // No default tension or blowout step runs for this code.
        coneBreakoutAreasCalculatorWrapper.ExecuteShearConeGeometricCalculations();
    }

    public void GetAnchorGeometryData(ConeBreakoutAreasCalculatorWrapper coneBreakoutAreasCalculatorWrapper)
    {
        coneBreakoutAreasCalculatorWrapper.GetAncValues();
        // GetDefaultValues is never called here, matching the missing default tension step.
        coneBreakoutAreasCalculatorWrapper.GetAvcValues();
        coneBreakoutAreasCalculatorWrapper.GetListOfAncAnchorIDs();
        coneBreakoutAreasCalculatorWrapper.GetListOfAvcAnchorIDs();
    }
}
