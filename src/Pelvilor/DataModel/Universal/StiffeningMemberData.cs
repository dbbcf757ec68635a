/*
 * Holds data-contract settings for one stiffening member: country, bay length, calculation and
 * fire settings, profile choice, two normal force values, cross-section orientation and
 * slenderness options. Each property is a DataMember, so all of them take part in data-contract
 * serialization.
 */
using System.Runtime.Serialization;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.Snow;
using Pelvilor.DataModel.Wind;

namespace Pelvilor.DataModel.Universal {
	[DataContract]
	public class StiffeningMemberData
	{
		[DataMember]
		public int Version { get; set; }

		[DataMember]
		public CountryCode CountryCode { get; set; }

		[DataMember]
		public double BayLength { get; set; }

		[DataMember]
		public string ProjectNote { get; set; }

		[DataMember]
		public CalculationSettingsUniversalModel CalculationSettings { get; set; }

		[DataMember]
		public FireResistanceData FireResistanceData { get; set; }
		[DataMember]
		public Pelvilor.DataModel.Profiles.ProfileType ProfileType { get; set; }

		[DataMember]
		public bool DoubleProfile { get; set; }


		[DataMember]
		public double NormalForceNedc { get; set; }
		[DataMember]
		public double NormalForceNedt { get; set; }


		[DataMember]
		public OrientationCss OrientationCss { get; set; }

		/// <summary>
		/// IsBucklingLength and SlendernessLimit are stored independently; nothing in this class
		/// relates them to each other.
		/// </summary>
		[DataMember]
		public bool IsBucklingLength { get; set; }
		[DataMember]
		public double SlendernessLimit { get; set; }
	}
}
