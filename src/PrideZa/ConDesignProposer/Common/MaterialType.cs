using System;

namespace PrideZa.ConDesignProposer.Common
{
    [Flags]
    public enum MaterialType
    {
        /// <summary>
        /// Flags; mixed materials combine, e.g. Steel | Concrete = 5.
        /// </summary>
        None = 0,   // Undefined
        Steel = 1,  // It is for VE steel
        Timber = 2,
        Concrete = 1 << 2,

    }
}
