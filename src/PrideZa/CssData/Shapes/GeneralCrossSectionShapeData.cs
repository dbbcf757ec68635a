/*
 * Holds a general cross-section made of shape components, its section characteristics and its
 * stress points, with components and stress points each kept in a dictionary keyed by their Id. A
 * convenience constructor turns plain sequences into those dictionaries. The parameterless
 * constructor gives empty dictionaries and a characteristics record with every value at zero.
 */
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// The generated record equality compares the two dictionaries by reference, so two instances
/// holding equal contents in separate dictionaries are not equal.
/// </summary>
public record GeneralCrossSectionShapeData(Dictionary<int, GeneralCrossSectionShapeData.Component> Components, GeneralCrossSectionShapeData.GcssCharacteristics Characteristics, Dictionary<int, GeneralCrossSectionShapeData.StressPoint> StressPoints)
{
    /// <summary>
    /// ToDictionary throws ArgumentException if two items share an Id, so ids must be unique within
    /// each sequence.
    /// </summary>
    public GeneralCrossSectionShapeData(
        IEnumerable<Component> components,
        GcssCharacteristics characteristics,
        IEnumerable<StressPoint> stressPoints
        ) : this(
            components.ToDictionary(x => x.Id),
            characteristics,
            stressPoints.ToDictionary(x => x.Id)) { }
    public GeneralCrossSectionShapeData() : this(new Dictionary<int, Component>(), new(), new Dictionary<int, StressPoint>()) { }
    /// <summary>
    /// Id, Name and Shape are required and must be set in the object initializer. All other members
    /// default to zero or false and cannot change after initialization.
    /// </summary>
    public record Component
    {
        public required int Id { get; init; }
        public required string Name { get; init; }
        public required ICssShape Shape { get; init; }
        public int InsertPointID { get; init; }
        public double OffsetY { get; init; }
        public double OffsetZ { get; init; }
        public double Rotation { get; init; }
        public double InsertionPointRotation { get; init; }
        public bool MirrorY { get; init; }
        public bool MirrorZ { get; init; }
        public double MeshSize { get; init; }
        public int ZeroPointID { get; init; }
        public int PrevComponentID { get; init; }
        public int NextComponentID { get; init; }
        public int RelatedComponentID { get; init; }
        public bool CustomMeshSize { get; init; }
    }
    /// <summary>
    /// Unlike Component, every property here has a setter. Changing Id on a stored point does not
    /// change its dictionary key, so the key and the Id can then differ.
    /// </summary>
    public record StressPoint
    {
        public required int Id { get; set; }
        public int CssPartId { get; set; }
        public int CssPartInsertPoint { get; set; }
        public double OffsetY { get; set; }
        public double OffsetZ { get; set; }
        public required string PointType { get; set; }
        public double SectionAngle { get; set; }
        public bool UserDefined { get; set; }
        public int Index { get; set; }
    }
    /// <summary>
    /// Every value defaults to zero and is init-only.
    /// </summary>
    public record GcssCharacteristics
    {
        public GcssCharacteristics() { }
        public double A { get; init; }
        public double Av1 { get; init; }
        public double Av2 { get; init; }
        public double Sx { get; init; }
        public double Sy { get; init; }
        public double Ix { get; init; }
        public double Iy { get; init; }
        public double I1 { get; init; }
        public double I2 { get; init; }
        public double Alpha { get; init; }
        public double It { get; init; }
        public double Ixy { get; init; }
        public double Cgx { get; init; }
        public double Cgy { get; init; }
        public double PaintingSurface { get; init; }
        public double Wpl1 { get; init; }
        public double Wpl2 { get; init; }
        public double Wel1 { get; init; }
        public double Wel2 { get; init; }
        public double Iw { get; init; }
        public double Rgx { get; init; }
        public double Rgy { get; init; }
        public double Rg1 { get; init; }
        public double Rg2 { get; init; }
        public double x0 { get; init; }
        public double y0 { get; init; }
    }
}
