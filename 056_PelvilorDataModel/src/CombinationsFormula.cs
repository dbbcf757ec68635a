namespace Pelvilor.DataModel
{
    public enum CombinationsFormula
    {
        /// <summary>
        /// Explicit values keep stored numbers stable when members are reordered.
        /// </summary>
        e610 = 0,
        e610ab = 1
    }
}
