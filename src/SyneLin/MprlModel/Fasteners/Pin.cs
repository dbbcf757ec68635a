using CI.StructModel.Libraries.Fastener;

namespace SyneLin.MprlModel.Fasteners
{
  /// <summary>
  /// <para>Simple Pin definition read from an xml library.</para>
  /// </summary>
  public class Pin : MprlFastener, IPin
  {
    private double diameter;
    private double holeDiameter;
    private bool hasPinCap;
    private double pinCapDiameter;
    private double pinCapThickness;
    private double pinOverlap;

    /// <summary>
    /// Constructor
    /// </summary>
    public Pin()
    {
      TypeOfFastener = FastenerType.Pin;
    }

    #region IPin interface
    /// <summary>
    /// <para>Diameter in [m].</para>
    /// </summary>
    public double Diameter
    {
      get { return diameter; }
      set { diameter = value; }
    }

    /// <summary>
    /// <para>Hole diameter in [m].</para>
    /// </summary>
    public double HoleDiameter
    {
      get { return holeDiameter; }
      set { holeDiameter = value; }
    }

    /// <summary>
    /// <para>Has the pin a cap.</para>
    /// </summary>
    public bool HasPinCap
    {
      // Clearing this flag leaves PinCapDiameter and PinCapThickness at their stored values.
      get { return hasPinCap; }
      set { hasPinCap = value; }
    }

    /// <summary>
    /// <para>Pin cap diameter in [m].</para>
    /// </summary>
    public double PinCapDiameter
    {
      get { return pinCapDiameter; }
      set { pinCapDiameter = value; }
    }
    /// <summary>
    /// <para>Pin cap thickness in [m].</para>
    /// </summary>
    public double PinCapThickness
    {
      get { return pinCapThickness; }
      set { pinCapThickness = value; }
    }

    /// <summary>
    /// <para>Pin overlap in [m].</para>
    /// </summary>
    public double PinOverlap
    {
      // Metres, as with the other lengths here.
      get { return pinOverlap; }
      set { pinOverlap = value; }
    }
    #endregion
  }

}
