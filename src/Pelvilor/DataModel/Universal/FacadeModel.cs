/*
 * Facade model choice: Item is 0 and the default, Wall is 1.
 */
namespace Pelvilor.DataModel.Universal
{
    public enum FacadeModel
    {
        Item, Wall
    }
}
