/*
 * Defines the shape of a manufacturer import document: an ImportFile holds lists of anchors,
 * anchor grades and epoxy grades, and each anchor nests nut, washer, tension and shear data. The
 * classes carry no logic of their own; their attributes steer how ImportFileContractResolver
 * builds the JSON contracts. A member marked with JsonProperty Required.Default is optional, and
 * every other member becomes required once that resolver is in use. Unit attributes mark the
 * double values that the resolver runs through a conversion chosen by the input's unit system.
 */
using System;
using System.Collections.Generic;
using PrideZa.MprlModelManufacturers.Validators;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace PrideZa.MprlModelManufacturers
{
    /// <summary>
    /// Root of the import document; the unitSystem member of the input is read by
    /// ImportFileConverter and has no property here.
    /// </summary>
    public class ImportFile
    {
        public string Manufacturer { get; set; }

        /// <summary>
        /// Optional; a missing catalog version leaves this null.
        /// </summary>
        [JsonProperty(Required = Required.Default)]
        public string CatalogVersion { get; set; }

        public int DocumentVersion { get; set; }

        /// <summary>
        /// The lists are required, so each key must be present and not null; the shown code sets no
        /// rule here on an empty list.
        /// </summary>
        public List<Anchor> Anchors { get; set; }

        public List<AnchorGrade> AnchorGrades { get; set; }

        public List<EpoxyGrade> EpoxyGrades { get; set; }
    }

    /// <summary>
    /// Anchor records point to grades by Id, and those Ids are optional.
    /// </summary>
    public class Anchor
    {
        public Guid Id { get; set; }

        /// <summary>
        /// When absent this stays Guid.Empty, the default for a Guid.
        /// </summary>
        [JsonProperty(Required = Required.Default)]
        public Guid AnchorGradeId { get; set; }

        [JsonProperty(Required = Required.Default)]
        public Guid EpoxyGradeId { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// The LengthUnit converter with the unit names m and in produces the stored value,
        /// depending on the unit system chosen in the input.
        /// </summary>
        [Unit(typeof(CI.Common.UnitConverters.LengthUnit), "m", "in")]
        public double Diameter { get; set; }

        [Unit(typeof(CI.Common.UnitConverters.LengthUnit), "m", "in")]
        public double BoreHole { get; set; }

        public Nut Nut { get; set; }

        public WasherAtHead WasherAtHead { get; set; }

        /// <summary>
        /// Uses a fixed factor instead of a converter type; the factor is applied through
        /// UnitAttribute.ConvertFunction.
        /// </summary>
        [Unit(0.0006452)]
        public double Area { get; set; }

        [Unit(0.0006452)]
        public double TensileStressArea { get; set; }

        /// <summary>
        /// Optional and left null when absent, unlike Nut and WasherAtHead, which are required.
        /// </summary>
        [JsonProperty(Required = Required.Default)]
        public BehaviorInTension BehaviorInTension { get; set; }

        [JsonProperty(Required = Required.Default)]
        public BehaviorInShear BehaviorInShear { get; set; }

        public bool CrackedConcrete { get; set; }

        [JsonProperty(Required = Required.Default)]
        public string Description { get; set; }
    }

    public class Nut
    {
        [Unit(typeof(CI.Common.UnitConverters.LengthUnit), "m", "in")]
        public double Diameter { get; set; }

        [Unit(typeof(CI.Common.UnitConverters.LengthUnit), "m", "in")]
        public double DiagonalDiameter { get; set; }

        /// <summary>
        /// Height is the only optional nut dimension.
        /// </summary>
        [Unit(typeof(CI.Common.UnitConverters.LengthUnit), "m", "in")]
        [JsonProperty(Required = Required.Default)]
        public double Height { get; set; }

        [Unit(typeof(CI.Common.UnitConverters.LengthUnit), "m", "in")]
        public double Thickness { get; set; }
    }

    public class WasherAtHead
    {
        [Unit(typeof(CI.Common.UnitConverters.LengthUnit), "m", "in")]
        public double Thickness { get; set; }
    }

    public class BehaviorInTension
    {
        /// <summary>
        /// Kt and Ktn carry no Unit attribute, so their values are kept as read whatever the unit
        /// system.
        /// </summary>
        public double Kt { get; set; }

        [Unit(typeof(CI.Common.UnitConverters.ForceUnit), "N", "kip")]
        public double Flt { get; set; }

        public double Ktn { get; set; }

        [Unit(typeof(CI.Common.UnitConverters.LengthUnit), "m", "in")]
        public double Ult { get; set; }
    }

    public class BehaviorInShear
    {
        public double Ks { get; set; }

        [Unit(typeof(CI.Common.UnitConverters.ForceUnit), "N", "kip")]
        public double Fls { get; set; }

        public double Ksn { get; set; }

        [Unit(typeof(CI.Common.UnitConverters.LengthUnit), "m", "in")]
        public double Uls { get; set; }
    }

    public class AnchorGrade
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Pressure values use the PressUnit converter with the unit names Pa and ksi.
        /// </summary>
        [Unit(typeof(CI.Common.UnitConverters.PressUnit), "Pa", "ksi")]
        public double E { get; set; }

        [Unit(typeof(CI.Common.UnitConverters.PressUnit), "Pa", "ksi")]
        public double G { get; set; }

        public double Poisson { get; set; }

        [Unit(16.01846337)] // 1 pcf (lb/ft3) to kg/m3
        [JsonProperty(Required = Required.Default)]
        public double UnitMass { get; set; }

        [Unit(typeof(CI.Common.UnitConverters.PressUnit), "Pa", "ksi")]
        public double FUb { get; set; }

        [Unit(typeof(CI.Common.UnitConverters.PressUnit), "Pa", "ksi")]
        public double FYb { get; set; }

        /// <summary>
        /// Elongation has no Unit attribute, so it is stored as given.
        /// </summary>
        public double Elongation { get; set; }

        [JsonProperty(Required = Required.Default)]
        public string Description { get; set; }
    }

    public class EpoxyGrade
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        [JsonProperty(Required = Required.Default)]
        public string Description { get; set; }
    }
}
