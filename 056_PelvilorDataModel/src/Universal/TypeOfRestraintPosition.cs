namespace Pelvilor.DataModel.Universal
{
    public enum TypeOfRestraintPosition
    {
        /// <summary>
        /// Oversail is 0 and is the default value.
        /// </summary>
        Oversail, Inset,
        UpperFlange = Oversail
    }
}
