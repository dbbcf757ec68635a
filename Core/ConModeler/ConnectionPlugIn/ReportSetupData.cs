using System;
using System.Runtime.Serialization;
using SyneLin.Common;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// The report's settings of the connection (Ident type: cnReportSetup).
    /// </summary>
    [Serializable]
    [WsDataRecordAttribute]
    [DataContract]
    public class ReportSetupData
    {
        public enum eFormulas
        {
            None,
            Full,
            ExtremeValue
        }

        public enum eExplanationTableType
        {
            EverySectionSeperate,
            SummarizedAtTheEnd
        }

        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public eFormulas Formulas { get; set; }

        [DataMember]
        public eExplanationTableType ExplanationTableType { get; set; }

        /// <summary>
        /// Whether the tables' symbols are explained.
        /// </summary>
        [DataMember]
        public bool Explanation { get; set; } = true;

        /// <summary>
        /// Whether the plates' results are reported.
        /// </summary>
        [DataMember]
        public bool ResPlates { get; set; } = true;

        public static void Copy(ReportSetupData from, ReportSetupData to)
        {
            to.Id = from.Id;
            to.Formulas = from.Formulas;
            to.ExplanationTableType = from.ExplanationTableType;
            to.Explanation = from.Explanation;
            to.ResPlates = from.ResPlates;
        }
    }
}
