using System.Collections.Generic;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Check.Anchors;
using PrideZa.ConnectionBasicTypes.Data;
using SyneLin.ConnectionCalculator.Helpers;
using SyneLin.Connections.Data;

namespace PrideZa.ConnectionCheck
{
    /// <summary>
    /// The checks of one anchor, in order, among those its code's calculator offers: steel in tension;
    /// the concrete cone, pull-out and side-face blow-out (pull-out and blow-out for an anchor with a
    /// head or washer plate); the anchor's bearing on the base plate; steel in shear, with a lever arm
    /// when the base plate stands off the concrete (stand-off anchors or a grout layer) and the
    /// stand-off anchor's own checks; the concrete edge and pry-out; and the interactions. The concrete
    /// checks are left out when the settings check no concrete breakout.
    /// </summary>
    public class AnchorageCalculation : IAnchorageCalculation
    {
        private readonly List<string> executed = new List<string>();

        public IAnchorCheckResData CalculationContext { get; set; }

        public IList<string> GetViewProperties()
        {
            return executed;
        }

        public void ExecuteResistanceChecks(IAnchorCalculator calculator)
        {
            bool concrete = CalculationContext.ConeBreakoutCheckType != ConeBreakoutCheckType.NoCheck;
            bool headed = AnchorCalculatorHelper.IsWasherPlateOrHeadedStudAnchor(CalculationContext.AnchorType);
            bool standOff = CalculationContext.BasePlateContactType == BasePlateContactType.StandOff;
            bool leverArm = standOff || CalculationContext.BasePlateContactType == BasePlateContactType.Mortar && CalculationContext.GroutTh > 0.5 * CalculationContext.ConnectorDiameter;

            if (calculator is ICommonAnchorChecks common)
            {
                Run(nameof(common.BoltTensionResistanceCheck), () => common.BoltTensionResistanceCheck());
                if (concrete)
                {
                    Run(nameof(common.ConeTensionBreakoutResistanceCheck), common.ConeTensionBreakoutResistanceCheck);
                    if (headed)
                    {
                        Run(nameof(common.ConcretePullOutResistanceCheck), common.ConcretePullOutResistanceCheck);
                        Run(nameof(common.ConcreteSideFaceBlowOutResistanceCheck), common.ConcreteSideFaceBlowOutResistanceCheck);
                    }
                }
            }

            if (calculator is IHiltiChecks bearing)
            {
                Run(nameof(bearing.AnchorBearingResistanceCheck), bearing.AnchorBearingResistanceCheck);
            }

            if (leverArm && calculator is ILeverArmAnchorChecks lever)
            {
                Run(nameof(lever.AnchorShearResistanceCheckLeverArm), lever.AnchorShearResistanceCheckLeverArm);
            }
            else if (calculator is ICommonAnchorChecks shear)
            {
                Run(nameof(shear.AnchorShearResistanceCheck), shear.AnchorShearResistanceCheck);
            }

            if (standOff && calculator is IStandOffAnchorCommonChecks standOffChecks)
            {
                Run(nameof(standOffChecks.StandOffTensileCapacityCheck), () => standOffChecks.StandOffTensileCapacityCheck());
                Run(nameof(standOffChecks.StandOffCompressionCapacity), () => standOffChecks.StandOffCompressionCapacity());
                Run(nameof(standOffChecks.StandOffShearCapacityCheck), standOffChecks.StandOffShearCapacityCheck);
                Run(nameof(standOffChecks.StandOffBendingCapacityCheck), standOffChecks.StandOffBendingCapacityCheck);
            }

            if (concrete && calculator is ICommonAnchorChecks concreteShear)
            {
                Run(nameof(concreteShear.ConcreteShearBreakOutResistanceCheck), concreteShear.ConcreteShearBreakOutResistanceCheck);
                Run(nameof(concreteShear.ConcreteShearPryOutResistanceCheck), concreteShear.ConcreteShearPryOutResistanceCheck);
            }

            if (calculator is ICommonAnchorChecks interaction)
            {
                Run(nameof(interaction.InteractionTensionShearCheck), interaction.InteractionTensionShearCheck);
            }

            if (standOff && calculator is IStandOffAnchorInteractionChecksSNIP standOffInteraction)
            {
                Run(nameof(standOffInteraction.StandOffInteractionTensionShearSteelCheck), standOffInteraction.StandOffInteractionTensionShearSteelCheck);
                Run(nameof(standOffInteraction.StandOffInteractionTensionShearConcreteCheck), standOffInteraction.StandOffInteractionTensionShearConcreteCheck);
            }
            else
            {
                if (calculator is ISteelInteractionChecks steel)
                {
                    Run(nameof(steel.InteractionTensionShearSteelCheck), steel.InteractionTensionShearSteelCheck);
                }

                if (concrete && calculator is IConcreteInteractionChecks concreteInteraction)
                {
                    Run(nameof(concreteInteraction.InteractionTensionShearConcreteCheck), concreteInteraction.InteractionTensionShearConcreteCheck);
                }
            }
        }

        private void Run(string name, System.Action check)
        {
            check();
            executed.Add(name);
        }
    }
}
