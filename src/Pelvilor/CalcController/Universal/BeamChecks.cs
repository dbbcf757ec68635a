/*
 * A serializable result record for one beam that holds its id, name, numeric extremes, a
 * wall-force extremes object and the list of profile check results. Status is derived from that
 * list each time it is read and is not stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Pelvilor.Common.Helpers;

namespace Pelvilor.CalcController.Universal;

/// <summary>
/// Under DataContract, only members marked DataMember are serialized, so every stored value here
/// needs that attribute.
/// </summary>
[DataContract]
public class BeamChecks
{
    [DataMember]
    public int BeamId { get; set; }

    [DataMember]
    public string Name { get; set; }

    [DataMember]
    public double maxMyD { get; set; }

    [DataMember]
    public double maxMyU { get; set; }

    [DataMember]
    public double maxVzD { get; set; }

    [DataMember]
    public double maxVzU { get; set; }

    [DataMember]
    public ExtremesWallForces ExtremesWallForces { get; set; }

    [DataMember]
    public List<Checks.ProfileResult> ProfileResult { get; set; }

    [DataMember]
    public double BeginVyU { get; set; }

    [DataMember]
    public double BeginVyD { get; set; }

    [DataMember]
    public double EndVyU { get; set; }

    [DataMember]
    public double EndVyD { get; set; }
       

    /// <summary>
    /// Not a data member, so it is recomputed, never serialized.
    /// </summary>
    public bool Status
    {
        // The largest Check decides the result. For checks 0.4 and 0.98 the maximum is 0.98, which
        // rounds to 980 and passes, while one failing profile fails the beam. Negative-only checks
        // compare as the 0.0 seed.
        get
        {
            // Compared at three decimals: 1.0004 rounds to 1000 and passes, 1.0006 fails. An empty
            // list passes through the 0.0 seed; a null list throws.
            return Math.Round(ProfileResult.Select(t => t.Check).Aggregate(0.0, (d, f) => MathHelper.Max(d, f)) * 1000) <= 1000;
        }
    } 

    /// <summary>
    /// Level can be assigned only from within this assembly, while other code can only read it.
    /// </summary>
    [DataMember]
    public int Level { get; internal set; }

    [DataMember]
    public double MaxTxCsn { get; set; }

    [DataMember]
    public double MaxTxCsnP { get; set; }

    [DataMember]
    public double MaxTxWindP { get; set; }

    [DataMember]
    public double MaxTxWindN { get; set; }

    [DataMember]
    public double MaxLxTopPos { get; set; }

    [DataMember]
    public double MaxLxBotPos { get; set; }

    [DataMember]
    public double MaxLxTopNeg { get; set; }

    [DataMember]
    public double MaxLxBotNeg { get; set; }
}
