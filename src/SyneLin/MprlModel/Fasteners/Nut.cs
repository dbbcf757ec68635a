using CI.StructModel.Libraries.Fastener;

namespace SyneLin.MprlModel.Fasteners
{
  /// <summary>
  /// <para>Simple Nut definition read from an xml library.</para>
  /// </summary>
  public class Nut : MprlFastener, INut
  {
    private double internalDiameter;
    private double externalDiameter;
    private double thickness;
    private double diameter;

    public Nut()
    {
      TypeOfFastener = FastenerType.Nut;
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

    /// <summary>
    /// Held apart from InternalDiameter, and no relation between the two is enforced.
    /// </summary>
    public double Diameter
    {
      get { return diameter; }
      set { diameter = value; }
    }

    #endregion
  }
}
