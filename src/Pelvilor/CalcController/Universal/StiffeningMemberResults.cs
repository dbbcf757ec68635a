namespace Pelvilor.CalcController.Universal
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Pelvilor.CalcController.Checks;
    using Pelvilor.DataModel.Profiles;

    /// <summary>
    /// Stiffening members results
    /// </summary>
    [DataContract]
    public class StiffeningMemberResults : ICheckResults
    {
        /// <summary>
        /// Starts empty rather than null, so a newly created result can be used before any
        /// selection is made.
        /// </summary>
        private IDictionary<int, int> selectedProfileResults = new Dictionary<int, int>();
        /// <summary>
        /// Defaults to Trapezoidal until a selection is made.
        /// </summary>
        private ProfileType selectedProfileType = ProfileType.Trapezoidal;

        /// <summary>
        /// Initializes a new instance of the <see cref="StiffeningMemberResults"/> class.
        /// </summary>
        public StiffeningMemberResults()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StiffeningMemberResults"/> class.
        /// </summary>
        /// <param name="profileResults">ProfileResults</param>
        /// <param name="loadingResults">LoadingResults</param>
        /// <param name="doubleProfile">DoubleProfile</param>
        public StiffeningMemberResults(IList<ProfileResult> profileResults, IList<LoadingResult> loadingResults, bool doubleProfile)
        {
            // The lists are stored as given, without copying.
            this.LoadingResults = loadingResults;
            this.ProfileResults = profileResults;
            this.DoubleProfile = doubleProfile;
        }

        /// <summary>
        /// Gets or sets the loading results.
        /// </summary>
        [DataMember]
        public IList<LoadingResult> LoadingResults { get; set; }

        /// <summary>
        /// Gets or sets the profile results.
        /// </summary>
        [DataMember]
        public IList<ProfileResult> ProfileResults { get; set; }

        /// <summary>
        /// Gets or sets the selected profile results.
        /// </summary>
        [DataMember]
        public IDictionary<int, int> SelectedProfileResults
        {
            get => this.selectedProfileResults;
            set => this.selectedProfileResults = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the profile is double.
        /// </summary>
        [DataMember]
        public bool DoubleProfile { get; set; }

        /// <summary>
        /// Serialized with the other members, so a saved selection survives a round trip.
        /// </summary>
        [DataMember]
        public ProfileType SelectedProfileType
        {
            get => this.selectedProfileType;
            set => this.selectedProfileType = value;
        }
    }
}
