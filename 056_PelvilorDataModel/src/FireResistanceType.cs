namespace Pelvilor.DataModel
{
    public enum FireResistanceType
    {
        /// <summary>
        /// NoCalculation is 0, so an unset field means no fire check.
        /// </summary>
        NoCalculation = 0,
        R15,
        R30,
    }
}
