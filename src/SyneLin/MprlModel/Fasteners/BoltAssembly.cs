/*
 * Describes a bolt assembly as a fastener: bolt sizes, a preload flag, paired GUID values for the
 * bolt, grade, nut and washer, each with a table ID, plus washer flags and thicknesses. Every
 * member is plain storage, with no checks and no links between members. The constructor only sets
 * the fastener type.
 */
using System;
using CI.DataModel;
using CI.StructModel.Libraries.Fastener;

namespace SyneLin.MprlModel.Fasteners
{
  /// <summary>
  /// <para>Simple Bolt definition read from an xml library.</para>
  /// </summary>
  public class BoltAssembly
    : MprlFastener, IBoltAssembly, IBoltAssembly2
  {
    #region Private fields

    /// <summary>
    /// Backing fields for the GUID and flag properties. Each ID and its table ID are stored
    /// separately, so setting one never updates the other.
    /// </summary>
    Guid selectedBoltID;
    Guid selectedBoltTableID;
    Guid boltGradeID;
    Guid boltGradeTableID;
    Guid selectedNutID;
    Guid selectedNutTableID;
    bool washerAtHeat;
    bool washerAtNut;
    Guid selectedWasherID;
    Guid selectedWasherTableID;
    private bool preloaded;

    #endregion

    /// <summary>
    /// <para>Constructor.</para>
    /// </summary>
    public BoltAssembly()
    {
      // Only the fastener type is set here, so every size starts at 0 and every flag at false.
      TypeOfFastener = FastenerType.BoltAssembly;
    }

    #region IMprlFastener implementation

    /// <summary>
    /// <para>Diameter M in [m].</para>
    /// </summary>
    public double Diameter { get; set; }

    /// <summary>
    /// <para>Bore hole in [m].</para>
    /// </summary>
    public double BoreHole { get; set; }

    /// <summary>
    /// <para>Head diameter in [m].</para>
    /// </summary>
    public double HeadDiameter { get; set; }

    /// <summary>
    /// <para>Diagonal head diameter in [m].</para>
    /// </summary>
    public double DiagonalHeadDiameter { get; set; }

    /// <summary>
    /// <para>Head height in [m].</para>
    /// </summary>
    public double HeadHeight { get; set; }

    /// <summary>
    /// <para>Gross CSS Area in [m2].</para>
    /// </summary>
    public double GrossCssArea { get; set; }

    /// <summary>
    /// <para>Tensile Stress Area in [m2].</para>
    /// </summary>
    public double TensileStressArea { get; set; }

    /// <summary>
    /// Unlike the sizes above, Preloaded keeps its value in a named field; in both cases the setter
    /// does not check its input.
    /// </summary>
    public bool Preloaded
    {
      get { return preloaded; }
      set { preloaded = value; }
    }

    #endregion

    #region IBoltAssembly interface
    /// <summary>
    /// The ID setters store the value as given; nothing here looks the ID up or checks it against
    /// its table ID.
    /// </summary>
    public Guid SelectedBoltID
    {
      get { return selectedBoltID; }
      set
      {
        selectedBoltID = value;
      }
    }

    public Guid SelectedBoltTableID
    {
      get { return selectedBoltTableID; }
      set
      {
        selectedBoltTableID = value;
      }
    }

    public Guid BoltGradeID
    {
      get { return boltGradeID; }
      set
      {
        boltGradeID = value;
      }
    }

    public Guid BoltGradeTableID
    {
      get { return boltGradeTableID; }
      set
      {
        boltGradeTableID = value;
      }
    }

    /// <summary>
    /// Nut and washer thicknesses are auto-properties that hold only what a caller assigns; they
    /// are not derived from the selected nut or washer IDs.
    /// </summary>
    public double NutThickness { get; set; }

    public Guid SelectedNutID
    {
      get { return selectedNutID; }
      set
      {
        selectedNutID = value;
      }
    }

    public Guid SelectedNutTableID
    {
      get { return selectedNutTableID; }
      set
      {
        selectedNutTableID = value;
      }
    }

    public double WasherThickness { get; set; }

    /// <summary>
    /// The two washer flags are independent, so both, either or neither may be true.
    /// </summary>
    public bool WasherAtHeat
    {
      get { return washerAtHeat; }
      set
      {
        washerAtHeat = value;
      }
    }

    public bool WasherAtNut
    {
      get { return washerAtNut; }
      set
      {
        washerAtNut = value;
      }
    }

    public Guid SelectedWasherID
    {
      get { return selectedWasherID; }
      set
      {
        selectedWasherID = value;
      }
    }
    public Guid SelectedWasherTableID
    {
      get { return selectedWasherTableID; }
      set
      {
        selectedWasherTableID = value;
      }
    }
    #endregion
  }
}
