/*
 * Runs the tension, default tension and shear cone geometry on the wrapper, then reads the
 * matching tension, default and shear values and both anchor ID lists. Like the AISC and CISC
 * variants, it has no blowout step.
 */
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionCheck.Common;
using PrideZa.ConnectionCheck.GeometricCalculations.ConeBreakoutAreas;

namespace PrideZa.ConnectionCheck.CodeSpecificCalculations;

public class ConeBreakoutChecksCHN: IConeBreakoutSpecificCheck
{
    public void ExecuteConeBreakoutChecks(ConeBreakoutAreasCalculatorWrapper coneBreakoutAreasCalculatorWrapper)
    {
        // The steps run in the same order as the value reads in GetAnchorGeometryData below.
        coneBreakoutAreasCalculatorWrapper.ExecuteTensionConeGeometricCalculations();
        coneBreakoutAreasCalculatorWrapper.ExecuteDefaultTensionConeGeometricCalculations();
        coneBreakoutAreasCalculatorWrapper.ExecuteShearConeGeometricCalculations();
    }

    public void GetAnchorGeometryData(ConeBreakoutAreasCalculatorWrapper coneBreakoutAreasCalculatorWrapper)
    {
        coneBreakoutAreasCalculatorWrapper.GetAncValues();
        coneBreakoutAreasCalculatorWrapper.GetDefaultValues();
        coneBreakoutAreasCalculatorWrapper.GetAvcValues();
        coneBreakoutAreasCalculatorWrapper.GetListOfAncAnchorIDs();
        // The shear anchor IDs are read last, after the tension anchor IDs.
        coneBreakoutAreasCalculatorWrapper.GetListOfAvcAnchorIDs();
    }
}
