/*
 * Picks a combination formula; the values after EC0 = 2 count up from 3.
 */
namespace Pelvilor.DataModel
{
    public enum CombinationsFormula
    {
        e610 = 0,
        e610ab = 1,
        EC0 = 2,
        SK,
        Combination,
        ANZ,
        EuropeEnglish,
        R,
        Eurocode_731_732
    }
}
