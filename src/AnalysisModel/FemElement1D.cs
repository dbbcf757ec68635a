/*
 * Holds a one-dimensional finite element, either a beam or a rod, and writes it as Nastran text in
 * ToString. It stores the element and property ids, the two node ids, orientation components and
 * the eccentricities at each end. The LongFormat flag chooses the layout. In long format each line
 * has 16-character fields and an asterisk marks the continuation. In short format the fields are 8
 * characters wide and a plus marks the continuation. Only Beam and Rod produce text; any other
 * type returns an empty string.
 */
using System;
using System.Globalization;
using CI.Geometry3D;

namespace AnalysisModel
{
  [Serializable]
  public class FemElement1D : AnalysisElemBase, IFemElement1D
  {
    /// <summary>
    /// Parameterless construction produces a beam element.
    /// </summary>
    public FemElement1D()
      : this(FemElement1DType.Beam)
    {
    }

    public FemElement1D(FemElement1DType type)     
    {
      Type = type;
      // Defaults are no prestressing, zero eccentricity at both ends, zero length and angle, and
      // the short 8-character layout.
      TypeOfPrestressing = PrestressingType.NoPrestressing;
      EccentricityBeginX = 0.0;
      EccentricityBeginY = 0.0;
      EccentricityBeginZ = 0.0;
      EccentricityEndX = 0.0;
      EccentricityEndY = 0.0;
      EccentricityEndZ = 0.0;
      Length = 0.0;
      Alpha = 0.0;
      LongFormat = false;
    }

    public int ID { get; set; }
    public FemElement1DType Type { get; set; }

    public int IdBeginNode { get; set; }
    public int IdEndNode { get; set; }
    public int IdPhysicalType1D { get; set; }
    /// <summary>
    /// ToString never writes these components; the card gets the DirectionXPrinciple,
    /// DirectionYPrinciple and DirectionZPrinciple values instead.
    /// </summary>
    public double DirectionX { get; set; }
    public double DirectionY { get; set; }
    public double DirectionZ { get; set; }
    
    public double DirectionXPrinciple { get; set; }
    public double DirectionYPrinciple { get; set; }
    public double DirectionZPrinciple { get; set; }

    public double EccentricityBeginX { get; set; }
    public double EccentricityBeginY { get; set; }
    public double EccentricityBeginZ { get; set; }
    public double EccentricityEndX { get; set; }
    public double EccentricityEndY { get; set; }
    public double EccentricityEndZ { get; set; }

    /// <summary>
    /// Each read packs the three begin components into a new Vector3D, so changing the returned
    /// vector leaves the element unchanged. Setting copies the vector's DirectionX, DirectionY and
    /// DirectionZ into the separate fields.
    /// </summary>
    public Vector3D EccentricityBegin
    {
      get { return new Vector3D(EccentricityBeginX, EccentricityBeginY, EccentricityBeginZ); }
      set
      {
        EccentricityBeginX = value.DirectionX;
        EccentricityBeginY = value.DirectionY;
        EccentricityBeginZ = value.DirectionZ;
      }
    }

    /// <summary>
    /// Works the same way as EccentricityBegin, but for the end eccentricity.
    /// </summary>
    public Vector3D EccentricityEnd
    {
      get { return new Vector3D(EccentricityEndX, EccentricityEndY, EccentricityEndZ); }
      set
      {
        EccentricityEndX = value.DirectionX;
        EccentricityEndY = value.DirectionY;
        EccentricityEndZ = value.DirectionZ;
      }
    }

    public double Length { get; set; }
    public double Alpha { get; set; }

    public PrestressingType TypeOfPrestressing { get; set; }

    /// <summary>
    /// When true, ToString uses 16-character fields and asterisk continuations; when false, it uses
    /// 8-character fields and plus continuations.
    /// </summary>
    public bool LongFormat { get; set; }
    
