namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// The analysis of a connection in one load case: the share of the load it carried.
    /// </summary>
    public class AnalysisCheckResData : BaseCheckResData
    {
        public double AppliedLoadPercentage { get; set; }

        public double CriticalLoadCoeff { get; set; }

        public string Message { get; set; }

        public bool SingularityDetected { get; set; }
    }
}
