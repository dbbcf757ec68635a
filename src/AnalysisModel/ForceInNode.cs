/*
 * Holds a point force at a node as three components and writes it as a FORCE line, with 0 in the
 * coordinate system field and 1. as the scale. IsValidImpuls reports whether the force is usable,
 * and Clone gives a copy.
 */
using System;
using CI;
using CI.Geometry3D;
using CI.DataModel;
using System.Globalization;

namespace AnalysisModel
{
  public class ForceInNode : ICloneable
  {
    public int ID { get; set; }
    public int IdNode { get; set; }

    /// <summary>
    /// X axis in Nastran coordinate system
    /// </summary>
    public double ForceX { get; set; }
    /// <summary>
    /// Y axis in Nastran coordinate system
    /// </summary>
    public double ForceY { get; set; }
    /// <summary>
    /// Z axis in Nastran coordinate system
    /// </summary>
    public double ForceZ { get; set; }

    public override string ToString()
    {
      // The three components are formatted by NastranFormat.DoubleToStringFormatedPlus before they
      // go into their columns.
      return string.Format(CultureInfo.InvariantCulture, "{0,-8}{1,-8}{2,-8}{3,-8}{4,-8}{5,-8:0.000}{6,-8:0.000}{7,-8:0.000}", "FORCE", ID, IdNode, "0", "1.", NastranFormat.DoubleToStringFormatedPlus(ForceX), NastranFormat.DoubleToStringFormatedPlus(ForceY), NastranFormat.DoubleToStringFormatedPlus(ForceZ));
    }

    /// <summary>
    /// Returns false if any component is NaN. Otherwise it returns true when Extension.IsZero,
    /// using the given limit, does not treat at least one component as zero.
    /// </summary>
    public bool IsValidImpuls(double limit = 0.01)
    {
      if (double.IsNaN(ForceX) || double.IsNaN(ForceY) || double.IsNaN(ForceZ))
      {
        return false;
      }
      return IsValidImpulseValue(ForceX, limit) || IsValidImpulseValue(ForceY, limit) || IsValidImpulseValue(ForceZ, limit);
    }

    private bool IsValidImpulseValue(double val, double limit)
    {
      return !Extension.IsZero(val, limit);
    }

    public object Clone()
    {
      // Every field is an int or a double, so the memberwise copy shares no state with the
      // original.
      return this.MemberwiseClone();
    }
  }
}
