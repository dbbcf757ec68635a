/*
 * Defines the serializable data model for load cases and their combinations, along with the
 * fire-resistance, load, sandwich-panel and side-rail settings stored with them.
 * CombinationsAndLoadCases holds a list of LoadCase definitions and three separate
 * CombinationsData sets. Each Combination lists its members as LoadCaseInCombination entries,
 * which refer to a load case by its TypeOfLoadCase value rather than by object reference. The
 * template classes carry the same three combination sets without data-contract attributes, so they
 * are serialized through XmlSerializer. A few static extension classes classify enum values and
 * derive simple values from them.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml.Serialization;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.SideRails;
using System;
using System.Runtime.Serialization;

namespace Pelvilor.DataModel
{
    /// <summary>
    /// Root container for a project's load definitions. The three CombinationsData properties and
    /// LoadCases start as empty instances rather than null, so callers can add to them right after
    /// construction.
    /// </summary>
    [Serializable]
    [DataContract]
    public class CombinationsAndLoadCases : ICombinationsAndLoadCases
    {
        [DataMember]
        public bool UserCombinations { get; set; }

        [DataMember]
        public CombinationStructure CombinationStructure { get; set; }

        [DataMember]
        public List<LoadCase> LoadCases { get; set; } = new List<LoadCase>();

        [DataMember]
        public CombinationsData CombinationsULS { get; set; } = new CombinationsData();

        [DataMember]
        public CombinationsData CombinationsSLS { get; set; } = new CombinationsData();

        [DataMember]
        public CombinationsData CombinationsAccidental { get; set; } = new CombinationsData();

        [DataMember]
        public bool OneRoofBuilding_SK { get; set; }

        [DataMember]
        public bool Psi1AndPsi2_SK { get; set; }

        /// <summary>
        /// Both report-settings properties are nullable and have no initializer, so they stay null
        /// until assigned; readers must handle the null case.
        /// </summary>
        [DataMember]
        public CombinationReportSettings? CombinationReportSettings { get; set; }

        [DataMember]
        public CombinationReportSettings? CombinationReportSettingsUser { get; set; }

    }

    /// <summary>
    /// Pairs a formula choice with the combinations it applies to. Combinations starts empty, never
    /// null, for a newly constructed instance.
    /// </summary>
    [Serializable]
    [DataContract]
    public class CombinationsData
    {
        [DataMember]
        public CombinationsFormula CombinationsFormula { get; set; }

        [DataMember]
        public List<Combination> Combinations { get; set; } = new List<Combination>();
    }

    /// <summary>
    /// Carries only [Serializable] and no data-contract attributes, unlike CombinationsData, so it
    /// is meant for XmlSerializer or binary-style serialization only.
    /// </summary>
    [Serializable]
    public class CombinationsDataTemplate
    {
        public CombinationsData Combinations { get; set; }
    }

    /// <summary>
    /// The three sets are initialized to empty instances, so a derived template created in code has
    /// all of them ready even before any data is loaded.
    /// </summary>
    [Serializable]
    public class CombinationsBaseTemplate
    {
        public CombinationsData CombinationsULS { get; set; } = new CombinationsData();

        public CombinationsData CombinationsSLS { get; set; } = new CombinationsData();

        public CombinationsData CombinationsAccidental { get; set; } = new CombinationsData();
    }

    /// <summary>
    /// The Roof, Floor and Wall subclasses add no members; they only give each template kind its
    /// own type, which is what the XmlInclude attributes below register.
    /// </summary>
    public class CombinationsTemplateRoof : CombinationsBaseTemplate { }

    public class CombinationsTemplateFloor : CombinationsBaseTemplate { }

    public class CombinationsTemplateWall : CombinationsBaseTemplate { }

    /// <summary>
    /// XmlSerializer needs the XmlInclude entries to write and read the derived template types
    /// through the base-typed Data property; a new subclass of CombinationsBaseTemplate that is not
    /// listed here would fail to serialize.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(CombinationsTemplateRoof))]
    [XmlInclude(typeof(CombinationsTemplateFloor))]
    [XmlInclude(typeof(CombinationsTemplateWall))]
    public class CombinationsTemplate
    {
        public CombinationsBaseTemplate Data { get; set; }

        public string Name { get; set; }
    }

    /// <summary>
    /// One load combination. Its members are given in LoadCases as type-and-multiplier pairs, so
    /// resolving them to actual LoadCase objects means matching TypeOfLoadCase.
    /// </summary>
    [Serializable]
    [DataContract]
    public class Combination
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int Index { get; set; }

        [DataMember]
        public string? Name { get; set; }

        [DataMember]
        public string? Description { get; set; }

        [DataMember]
        public CombinationFormula CombinationFormula { get; set; }

        [DataMember]
        public List<LoadCaseInCombination> LoadCases { get; set; } = new List<LoadCaseInCombination>();

        [DataMember]
        public CombinationType CombinationType { get; set; }


        [DataMember]
        public LoadSituationType? LoadSituation { get; set; }

        [DataMember]
        public LoadSituationType? LoadSituationHorizontal { get; set; }

        [DataMember]
        public CombinationStructure CombinationStructure { get; set; }

        [DataMember]
        public DeflectionDirection DeflectionDirection { get; set; }

        /// <summary>
        /// Nullable and not initialized, unlike LoadCases, so it is null unless a combination
        /// carries its own load-case list.
        /// </summary>
        [DataMember]
        public List<LoadCase>? UserLoadCases { get; set; }

        /// <summary>
        /// Defaults to true, so a new combination counts as in use unless it is switched off
        /// explicitly.
        /// </summary>
        [DataMember]
        public bool IsCombinationUsed { get; set; } = true;

        [DataMember]
        public string? CombiInfo { get; set; }
    }

    [Serializable]
    [DataContract]
    public class CombinationReportSettings
    {
        public CombinationReportSettings()
        {

        }

        [DataMember]
        public ReportTypeEnum ReportType { get; set; }

        [DataMember]
        public ReportReactionEnum ReportReactionType { get; set; }

        [DataMember]
        public ReportConnectionEnum ReportConnectionType { get; set; }
    }

    /// <summary>
    /// Links a load-case type to the multiplier applied to it within one combination; the debugger
    /// display shows both values.
    /// </summary>
    [Serializable]
    [DataContract]
    [DebuggerDisplay("{TypeOfLoadCase}: {Multiply}")]
    public class LoadCaseInCombination
    {
        /// <summary>
        /// Parameterless constructor kept for the serializers, which create the object first and
        /// then set its properties.
        /// </summary>
        public LoadCaseInCombination()
        {
        }

        public LoadCaseInCombination(TypeOfLoadCase typeOfLoadCase, Multiply typeOfMultiplayer)
        {
            TypeOfLoadCase = typeOfLoadCase;
            Multiply = typeOfMultiplayer;
        }

        [DataMember]
        public TypeOfLoadCase TypeOfLoadCase { get; set; }

        [DataMember]
        public Multiply Multiply { get; set; }
    }

    [Serializable]
    [DataContract]
    [DebuggerDisplay("TypeOfLoadCase {TypeOfLoadCase}: Gamma {Gamma}: Psi0{Psi0}: Psi1{Psi1}: Psi2{Psi2}")]
    public class LoadCase
    {
        public LoadCase()
        {
        }

        /// <summary>
        /// Description is not a parameter and stays null. Psi0SkSLS is seeded from psi0 here, so
        /// the two start equal; a later change to Psi0 does not update Psi0SkSLS.
        /// </summary>
        public LoadCase(string name, TypeOfLoadCase typeOfLoadCase, CombinationStructure combinationStructure,
            float gamma, float ξ,
            float psi0, float psi1, float psi2)
        {
            Name = name;
            TypeOfLoadCase = typeOfLoadCase;
            CombinationStructure = combinationStructure;
            Gamma = gamma;
            this.ξ = ξ;
            Psi0 = psi0;
            Psi1 = psi1;
            Psi2 = psi2;
            this.Psi0SkSLS = psi0;
        }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string? Description { get; set; }

        [DataMember]
        public TypeOfLoadCase TypeOfLoadCase { get; set; }

        [DataMember]
        public CombinationStructure CombinationStructure { get; set; }

        [DataMember]
        public float Psi0 { get; set; }

        [DataMember]
        public float Psi1 { get; set; }

        [DataMember]
        public float Psi2 { get; set; }

        [DataMember]
        public float Gamma { get; set; }

        [DataMember]
        public float ξ { get; set; }

        [DataMember]
        public float Psi0SkSLS { get; set; }
    }

    /// <summary>
    /// Unlike the classes above, this has [DataContract] but no [Serializable], so it takes part
    /// only in data-contract serialization.
    /// </summary>
    [DataContract]
    public class FireResistanceData
    {
        [DataMember]
        public FireResistanceType FireResistanceType { get; set; }

        [DataMember]
        public FireResistanceMethod FireResistanceMethod { get; set; }

        [DataMember]
        public bool IsNormalForce { get; set; }

        [DataMember]
        public double NormalForce { get; set; }
    }

    public static class FireResistanceDataExtensions
    {
        /// <summary>
        /// R30 gives 60 * 30 = 1800. Every other value, None included, falls to 60 * 15 = 900.
        /// </summary>
        public static double GetResistanceTime(this FireResistanceType type)
        {
            return 60 * (type == FireResistanceType.R30 ? 30 : 15);
        }

        /// <summary>
        /// A null instance reports false instead of throwing, so callers may pass a missing setting
        /// straight in.
        /// </summary>
        public static bool IsFireResistance(this FireResistanceData data)
        {
            return data == null ? false : data.FireResistanceType != FireResistanceType.None;
        }
    }

    /// <summary>
    /// Has no members and may be applied to any target; it only marks things for code that checks
    /// for it by reflection.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class IgnoreRevertPropertyAttribute : Attribute
    {

    }
    [DataContract]
    public class LoadData
    {
        [DataMember]
        public double DeadLoad { get; set; }

        [DataMember]
        public double SupplementaryLoad { get; set; }

        [DataMember]
        public double ImposedLoad { get; set; }

        [DataMember]
        public double ImposedLoad2 { get; set; }

        [DataMember]
        public double SnowLoad { get; set; }

        [DataMember]
        public double WindPressure { get; set; }

        [DataMember]
        public double WindUplift { get; set; }
    }

    public static class LoadSituationTypeExtensions
    {
        /// <summary>
        /// The three checks overlap. FireUDP is both fire and download, and FireWUPL is both fire
        /// and uplift. Any value not named in a check returns false from it.
        /// </summary>
        public static bool IsFire(this LoadSituationType type)
        {
            return type == LoadSituationType.FireUDP || type == LoadSituationType.FireWUPL;
        }

        public static bool IsDownload(this LoadSituationType type)
        {
            return type == LoadSituationType.UDP ||
                type == LoadSituationType.FireUDP ||
                type == LoadSituationType.ACCI_1 ||
                type == LoadSituationType.ACCI_2;

        }
        public static bool IsUplift(this LoadSituationType type)
        {
            return type == LoadSituationType.WUPL ||
                type == LoadSituationType.WUOnly ||
                type == LoadSituationType.FireWUPL;
        }

    }

    [DataContract]
    public class SandwichPanelData
    {
        [DataMember]
        public SandwichPanelType SandwichPanelType { get; set; }

        [DataMember]
        public double DiameterOfBoltsd1 { get; set; }

        [DataMember]
        public double DistanceOfBoltsCk1 { get; set; }

        [DataMember]
        public double DistanceOfBoltsCk2 { get; set; }

        [DataMember]
        public double Ecc { get; set; }

        [DataMember]
        public double Ect { get; set; }

        [DataMember]
        public bool WaveMore30 { get; set; }

        [DataMember]
        public bool UserSParam { get; set; }

        [DataMember]
        public int NumberOfBolts { get; set; }

        [DataMember]
        public StabilityRestriction Restriction { get; set; }

        [DataMember]
        public bool SmykovaTuhostEx { get; set; }

        [DataMember]
        public double TensileStrenghtOfInternalfaceSheet { get; set; }

        [DataMember]
        public double ThicknessOfPanel { get; set; }

        [DataMember]
        public double ThicknessOfPlate { get; set; }

        [DataMember]
        public double WidthOfpanel { get; set; }
    }

    /// <summary>
    /// Has no serialization attributes, unlike the data-contract classes in this file.
    /// </summary>
    public class SideRailsEavesBeamModel
    {
        public EavesData EavesBeam { get; set; }

        public SideRailsData2 SideRailsWall { get; set; }
    }

    public static class StabilityRestrictionExtension
    {
        /// <summary>
        /// Only PanelsMW and PanelsPUR_PIR count as sandwich panels; any other restriction returns
        /// false.
        /// </summary>
        public static bool IsSandwichPanel(this StabilityRestriction stabilityRestriction)
        {
            return stabilityRestriction == StabilityRestriction.PanelsMW ||
                   stabilityRestriction == StabilityRestriction.PanelsPUR_PIR;
        }
    }
}
