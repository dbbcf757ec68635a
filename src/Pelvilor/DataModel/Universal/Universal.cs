/*
 * Defines XML-serializable templates for predefined modules. A wrapper holds a single base
 * template, and three subtypes that add no members let a roof, wall or mezzanine template keep its
 * type through serialization. The base holds dimensions, a list of points and a list of members,
 * and each member carries load-width zones and a stability setting. Point is the same type that
 * MemberDataHelper fills with scaled coordinates.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Pelvilor.DataModel.Universal
{
	/// <summary>
	/// XmlSerializer needs these attributes to write and read the derived templates through Data,
	/// which is typed as the base class; without them, serializing a RoofTemplate would fail.
	/// </summary>
	[XmlInclude(typeof(RoofTemplate))]
	[XmlInclude(typeof(WallTemplate))]
	[XmlInclude(typeof(MezzanineTemplate))]
    public class UniversalModuleDataTemplate
    {
        public UniversalModuleBaseTemplate Data { get; set; }

    }

    public class MezzanineTemplate : UniversalModuleBaseTemplate
    {

    }

    public class RoofTemplate : UniversalModuleBaseTemplate
    {
	    
    }

    public class WallTemplate : UniversalModuleBaseTemplate
    {
	    
    }

    public class Dimensions
    {
        public double X { get; set; }
        public double Y { get; set; }
    }

    public class UniversalModuleBaseTemplate
    {
        public CountryCode CountryCode { get; set; }
        public string ResourceKey { get; set; }
        public string Name { get; set; }
        public int Version { get; set; }
        public Dimensions Dimensions { get; set; }
        public List<Point> Points { get; set; }
        public List<Member> Members { get; set; }
    }

    /// <summary>
    /// Id and Support are also present here but stay unset when MemberDataHelper builds points.
    /// </summary>
    public class Point
    {
        public int Id { get; set; }
        public double X { get; set; }
        public double Y { get; set; }
		public string Support { get; set; }
    }

    public class Member
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int Version { get; set; } = 0;
        public int BeginPoint { get; set; }

        public int EndPoint { get; set; }
        
        public bool DoubleProfile { get; set; }

        public bool NormalForce { get; set; }

        public double DeflectionLimit { get; set; }

        public int LevelOfCalculation { get; set; }
        public List<Zone> LoadWidthLeft { get; set; }
        public List<Zone> LoadWidthRight { get; set; }

        public StabilityRestriction Stability { get; set; }
    }

    /// <summary>
    /// Unlike ZoneData, the begin and end values here are plain ints, not Positions objects.
    /// </summary>
    public class Zone
    {
        public int RelatedMemberId { get; set; }
        public int BeginPoint { get; set; }
        public int EndPoint { get; set; }
        public double Distance { get; set; }
    }
}
