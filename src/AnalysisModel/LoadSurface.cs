using System.Linq;
using CI;
using System.Globalization;

namespace AnalysisModel
{
  /// <summary>
  /// A surface pressure on one element, written as a PLOAD4 card and one continuation line.
  /// </summary>
  public class LoadSurface : AnalysisElemBase 
  {
    /// <summary>
    /// The set flags let a pressure that was never assigned be told apart from one set to zero when
    /// the card is written.
    /// </summary>
    public LoadSurface()
    {
      loadP1set = false;
      loadP2set = false;
      loadP3set = false;
      loadP4set = false;
    }

    private double loadP1;
    private double loadP2;
    private double loadP3;
    private double loadP4;
    private bool loadP1set;
    private bool loadP2set;
    private bool loadP3set;
    private bool loadP4set;

    public int ID { get; set; }
    public int IdElement { get; set; }

    /// <summary>
    /// Load representation in x0
    /// </summary>
    public double LoadP1
    {
      get
      {
        return loadP1;
      }
      // Any assignment, including 0, marks the value as given.
      set
      {
        loadP1 = value;
        loadP1set = true;
      }
    }

    /// <summary>
    /// Load representation in x1
    /// </summary>
    public double LoadP2
    {
      get
      {
        return loadP2;
      }
      set
      {
        loadP2 = value;
        loadP2set = true;
      }
    }

    /// <summary>
    /// Load representation in x2
    /// </summary>
    public double LoadP3
    {
      get
      {
        return loadP3;
      }
      set
      {
        loadP3 = value;
        loadP3set = true;
      }
    }

    /// <summary>
    /// Load representation in x3
    /// </summary>
    public double LoadP4
    {
      get
      {
        return loadP4;
      }
      set
      {
        loadP4 = value;
        loadP4set = true;
      }
    }

    /// <summary>
    /// Surface load in X axis of MCID coord system
    /// </summary>
    public double LoadN1 { get; set; }
    
    /// <summary>
    /// Surface load in Y axis of MCID coord system
    /// </summary>
    public double LoadN2 { get; set; }
    
    /// <summary>
    /// Surface load in Z axis of MCID coord system
    /// </summary>
    public double LoadN3 { get; set; }

    /// <summary>
    /// Load id: from 1 to 3 in non empty string format
    /// </summary>
    public string Sorl { get; set; }

    public override string ToString()
    {
      // The set flag is passed along so unassigned corner pressures can be written differently
      // from an explicit zero.
      string p1 = NastranFormat.DoubleToString(LoadP1, loadP1set);
      string p2 = NastranFormat.DoubleToString(LoadP2, loadP2set);
      string p3 = NastranFormat.DoubleToString(LoadP3, loadP3set);
      string p4 = NastranFormat.DoubleToString(LoadP4, loadP4set);
      string n1 = NastranFormat.DoubleToString(LoadN1);
      string n2 = NastranFormat.DoubleToString(LoadN2);
      string n3 = NastranFormat.DoubleToString(LoadN3);

      string firstLine = string.Format(CultureInfo.InvariantCulture,"{0,-8}{1,-8}{2,-8}{3,-8}{4,-8}{5,-8}{6,-8}{7,-8}{8,-8}{9,-8}",
                     "PLOAD4", ID, IdElement, p1, p2, p3, p4, string.Empty, string.Empty, "+");

      // The direction goes in fields 3 to 5 and Sorl in field 6.
      string continuationLine = string.Format(CultureInfo.InvariantCulture, "{0,-8}{1,-8}{2,-8}{3,-8}{4,-8}{5,-8}",
                     "+", string.Empty, n1,n2,n3, Sorl);

      return firstLine + "\n" + continuationLine;
    }
  }
}
