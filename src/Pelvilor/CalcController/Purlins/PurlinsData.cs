using System;
using System.Collections.Generic;
using System.Linq;
using Pelvilor.Common;
using Pelvilor.DataModel.Profiles;
using System.Xml.Serialization;
using Pelvilor.DataModel;
using Pelvilor.CalcController.Checks;
using System.Runtime.Serialization;
using Pelvilor.Resources;

namespace Pelvilor.CalcController.Purlins
{
    /// <summary>
    /// Being a struct, a selection is copied by value. Changing the copy read from a dictionary
    /// does not update the entry stored there.
    /// </summary>
    public struct SelectedIndex
    {
        /// <summary>
        /// Selected index of resuts of element combination in combinations object
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// Element combinations should be printed to report
        /// </summary>
        public bool ToReport { get; set; }
    }

    /// <summary>
    /// DataContractSerializer does not run constructors or property initializers when it
    /// deserializes. A member missing from the stored data therefore stays null or zero, not at the
    /// defaults shown below.
    /// </summary>
    [DataContract]
    public class SameSpanResultsHebSelsalix : ISameSpanResults, ICheckResults
    {
        /// <summary>
        /// Results for group of combinations
        /// </summary>
        [DataMember]
        public IList<LoadingResult> LoadingResults { get; set; }

        /// <summary>
        /// Results for edge purlins
        /// </summary>
        [DataMember]
        public IList<ProfileResult> ProfileResultsEnd { get; set; }

        /// <summary>
        /// Results for inner purlins
        /// </summary>
        [DataMember]
        public IList<ProfileResult> ProfileResultsInner { get; set; }


        /// <summary>
        /// Purlin stability
        /// </summary>
        [DataMember]
        public StabilityRestriction PurlinStability { get; set; }

        /// <summary>
        /// Selected index of ProfileResult in edge purlins
        /// </summary>
        [DataMember]
        public IDictionary<int, SelectedIndex> SelectedProfileResultsEnd { get; set; } = new Dictionary<int, SelectedIndex>();

        /// <summary>
        /// Selected index of ProfileResult in inner purlins
        /// </summary>
        [DataMember]
        public IDictionary<int, SelectedIndex> SelectedProfileResultsInner { get; set; } = new Dictionary<int, SelectedIndex>();

        /// <summary>
        /// Selected profile type
        /// </summary>
        [DataMember]
        public ProfileType SelectedProfileType { get; set; } = ProfileType.I;

        /// <summary>
        /// The system and country code are stored together with the results, so a check can be read
        /// back with the setting it was computed for.
        /// </summary>
        [DataMember]
        public TalvedexSystem System { get; set; }

        [DataMember]
        public CountryCode CountryCode { get; set; }

        /// <summary>
        /// Reactions start as an empty set for objects built in code, but deserialized data may
        /// leave them null.
        /// </summary>
        [DataMember]
        public LoadCasesModelReaction3D Reactions { get; set; } = new LoadCasesModelReaction3D();
    }

    [DataContract]
    public class SameSpanResultsSleevedButt : ISameSpanResults, ICheckResults
    {
        /// <summary>
        /// The serializer and callers that fill the properties one by one need a parameterless
        /// constructor.
        /// </summary>
        public SameSpanResultsSleevedButt() { }

        /// <summary>
        /// The lists are stored as given, without copying, so the caller and this object share
        /// them.
        /// </summary>
        public SameSpanResultsSleevedButt(IList<ProfileResult> profileResults, IList<LoadingResult> loadingResults, StabilityRestriction purlinStability = StabilityRestriction.NonRestrained)
        {
            this.LoadingResults = loadingResults;
            this.ProfileResults = profileResults;
            this.PurlinStability = purlinStability;
        }

        /// <summary>
        /// Results for group of combinations
        /// </summary>
        [DataMember]
        public IList<LoadingResult> LoadingResults { get; set; }

