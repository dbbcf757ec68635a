namespace Pelvilor.DataModel
{
    public enum DeflectionDirection
    {
        /// <summary>
        /// Explicit values keep stored numbers stable when members are reordered.
        /// </summary>
        Horizontal = 0,
        Vertical = 1,
        y = Horizontal,
        z = Vertical
    }
}
