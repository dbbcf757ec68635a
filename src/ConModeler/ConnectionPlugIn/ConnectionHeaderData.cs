/*
 * Header of a connection: identity, name, position, analysis and report switches, design code and
 * code-dependent settings, all serializable. Default builds a complete header with a new Guid, and
 * Copy overwrites an existing header from another one. IsEqual compares two headers field by
 * field, using PointsAreEqual to compare positions within a tolerance.
 * CreateCodeDependentDataDefault and SetCodeEditionDataIfValid keep the code-dependent parts in
 * line with a design code.
 */
using System;
using SyneLin.Common;
using SyneLin.WsLibCssService;
using System.Linq;
using SyneLin.OpenModel.Geometry3D;
using System.Runtime.Serialization;
using System.ComponentModel;
using CI.StructModel.Structure.FireExposure;
using CI;
using CI.StructModel.CodeEditions;
using CI.ApplicationSettings.PreDesign;

namespace ConModeler.ConnectionPlugIn
{
    [Serializable]
    [DataContract]
	[WsDataRecordAttribute]
	public class ConnectionHeaderData
	{
		/// <summary>
		/// Analysis check type.
		/// </summary>
		public enum AnalysisCheckType
		{
			/// <summary>
			/// Stress analysis
			/// </summary>
			eStress,
			/// <summary>
			/// Linear Stiffness analysis
			/// </summary>
			eStiffness,
			/// <summary>
			/// Non-linear Max capacity analysis
			/// </summary>
			eMaxCapacity,
			/// <summary>
			/// Non-linear Total capacity analysis
			/// </summary>
			eTotalCapacity,
			/// <summary>
			/// Fatigue calculation
			/// </summary>
			eFatigue,
			/// <summary>
			/// Fire resistance analysis
			/// </summary>
			eFireResistance,
			/// <summary>
			/// Horizontal tying analysis
			/// </summary>
			eHorizontalTying,
			/// <summary>
			/// Total capacity up to the levels of the design loads (RTL)
			/// </summary>
			eTotalCapacityLoadLevels,
			// Other versions' names: the report's, for the checks above, and its checks that this
			// version does not run.
			Normal = eStress,
			/// <summary>
			/// An alias shares the value of the member it names, so Normal == eStress and all four
			/// fire names equal eFireResistance. Enum.ToString on such a value may return any of
			/// its names.
			/// </summary>
			Stiffness = eStiffness,
			TotalCapacity = eTotalCapacity,
			FireResistance = eFireResistance,
			FireResistanceStress = eFireResistance,
			Fire = eFireResistance,
			FIRE = eFireResistance,
			/// <summary>
			/// Starting at 100 keeps the members from here on (100 up to 108 for FEA) clear of the
			/// 0 to 7 range. ToConnectionAnalysisTypeCheck sends all of them to
			/// eTotalCapacityLoadLevels.
			/// </summary>
			Cutting = 100,
			FullBimCode,
			CBFE,
			FE,
			RC,
			// The editor's analyses of another version: none chosen, stability (buckling), the
			// load-effect model, and the plain finite-element analysis.
			None,
			Stability,
			LoadEffect,
			FEA
		}

		/// <summary>
		/// Sets only DesignCode and ReportCommentary, so ConnectionID stays Guid.Empty and
		/// AnalysisCheck stays eStress, which is value 0. Use Default to get a fresh ID and the
		/// full set of defaults.
		/// </summary>
		public ConnectionHeaderData()
		{
			DesignCode = CodeType.EN1993_2005;
			ReportCommentary = string.Empty;
		}

		[DataMember]
		public int NodeId { get; set; }

		[DataMember]
		public Guid ConnectionID { get; set; }

		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public string Description { get; set; }

		[DataMember]
		public bool IsBolted { get; set; }

		[DataMember]
		public bool Is3D { get; set; }

		[DataMember]
		public double Weight { get; set; }

		[DataMember]
		public Point3D Position
		{
			// Never returns null. With no stored point, a new Point3D is returned on each read, so
			// changes made to that returned point are not kept.
			get { return _position ?? new Point3D(); }
			set { _position = value; }
		}

