/*
 * Stores a scalar value for a node and writes it as a TEMP line holding the id, the node id and
 * the value formatted by NastranFormat.
 */
using System;
using CI;
using System.Globalization;

namespace AnalysisModel
{
  public class InitialStrainNode : AnalysisElemBase
  {
    public int ID { get; set; }
    public int NodeId { get; set; }
    public double Value { get; set; }


    /// <summary>
    /// String representation in Nastran format
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
      string valueStr = NastranFormat.DoubleToStringFormated(Value);
      return string.Format(CultureInfo.InvariantCulture, "{0,-8}{1,-8}{2,-8}{3,-8}", "TEMP", ID, NodeId, valueStr);
    }
  }
}
