using CI.StructModel.Libraries.Fastener;

namespace SyneLin.MprlModel.Fasteners
{
  /// <summary>
  /// <para>Simple Washer definition read from an xml library.</para>
  /// </summary>
  public class Washer : MprlFastener, IWasher
  {
    private double internalDiameter;
    private double externalDiameter;
    private double thickness;

    public Washer()
    {
      TypeOfFastener = FastenerType.Washer;
    }

    #region IMprlFastener implementation

    /// <summary>
    /// <para>Internal diameter in [m].</para>
    /// </summary>
    public double InternalDiameter
    {
      get { return internalDiameter; }
      set { internalDiameter = value; }
    }

    /// <summary>
    /// <para>External diameter in [m].</para>
    /// </summary>
    public double ExternalDiameter
    {
      get { return externalDiameter; }
      set { externalDiameter = value; }
    }

    /// <summary>
    /// <para>Thickness in [m].</para>
    /// </summary>
    public double Thickness
    {
      get { return thickness; }
      set { thickness = value; }
    }
    #endregion
  }
}
