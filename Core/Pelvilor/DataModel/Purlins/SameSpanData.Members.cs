using System.Collections.Generic;
using System.Runtime.Serialization;
using Pelvilor.DataModel.Snow;
using Pelvilor.DataModel.Wind;

namespace Pelvilor.DataModel.Purlins
{
    /// <summary>
    /// Members of the same-span data that SameSpanViewModel reads and writes.
    /// </summary>
    public sealed partial class SameSpanData
    {
        /// <summary>Whether the calculated wind loads are valid; kept with the project beside IsWindCalculated.</summary>
        [DataMember]
        public bool IsValidWindCalculated { get; set; }

        /// <summary>Whether the purlins sit on clips (knife-edge joints at the supports).</summary>
        [DataMember]
        public bool IsClipUsed { get; set; }

        /// <summary>The overlap elongation of the span data, copied to and from the calculation settings.</summary>
        [DataMember]
        public OverlapElongation OverlapElongation { get; set; } = OverlapElongation.Default;

        [DataMember]
        public OverlapElongation SelsalixElongation { get; set; } = OverlapElongation.Default;

        /// <summary>The snow geometry whose accidental loads the snow drawings show.</summary>
        public SnowLoad GeometryModel => SnowData;

        [DataMember]
        public bool[] IsStrutEnabled { get; set; }

        /// <summary>Wind zones worked out from the wind module: all zones combined, and the zones of the purlin.</summary>
        public List<WindZone> WorkingDataZonesCombined { get; set; }

        public List<WindZone> WorkingDataZones { get; set; }

        /// <summary>The purlin projects of the span: the bays of the extended input.</summary>
        public ICollection<SameSpanDataExtended> PurlinProjects => ExtendedData;

        /// <summary>The colour digit of a negative-deflection line the user has not set; a digit under 4 warns of a failing bay.</summary>
        public const int DefaultNegativeDeflectionColors = 0;
    }

    public partial class SameSpanDataCalculationSettings
    {
        public OverlapElongation OverlapElongation { get; set; } = OverlapElongation.Default;
    }
}
