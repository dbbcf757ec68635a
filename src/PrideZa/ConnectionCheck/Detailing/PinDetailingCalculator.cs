/*
 * Abstract base for pin detailing checks. It stores the pin data, the constraints and the check
 * collector given to the constructor, and each subclass supplies ExecuteChecks, working from these
 * three protected properties.
 */
using CI.Connections.Data.Detailing;
using PrideZa.ConnectionCheck.Detailing.Data;

namespace PrideZa.ConnectionCheck.Detailing
{
    public abstract class PinDetailingCalculator : IDetailingCalculator
    {
        public PinDetailingCalculator(
            IPinDetailingData detailingData,
            IPinDetailingConstraints detailingConstraints,
            IDetailingChecks detailingChecks)
        {
            PinDetailingData = detailingData;
            PinDetailingConstraints = detailingConstraints;
            PinDetailingChecks = detailingChecks;
        }

        protected IPinDetailingConstraints PinDetailingConstraints { get; }
        protected IPinDetailingData PinDetailingData { get; }
        protected IDetailingChecks PinDetailingChecks { get; }
        public abstract void ExecuteChecks();
    }
}
