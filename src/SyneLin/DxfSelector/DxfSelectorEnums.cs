/*
 * Enumerations for DXF import: a check result, the entity kinds, length units and the projection
 * plane. DxfDataInfo and DxfEntity carry data-contract attributes, so they can be serialized by
 * member name; LengthUnit and Plane do not.
 */
using System.Runtime.Serialization;

namespace SyneLin.DxfSelector
{
  [DataContract]
  public enum DxfDataInfo
  {
    [EnumMember]
    Ok,
    [EnumMember]
    ExceedsDrawingRangeCanMove,
    [EnumMember]
    ExceedsDrawingRangeCannotMove,
    [EnumMember]
    ExtrusionDirectionNotDefault
  }

  [DataContract]
  public enum DxfEntity
  {
    [EnumMember]
    Line,
    [EnumMember]
    LwPolyline,
    [EnumMember]
    Polyline,
    [EnumMember]
    Circle,
    [EnumMember]
    Arc,
    [EnumMember]
    Text,
    [EnumMember]
    Block,
    [EnumMember]
    Spline,
    [EnumMember]
    Ellipse
  }

  public enum LengthUnit
  {
    /// <summary>
    /// Auto uses -1, which is outside the 0 to 20 range used by the concrete units.
    /// </summary>
    Auto = -1,
    Unitless = 0,
    Inches = 1,
    Feet = 2,
    Miles = 3,
    Millimeters = 4,
    Centimeters = 5,
    Meters = 6,
    Kilometers = 7,
    Microinches = 8,
    Mils = 9,
    Yards = 10,
    Angstroms = 11,
    Nanometers = 12,
    Microns = 13,
    Decimeters = 14,
    Decameters = 15,
    Hectometers = 16,
    Gigameters = 17,
    AstronomicalUnits = 18,
    LightYears = 19,
    Parsecs = 20
  }

  public enum Plane
  {
    XY,
    XZ,
    YZ
  }
}