    /// <summary>
    /// String representation in Nastran format
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
      string cardText = string.Empty; 
      // Every long-format line has an 8-character label, four 16-character fields and an
      // 8-character continuation marker; the eccentricities use the extended helper.
      if (LongFormat)
      {
        string ecxb = NastranFormat.DoubleToAnExtendFormatedString(EccentricityBeginX);
        string ecyb = NastranFormat.DoubleToAnExtendFormatedString(EccentricityBeginY);
        string eczb = NastranFormat.DoubleToAnExtendFormatedString(EccentricityBeginZ);
        string ecxe = NastranFormat.DoubleToAnExtendFormatedString(EccentricityEndX);
        string ecye = NastranFormat.DoubleToAnExtendFormatedString(EccentricityEndY);
        string ecze = NastranFormat.DoubleToAnExtendFormatedString(EccentricityEndZ);
        if (Type.Equals(FemElement1DType.Beam))
        {
          // The first line holds the element id, property id and both node ids; the trailing
          // asterisk opens the continuation.
          string firstLine = string.Format(CultureInfo.InvariantCulture, "{0,-8}{1,-16}{2,-16}{3,-16}{4,-16}{5,-8}", "CBAR*", ID, IdPhysicalType1D, IdBeginNode, IdEndNode, "*");
          // In long format the orientation values use the same extended field formatting as the
          // eccentricities.
          string secondLine = string.Format(CultureInfo.InvariantCulture, "{0,-8}{1,-16}{2,-16}{3,-16}{4,-16}{5,-8}", "*", NastranFormat.DoubleToAnExtendFormatedString(DirectionXPrinciple), NastranFormat.DoubleToAnExtendFormatedString(DirectionYPrinciple), NastranFormat.DoubleToAnExtendFormatedString(DirectionZPrinciple), string.Empty, "*");
          // This line leaves two fields blank and then starts the six eccentricities with begin X
          // and Y. The other four go on the fourth line, which has no continuation marker, so the
          // card ends there.
          string thirdLine = string.Format(CultureInfo.InvariantCulture, "{0,-8}{1,-16}{2,-16}{3,-16}{4,-16}{5,-8}", "*", string.Empty, string.Empty, ecxb, ecyb, "*");
          string fourthLine = string.Format(CultureInfo.InvariantCulture, "{0,-8}{1,-16}{2,-16}{3,-16}{4,-16}{5,-8}", "*", eczb, ecxe, ecye, ecze, string.Empty);
          cardText = firstLine + "\n" + secondLine + "\n" + thirdLine + "\n" + fourthLine;
        }
        else if (Type.Equals(FemElement1DType.Rod))
        {
          string firstLine = string.Format(CultureInfo.InvariantCulture, "{0,-8}{1,-16}{2,-16}{3,-16}{4,-16}{5,-8}", "CROD*", ID, IdPhysicalType1D, IdBeginNode, IdEndNode, "*");
          // The rod continuation writes the prestressing type as its integer enum value in the
          // third data field and ends the card.
          string secondLine = string.Format(CultureInfo.InvariantCulture, "{0,-8}{1,-16}{2,-16}{3,-16}{4,-16}{5,-8}", "*", string.Empty, string.Empty, (int)TypeOfPrestressing, string.Empty, string.Empty);
          cardText = firstLine + "\n" + secondLine;
        }

        return cardText;
      }
      else
      {
        if (Type.Equals(FemElement1DType.Beam))
        {
          string ecxb = NastranFormat.DoubleToStringFormated(EccentricityBeginX);
          string ecyb = NastranFormat.DoubleToStringFormated(EccentricityBeginY);
          string eczb = NastranFormat.DoubleToStringFormated(EccentricityBeginZ);
          string ecxe = NastranFormat.DoubleToStringFormated(EccentricityEndX);
          string ecye = NastranFormat.DoubleToStringFormated(EccentricityEndY);
          string ecze = NastranFormat.DoubleToStringFormated(EccentricityEndZ);
          // The short beam line holds the ids, then the principal direction components with three
          // decimals. For example, a component of 1 is written as 1.000. The ninth field is blank
          // and a plus opens the continuation.
          string firstLine = string.Format(CultureInfo.InvariantCulture, "{0,-8}{1,-8}{2,-8}{3,-8}{4,-8}{5,-8:0.000}{6,-8:0.000}{7,-8:0.000}{8,-8}{9,-8}", "CBAR", ID, IdPhysicalType1D, IdBeginNode, IdEndNode, DirectionXPrinciple, DirectionYPrinciple, DirectionZPrinciple, string.Empty, "+");
          // The continuation starts with a plus and leaves two fields blank. It then lists the
          // begin X, Y and Z eccentricities, followed by the end X, Y and Z.
          string secondLine = string.Format(CultureInfo.InvariantCulture, "{0,-8}{1,-8}{2,-8}{3,-8}{4,-8}{5,-8}{6,-8}{7,-8}{8,-8}", "+", string.Empty, string.Empty, ecxb, ecyb, eczb, ecxe, ecye, ecze);
          cardText = firstLine + "\n" + secondLine;
        }
        else if (Type.Equals(FemElement1DType.Rod))
        {
          // A short-format rod fits on one line: two blank fields come after the node ids, then
          // the prestressing type as an integer.
          cardText = string.Format(CultureInfo.InvariantCulture, "{0,-8}{1,-8}{2,-8}{3,-8}{4,-8}{5,-8}{6,-8}{7,-8}", "CROD", ID, IdPhysicalType1D, IdBeginNode, IdEndNode, string.Empty, string.Empty, (int)TypeOfPrestressing);
        }

        return cardText;
      }
    }
  }
}
