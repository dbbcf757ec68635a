namespace Pelvilor.DataModel.Universal
{
    public enum TypeOfRestraintPosition
    {
        /// <summary>
        /// Oversail is 0 and is the default value.
        /// </summary>
        Oversail, Inset,
        /// <summary>
        /// The column scene's name for Inset: the restraints start at the column's edge.
        /// </summary>
        LeftBeginning = Inset,
        UpperFlange = Oversail,
        Strut = 2
    }
}
