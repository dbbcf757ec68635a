using CI.StructModel.Libraries.Fastener;

namespace SyneLin.MprlModel.Fasteners
{
  /// <summary>
  /// <para>Simple Bolt definition read from an xml library.</para>
  /// </summary>
  public class Bolt : MprlFastener, IBolt
  {
    #region Private fields

    private double diameter;
    private double boreHole;
    private double boltKeyDiameter;

    private double headDiameter;
    private double diagonalHeadDiameter;
    private double headHeight;
    private double grossCssArea;
    private double tensileStressArea;

    #endregion

    /// <summary>
    /// <para>Constructor.</para>
    /// </summary>
    public Bolt()
    {
      // Every derived fastener fixes its own type in its constructor. The shared base never picks
      // a default.
      TypeOfFastener = FastenerType.Bolt;
    }

    #region IMprlFastener implementation

    /// <summary>
    /// <para>Diameter M in [m].</para>
    /// </summary>
    public double Diameter
    {
      get { return diameter; }
      set { diameter = value; }
    }

    /// <summary>
    /// <para>Bore hole in [m].</para>
    /// </summary>
    public double BoreHole
    {
      get { return boreHole; }
      set { boreHole = value; }
    }

    /// <summary>
    /// Uses the same metre unit as the other lengths of this bolt.
    /// </summary>
    public double BoltKeyDiameter
    {
      get { return boltKeyDiameter; }
      set { boltKeyDiameter = value; }
    }

    /// <summary>
    /// <para>Head diameter in [m].</para>
    /// </summary>
    public double HeadDiameter
    {
      get { return headDiameter; }
      set { headDiameter = value; }
    }

    /// <summary>
    /// <para>Diagonal head diameter in [m].</para>
    /// </summary>
    public double DiagonalHeadDiameter
    {
      get { return diagonalHeadDiameter; }
      set { diagonalHeadDiameter = value; }
    }

    /// <summary>
    /// <para>Head height in [m].</para>
    /// </summary>
    public double HeadHeight
    {
      get { return headHeight; }
      set { headHeight = value; }
    }

    /// <summary>
    /// <para>Gross CSS Area in [m2].</para>
    /// </summary>
    public double GrossCssArea
    {
      // Gross area of the nominal shank. It is held separately from TensileStressArea and is not
      // computed from Diameter.
      get { return grossCssArea; }
      set { grossCssArea = value; }
    }

    /// <summary>
    /// <para>Tensile Stress Area in [m2].</para>
    /// </summary>
    public double TensileStressArea
    {
      // Stored value from the library. Nothing here derives it from Diameter or checks it against
      // GrossCssArea.
      get { return tensileStressArea; }
      set { tensileStressArea = value; }
    }

    #endregion
  }
}
