/*
 * Wind model choice: Simple is 0 and the default, Complex is 1.
 */
namespace Pelvilor.DataModel.Wind
{
    public enum WindModelBR 
    {
        Simple, Complex
    }


}
