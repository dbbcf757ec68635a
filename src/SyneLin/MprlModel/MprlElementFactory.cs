/*
 * Maps a requested element kind, and for materials a design code as well, to a new empty instance
 * of the matching model class, returned as IMprlElement. Cross-sections and fasteners depend only
 * on their type enum. Bolt grades and materials depend on the pair of type and country code, weld
 * material depends on neither, and plate thickness has one fixed class. Any combination not listed
 * yields null rather than an exception, so callers must check the result before using it. The
 * factory holds no state, so one instance can serve any number of calls.
 */
using CI;
using SyneLin.MprlModel.CrossSections;
using SyneLin.MprlModel.Fasteners;
using SyneLin.MprlModel.Mat.BoltGrade;
using SyneLin.MprlModel.Mat.Concrete;
using SyneLin.MprlModel.Mat.Weld;
using SyneLin.MprlModel.Material.Reinforcement;
using SyneLin.MprlModel.Material.Steel;
using SyneLin.MprlModel.PlateThickness;
using SyneLin.MprlModel.SteelStrands;

namespace SyneLin.MprlModel
{
  public class MprlElementFactory
  {
    /// <summary>
    /// Nine cross-section kinds have a class; any other value falls through the switch to null,
    /// including the all-types value that is the default of the cross-section header table.
    /// </summary>
    public IMprlElement CreateMprlCrossSection(CssType cssType)
    {
      switch (cssType)
      {
        case CssType.cstAngle:
          return new CssAngle();
        case CssType.cstCircularHollow:
          return new CssCircularHollow();
        case CssType.cstChannel:
          return new CssChannel();
        case CssType.cstIProfile:
          return new CssIProfile();
        case CssType.cstRectangularHollow:
          return new CssRectangularHollow();
        case CssType.cstCircularBar:
          return new CssCircularBar();
        case CssType.cstSquareHollow:
          return new CssSquareHollow();
        case CssType.cstTSection:
          return new CssTSection();
        case CssType.cstWideFlatPlate:
          return new CssWideFlatPlate();
      }
      return null;
    }

    public IMprlElement CreateMprlMaterial(MaterialType matType, CountryCode designCode)
    {
      switch (matType)
      {
        case MaterialType.mtBoltAssemblyGrade:
          // Only HKG has a separate bolt grade class; every other code, None included, gets the
          // general class, so this case never returns null.
          if (designCode==CountryCode.HKG)
            return new MaterialBoltGradeHKG();
          return new MaterialBoltGrade();

        // Concrete has classes for nine codes; ASTM, for example, has a steel class below but none
        // here, so it reaches the break and the method returns null.
        case MaterialType.mtConcrete:
          if (designCode == CountryCode.ECEN)
            return new MprlMaterialConcreteECEN();
          if (designCode == CountryCode.SIA)
            return new MprlMaterialConcreteSIA();
          if (designCode == CountryCode.GFRP)
            return new MprlMaterialConcreteGFRP();
          if (designCode == CountryCode.ACI)
            return new MprlMaterialConcreteACI();
          if (designCode == CountryCode.CAN)
            return new MprlMaterialConcreteCAN();
          if (designCode == CountryCode.AUS)
            return new MprlMaterialConcreteAUS();
          if (designCode == CountryCode.RUS)
            return new MprlMaterialConcreteRUS();
          if (designCode == CountryCode.IND)
            return new MprlMaterialConcreteIND();
          if (designCode == CountryCode.HKG)
            return new MprlMaterialConcreteHKG();
          break;
        // Five codes are covered here; CAN, RUS, IND and HKG have a concrete class but no
        // reinforcement class, so they return null.
        case MaterialType.mtReinforcement:
          if (designCode == CountryCode.ECEN)
            return new MprlMaterialReinforcementECEN();
          if (designCode == CountryCode.SIA)
            return new MprlMaterialReinforcementSIA();
          if (designCode == CountryCode.GFRP)
            return new MprlMaterialReinforcementGFRP();
          if (designCode == CountryCode.ACI)
            return new MprlMaterialReinforcementACI();
          if (designCode == CountryCode.AUS)
            return new MprlMaterialReinforcementAUS();
          break;
        // For AUS this case returns the prestressing class rather than a strands class.
        case MaterialType.mtSteelStrands:
          if (designCode == CountryCode.ECEN)
            return new MprlSteelStrandsECEN();
          if (designCode == CountryCode.SIA)
            return new MprlSteelStrandsSIA();
          if (designCode == CountryCode.AUS)
            return new MprlMaterialPrestressingAUS();
          break;
        // ASTM is accepted here but not for concrete, while GFRP and ACI are accepted for concrete
        // but not for steel.
        case MaterialType.mtSteel:
          if (designCode == CountryCode.ECEN)
            return new MprlMaterialSteelECEN();
          if (designCode == CountryCode.SIA)
            return new MprlMaterialSteelSIA();
          if (designCode == CountryCode.ASTM)
            return new MprlMaterialSteelASTM();
          if (designCode == CountryCode.CAN)
            return new MprlMaterialSteelCAN();
          if (designCode == CountryCode.AUS)
            return new MprlMaterialSteelAUS();
          if (designCode == CountryCode.RUS)
            return new MprlMaterialSteelRUS();
          if (designCode == CountryCode.IND)
            return new MprlMaterialSteelIND();
          if (designCode == CountryCode.HKG)
            return new MprlMaterialSteelHKG();
          break;
        // The design code is ignored for weld material.
        case MaterialType.mtWeld:
          return new MprlWeldingMaterial();
      }
      // Reached through a break when a material case has no class for the code, or when the type
      // has no case at all, such as the all-types default of the material header table.
      return null;
    }

    /// <summary>
    /// Takes no parameters, so every call returns a new plate thickness set whatever unit system
    /// the caller is working in.
    /// </summary>
    public IMprlElement CreateMprlPlateThickness()
    {
      SteelPlateThickness noteSet = new SteelPlateThickness();

      return noteSet;
    }

    /// <summary>
    /// Four fastener kinds are mapped; the all-types value, which is the fastener header table's
    /// default, returns null.
    /// </summary>
    public IMprlElement CreateMprlFastener(FastenerType type)
    {
      switch (type)
      {
        case FastenerType.mftBoltAssembly:
          return new BoltAssembly();
        case FastenerType.mftBolt:
          return new Bolt();
        case FastenerType.mftNut:
          return new Nut();
        case FastenerType.mftWasher:
          return new Washer();
      }

      return null;
    }
  }
}
