using Pelvilor.Common.LoadForces;
using Pelvilor.DataModel.MezzanineFloors;

namespace Pelvilor.MezzanineFloors.LoadForces
{
    /// <summary>
    /// A mezzanine floor point force: the values of each load case, and where the beam takes its
    /// local effect.
    /// </summary>
    public class LoadForceViewModel : LoadForceViewModelBase
    {
        public LocalEffectPosition LocalEffect { get; set; }
    }
}
