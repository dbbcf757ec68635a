namespace Pelvilor.DataModel.Universal
{
    public enum UniversalDataSystem
    {
        /// <summary>
        /// Explicit values keep stored numbers stable when members are reordered.
        /// </summary>
        Roof = 0,
        Wall = 1,
        Floor = 2
    }
}
