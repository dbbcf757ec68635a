using Pelvilor.DataModel.Purlins;

namespace Pelvilor.DataModel.Purlins
{
    public enum LoadSituationType
    {
        /// <summary>
        /// All is 0, so an unset situation means every load situation.
        /// </summary>
        All     = 0,
        UDP     = 1,
        WUPL    = 2,
        ACEXSF  = 3,
        ACEXSD  = 4,

        FireUDP = 5,
        FireWUPL= 6,

        ILOnly = 7,
        WUOnly = 8,

        ACCI_1 = 9,
        ACCI_2 = 10
    }
}
