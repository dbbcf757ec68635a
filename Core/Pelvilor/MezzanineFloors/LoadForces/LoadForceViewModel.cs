using System.Collections.Generic;
using Pelvilor.Common.LoadForces;
using Pelvilor.DataModel;
using Pelvilor.DataModel.MezzanineFloors;
using Pelvilor.DataModel.Purlins;

namespace Pelvilor.MezzanineFloors.LoadForces
{
    /// <summary>
    /// A mezzanine floor point force: the values of each load case, and where the beam takes its
    /// local effect.
    /// </summary>
    public class LoadForceViewModel : LoadForceViewModelBase
    {
        public LocalEffectPosition LocalEffect { get; set; }

        /// <summary>
        /// One record per load case that has a value (permanent and additional in Value, the others
        /// in Value2); the first carries the distance to the previous force.
        /// </summary>
        public IList<LoadForce> ToLoadForce()
        {
            var forces = new List<LoadForce>();
            var distance = DistanceToPrevious;
            foreach (var (value, type, first) in new[]
            {
                (ValuePDL, TypeOfUILoadCase.PDL, true), (ValuePAL, TypeOfUILoadCase.PAL, true), (ValuePIL, TypeOfUILoadCase.PIL, false),
                (ValuePSN, TypeOfUILoadCase.PSN, false), (ValuePWP, TypeOfUILoadCase.PWP, false), (ValuePWU, TypeOfUILoadCase.PWU, false),
                (ValuePLL, TypeOfUILoadCase.PLL, false)
            })
            {
                if (System.Math.Abs(value) <= 1e-09)
                {
                    continue;
                }

                var force = new LoadForce { DistanceToPrevious = distance, BayIndex = BayIndex, Index = Index, LocalEffect = LocalEffect };
                if (first)
                {
                    (force.Value, force.TypeOfLoadCase01) = (value, type);
                }
                else
                {
                    (force.Value2, force.TypeOfLoadCase02) = (value, type);
                }

                forces.Add(force);
                distance = 0;
            }

            return forces;
        }
    }
}
