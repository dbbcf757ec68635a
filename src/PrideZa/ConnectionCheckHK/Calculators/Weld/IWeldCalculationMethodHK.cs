/*
 * Weld check strategy: Calculate fills ctx from element stresses, then UnityCheckWeldExt sets
 * UnityCheckWeld.
 */
using PrideZa.ConnectionBasicTypes;

namespace PrideZa.ConnectionCheckHK.Calculators.Weld
{
    public interface IWeldCalculationMethodHK
    {
        void Calculate(WeldCheckResDataExt ctx, WeldStressValuesElements weldStressElems);
        void UnityCheckWeldExt(WeldCheckResDataExt ctx);
    }
}
