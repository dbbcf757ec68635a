using CI;
using CI.DataModel;
using CI.StructModel.Libraries.Material;
using CI.StructModel.Libraries.Material.SIA;
using SyneLin.MprlModel.Material;
using System;
using System.Collections.Generic;

namespace SyneLin.MprlModel.Mat.Concrete
{
  /// <summary>
  /// <para>Describes basic material used on cross sections made from SIA codes material concrete.</para>
  /// </summary>
  public class MprlMaterialConcreteSIA 
    : MprlMaterialConcrete, IMprlMaterialConcreteSIA, IPropertyBuild
  {

    #region private members
    double fck;
    double fctm;
    double ecm;
    double fcm;
    double fctk005;
    double fctk095;
    double nfc;
    double tck;

    double epsc1d;
    double epsc2d;
    int orderInCode;
    double stoneDiameter;

    ConcAggregateTypeSIA aggregateType;
    ConcCementClassSIA cementClass;

    ConcDiagramType diagramType;
    bool plainConcreteDiagram;
    #endregion

    /// <summary>
    /// Defaults a new SIA concrete to a 0.016 m stone diameter, CEM42_5 cement, quartzite aggregate
    /// and an elastic-plastic diagram. Strength values such as Fck stay at zero until the library
    /// sets them.
    /// </summary>
    public MprlMaterialConcreteSIA()
    {
      MaterialType = MaterialType.Concrete;
      CountryCode = CountryCode.SIA;
      stoneDiameter = 0.016;
      cementClass = ConcCementClassSIA.CEM42_5;
      aggregateType = ConcAggregateTypeSIA.Quartzite;
      diagramType = ConcDiagramType.ElasicPlastic;
      plainConcreteDiagram = false;
      // This flag is inherited, and it is also listed by name in PrepareProperty.
      CalculateDependentValues = true;
    }

    #region IMprlMaterialConcreteSIA properties

    /// <summary>
    /// <para>fck in [Pa]</para>
    /// </summary>
    public double Fck
    {
      get { return fck; }
      set
      {
        fck = value;
      }
    }

    /// <summary>
    /// <para>fctm in [Pa]</para>
    /// </summary>
    public double Fctm
    {
      get { return fctm; }
      set
      {
        fctm = value;
      }
    }

    /// <summary>
    /// <para>Ecm in [Pa]</para>
    /// </summary>
    public double Ecm
    {
      get { return ecm; }
      set
      {
        ecm = value;
      }
    }

    /// <summary>
    /// <para>fcm in [Pa]</para>
    /// </summary>
    public double Fcm
    {
      get { return fcm; }
      set
      {
        fcm = value;
      }
    }


    /// <summary>
    /// <para>fctk_0_05 in [Pa]</para>
    /// </summary>
    public double Fctk_0_05
    {
      get { return fctk005; }
      set
      {
        fctk005 = value;
      }
    }


    /// <summary>
    /// <para>fctk_0_95 in [Pa]</para>
    /// </summary>
    public double Fctk_0_95
    {
      get { return fctk095; }
      set
      {
        fctk095 = value;
      }
    }

    /// <summary>
    /// <para>Strain Epsc1d [-]</para>
    /// </summary>
    public double Epsc1d
    {
      get { return epsc1d; }
      set
      {
        epsc1d = value;
      }
    }

    /// <summary>
    /// <para>Strain Epsc2d [-]</para>
    /// </summary>
    public double Epsc2d
    {
      get { return epsc2d; }
      set
      {
        epsc2d = value;
      }
    }

    public double Nfc
    {
      get { return nfc; }
      set { nfc = value; }
    }

    public double Tck
    {
      get { return tck; }
      set
      {
        tck = value;
      }
    }

    /// <summary>
    /// <para>Order of the material in the code</para>
    /// </summary>
    public int OrderInCode
    {
      get { return orderInCode; }
      set { orderInCode = value; }
    }

    /// <summary>
    /// <para>Stone Diameter in [m]</para>
    /// </summary>
    public double StoneDiameter
    {
      get { return stoneDiameter; }
      set
      {
        stoneDiameter = value;
      }
    }
    /// <summary>
    /// <para>Cement class in concrete SIA material code.</para>
    /// </summary>
    public ConcCementClassSIA CementClass
    {
      get { return cementClass; }
      set
      {
        cementClass = value;
      }
    }

    /// <summary>
    /// <para>Aggregate type in concrete SIA material code.</para>
    /// </summary>
    public ConcAggregateTypeSIA AggregateType
    {
      get { return aggregateType; }
      set
      {
        aggregateType = value;
      }
    }

    /// <summary>
    /// <para>Diagram type in concrete SIA material code.</para>
    /// </summary>
    public ConcDiagramType DiagramType
    {
      get { return diagramType; }
      set
      {
        diagramType = value;
      }
    }

    /// <summary>
    /// <para>Plain concrete diagram type in concrete SIA material code.</para>
    /// </summary>
    public bool PlainConcreteDiagram
    {
      get { return plainConcreteDiagram; }
      set
      {
        plainConcreteDiagram = value;
      }
    }
    #endregion

    /// <summary>
    /// Orders materials by OrderInCode alone, so two grades with the same order compare as equal. A
    /// null argument sorts before this instance.
    /// </summary>
    public int CompareTo(object obj)
    {
      if (obj == null)
        return 1;

      if (obj is MprlMaterialConcreteSIA other)
        return orderInCode.CompareTo(other.orderInCode);

      // For any other type this falls back to int.CompareTo(object). That accepts a boxed int and
      // throws ArgumentException for anything else.
      return orderInCode.CompareTo(obj);
    }

    #region IPropertyBuild
    /// <summary>
    /// Gives the property names in display order. Each string has to match a real property name, so
    /// renaming a property means updating this list too.
    /// </summary>
    public List<string> PrepareProperty()
    {
      return new List<string>
      {
        "Name",
        "Fck",
        "E",
        "G",
        "Poisson",
        "UnitMass",
        "SpecificHeat",
        "ThermalExpansion",
        "ThermalConductivity",
        "OrderInCode",
        "Ecm",
        "Epsc1d",
        "Epsc2d",
        "Fctm",
        "Fctk_0_05",
        "Fctk_0_95",
        "Nfc",
        "Tck",
        "StoneDiameter",
        "CementClass",
        "AggregateType",
        "DiagramType",
        "PlainConcreteDiagram",
        "CalculateDependentValues"
      };
    }

    /// <summary>
    /// Nothing has to be rebuilt here, so this always reports success.
    /// </summary>
    public bool Rebuild()
    {
      return true;
    }

    #endregion

    #region ICopyable

    /// <summary>
    /// This is a shallow copy. Every field is a double, int, bool or enum, so the clone shares no
    /// mutable state through the fields declared in this class.
    /// </summary>
    public override object Clone()
    {
      return MemberwiseClone();
    }
    #endregion

  }
}
