/*
 * A data-contract model of a universal module. It holds geometry whose members store their ends as
 * Positions, plus load areas, supports, two load sets, calculation settings, point forces and 2D
 * display toggles. MemberDataHelper reads Geometry.Width and Geometry.Length to scale positions,
 * reads each member's LevelOfCalculation to find connected members, and reads PointForces when
 * IsLoadForces is set. Many properties have initializers, but DataContractSerializer does not run
 * them on deserialization, so those defaults apply only to objects created in code.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.Serialization;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.Wind;
using Pelvilor.DataModel.Snow;

namespace Pelvilor.DataModel.Universal
{
	[DataContract]
	public class UniversalData
	{
		[DataMember]
		public int Version { get; set; }

		[DataMember]
		public CountryCode CountryCode { get; set; }

		[DataMember]
		public UniversalDataSystem UniversalDataSystem { get; set; }

		[DataMember]
		public string ProjectNote { get; set; }
		[DataMember]
		public bool IsLoads2 { get; set; }

		/// <summary>
		/// The initializer gives a new instance a usable empty geometry, but a deserialized
		/// instance with no Geometry element has null here.
		/// </summary>
		[DataMember]
		public Geometry Geometry { get; set; } = new Geometry();

		[DataMember]
		public List<LoadArea> LoadAreas { get; set; } = new List<LoadArea>();

		[DataMember]
		public List<Support> Supports { get; set; } = new List<Support>();

		[DataMember]
		public Load Load { get; set; } = new Load();

		[DataMember]
		public Load Load2 { get; set; } = new Load();

		[DataMember]
		public CalculationSettingsUniversalModel CalculationSettings { get; set; }


		[DataMember]
		public FireResistanceData FireResistanceData { get; set; }

		[DataMember]
		public Profiles.ProfileType ProfileType { get; set; }

		[DataMember]
		public Profiles.ProfileType ProfileTypeSecondary { get; set; }

		[DataMember]
		public List<Connection> Connections { get; set; } = new List<Connection>();

		[DataMember]
		public LoadingArea LoadingArea { get; set; }

		/// <summary>
		/// This property has no initializer and can be null; GetMemberImportantPoints checks for
		/// null and IsLoadForces before reading it.
		/// </summary>
		[DataMember]
		public List<PointForce> PointForces { get; set; }

		[DataMember]
		public bool IsLoadForces { get; set; }

		[DataMember]
		public List<Profiles.ProfileType> ProfileTypes { get; set; }

		[DataMember]
		public Other Other { get; set; } = new Other();
		[DataMember]
		public UM_Scene2DSettings UM_Scene2DSettings { get; set; }

		[DataMember]
		public CombinationsAndLoadCases CombinationsAndLoadCases { get; set; }

	}

	[DataContract]
	public class Connection
	{
		[DataMember]
		public int Id { get; set; }
		[DataMember]
		public string Key { get; set; }
		[DataMember]
		public int Type { get; set; }
		[DataMember]
		public string Name { get; set; }
		[DataMember]
		public bool BothSide { get; set; }
		[DataMember]
		public Positions Y { get; set; }
		[DataMember]
		public Positions X { get; set; }

		/// <summary>
		/// The setter is internal, so other assemblies can read the value but not assign it; the
		/// data-contract serializer can still fill it in.
		/// </summary>
		[DataMember]
		public int PrimaryMember { get;  internal set; }
		[DataMember]
		public string ConnectedMemberNext { get; internal set; }
	}
	[DataContract]
	public class Support
	{
		[DataMember]
		public string SupportType { get; set; }

		[DataMember]
		public Positions Y { get; set; }

		[DataMember]
		public Positions X { get; set; }
	}
	[DataContract]
	public class CalculationSettingsUniversalModel
	{
		/// <summary>
		/// Each get builds a new object, so a caller can change it freely. An instance made with
		/// new instead keeps only MedConnectionkReduction at 0.2 and leaves the other values at
		/// zero or false.
		/// </summary>
		public static CalculationSettingsUniversalModel Default
		{
			get
			{
				return new CalculationSettingsUniversalModel()
				{
					PercentageIterationLimit = 70,
					MedConnectionkReduction = 0.2,
					C1 = 1,
					C2 = 0,
					C3 = 1,
					AlphaZg = 1,
					CheckedConditions = CheckedCond.C1 | CheckedCond.C2 | CheckedCond.C3,
					Comparing_Lcr_L = 0.75
				};
			}
		}

		[DataMember]
		public double PercentageIterationLimit { get; set; }
		[DataMember]
		public double MedConnectionkReduction { get; set; } = 0.2;
		[DataMember]
		public bool IsEta { get; set; }
		[DataMember]
		public double[] Eta { get; set; }
		[DataMember]
		[IgnoreRevertProperty]
		public bool Distorsion { get; set; }
		[DataMember]
		public StiffnessesType StiffForDefl { get; set; }
		[DataMember]
		public CheckedCond CheckedConditions { get; set; }
		[DataMember]
		public double C1 { get; set; }
		[DataMember]
		public double C2 { get; set; }
		[DataMember]
		public double C3 { get; set; }
		[DataMember]
		public double AlphaZg { get; set; }
		[DataMember]
		public bool CustomMcrCoef { get; set; }
		[DataMember]
		public double Comparing_Lcr_L { get; set; }
	}

	[DataContract]
	public class Other
	{
		[DataMember]
		public double DeflectionLimit { get; set; }

		[DataMember]
		public double DeflectionLimit2 { get; set; }
	}

	[DataContract]
	public class Load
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
		public bool IsSnowLoadAc { get; set; }
		[DataMember]
		public double SnowLoadAc { get; set; }

		[DataMember]
		public double WindPressure { get; set; }

		[DataMember]
		public double WindUplift { get; set; }

		[DataMember]
		public SnowLoad SnowData { get; set; }

		[DataMember]
		public WindLoad WindData { set; get; }

		[DataMember]
		public double LiveLoad { get; set; }
		[DataMember]
		public WallCladdingType CladdingType { get; set; }
		[DataMember]
		public double CladdingWeight { get; set; }
	}

	/// <summary>
	/// The debugger shows both values divided by 1000; the stored numbers are unchanged.
	/// </summary>
	[DataContract]
	[DebuggerDisplay("{DistanceToPrevious}: {Value/1000}, {Value2/1000}")]
	public class PointForce
	{
		[DataMember]
		public double Value { get; set; }
		[DataMember]
		public TypeOfUILoadCase TypeOfLoadCase01 { get; set; }

		[DataMember]
		public double Value2 { get; set; }

		/// <summary>
		/// This is the offset from the preceding force for the same member, in list order;
		/// GetMemberImportantPoints adds these offsets up starting at the member's first end.
		/// </summary>
		[DataMember]
		public double DistanceToPrevious { get; set; }
		[DataMember]
		public bool LocalEffect { get; set; }
		[DataMember]
		public int MemberId { get; set; }
		[DataMember]
		public TypeOfUILoadCase TypeOfLoadCase02 { get; set; }
		[DataMember]
		public int Index { get; set; }
		/// <summary>
		/// A single shared instance with both values and the distance set to zero; it is static, so
		/// it is not serialized with a PointForce.
		/// </summary>
		public static PointForce Empty = new PointForce() { Value = 0, Value2 = 0, DistanceToPrevious = 0 };
	}


	/// <summary>
	/// Width scales every X position and Length scales every Y position wherever members are turned
	/// into coordinates.
	/// </summary>
	[DataContract]
	public class Geometry
	{
		[DataMember]
		public int Id { get; set; }

		[DataMember]
		public double Length { get; set; }

		[DataMember]
		public double Width { get; set; }

		[DataMember]
		public double RoofAngle { get; set; }

		[DataMember]
		public List<MemberData> Members { get; set; } = new List<MemberData>();

		[DataMember]
		public List<Positions> PositionsX { get; set; } = new List<Positions>();

		[DataMember]
		public List<Positions> PositionsY { get; set; } = new List<Positions>();
	}

	public class LoadArea
	{
		[DataMember]
		public string Key { get; set; }
		[DataMember]
		public LoadAreaType LoadAreaType { get; set; }

		[DataMember]
		public Positions X1 { get; set; }
		[DataMember]
		public Positions Y1 { get; set; }
		[DataMember]
		public Positions X2 { get; set; }
		[DataMember]
		public Positions Y2 { get; set; }
	}


    [DebuggerDisplay("{Name}: Id={Id}")]

	public class MemberData
	{
		[DataMember]
		public int Id { get; set; }

		[DataMember]
		public string Name { get; set; }
		[DataMember]
		public Positions X1 { get; set; }
		[DataMember]
		public Positions Y1 { get; set; }
		[DataMember]
		public Positions X2 { get; set; }
		[DataMember]
		public Positions Y2 { get; set; }

		[DataMember]
		public StabilityRestriction PurlinStability { get; set; }

		[DataMember]
		public bool DoubleProfile { get; set; }

		[DataMember]
		public bool IsNormalForce { get; set; }

		[DataMember]
		public double NormalForce { get; set; }

		[DataMember]
		public double DeflectionLimit { get; set; }

		[DataMember]
		public double DeflectionLimit2 { get; set; }

		/// <summary>
		/// GetMemberImportantPoints treats members whose level is exactly one lower than this one
		/// as possible connections.
		/// </summary>
		[DataMember]
		public int LevelOfCalculation { get; set; }
		[DataMember]
		public List<ZoneData> LoadWidthLeft { get; set; }
		[DataMember]
		public List<ZoneData> LoadWidthRight { get; set; }
        [DataMember]
        public bool IsSnowLoadAc { get; set; }
		[DataMember]
		public bool Distorsion { get; set; }

        /// <summary>
        /// Struts has no DataMember attribute and starts as an empty list.
        /// </summary>
        public List<StrutsData> Struts { get; set; } = new List<StrutsData>();
	}
	public class StrutsData
	{
		[DataMember]
		public int StrutsCount { get; set; }
		[DataMember]
		public StrutsType StrutsType { get; set; }
		[DataMember]
		public string StrutsSection { get; set; }
		[DataMember]
		public int Index { get; set; }
	}

	/// <summary>
	/// A RelatedMemberId greater than 0 makes the load-width helpers measure to that member; 0 or
	/// less makes them measure to the edge of the geometry.
	/// </summary>
	public class ZoneData
	{
		public int RelatedMemberId { get; set; }
		public Positions BeginPoint { get; set; }
		public Positions EndPoint { get; set; }
		public double Distance { get; set; }
	}

	[DataContract]
	public class UM_Scene2DSettings
	{
		/// <summary>
		/// The first four toggles default to true; the rest start false.
		/// </summary>
		[DataMember]
		public bool LoadWidth { get; set; } = true;

		[DataMember]
		public bool Dimensions { get; set; } = true;

		[DataMember]
		public bool Symbols { get; set; } = true;

		[DataMember]
		public bool ConnectionsRec { get; set; } = true;

		[DataMember]
		public bool LoadArea { get; set; }
		[DataMember]
		public bool Connections { get; set; }
		[DataMember]
		public bool Struts { get; set; }
		[DataMember]
		public bool PointForce { get; set; }
		[DataMember]
		public bool NonConfirmStruts { get; set; }
	}

    /// <summary>
    /// GetMemberImportantPoints fills MemberData, BeginPos, the point flags, P1, P2 and
    /// LocalEffect; it sets neither DistToPrevious nor Horizontal.
    /// </summary>
    public class MemberImportantPoint
    {
        public MemberData MemberData { get; set; }
        public double BeginPos { get; set; }
        public double DistToPrevious { get; set; }
        public bool Horizontal { get; set; }
        public bool FromPointForces { get; set; }
        public bool ConnectionPoint { get; set; }
        public double P1 { get; set; }
        public double P2 { get; set; }
        public bool LocalEffect { get; internal set; }
        /// <summary>
        /// This is true for the end points and point-force points, and false for points that come
        /// from connected members.
        /// </summary>
        public bool AdditionalPoint()
        {
            return FromPointForces || ConnectionPoint;
        }
    }

	public class Positions
	{
		[DataMember]
		public int Id { get; set; }

		/// <summary>
		/// This is a value along one axis, turned into a length by multiplying by Geometry.Width
		/// for X or Geometry.Length for Y.
		/// </summary>
		[DataMember]
		public double Position { get; set; }
	}
}