		[DataMember]
		public bool IsExternal { get; set; }

		[DataMember]
		public bool IsReportON { get; set; }

		[DataMember]
		public AnalysisCheckType AnalysisCheck { get; set; }

		[DataMember]
		public FireDesignCalculationMode FdCalcMode { get; set; }

		[DataMember]
		public bool CalculateBucklingAnalysis { get; set; }

		[DataMember]
		public bool CheckEquilibrium { get; set; }

		[DataMember]
		public bool PercentageLoad { get; set; }

		[DataMember]
		public int DefaultMaterialID { get; set; }

		[DataMember]
		public CodeType DesignCode { get; set; }

		[DataMember]
		public CodeEditionData CodeEditionData { get; set; }

		[DataMember]
		[Obsolete("This property is obsolete. Do not use it! It is only for backward compatibility of old projects.")]
		public AmericanSubcode DesignSubcode { get; set; }

		[DataMember]
		public string ReportCommentary { get; set; }

		[DataMember]
		public string Thumbnail { get; set; }

		[DataMember]
		public ConnectionHeaderDataCodeBase CodeDependentData { get; set; }

		[DataMember]
		public InitialAutodesignType InitialAutodesignType { get; set; }

        /// <summary>
        /// Each access builds a new header with a new Guid, so two defaults differ whenever IsEqual
        /// is asked to compare IDs.
        /// </summary>
        static public ConnectionHeaderData Default
	    {
	        get
	        {
	            return new ConnectionHeaderData
	            {
	                ConnectionID = Guid.NewGuid(),
	                Name = string.Empty,
					NodeId = 0,
	                Description = string.Empty,
	                Is3D = false,
	                Position = new Point3D(),
	                IsExternal = false,
	                Weight = 0,
	                IsBolted = false,
	                IsReportON = true,
	                AnalysisCheck = AnalysisCheckType.eStress,
	                FdCalcMode = FireDesignCalculationMode.Automatic,
	                CalculateBucklingAnalysis = false,
					CheckEquilibrium = false,
					DesignCode = CodeType.EN1993_2005,
	                ReportCommentary = string.Empty,
                    PercentageLoad = false,
                    InitialAutodesignType = InitialAutodesignType.IAD,
	            };
	        }
	    }

	    static public void Copy(ConnectionHeaderData from, ConnectionHeaderData to)
		{
			to.ConnectionID = from.ConnectionID;
			to.Name = from.Name;
			to.Description = from.Description;
			to.Is3D = from.Is3D;
			to.Weight = from.Weight;
			// Point3D is a reference type, so the target holds the same point object as the
			// source, or a fresh one when the source had none. CodeEditionData and
			// CodeDependentData get DeepClone copies, and null stays null.
			to.Position = from.Position;
			to.IsExternal = from.IsExternal;
			to.IsBolted = from.IsBolted;
			to.IsReportON = from.IsReportON;
			to.AnalysisCheck = from.AnalysisCheck;
			to.FdCalcMode = from.FdCalcMode;
			to.CalculateBucklingAnalysis = from.CalculateBucklingAnalysis;
			to.CheckEquilibrium = from.CheckEquilibrium;
            to.PercentageLoad = from.PercentageLoad;
			to.DesignCode = from.DesignCode;
			to.CodeEditionData = from.CodeEditionData?.DeepClone();
			to.ReportCommentary = from.ReportCommentary;
			to.NodeId = from.NodeId;
			to.CodeDependentData = from.CodeDependentData?.DeepClone();
			to.InitialAutodesignType = from.InitialAutodesignType;
        }

	    /// <summary>
	    /// Backing store for Position; null means no point has been set.
	    /// </summary>
	    private Point3D _position = null;

