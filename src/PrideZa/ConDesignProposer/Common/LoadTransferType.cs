using System;

namespace PrideZa.ConDesignProposer.Common
{
    [Flags]
    public enum LoadTransferType
    {
        /// <summary>
        /// Flags; several main loads may combine, e.g. Shear | Moment = 3.
        /// </summary>
        None = 0,      // no load

        Shear = 1,     // shear force FY or FZ as a main load direction

        Moment = 2,    // moment MY or MZ as a main load

        Truss = 4,     // chord force FX as a main load
    }
}
