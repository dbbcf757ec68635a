/*
 * Holds calculation check results as plain data in a three-level tree: an overall result lists
 * per-combination results, each of those lists per-bay results, and each bay refers to up to four
 * section results. Members are typed by interfaces, so KnownType attributes name the concrete
 * classes for data-contract serialization. Only IsCalculatedSls computes anything. Every other
 * member is an auto-property with no validation, so nulls and empty collections pass through
 * unchanged.
 */
using Pelvilor.CalcController.Checks;
using Pelvilor.DataModel;
using Pelvilor.Resources;
using Syncfusion.XlsIO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Pelvilor.CalcController
{
	/// <summary>
	/// Without these entries, DataContractSerializer cannot resolve the concrete classes behind the
	/// interface-typed CombiResults and FemResults properties.
	/// </summary>
	[KnownType(typeof(CheckResultsCombi))]
    [KnownType(typeof(FemResults))]
	public class CheckResults : ICheckResultsVariableSpan, ICheckResults
	{
		public IList<ICheckResultsCombi> CombiResults { get; set; }

        /// <summary>
        /// Keys are strings, compared by whatever comparer the assigned dictionary uses.
        /// </summary>
        public IDictionary<string, SandwichPanel> SandwichPanelResults { get; set; }
	 
        public IFemResults FemResults { get; set; }
	}


    [KnownType(typeof(DangerousCombinationUlsSls))]
    [KnownType(typeof(CheckResultsBay))]
    public class CheckResultsCombi : ICheckResultsCombi
    {
        public IDangerousCombinationUlsSls Combination { get; set; }

        public IList<ICheckResultsBay> BaysResults { get; set; }

        /// <summary>
        /// Indicator if SLS was calculated for given combination
        /// </summary>
        public bool IsCalculatedSls
        {
            // Throws NullReferenceException if Combination is null.
            get { return this.Combination.Char != null; }
            // Assigned values are discarded, and each read recomputes the result from
            // Combination.Char.
            set { }
        }

        public bool IsDownload { get; set; }
    }

    /// <summary>
    /// Only the section class is listed, matching the four section-typed properties below.
    /// </summary>
    [KnownType(typeof(CheckResultsSection))]
    public class CheckResultsBay : ICheckResultsBay
    {

        public ICheckResultsSection LeftLap { get; set; }
        public ICheckResultsSection RightLap { get; set; }
        public ICheckResultsSection Span { get; set; }
        public ICheckResultsSection Support { get; set; }

        public float Deflection { get; set; }

        public double RatioSls { get; set; }
        public double SecondOrderFactor { get; set; }

        public int ShortBayLimit { get; set; }
        public int LapFactorLimit { get; set; }

        public int NegativeDeflStatus { get; set; }
        public int WuplNegativeDeflStatus { get; set; }

        public bool IsDeflectionSpecialCombi { get; set; }

        public float Download_ContributionRafter { get; set; }
        public float Download_ContributionRoofCladding { get; set; }
        public float Download_ContributionRoofUnderlayment { get; set; }
        public float Download_ContributionRestraint { get; set; }
        public float DownloadProfileCheckRatio { get; set; }
        public float DownloadBendingCheckRatio { get; set; }
        public float DownloadShearAndBendingCheckRatio { get; set; }
        public float UpliftProfileCheckRatio { get; set; }
        public float UpliftBendingCheckRatio { get; set; }
        public float UpliftShearAndBendingCheckRatio { get; set; }
        public bool IsInstability { get; set; }
    }

	public class CheckResultsSection : ICheckResultsSection
	{
		public string Crit { get; set; }
		/// <summary>
		/// Nothing here fixes or checks the array lengths, and null is allowed.
		/// </summary>
		public float[] InternalForces { get; set; }
		public double RatioUls { get; set; }
		public float[] Reactions { get; set; }
	}
}