		/// <summary>
		/// Both headers must be non-null, and the checks stop at the first difference. Weight is
		/// compared exactly and Position within 1e-9. ConnectionID is compared only when withoutID
		/// is false, so by default two headers with different IDs but equal values count as equal.
		/// </summary>
		static public bool IsEqual(ConnectionHeaderData dt1, ConnectionHeaderData dt2, bool withoutID = true)
	    {
		    if (dt1.Weight != dt2.Weight)
			    return false;
		    if (dt1.IsBolted != dt2.IsBolted)
			    return false;
		    if (dt1.Name != dt2.Name)
			    return false;
		    if (dt1.Description != dt2.Description)
			    return false;
		    if (dt1.Is3D != dt2.Is3D)
			    return false;
		    if (dt1.IsExternal != dt2.IsExternal)
			    return false;
		    if (!PointsAreEqual(dt1.Position, dt2.Position))
			    return false;
		    if (dt1.IsReportON != dt2.IsReportON)
			    return false;
		    if (dt1.AnalysisCheck != dt2.AnalysisCheck)
			    return false;
		    if (dt1.FdCalcMode != dt2.FdCalcMode)
			    return false;
		    if (dt1.CalculateBucklingAnalysis != dt2.CalculateBucklingAnalysis)
			    return false;
		    if (dt1.CheckEquilibrium != dt2.CheckEquilibrium)
			    return false;
		    if (dt1.PercentageLoad != dt2.PercentageLoad)
			    return false;
		    if (dt1.ReportCommentary != dt2.ReportCommentary)
			    return false;
		    if (dt1.CodeEditionData != dt2.CodeEditionData)
			    return false;
		    // Compared through object.Equals, so the Equals overrides of the code classes
		    // are used by this check.
		    if (!object.Equals(dt1.CodeDependentData, dt2.CodeDependentData))
			    return false;
		    if (dt1.InitialAutodesignType != dt2.InitialAutodesignType)
			    return false;

		    // With member ID only used in ConnectionData
			if (!withoutID)
		    {
			    if (dt1.ConnectionID != dt2.ConnectionID)
				    return false;
		    }

		    return true;
	    }

	    private static bool PointsAreEqual(Point3D point1, Point3D point2)
	    {
		    // Converts both points to the CI geometry point so that its IsEqualWithTolerance can
		    // be used with 1e-9. For example, X values of 1.0 and 1.0 + 1e-12 pass as equal.
		    var p1 = new CI.Geometry3D.Point3D(point1.X, point1.Y, point1.Z);
		    var p2 = new CI.Geometry3D.Point3D(point2.X, point2.Y, point2.Z);

		    return p1.IsEqualWithTolerance(p2, 1e-9);
	    }

	    /// <summary>
	    /// Creates the detailed code data based on the DesignCode.
	    /// </summary>
	    public void CreateCodeDependentDataDefault()
	    {
		    // Only AISC_2005 and CSA have code-dependent data. For example, CSA gives a CSA
		    // default and NoIAD, EN1993_2005 gives null and IAD, and any other code gives null and
		    // NoIAD.
		    if (DesignCode == CodeType.AISC_2005)
		    {
			    CodeDependentData = ConnectionHeaderDataAISC.Default;
		    }
		    else if (DesignCode == CodeType.CSA)
		    {
			    CodeDependentData = ConnectionHeaderDataCSA.Default;
		    }
		    else
		    {
			    CodeDependentData = null;
		    }

		    if (DesignCode != CodeType.EN1993_2005)
		    {
			    InitialAutodesignType = InitialAutodesignType.NoIAD;
		    }
		    else
		    {
				InitialAutodesignType = InitialAutodesignType.IAD;
			}
	    }

	    public void SetCodeEditionDataIfValid(CodeEditionData codeEditionData, CodeType codeType)
	    {
		    // Validation uses the codeType argument, not DesignCode. When validation fails, the
		    // existing CodeEditionData is kept and ArgumentException is thrown.
		    if (CI.StructModel.CodeEditions.CodeEditionDataHelper.AreValid(codeEditionData, codeType))
		    {
			    CodeEditionData = codeEditionData;
		    }
		    else
		    {
			    throw new ArgumentException("CodeEditionData are not valid.");
		    }
	    }
	}
}
