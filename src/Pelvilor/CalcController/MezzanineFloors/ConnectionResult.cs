using Pelvilor.CalcController.MezzanineFloors;
using System;
using System.Collections.Generic;

#nullable enable

namespace Pelvilor.CalcController.MezzanineFloors;

/// <summary>
/// Class ConnectionResult.
/// </summary>
public class ConnectionResult
{
    /// <summary>
    /// Index uzlu v modelu.
    /// </summary>
    private int connectionIndex;

    /// <summary>
    /// Výsledky posouení.
    /// </summary>
    private ConModeler.ConnectionPlugIn.CheckResultsData checkResultsData;

    /// <summary>
    /// The detail type.
    /// </summary>
    private JointType joint;
    /// <summary>
    /// The index of First Part.
    /// </summary>
    private int beamAIndex;
    /// <summary>
    /// The index of Second Part.
    /// </summary>
    private int beamBIndex;

    /// <summary>
    /// Initializes a new instance of the <see cref="ConnectionResult" /> class.
    /// </summary>
    public ConnectionResult()
    {
    }

    /// <summary>
    /// Gets or sets Detail index
    /// </summary>
    /// <value>The Detail index.</value>
    public int ConnectionIndex { get => this.connectionIndex; set => this.connectionIndex = value; }

    /// <summary>
    /// Holds the connection check output and is null until set.
    /// </summary>
    public ConModeler.ConnectionPlugIn.CheckResultsData Results { get => this.checkResultsData; set => this.checkResultsData = value; }

    /// <summary>
    /// Holds the enum's zero value until set.
    /// </summary>
    public JointType ConnType { get => this.joint; set => this.joint = value; }
    /// <summary>
    /// BeamAIndex and BeamBIndex read 0 when never set, the same as an explicit index of 0.
    /// </summary>
    public int BeamAIndex { get => this.beamAIndex; set => this.beamAIndex = value; }
    public int BeamBIndex { get => this.beamBIndex; set => this.beamBIndex = value; }

    /// <summary>
    /// The constructor does not create this list, so it is null until assigned.
    /// </summary>
    public IList<ConnectionLoad> Load { get; set; }
}
