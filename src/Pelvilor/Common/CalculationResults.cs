/*
 * Shared numeric constants for result values; the abstract class has no instance members.
 */
namespace Pelvilor.Common
{
    public abstract class CalculationResults
    {
        public const double NormalForceTooBig = 100000;

        public const double NotOkResult = 1000;
        public const double ProblemInLapResultValue = 1.1111111E+07;
    }
}
