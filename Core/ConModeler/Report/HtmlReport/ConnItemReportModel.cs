using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ConModeler.ConnectionPlugIn;
using SyneLin.WsLibCssService;

namespace ConModeler.Report.HtmlReport
{
    /// <summary>
    /// What the report of one connection writes: its item (the editor), the report setup, the
    /// culture and output folder, and its check results sorted into the tables the report's builders
    /// write (each list in the order of the results' keys).
    /// </summary>
    public class ConnItemReportModel
    {
        private IList<WeldCheckResDataAdapter> weldResults;

        public ConnItemReportModel(IConnEditorItem editor, CheckResultsData results, ReportSetupData setup, CultureInfo requiredCulture, string outputDir)
        {
            Editor = editor;
            Setup = setup;
            RequiredCulture = requiredCulture;
            OutputDir = outputDir;
            Results = results;
            BoltResults = Sorted(results.Bolts).Cast<BaseCheckResData>().ToList();
            BoltResultsPre = Sorted(results.PreBolts).Cast<BaseCheckResData>().ToList();
            BoltResultsAnchor = Sorted(results.BoltsAnchor).Cast<BaseCheckResData>().ToList();
            BoltsAnchorCompression = Sorted(results.BoltsAnchorCompression).Cast<BaseCheckResData>().ToList();
            BoltResultsTimber = Sorted(results.BoltsTimber).Cast<BaseCheckResData>().ToList();
            ExtremeWeldResult = results.Welds.Values.OrderByDescending(w => w.MaxUnityCheck).FirstOrDefault();
            ConcreteBlockResults = Sorted(results.ConcreteBlocks).Cast<BaseCheckResData>().ToList();
            BasePlateShear = Sorted(results.BasePlateShear).Cast<BaseCheckResData>().ToList();
            PlateResults = Sorted(results.Plates).ToList();
            PlateDeformationResults = Sorted(results.PlatesDeformation).ToList();
            Bucklings = Sorted(results.Bucklings).ToList();
            TotalCapacity = Sorted(results.TotalCapacity).ToList();
            StiffnesessBending = Sorted(results.Stiffness).Where(s => s.ComponentId != StiffnessChekData.LoadComponent.N).ToList();
            StiffnesessAxial = Sorted(results.Stiffness).Where(s => s.ComponentId == StiffnessChekData.LoadComponent.N).ToList();
            Summary = Sorted(results.Summary).ToList();
        }

        public IConnEditorItem Editor { get; }

        public ReportSetupData Setup { get; }

        public CultureInfo RequiredCulture { get; }

        public string OutputDir { get; }

        public CheckResultsData Results { get; }

        /// <summary>
        /// Whether the tables show the detailing column.
        /// </summary>
        public bool Detailing { get; set; }

        public IList<BaseCheckResData> BoltResults { get; }

        public IList<BaseCheckResData> BoltResultsPre { get; }

        public IList<BaseCheckResData> BoltResultsAnchor { get; }

        public IList<BaseCheckResData> BoltsAnchorCompression { get; }

        public IList<BaseCheckResData> BoltResultsTimber { get; }

        /// <summary>
        /// The welds' results as the report writes them (with their throats' and legs' text), made
        /// when the report first reads them.
        /// </summary>
        public IList<WeldCheckResDataAdapter> WeldResults => weldResults ??= Sorted(Results.Welds).Select(w => new WeldCheckResDataAdapter(w, RequiredCulture)).ToList();

        public WeldCheckResData ExtremeWeldResult { get; }

        public IList<BaseCheckResData> ConcreteBlockResults { get; }

        public IList<BaseCheckResData> BasePlateShear { get; }

        public IList<PlateCheckResData> PlateResults { get; }

        public IList<PlateCheckLocalDeformation> PlateDeformationResults { get; }

        public IList<BucklingCheckData> Bucklings { get; }

        public IList<AnalysisCheckResData> TotalCapacity { get; }

        public IList<StiffnessChekData> StiffnesessBending { get; }

        public IList<StiffnessChekData> StiffnesessAxial { get; }

        public IList<SummaryCheckResData> Summary { get; }

        /// <summary>
        /// The connection's design code, as its header gives it.
        /// </summary>
        public CodeType GetCodeType()
        {
            return ((IConnectionDataRepository)Editor).DataWs.HeaderData.DesignCode;
        }

        public AmericanSubcode GetAmericanSubcode()
        {
            return ((IConnectionDataRepository)Editor).DataWs.HeaderData.DesignSubcode;
        }

        private static IEnumerable<T> Sorted<T>(IDictionary<int, T> items)
        {
            return items == null ? Enumerable.Empty<T>() : items.OrderBy(i => i.Key).Select(i => i.Value);
        }
    }
}
