/*
 * Strut input mode: Standard is 0 and the default, UserInput is 1.
 */
namespace Pelvilor.DataModel.Purlins
{
    public enum StrutsInputType
    {
        Standard,
        UserInput        
    }
}
