/*
 * Serializable result containers for a facade check. FacadeResults is the root object and
 * implements ICheckResults. It holds per-loading and per-profile results, facade extremes, column
 * extremes, connection results, a selected-profile map and 3D reactions. FacadeExtremesResults and
 * ConnectionResults each tie their data to a profile string and a struts count, and
 * ColumnExtremesResults nests a list of FacadeExtremesResults. Apart from the copy constructor of
 * ConnectionResult, the classes only store values set by their callers. Because
 * DataContractSerializer builds objects without running constructors or field initializers, any
 * member missing from the serialized data comes back as null or zero rather than at its
 * initializer value.
 */
using Pelvilor.CalcController.Checks;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Universal;
using System;
using System.Collections.Generic;

namespace Pelvilor.CalcController.Universal
{      
    /// <summary>
    /// Root of the serialized result graph. Only the members marked DataMember travel through
    /// serialization; the order in which properties are set does not matter, since no setter checks
    /// or derives anything.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    public class FacadeResults : ICheckResults
    {
        private IList<LoadingResult> _loadingResults;
        private IList<ProfileResult> _profileResults;
        private bool _doubleProfile;
        /// <summary>
        /// ProfileType and SelectedProfileType start at the same enum value but are stored and
        /// serialized independently, so changing one never updates the other.
        /// </summary>
        private ProfileType _profileType = ProfileType.Profil_Unika_54_100_1900_KPZ;
        private ProfileType _selectedProfileType = ProfileType.Profil_Unika_54_100_1900_KPZ;
        private IList<FacadeExtremesResults> _facadeExtremesResults;
        private IList<ColumnExtremesResults> _columnExtremesResults;
        private IList<ConnectionResults> _connectionResults;
        /// <summary>
        /// Initialized to an empty dictionary, so an instance made by either constructor can be
        /// added to at once. A deserialized instance without this member has null here instead.
        /// </summary>
        private IDictionary<int, int> _selectedProfileResults = new Dictionary<int, int>();
        private LoadCasesModelReaction3D _reactions;
             

        /// <summary>
        /// Leaves every list property and Reactions null, while DoubleProfile is false and both
        /// profile types keep their field defaults.
        /// </summary>
        public FacadeResults()
        {

        }
        /// <summary>
        /// Stores the given list references as they are, without copying, so later changes the
        /// caller makes to those lists show up here. FacadeExtremesResults, ColumnExtremesResults,
        /// ConnectionResults and Reactions stay null until they are set separately.
        /// </summary>
        public FacadeResults(IList<ProfileResult> profileResults, IList<LoadingResult> loadingResults, Boolean doubleProfile)
        {            
            LoadingResults = loadingResults;
            ProfileResults = profileResults;
            DoubleProfile = doubleProfile;            
        }
       
        [System.Runtime.Serialization.DataMemberAttribute()]
        public IList<LoadingResult> LoadingResults
        {
            get
            {
                return this._loadingResults;
            }
            set
            {
                this._loadingResults = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public IList<ProfileResult> ProfileResults
        {
            get
            {
                return this._profileResults;
            }
            set
            {
                this._profileResults = value;
            }
        }

        /// <summary>
        /// The setter replaces the whole dictionary, null included, so readers should not assume it
        /// is non-null after outside code has assigned it.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public IDictionary<int, int> SelectedProfileResults
        {
            get
            {
                return this._selectedProfileResults;
            }
            set
            {
                this._selectedProfileResults = value;
            }
        }

        /// <summary>
        /// Only a stored flag; nothing in these classes changes layout or results based on it.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Boolean DoubleProfile
        {
            get
            {
                return this._doubleProfile;
            }
            set
            {
                this._doubleProfile = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ProfileType ProfileType
        {
            get
            {
                return this._profileType;
            }
            set
            {
                this._profileType = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public IList<FacadeExtremesResults> FacadeExtremesResults
        {
            get
            {
                return this._facadeExtremesResults;
            }
            set
            {
                this._facadeExtremesResults = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public IList<ColumnExtremesResults> ColumnExtremesResults
        {
            get
            {
                return this._columnExtremesResults;
            }
            set
            {
                this._columnExtremesResults = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public IList<ConnectionResults> ConnectionResults
        {
            get
            {
                return this._connectionResults;
            }
            set
            {
                this._connectionResults = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ProfileType SelectedProfileType
        {
            get
            {
                return this._selectedProfileType;
            }
            set
            {
                this._selectedProfileType = value;
            }
        }
        /// <summary>
        /// Null until assigned, since neither constructor sets it.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LoadCasesModelReaction3D Reactions
        {
            get
            {
                return this._reactions;
            }
            set
            {
                this._reactions = value;
            }
        }
        
    }
    /// <summary>
    /// Extremes for one profile and struts count, holding a concrete List of FacadeExtremesResults
    /// rather than the IList used elsewhere.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    public class ColumnExtremesResults
    {
        private string _profile;
        private int _strutsCount;
        /// <summary>
        /// Not initialized, so FacadeExtremesResults is null on a new instance until a list is
        /// assigned.
        /// </summary>
        private List<FacadeExtremesResults> _facadeExtremesResults;
        public ColumnExtremesResults()
        {

        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Profile
        {
            get
            {
                return this._profile;
            }
            set
            {
                this._profile = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int StrutsCount
        {
            get
            {
                return this._strutsCount;
            }
            set
            {
                this._strutsCount = value;
            }
        }
        /// <summary>
        /// Exposes the stored list itself, so callers that add to it change this object directly.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public List<FacadeExtremesResults> FacadeExtremesResults
        {
            get
            {
                return this._facadeExtremesResults;
            }
            set
            {
                this._facadeExtremesResults = value;
            }
        }
    }
    /// <summary>
    /// Extremes for one profile and struts count, split into four serialized sets and four
    /// wind-situation sets that are not serialized.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    public class FacadeExtremesResults
    {
        private string _profile;
        private int _strutsCount;
        /// <summary>
        /// All four serialized sets start as new zero-filled objects, so a freshly built instance
        /// can be read or updated without null checks.
        /// </summary>
        private FacadeExtremeResults _facadeExtremeResultsD = new FacadeExtremeResults();
        private FacadeExtremeResults _facadeExtremeResultsU = new FacadeExtremeResults();
        private FacadeExtremeResults _facadeExtremeResultsD_FR = new FacadeExtremeResults();
        private FacadeExtremeResults _facadeExtremeResultsU_FR = new FacadeExtremeResults();

        public FacadeExtremesResults()
        {
           
        }
        /// <summary>
        /// Extremes per wind situation, filled by FacadeController and read by its connection check.
        /// </summary>
        public FacadeExtremeResults WindOnlyResults { get; set; } = new FacadeExtremeResults();
        /// <summary>
        /// Like WindOnlyResults, these three have no DataMember attribute, so they are left out of
        /// serialization. After DataContractSerializer deserialization all four wind-situation
        /// properties are null, because their initializers do not run.
        /// </summary>
        public FacadeExtremeResults WindMissingPositiveResults { get; set; } = new FacadeExtremeResults();
        public FacadeExtremeResults WindMissingNegativeResults { get; set; } = new FacadeExtremeResults();
        public FacadeExtremeResults WindWithDisturbancesResults { get; set; } = new FacadeExtremeResults();
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Profile
        {
            get
            {
                return this._profile;
            }
            set
            {
                this._profile = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int StrutsCount
        {
            get
            {
                return this._strutsCount;
            }
            set
            {
                this._strutsCount = value;
            }
        }
        /// <summary>
        /// The four sets D, U, D_FR and U_FR are independent objects; the setters replace the
        /// reference and accept null.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public FacadeExtremeResults FacadeExtremeResultsD
        {
            get
            {
                return this._facadeExtremeResultsD;
            }
            set
            {
                this._facadeExtremeResultsD = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public FacadeExtremeResults FacadeExtremeResultsU
        {
            get
            {
                return this._facadeExtremeResultsU;
            }
            set
            {
                this._facadeExtremeResultsU = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public FacadeExtremeResults FacadeExtremeResultsD_FR
        {
            get
            {
                return this._facadeExtremeResultsD_FR;
            }
            set
            {
                this._facadeExtremeResultsD_FR = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public FacadeExtremeResults FacadeExtremeResultsU_FR
        {
            get
            {
                return this._facadeExtremeResultsU_FR;
            }
            set
            {
                this._facadeExtremeResultsU_FR = value;
            }
        }
    }
    /// <summary>
    /// Connection results for one profile and struts count, with the individual results held in a
    /// list.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    public class ConnectionResults
    {
        private string _profile;
        private int _strutsCount;
        /// <summary>
        /// Starts as an empty list so results can be appended straight after construction.
        /// </summary>
        private IList<ConnectionResult> _connectionResult = new List<ConnectionResult>();

        public ConnectionResults()
        {

        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public IList<ConnectionResult> ConnectionResult
        {
            get
            {
                return this._connectionResult;
            }
            set
            {
                this._connectionResult = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Profile
        {
            get
            {
                return this._profile;
            }
            set
            {
                this._profile = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int StrutsCount
        {
            get
            {
                return this._strutsCount;
            }
            set
            {
                this._strutsCount = value;
            }
        }
    }

    /// <summary>
    /// Outcome of one bolted connection check. Several members use short DataMember names, so the
    /// serialized field names differ from the property names.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    public class ConnectionResult
    {
        private double _unityCheck = 0;
        private double _shearResistance = 0;
        private double _bearingResistance = 0;
        private double _normalForce=0;
        /// <summary>
        /// A new instance has three force components, all zero. The Forces setter accepts an array
        /// of any length, but the copy constructor reads indices 0 to 2 of its source.
        /// </summary>
        private double[] _forces = new double[3];
        private double _horizontalForce = 0;
        private double _frictionForce = 0;
        private double _designForce = 0;
        private double _boltsDiameter = 0;
        private int _numberOfBolts = 0;
        private int _steelGrade = 0;

        public ConnectionResult()
        {

        }
        /// <summary>
        /// Copies only the three force components, element by element into this instance's own
        /// array, and the bolt diameter. The copy never shares the source array, and every other
        /// value, such as UnityCheck, the resistances, NumberOfBolts and SteelGrade, stays zero. A
        /// null source, or a source whose Forces array holds fewer than three items, throws.
        /// </summary>
        public ConnectionResult(ConnectionResult conresultExtreme)
        {
            Forces[0] = conresultExtreme.Forces[0];
            Forces[1] = conresultExtreme.Forces[1];
            Forces[2] = conresultExtreme.Forces[2];            
            BoltsDiameter = conresultExtreme.BoltsDiameter;            
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double UnityCheck
        {
            get
            {
                return this._unityCheck;
            }
            set
            {
                this._unityCheck = value;
            }
        }
        /// <summary>
        /// The Name value fixes the serialized field name, so renaming the property keeps existing
        /// data readable, while changing Name breaks it. The same applies to each named member
        /// below.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "FV_rd")]
        public double ShearResistance
        {
            get
            {
                return this._shearResistance;
            }
            set
            {
                this._shearResistance = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute(Name = "Fb_rd")]
        public double BearingResistance
        {
            get
            {
                return this._bearingResistance;
            }
            set
            {
                this._bearingResistance = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute(Name = "N")]
        public double NormalForce
        {
            get
            {
                return this._normalForce;
            }
            set
            {
                this._normalForce = value;
            }
        }
        /// <summary>
        /// Serialized as the single name "F" and written as an array, so its length travels with
        /// the data.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "F")]
        public double[] Forces
        {
            get
            {
                return this._forces;
            }
            set
            {
                this._forces = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute(Name = "Fh")]
        public double HorizontalForce
        {
            get
            {
                return this._horizontalForce;
            }
            set
            {
                this._horizontalForce = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute(Name = "Fr")]
        public double FrictionForce
        {
            get
            {
                return this._frictionForce;
            }
            set
            {
                this._frictionForce = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute(Name = "Fed")]
        public double DesignForce
        {
            get
            {
                return this._designForce;
            }
            set
            {
                this._designForce = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double BoltsDiameter
        {
            get
            {
                return this._boltsDiameter;
            }
            set
            {
                this._boltsDiameter = value;
            }
        }
        /// <summary>
        /// The internal setter lets only code in this assembly assign the count, yet the serializer
        /// still fills it when reading data back.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int NumberOfBolts
        {
            get
            {
                return this._numberOfBolts;
            }
            internal set
            {
                this._numberOfBolts = value;
            }
        }
        /// <summary>
        /// Serialized as "St"; like NumberOfBolts it has an internal setter, so outside assemblies
        /// can read the grade but cannot set it.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "St")]
        public int SteelGrade
        {
            get
            {
                return this._steelGrade;
            }
            internal set
            {
                this._steelGrade = value;
            }
        }
    }

    /// <summary>
    /// Six extreme values, all starting at zero, that FacadeExtremesResults groups into its D, U,
    /// D_FR, U_FR and wind-situation sets.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    public class FacadeExtremeResults
    {
        private double _MaxMy1 = 0;
        private double _MaxMy2 = 0;
        private double _MaxVz1 =0;
        private double _MaxVz2 = 0;
        private double _MaxVz3 = 0;
        /// <summary>
        /// Like the other five maxima, this is a plain stored value that the setters never compare
        /// with the old one, so keeping the largest value is up to the caller.
        /// </summary>
        private double _MaxNx = 0;

        public FacadeExtremeResults()
        {

        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double MaxMy1
        {
            get
            {
                return this._MaxMy1;
            }
            set
            {
                this._MaxMy1 = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double MaxMy2
        {
            get
            {
                return this._MaxMy2;
            }
            set
            {
                this._MaxMy2 = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double MaxVz1
        {
            get
            {
                return this._MaxVz1;
            }
            set
            {
                this._MaxVz1 = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double MaxVz2
        {
            get
            {
                return this._MaxVz2;
            }
            set
            {
                this._MaxVz2 = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double MaxVz3
        {
            get
            {
                return this._MaxVz3;
            }
            set
            {
                this._MaxVz3 = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double MaxNx
        {
            get
            {
                return this._MaxNx;
            }
            set
            {
                this._MaxNx = value;
            }
        }
    }
}
