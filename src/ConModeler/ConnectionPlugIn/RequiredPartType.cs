using System;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Required part type in plugin
    /// </summary>
    [Flags]
    public enum RequiredPartType
    {
        /// <summary>
        /// No definition
        /// </summary>
        None = 0,

        /// <summary>
        /// Beam
        /// </summary>
        Beam = 1,

        /// <summary>
        /// Plate
        /// </summary>
        Plate = 2,

        /// <summary>
        /// Plate of beam
        /// </summary>
        PlateOfBeam = 4,

        /// <summary>
        /// WorkPlane
        /// </summary>
        WorkPlane = 8,

        /// <summary>
        /// Concrete block
        /// </summary>
        ConcreteBlock = 16
    }
}
