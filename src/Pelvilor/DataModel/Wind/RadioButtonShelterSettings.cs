/*
 * Shelter setting choice: Type1 is 0 and the default, Type2 is 1.
 */
namespace Pelvilor.DataModel.Wind
{
    public enum RadioButtonShelterSettings 
    {
        Type1,
        Type2
    }
}
