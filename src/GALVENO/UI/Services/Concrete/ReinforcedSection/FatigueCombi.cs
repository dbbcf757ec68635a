/*
 * Two fatigue combinations whose names match ActualResultCombi's last two, though there they are 3
 * and 4.
 */
namespace GALVENO.UI.Services.Concrete.ReinforcedSection
{
    public enum FatigueCombi
    {
        Fatigue,
        FatigueCyclic
    }
}
