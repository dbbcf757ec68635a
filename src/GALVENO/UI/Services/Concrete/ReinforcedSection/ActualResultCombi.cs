/*
 * Names five result combinations; the last two reuse FatigueCombi's member names.
 */
namespace GALVENO.UI.Services.Concrete.ReinforcedSection
{
    public enum ActualResultCombi
    {
        Extreme,
        Fundamental,
        Accidental,
        Fatigue,
        FatigueCyclic
    }
}
