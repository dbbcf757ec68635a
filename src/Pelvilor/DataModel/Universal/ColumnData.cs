/*
 * Defines the serializable input records for two calculation cases: a column and a facade member.
 * They are marked DataContract so their DataMember properties can be written and read by the
 * data-contract serializers. ColumnData and FacadeData carry largely the same settings: country,
 * flange, deflection limits, load width and bay length, profile choice, wind values, load forces
 * and combinations. FacadeData adds a static scheme, a facade model and strut settings. Both hold
 * lists of ConnectionData entries, and ColumnData also holds a list of RestraintPosition entries.
 * The classes contain no logic and only carry values between other parts of the program.
 */
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.Wind;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Pelvilor.DataModel.Universal
{
    /// <summary>
    /// Under DataContract only members marked DataMember are serialized, so a new property needs
    /// its own attribute or it is left out of the stored form.
    /// </summary>
    [DataContract]
    public class ColumnData
    {
        [DataMember]
        public int Version { get; set; }
        [DataMember]
        public CountryCode CountryCode { get; set; }
        [DataMember]
        public FlangeType FlangeType { get; set; }
        [DataMember]
        public string ProjectNote { get; set; }
        /// <summary>
        /// Starts as an empty list on objects built with new, so Add works at once.
        /// DataContractSerializer does not run initializers when it reads, so a stream lacking this
        /// member leaves it null.
        /// </summary>
        [DataMember]
        public List<ConnectionData> ConnectionData { get; set; } = new List<ConnectionData>();
        [DataMember]
        public TypeOfRestraintPosition TypeOfRestraintPosition { get; set; }
        /// <summary>
        /// Unlike ConnectionData, this list has no initializer and is null on a new object until a
        /// list is assigned.
        /// </summary>
        [DataMember]
        public List<RestraintPosition> PositionsOfRestraint { get; set; }

        [DataMember]
        public double DeflectionLimit { get; set; }
        [DataMember]
        public double DeflectionLimit2 { get; set; }
        [DataMember]
        public double ColumnExcentricity { get; set; }

        [DataMember]
        public double ColumnWeight { get; set; }
        
        [DataMember]
        public double LoadWidth { get; set; }
        [DataMember]
        public double BayLength { get; set; }

        [DataMember]
        public CalculationSettingsUniversalModel CalculationSettings { get; set; }

        [DataMember]
        public FireResistanceData FireResistanceData { get; set; }
        [DataMember]
        public ProfileType ProfileType { get; set; }

        [DataMember]
        public bool DoubleProfile { get; set; }

        [DataMember]
        public double NormalForce { get; set; }

        /// <summary>
        /// The flag and the value are separate members, so NormalForce keeps and serializes its
        /// number whatever IsNormalForce holds; the same holds for the wall height pair below.
        /// </summary>
        [DataMember]
        public bool IsNormalForce { get; set; }

        [DataMember]
        public bool IsHeightOfWall { get; set; }

        [DataMember]      
        public double HeightOfWall { get; set; }

        [DataMember]
        public double WindUplift { get; set; }

        [DataMember]
        public double WindPressure { get; set; }

        [DataMember]
        public int NumberRestraintItem { get; set; }

        /// <summary>
        /// Null on a new object, like PositionsOfRestraint; IsLoadForces is stored apart from it
        /// and neither creates nor clears the list.
        /// </summary>
        [DataMember]
        public List<LoadForce> LoadForces { get; set; }

        [DataMember]
        public WindLoad WindData { get; set; }

        [DataMember]
        public bool IsLoadForces { get; set; }

        [DataMember]
        public CombinationsAndLoadCases CombinationsAndLoadCases { get; set; }
    }

    /// <summary>
    /// Holds a single distance per entry; ColumnData keeps these in a list, whose order is the
    /// order in which they are stored and read back.
    /// </summary>
    public class RestraintPosition
    {
        [DataMember]
        public double DistanceToPrevious { get; set; }
    }

    [DataContract]
    public class FacadeData
    {
        [DataMember]
        public int Version { get; set; }
        [DataMember]
        public CountryCode CountryCode { get; set; }
        [DataMember]
        public FacadeModel FacadeModel { get; set; }
        [DataMember]
        public FlangeType FlangeType { get; set; }
        [DataMember]
        public StaticScheme StaticScheme { get; set; }
        [DataMember]
        public string ProjectNote { get; set; }
        /// <summary>
        /// Same empty-list default on new objects and the same null result after reading a stream
        /// without this member as in ColumnData.
        /// </summary>
        [DataMember]
        public List<ConnectionData> ConnectionData { get; set; } = new List<ConnectionData>();

        [DataMember]
        public double DeflectionLimit { get; set; }

        [DataMember]             
        public double DeflectionLimit2 { get; set; }

        [DataMember]
        public double FacadeExcentricity { get; set; }
        [DataMember]
        public double FacadeWeight { get; set; }


        [DataMember]
        public double LoadWidth { get; set; }
        [DataMember]
        public double BayLength { get; set; }

        [DataMember]
        public CalculationSettingsUniversalModel CalculationSettings { get; set; }
        [DataMember]
        public FireResistanceData FireResistanceData { get; set; }

        [DataMember]
        public ProfileType ProfileType { get; set; }

        [DataMember]
        public bool DoubleProfile { get; set; }

        [DataMember]
        public double NormalForce { get; set; }

        [DataMember]
        public bool IsNormalForce { get; set; }

        [DataMember]
        public TypeOfStruts TypeOfStruts { get; set; }

        [DataMember]
        public bool IsHeightOfWall { get; set; }

        [DataMember]
        public double HeightOfWall { get; set; }

        [DataMember]
        public double WindUplift { get; set; }

        [DataMember]
        public double WindPressure { get; set; }

        /// <summary>
        /// No initializer, so null on a new FacadeData until a list is assigned.
        /// </summary>
        [DataMember]
        public List<LoadForce> LoadForces { get; set; }

        [DataMember]
        public Struts Struts { get; set; }

        [DataMember]
        public WindLoad WindData { get; set; }

        [DataMember]
        public bool IsLoadForces { get; set; }

        [DataMember]
        public CombinationsAndLoadCases CombinationsAndLoadCases { get; set; }
    }

    /// <summary>
    /// One named connection entry; both ColumnData and FacadeData hold lists of these.
    /// </summary>
    [DataContract]
    public class ConnectionData
    {
        [DataMember]
        public TypeOfFacadeConnection TypeOfConnection { get; set; }
        [DataMember]
        public string Name { get; set; }
    }
}
