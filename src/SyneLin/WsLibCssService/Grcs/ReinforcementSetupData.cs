using System;
using System.Runtime.Serialization;

namespace SyneLin.WsLibCssService.Grcs
{
	[DataContract]
	public class ReinforcementSetupData
    {
		/// <summary>
		/// Defaults apply only to objects built in code. DataContractSerializer creates instances
		/// without running constructors, so members missing from incoming data come back as false,
		/// zero or the enum's zero value, not these.
		/// </summary>
		public ReinforcementSetupData()
        {
			ActualTypeIdent = TypeIdent.grEdge;
			DimLineBarsTypes = DimLineBarsTypes.Standard;
			DesingReinfInTemplate = false;
			CodeStrutAngleOptimalization = false;
			LabelBarsInReinfSection = true;
			DrawReinforcement = true;
			DrawCoverLine = true;
			DetailedStirrupPicture = true;
		}
		[DataMember]
		public bool TestBool { get; set; }

		/// <summary>
		/// Type of cross-to-edge reinforcement dimensions
		/// </summary>
		[DataMember]
		public TypeIdent ActualTypeIdent { get; set; }
		
		/// <summary>
		/// Active tab index
		/// </summary>
		[DataMember]
		public int TabIndex { get; set; }

		/// <summary>
		/// Bar mark (IDs) labels in the reinforcement section
		/// </summary>
		[DataMember]
		public bool LabelBarsInReinfSection { get; set; }

		[DataMember]
		public bool DetailedStirrupPicture { get; set; }

		/// <summary>
		/// Dimension linear bar types (standard)
		/// </summary>
		[DataMember]
		public DimLineBarsTypes DimLineBarsTypes { get; set; }
		
		[DataMember]
		public bool DesingReinfInTemplate { get; set; }

		[DataMember]
		public bool CodeStrutAngleOptimalization { get; set; }

		/// <summary>
		/// if true, allowed covers for all edges are same = minimum maximum one
		/// </summary>
		[DataMember]
		public bool AllEdgesCover { get; set; }

		[DataMember]
		public bool DrawReinforcement { get; set; }

		[DataMember]
		public bool DrawCoverLine { get; set; }

		/// <summary>
		/// Connecting line between cover dimension in the reinforcement crosssection
		/// </summary>
		[DataMember]
		public bool CssDimLines { get; set; }
	}

	[DataContract]
	public class MemberReinforcementSetupData : ReinforcementSetupData
	{
		/// <summary>
		/// The base constructor still runs first, so member setups start with the same defaults.
		/// </summary>
		public MemberReinforcementSetupData()
		{
		}
	}
}