        /// <summary>
        /// Results for midle supports
        /// </summary>
        [DataMember]
        public IList<ProfileResult> ProfileResults { get; set; }

        [DataMember]
        public StabilityRestriction PurlinStability { get; set; }


        /// <summary>
        /// Seznam negativních průhybů
        /// </summary>
        [DataMember]
        public IList<NegativeDeflectionInfo> NegativeDeflections { get; set; } = new List<NegativeDeflectionInfo>();

        /// <summary>
        /// Selected index of profile result in combination
        /// </summary>
        [DataMember]
        public IDictionary<int, int> SelectedProfileResults { get; set; } = new Dictionary<int, int>();

        /// <summary>
        /// Selected profile type
        /// </summary>
        [DataMember]
        public ProfileType SelectedProfileType { get; set; } = ProfileType.Z;

        [DataMember]
        public TalvedexSystem System { get; set; }

        [DataMember]
        public CountryCode CountryCode { get; set; }

        [DataMember]
        public LoadCasesModelReaction3D Reactions { get; set; } = new LoadCasesModelReaction3D();
    }

    /// <summary>
    /// It adds no members and differs from its base only by type. It needs its own DataContract
    /// attribute so that it round-trips as this type and not as the base class.
    /// </summary>
    [DataContract]
    public class SameSpanResultsExtended : SameSpanResultsSleevedButt
    {
        public SameSpanResultsExtended() { }
    }

    /// <summary>
    /// BeamResults is declared through an interface, so the serializer can only write and read the
    /// concrete classes listed here. A new ISameSpanResults implementation stored in BeamResults
    /// must also get its own KnownType attribute.
    /// </summary>
    [DataContract]
    [KnownType(typeof(SameSpanResultsSleevedButt))]
    [KnownType(typeof(SameSpanResultsExtended))]
    [KnownType(typeof(SameSpanResultsHebSelsalix))]
    public class SameSpanResultsExtendedToBeOptimized : ISameSpanResults, ICheckResults
    {
        /// <summary>
        /// Results for a profile properties
        /// </summary>
        [DataMember]
        public IList<LoadingResult> LoadingResults { get; set; } = null;

        [DataMember]
        public StabilityRestriction PurlinStability { get; set; } = StabilityRestriction.NonRestrained;

        [DataMember]
        public ProfileType SelectedProfileType { get; set; } = ProfileType.Z;

        [DataMember]
        public IList<ISameSpanResults> BeamResults { get; set; } = new List<ISameSpanResults>();

        /// <summary>
        /// Minus one means no entry of BeamResults has been picked as optimal yet. Any other value
        /// is expected to index into BeamResults.
        /// </summary>
        [DataMember]
        public int SelectedBeamResults { get; set; } = -1;

        [DataMember]
        public TalvedexSystem System { get; set; }

        [DataMember]
        public CountryCode CountryCode { get; set; }

        [DataMember]
        public LoadCasesModelReaction3D Reactions { get; set; } = new LoadCasesModelReaction3D();

        public SameSpanResultsExtendedToBeOptimized() { }

        /// <summary>
        /// Orders the runs so that those of the given design code come first, keeping their order.
        /// </summary>
        public void SortResults(CountryCode norm) => BeamResults = BeamResults.OrderBy(r => r.CountryCode != norm).ToList();

        /// <summary>
        /// Files every run under the given design code.
        /// </summary>
        public void SetNorm(CountryCode norm)
        {
            foreach (var result in BeamResults) result.CountryCode = norm;
        }

        /// <summary>
        /// The list is kept as given, and the caller still shares it. BeamResults starts empty, and
        /// candidates are added to it afterwards.
        /// </summary>
        public SameSpanResultsExtendedToBeOptimized(IList<LoadingResult> loadingResults, StabilityRestriction purlinStability = StabilityRestriction.NonRestrained)
        {
            this.LoadingResults = loadingResults;
            this.PurlinStability = purlinStability;
        }
    }
}
