
/*
 * Reinforcement choice; None is the default value 0.
 */
namespace Pelvilor.Purlins.ViewModels
{
    public enum ReinforcementType
    {
        None,
        Full,
        Partial
    }    
}
