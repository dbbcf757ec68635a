/*
 * Turns finite-element solver output into connection check results. It picks a design-code check
 * calculator by type name and runs dispatcher objects over the filtered calculation cases. It then
 * fills a caller-owned CheckResultsData in place with bolt, weld, plate, anchor, buckling,
 * analysis and fire-design values. Many methods share one piece of state: they point
 * conItemFem.AnalysisModel.Directory at the folder of a load case's solver file, then ask
 * SolverStatus. After any call, the directory stays on whichever case was checked last.
 * GetCheckResultsData is the main entry; fatigue headers take a separate, shorter path.
 * UnpackFiles must have placed the solver output on disk first.
 */
using AnalysisModel;
using AnalysisModelCreatorConnection;
using CI;
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.Results;
using GALVENO.Services.Steel.FireDesign;
using CI.StructModel;
using CI.StructModel.Libraries.CrossSection;
using ConModeler.ConnectionPlugIn.DataContract.CostEstimationData;
using ConModeler.ConnectionPlugIn.Service;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.Services;
using ConModeler.ConnectionPlugIn.Service.Tools;
using ConModeler.Properties;
using Resources = ConModeler.Properties.Resources;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.Connections.NonConformity;
using SyneLin.ConnectionCalculator;
using SyneLin.WsLibCssService;
using SyneLin.ConnectionCalculator.CrtBlockSupportAreas;
using SyneLin.ConnectionCalculator.CrtBlockSupportAreas.CrtBlockSupportAreaCalculators;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.Diagnostics;
using PrideZa.FemSolverAbstraction.Model;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Data;
using PrideZa.ConnectionBasicTypes.SharedSettings;
using Unity;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Connection item checks
    /// </summary>
    public class ConItemChecks : IConItemChecks
    {
        /// <summary>
        /// Shared by every instance; only SetCheckResultAnalysis writes to it, and only trace
        /// messages for null inputs.
        /// </summary>
        static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("ConItemChecks");
        /// <summary>
        /// The conitem fem
        /// </summary>
        private IConItemFEM conItemFem;
        /// <summary>
        /// The connit item
        /// </summary>
        private IConnItemPersitence connItemPersitence;
        /// <summary>
        /// The scriptcontext
        /// </summary>
        private SyneLin.Connections.IScriptExecutionContext scriptContext;
        /// <summary>
        /// The conitem model
        /// </summary>
        private IConItemModel conItemModel;
        /// <summary>
        /// Used only by GetCostEstimation, which tolerates null here and then returns an empty
        /// CostEstimationResults.
        /// </summary>
        private readonly ICostEstimationService costEstimationService;
        /// <summary>
        /// Asked for an ISteelFireDesign at the end of GetCheckResultsDataGeneral; its reduction
        /// factors rescale resistances that are already in the results.
        /// </summary>
        private readonly IFireDesignService fireDesignService;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConItemChecks"/> class.
        /// </summary>
        /// <param name="connItemPersitence">The conn item persitence.</param>
        /// <param name="conItemFem">The conitem fem<see cref="IConItemFEM"/></param>
        /// <param name="scriptContext">The scriptcontext</param>
        /// <param name="conItemModel">The conitem model<see cref="IConItemModel"/></param>
        public ConItemChecks(
            IConnItemPersitence connItemPersitence,
            IConItemFEM conItemFem,
            SyneLin.Connections.IScriptExecutionContext scriptContext,
            IConItemModel conItemModel,
            ICostEstimationService costEstimationService,
            IFireDesignService fireDesignService)
        {
            // No argument is checked for null here; later calls dereference most of them without
            // guards.
            this.conItemFem = conItemFem;
            this.connItemPersitence = connItemPersitence;
            this.scriptContext = scriptContext;
            this.conItemModel = conItemModel;
            this.costEstimationService = costEstimationService;
            this.fireDesignService = fireDesignService;
        }

        /// <summary>
        /// Connection checks
        /// </summary>
        protected ICheckCalculator ConnectionChecker()
        {
            // The design code from the header can be replaced by DebugTestManager.GetDebugCodeType
            // before the switch. The calculator therefore follows the possibly overridden code,
            // while SupportingAreaCalculator reads the header value directly.
            Type checkCalculatorType;
            CodeType code = connItemPersitence.DataWs.HeaderData.DesignCode;
            PrideZa.ConnectionBasicTypes.DebugTestManager.GetDebugCodeType(ref code);
            // Each known code maps to a calculator class looked up by full name in the executing
            // assembly. Any other value, EN included, falls to the EN calculator.
            switch (code)
            {
                case CodeType.AISC:
                    checkCalculatorType = Assembly.GetExecutingAssembly()
                        .GetType("PrideZa.ConnectionCheckAISC.CheckCalculatorAISC");
                    break;
                case CodeType.CAN:
                    checkCalculatorType = Assembly.GetExecutingAssembly()
                        .GetType("PrideZa.ConnectionCheckCanada.CheckCalculatorCAN");
                    break;
                case CodeType.AUS:
                    checkCalculatorType = Assembly.GetExecutingAssembly()
                        .GetType("PrideZa.ConnectionCheckAUS.CheckCalculatorAUS");
                    break;
                case CodeType.SNIP:
                    checkCalculatorType = Assembly.GetExecutingAssembly()
                        .GetType("PrideZa.ConnectionCheckSNIP.CheckCalculatorSNIP");
                    break;
                case CodeType.PRC:
                    checkCalculatorType = Assembly.GetExecutingAssembly()
                        .GetType("PrideZa.ConnectionCheckCHN.CheckCalculatorCHN");
                    break;
                case CodeType.IS:
                    checkCalculatorType = Assembly.GetExecutingAssembly()
                        .GetType("PrideZa.QuaroMex.CheckCalculatorIS");
                    break;
                case CodeType.HK:
                    checkCalculatorType = Assembly.GetExecutingAssembly()
                        .GetType("PrideZa.ConnectionCheckHK.CheckCalculatorHK");
                    break;
                default:
                    checkCalculatorType = Assembly.GetExecutingAssembly()
                        .GetType("PrideZa.ConnectionCheckEN.CheckCalculatorEN");
                    break;
            }
            // A type name that is not found gives null, and CreateInstance then throws. The as
            // cast returns null if the type does not implement ICheckCalculator. Each calculator
            // takes the code's bridge, editions, steel settings and detailing constraints.
            var header = connItemPersitence.DataWs.HeaderData;
            // Steel settings come from the owner's Unity container. The same instance is passed to
            // the code bridge, to the calculator and to the detailing constraints factory.
            var steelSettings = connItemPersitence.Owner.Container.Resolve<ISteelSettingsProvider>();
            // The constructor arguments are positional. Activator matches them against a public
            // constructor with this exact parameter shape, so every calculator class named above
            // needs one.
            var calculator = Activator.CreateInstance(checkCalculatorType, CodeBridgeFactory.CreateCodeBridge(code, steelSettings, header.CodeEditionData, (int)header.AnalysisCheck), header.CodeEditionData, steelSettings, PrideZa.ConnectionCheck.Detailing.DetailingFactory.CreateConstraints(code, steelSettings));
            return calculator as ICheckCalculator;
        }

        /// <summary>
        /// The UnpackFiles
        /// </summary>
        /// <param name="outputFiles">The outputFiles<see cref="IEnumerable{CalculationOutput}"/></param>
        /// <param name="projectPathRoot">The projectPathRoot<see cref="string"/></param>
        private void UnpackFiles(IEnumerable<CalculationOutput> outputFiles, string projectPathRoot)
        {
            // Each output gets its own folder, projectPathRoot/CalcItemId/LoadCaseId. For example,
            // item 7 with load case "3" lands in root\7\3.
            foreach (CalculationOutput output in outputFiles)
            {
                string projectPath = Path.Combine(projectPathRoot, output.CalcMetadata.CalcItemId.ToString(), output.CalcMetadata.LoadCaseId);
                // The folder is created before the null check on OutputFile, so an output with no
                // archive still leaves an empty case folder.
                if (!Directory.Exists(projectPath))
                    Directory.CreateDirectory(projectPath);

                // With no archive there is nothing to extract, and the K2 copy step below is
                // skipped for this output too.
                if (output.OutputFile == null)
                    continue;
                // leaveOpen is true, so disposing the archive does not close output.OutputFile;
                // the caller still owns that stream.
                using (var archive = new ZipArchive(output.OutputFile, ZipArchiveMode.Read, true))
                {
                    foreach (var e in archive.Entries)
                    {
                        // Entries whose name has no extension, such as folder entries ending in a
                        // slash, are not extracted.
                        if (!string.IsNullOrEmpty(Path.GetExtension(e.FullName)))
                        {
                            // Files are written by e.Name, not FullName, so any folder structure
                            // inside the archive is flattened into projectPath. File.Create
                            // overwrites a file that is already there.
                            using (Stream _stream = e.Open()) //extraction
                            using (FileStream outZip = File.Create(Path.Combine(projectPath, e.Name)))
                            {
                                _stream.CopyTo(outZip);
                            }
                        }
                    }
                }

                // Runs once per output after its files are on disk, using the same case folder.
                AnalysisModel.K2Solver.CopyK2PlasticResFiles(projectPath);
            }
        }

        /// <summary>
        /// Get checks result
        /// </summary>
        public void EvaluateResults(IEnumerable<CalculationOutput> outputFiles, string projectPathRoot)
        {
            // Only unpacks the files. Reading and checking results happens later through
            // GetCheckResultsData.
            UnpackFiles(outputFiles, projectPathRoot);
        }

        /// <summary>
        /// Get checks result
        /// </summary>
        public void GetCheckResultsData(CheckSetupData setup, CheckResultsData checkData)
        {
            // Fatigue analyses take their own path, which builds no code-specific calculator, adds
            // no fire design and no cost estimate. Every other analysis type goes through
            // GetCheckResultsDataGeneral.
            if (connItemPersitence.DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.eFatigue)
                GetCheckResultsDataFAT(setup, checkData);
            else
                GetCheckResultsDataGeneral(setup, checkData);
        }

        /// <summary>
        /// The supporting area strategy for Block failure
        /// </summary>
        /// <returns>The <see cref="ISupportingAreaCalculator"/>.</returns>
        public ISupportingAreaCalculator SupportingAreaCalculator()
        {
            // Switches on the header code as stored, with no debug override. Any unlisted code
            // falls back to the EN calculator, the same as EN itself.
            switch(connItemPersitence.DataWs.HeaderData.DesignCode)
            {
                case CodeType.AUS:
                    return new CrtBlockSupportAreaCalculatorAUS();
                case CodeType.CAN:
                    return new CrtBlockSupportAreaCalculatorCAN();
                case CodeType.PRC:
                    return new CrtBlockSupportAreaCalculatorCHN();
                case CodeType.HK:
                    return new CrtBlockSupportAreaCalculatorHK();
                case CodeType.IS:
                    return new CrtBlockSupportAreaCalculatorIS();
                case CodeType.SNIP:
                    return new CrtBlockSupportAreaCalculatorSNIP();
                case CodeType.AISC:
                    return new CrtBlockSupportAreaCalculatorAISC();
                case CodeType.EN:
                default:
                    return new CrtBlockSupportAreaCalculatorEN();
            }
        }

        /// <summary>
        /// Get checks result fatigue.
        /// </summary>
        /// <param name="setup">The setup.</param>
        /// <param name="checkData">The checkdata.</param>
        private void GetCheckResultsDataFAT(CheckSetupData setup, CheckResultsData checkData)
        {
            // This path runs without a ResultsFound guard and without a code-specific checker. It
            // relies on conItemFem already holding results for the filtered cases.
            IConnectionSetup connectionSetup = connItemPersitence.ConnectionAnalysisSetup;

            var calcCasesFiltered = conItemFem.GetCalcCases(setup);

            // The external dispatcher gets the model, FE results, setup, header and the target
            // checkData. Results must be attached through SetResultsProperty before any SetCheck
            // call uses them.
            CheckDispatcherExternal checkDispatcher = new CheckDispatcherExternal(
                conItemModel.ConnectionModel,
                conItemFem,
                connItemPersitence.ConnectionAnalysisSetup,
                connItemPersitence.DataWs.HeaderData,
                checkData,
                this,
                conItemModel,
                connItemPersitence
                );

            checkDispatcher.SetResultsProperty(conItemFem.ResultManagerFEM, conItemFem.ResultsData, connItemPersitence.DataWs, calcCasesFiltered);
            checkDispatcher.AnalysisModelStiffness = conItemFem.AnalysisModelStiffness;

            checkDispatcher.AnalysisCheck = connItemPersitence.DataWs.HeaderData.AnalysisCheck;

            IUnitConverterWrapper unitConverter = new UnitConverterWrapper();            
            // The fatigue setters for plates, bolts and welds all write into checkData. They share
            // one unit converter instance.
            checkDispatcher.SetCheckFatigue(checkData, unitConverter);
            checkDispatcher.SetCheckFatigueBolts(checkData, unitConverter);
            checkDispatcher.SetCheckFatigueWelds(checkData, unitConverter);

            // Strain
            CheckDispatcher otherCheckDispatcher = new CheckDispatcher(
                connItemPersitence.ConnectionAnalysisSetup,
                checkData,
                this,
                conItemFem
                );

            otherCheckDispatcher.SetResultsProperty(conItemFem.ResultsData, connItemPersitence.DataWs);
            otherCheckDispatcher.ConnectionModel = conItemModel.ConnectionModel;

            otherCheckDispatcher.SetCheckResultsStrain(checkData.Plates, calcCasesFiltered);
            otherCheckDispatcher.SetCheckResultsStrainInfo(checkData.Plates, checkData.PlatesInfo, connItemPersitence.ConnectionAnalysisSetup.LimitPlasticStrain);
            otherCheckDispatcher.SetCheckResultsContactStress(checkData.Plates);

            // Adds one analysis entry per filtered case. Here the first case is renamed to the
            // reference case.
            SetCheckResultAnalysis(checkData.Analysis, calcCasesFiltered, connItemPersitence.ConnectionAnalysisSetup);

            // Called last, so the summary is built from every result set filled above.
            CheckDispatcher.SetCheckResultSummary(checkData, connectionSetup, connItemPersitence.DataWs.HeaderData, conItemModel.ConnectionModel);
        }

        /// <summary>
        /// Requests for check results.
        /// </summary>
        /// <param name="setup">The setup.</param>
        /// <param name="checkData">Results data.</param>
        public void GetCheckResultsDataGeneral(CheckSetupData setup, CheckResultsData checkData)
        {
            // Filled only by the first stage, when a checker exists and results are found. The
            // EN-only stage below passes it on to its bolt checks.
            IDictionary<int, IDictionary<int, IBaseCheckResData>> dictTemp = null;

            // A null checker skips the first stage entirely. The EN stage is also skipped, because
            // its condition needs a non-null checker whose type name contains CheckCalculatorEN.
            var checker = ConnectionChecker();

            if (checker != null)
            {
                var calcCasesFiltered = conItemFem.GetCalcCases(setup);

                // True when at least one filtered case has a solver file whose folder reports a
                // status. With none, the first stage adds nothing.
                if (ResultsFound(calcCasesFiltered))
                {
                    checkData.CodeType = connItemPersitence.DataWs.HeaderData.DesignCode;
                    checkData.AmericanSubcode = connItemPersitence.DataWs.HeaderData.DesignSubcode;
                    CheckDispatcherExternal externalCheckDispatcher = new CheckDispatcherExternal(
                        conItemModel.ConnectionModel,
                        conItemFem,
                        connItemPersitence.ConnectionAnalysisSetup,
                        connItemPersitence.DataWs.HeaderData,
                        checkData,
                        this,
                        conItemModel,
                        connItemPersitence
                        );
                    
                    externalCheckDispatcher.SetResultsProperty(conItemFem.ResultManagerFEM, conItemFem.ResultsData, connItemPersitence.DataWs, calcCasesFiltered);
                    externalCheckDispatcher.AnalysisModelStiffness = conItemFem.AnalysisModelStiffness;

                    externalCheckDispatcher.AnalysisCheck = connItemPersitence.DataWs.HeaderData.AnalysisCheck;
                    
                    IUnitConverterWrapper unitConverter = new UnitConverterWrapper();
                    // The Temp result is kept in dictTemp for the EN stage. The same checker and
                    // unit converter then fill bolts, welds and concrete blocks through the
                    // external dispatcher.
                    dictTemp = externalCheckDispatcher.SetCheckResultsBoltsTemp(checker, unitConverter);
                    externalCheckDispatcher.SetCheckResultsBolts(checker, unitConverter);
                    externalCheckDispatcher.SetCheckResultsWelds(checker, unitConverter);
                    externalCheckDispatcher.SetCheckResultsConcreteBlock(checker, unitConverter);
                    
                    // The internal dispatcher needs results, model, code, subcode and analysis
                    // type set before its setters run.
                    CheckDispatcher checkDispatcher = new CheckDispatcher(
                        connItemPersitence.ConnectionAnalysisSetup,
                        checkData,
                        this,
                        conItemFem
                        );

                    checkDispatcher.SetResultsProperty(conItemFem.ResultsData, connItemPersitence.DataWs);
                    checkDispatcher.ConnectionModel = conItemModel.ConnectionModel;
                    checkDispatcher.DesignSubcode = connItemPersitence.DataWs.HeaderData.DesignSubcode;
                    checkDispatcher.DesignCode = connItemPersitence.DataWs.HeaderData.DesignCode;
                    checkDispatcher.AnalysisCheck = connItemPersitence.DataWs.HeaderData.AnalysisCheck;

                    // Deformation, strain and contact-stress checks all use plate results. Strain
                    // info compares against the setup's plastic strain limit.
                    checkDispatcher.SetCheckResultsLocalDeformation(checkData.PlatesDeformation, calcCasesFiltered, connItemPersitence.ConnectionAnalysisSetup.LimitDeformation);
                    checkDispatcher.SetCheckResultsStrain(checkData.Plates, calcCasesFiltered);
                    checkDispatcher.SetCheckResultsStrainInfo(checkData.Plates, checkData.PlatesInfo, connItemPersitence.ConnectionAnalysisSetup.LimitPlasticStrain);
                    checkDispatcher.SetCheckResultsContactStress(checkData.Plates);

                    SetCheckResultAnalysis(checkData.Analysis, calcCasesFiltered, connItemPersitence.ConnectionAnalysisSetup);
                    GetCheckResultsDataBuckling(checkData, setup);
                    // Base plate shear runs after the buckling step, with the same checker and
                    // converter as the other external checks.
                    externalCheckDispatcher.SetCheckResultsBasePlateShear(checker, unitConverter);
                    checkDispatcher.SetCheckResultProject(checkData, connItemPersitence.ConnectionAnalysisSetup);
                    // For EN checkers, bolt info is skipped here because the EN stage below writes
                    // it after its own bolt check.
                    if (checkDispatcher != null && checker?.GetType().FullName.Contains("CheckCalculatorEN") != true)
                        checkDispatcher.SetCheckResultsBoltsInfo(checkData.Bolts, checkData.BoltsInfo);
                    checkDispatcher.SetCheckResultsPreBoltsInfo(checkData.PreBolts, checkData.PreBoltsInfo);
                    checkDispatcher.SetCheckResultsBoltsInfo(checkData.BoltsAnchor, checkData.BoltsAnchorInfo);
                    checkDispatcher.SetCheckResultsBoltsInfo(checkData.BoltsAnchorCompression, checkData.BoltsAnchorInfo);
                    // Stiffness and total-capacity results are added only when the FE object
                    // reports that those evaluations were requested.
                    if (conItemFem.IsStiffnessEvaluation())
                        checkDispatcher.SetCheckResultStifffness(checkData, connItemPersitence.ConnectionAnalysisSetup, calcCasesFiltered);
                    if (conItemFem.IsTotalCapacityEvaluation())
                        checkDispatcher.SetCheckResultTotal(checkData, connItemPersitence.ConnectionAnalysisSetup, conItemFem.CalcCases, conItemFem, this);
                    checkDispatcher.SetCheckResultsBoltsTimberForces(checkData, calcCasesFiltered, connItemPersitence.ConnectionAnalysisSetup);

                }
            }
            // Comparing with true makes a null checker count as not EN. The EN stage can only
            // follow a first stage that used the same checker.
            if (checker?.GetType().FullName.Contains("CheckCalculatorEN") == true)
            {
                checkData.CodeType = connItemPersitence.DataWs.HeaderData.DesignCode;
                // Needs at least one solver path and an analysis model with nodes. Otherwise only
                // the shared tail below runs.
                if (conItemFem.NasPaths.Any() && conItemFem.AnalysisModel != null && conItemFem.AnalysisModel.Nodes.Any())
                {
                    IConnectionSetup connectionSetup = connItemPersitence.ConnectionAnalysisSetup;
                    ICalculator calculator = null;
                    ICalculatorFormulas calculatorFormulas = null;
                    // For an AISC header code, calculator and calculatorFormulas stay null and are
                    // passed on as null. Both EN constructors receive whether the header asks for
                    // horizontal tying.
                    if (connItemPersitence.DataWs.HeaderData.DesignCode != CodeType.AISC)
                    {
                        calculator = new CalculatorEN(
                            connectionSetup.SteelSetup as GALVENO.Services.Setup.Steel.ECEN.ISteelSetupECEN,
                            connectionSetup,
                            connItemPersitence.DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.eHorizontalTying);

                        calculatorFormulas = new CalculatorFormulasEN(connectionSetup.SteelSetup as GALVENO.Services.Setup.Steel.ECEN.ISteelSetupECEN,
                            connItemPersitence.DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.eHorizontalTying);
                    }
                    var calcCasesFiltered = conItemFem.GetCalcCases(setup);

                    // Returning here skips the whole tail, including weld stress data, fire
                    // design, summary and cost estimate. This happens only when the EN stage finds
                    // no ready results.
                    if (!ResultsFound(calcCasesFiltered))
                        return;

                    // Starts empty. The concrete block check and the base plate shear check both
                    // receive this same dictionary, block check first.
                    IDictionary<int, IDictionary<int, double>> basePlateShearForces = new Dictionary<int,IDictionary<int,double>>();

                    CheckDispatcher checkDispatcher = new CheckDispatcher(
                        connectionSetup,
                        checkData,
                        this,
                        conItemFem
                        );

                    checkDispatcher.SetResultsProperty(conItemFem.ResultsData, connItemPersitence.DataWs);
                    checkDispatcher.ConnectionModel = conItemModel.ConnectionModel;
                    checkDispatcher.DesignSubcode = connItemPersitence.DataWs.HeaderData.DesignSubcode;
                    checkDispatcher.DesignCode = connItemPersitence.DataWs.HeaderData.DesignCode;
                    checkDispatcher.AnalysisCheck = connItemPersitence.DataWs.HeaderData.AnalysisCheck;

                    checkDispatcher.SetCheckResultsLocalDeformation(checkData.PlatesDeformation, calcCasesFiltered, connectionSetup.LimitDeformation);
                    checkDispatcher.SetCheckResultsStrain(checkData.Plates, calcCasesFiltered);
                    checkDispatcher.SetCheckResultsContactStress(checkData.Plates);
                    
                    // The bolt check here uses dictTemp from the first stage as well as the EN
                    // calculator and formulas. Bolt info for every bolt group is then rebuilt from
                    // its results.
                    checkDispatcher.SetCheckResultsBolts(checkData, dictTemp, calcCasesFiltered, calculator, calculatorFormulas, connectionSetup);
                    checkDispatcher.SetCheckResultsBoltsInfo(checkData.Bolts, checkData.BoltsInfo);
                    checkDispatcher.SetCheckResultsBoltsInfo(checkData.BoltsAnchor, checkData.BoltsAnchorInfo);
                    checkDispatcher.SetCheckResultsPreBoltsInfo(checkData.PreBolts, checkData.PreBoltsInfo);
                    checkDispatcher.SetCheckResultsBoltsInfo(checkData.BoltsAnchorCompression, checkData.BoltsAnchorInfo);
                    // Only the PureTension weld evaluation uses the plastic weld check; every
                    // other setting uses the elastic one.
                    if (connectionSetup.WeldEvaluationData == WeldEvaluation.PureTension)
                    {
                        checkDispatcher.SetCheckResultsWeldsPlastic(checkData.Welds, calcCasesFiltered, calculator, connectionSetup, calculatorFormulas);
                    }
                    else
                    {
                        checkDispatcher.SetCheckResultsWeldsElastic(checkData.Welds, calcCasesFiltered, calculator, connectionSetup, calculatorFormulas);
                    }
                    checkDispatcher.SetCheckResultsWeldsInfo(checkData.WeldsInfo, calculator);
                    checkDispatcher.SetCheckResultsConcreteBlock(checkData, calcCasesFiltered, calculator, connectionSetup, basePlateShearForces);
                    checkDispatcher.SetCheckResultBasePlateShear(checkData, calcCasesFiltered, calculator, connectionSetup, basePlateShearForces);
                    checkDispatcher.SetCheckResultsDetailing(checkData, connectionSetup, calculator);
                    GetCheckResultsDataBuckling(checkData, setup);
                    if (conItemFem.IsStiffnessEvaluation())
                        checkDispatcher.SetCheckResultStifffness(checkData, connectionSetup, calcCasesFiltered);
                    if (conItemFem.IsTotalCapacityEvaluation())
                        checkDispatcher.SetCheckResultTotal(checkData, connectionSetup, conItemFem.CalcCases, conItemFem, this);

                }

            }
            // The tail runs whether or not either stage added results, as long as the early return
            // above was not taken.
            AddCheckResultsData(checkData);
            AddWeldStressData(checkData);
            AddWeldResultData(checkData);
            AddWeldContactData(checkData);

            // The bool only chooses which fire-design object the service returns. All three fire
            // methods below run in either case.
            bool fireDesgin = this?.connItemPersitence?.DataWs?.HeaderData?.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.eFireResistance;
            ISteelFireDesign steelFireDesgin = fireDesignService.GetFireDesignService(fireDesgin);
            // Bolts, welds and plates are rescaled after every check has written its resistances
            // and unity checks. Running this earlier would let later setters overwrite the reduced
            // values.
            this.SetBoltsFireDesign(checkData,steelFireDesgin);
            this.SetWeldsFireDesign(checkData, steelFireDesgin);
            this.SetPlatesFireDesign(checkData, steelFireDesgin);
            SetHorizontalTying(checkData);
            // The summary is built after the fire rescaling and tying flags, so it receives the
            // updated statuses.
            CheckDispatcher.SetCheckResultSummary(checkData, connItemPersitence.ConnectionAnalysisSetup, connItemPersitence.DataWs.HeaderData, conItemModel.ConnectionModel);
            // Cost estimation looks at the connection model only, not at any check result.
            checkData.CostEstimationResults = this.GetCostEstimation();
        }

        /// <summary>
        /// Sets the horizontal tying flag to <see cref="BoltCheckResData"/> and <see cref="WeldCheckResData"/>, if "Horizontal tying" option is selected in header.
        /// </summary>
        /// <param name="checkData">The check data.</param>
        private void SetHorizontalTying(CheckResultsData checkData)
        {
            // The null-conditional chain makes a missing persistence, data, or header count as not
            // horizontal tying. In that case no flag is touched.
            if (this?.connItemPersitence?.DataWs?.HeaderData?.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.eHorizontalTying)
            {
                // Only sets flags to true. Flags that are already true stay true in every other
                // case.
                foreach (var i in checkData.Welds)
                    i.Value.IsHorizontalTying = true;
                foreach (var i in checkData.Bolts)
                    i.Value.IsHorizontalTying = true;
            }
        }

        /// <summary>
        /// Sets the reductions factor for welds and calculates the temperature.
        /// </summary>
        /// <param name="checkData">The check data.</param>
        /// <param name="steelFireDesign">The steel fire design service.</param>
        private void SetWeldsFireDesign(CheckResultsData checkData, ISteelFireDesign steelFireDesign)
        {
            // The code is read from the header without the debug override that ConnectionChecker
            // applies.
            CodeType code = connItemPersitence.DataWs.HeaderData.DesignCode;

            // Initialise
            checkData.Welds.Values.ForEach(x => x.FireTemperature = 273.15);
            // Every weld result is reset to the 273.15 baseline with FireDesign off. The reset
            // happens even when no temperature components exist.
            checkData.Welds.Values.ForEach(x => x.FireDesign = false);

            // For each temperature component, assign weld it's temperature
            IDictionary<int, IWeld> idWeldTocheckResToWeld = this.MapCheckResWeldToStructDataWeld();
            // Temperatures are spread only when the model has temperature components and the first
            // one reads above zero. Otherwise weld results keep the baseline and are not rescaled.
            if (this.conItemModel.ConnectionModel.TemperatureComponents.Count > 0)
            {
                if (this.conItemModel.ConnectionModel.TemperatureComponents.FirstOrDefault().Value.Temperature > 0)
                {
                    // For each weld, get it's its sides connected plates
                    IDictionary<int, IList<IPlate>> dictWeld_Plates = new Dictionary<int, IList<IPlate>>();
                    // Collects the two connected parts of each weld only when both are plates. A
                    // weld with another part type is stored with an empty list.
                    foreach (var weld in this.conItemModel.ConnectionModel.Welds.Values)
                    {
                        IList<IPlate> listPlates = new List<IPlate>();
                        // Reads indices 0 and 1 directly, so every weld in the model has to have
                        // at least two connected parts.
                        IPlate plate1 = weld.ConnectedParts[0] as IPlate;
                        IPlate plate2 = weld.ConnectedParts[1] as IPlate;
                        if (plate1 != null && plate2 != null)
                        {
                            listPlates.Add(plate1);
                            listPlates.Add(plate2);
                        }

                        dictWeld_Plates.Add(weld.UniqueId, listPlates);
                    }

                    // For each weld in the checkres, select average temperature of its connected plates from TemperatureComponents from the model
                    foreach (var weldResEntry in checkData.Welds)
                    {
                        IWeld weld;
                        // Result keys are weld plate ids, not weld ids. The map from
                        // MapCheckResWeldToStructDataWeld turns them back into model welds, and
                        // unmapped keys keep the baseline temperature.
                        if (idWeldTocheckResToWeld.TryGetValue(weldResEntry.Key, out weld))
                        {
                            IList<IPlate> plates;
                            if (dictWeld_Plates.TryGetValue(weld.UniqueId, out plates))
                                weldResEntry.Value.FireTemperature = ConnectionModelExtensions.GetBoltWeldTemperatureFromConnectedPlatesTemperatureComponents(this.conItemModel.ConnectionModel, plates, weldResEntry.Value.FireTemperature);
                        }

                        // FireDesign turns on only when the helper returned a value other than the
                        // 273.15 baseline.
                        if (weldResEntry.Value.FireTemperature != 273.15)
                            weldResEntry.Value.FireDesign = true;

                        // kwTheta is taken for every weld result, including those left at the
                        // baseline.
                        weldResEntry.Value.kwTheta = steelFireDesign.FireWeld.GetWeldkwTheta(weldResEntry.Value.FireTemperature);
                        var kwTheta = weldResEntry.Value.kwTheta;

                        // EN reduction is kwTheta·γM2/γMfi capped at 1. For example, kwTheta 0.5,
                        // γM2 1.25, γMfi 1.0 gives 0.625, and both resistances are multiplied by
                        // it.
                        if (CodeType.EN == code)
                        {
                            if (weldResEntry.Value.kwTheta * weldResEntry.Value.GammaM2 / weldResEntry.Value.GammaMfi <= 1)
                            {
                                kwTheta = weldResEntry.Value.kwTheta * weldResEntry.Value.GammaM2 / weldResEntry.Value.GammaMfi;
                            }
                            else
                            {
                                kwTheta = 1;
                            }

                            weldResEntry.Value.EquivalentStressResistance *= kwTheta;
                            weldResEntry.Value.SigmaPerpendicularResistance *= kwTheta;
                            // The unity check is the larger of equivalent stress over its
                            // resistance and perpendicular stress over its resistance. With
                            // 200/400 and 150/250 it is max(0.5, 0.6) = 0.6. Above 1.0 the check
                            // fails.
                            weldResEntry.Value.MaxUnityCheck = weldResEntry.Value.UnityCheckStress = Math.Max(weldResEntry.Value.MaxEquivalentStress / weldResEntry.Value.EquivalentStressResistance, weldResEntry.Value.SigmaPerpendicular / weldResEntry.Value.SigmaPerpendicularResistance);
                            weldResEntry.Value.CheckStatus = (weldResEntry.Value.MaxUnityCheck > 1.0) ? false : true;
                        }
                        else if (CodeType.AISC == code || CodeType.CAN == code)
                        {

                            // For these codes both WeldResistance and Rnd take the raw kwTheta.
                            // The unity check is Fn over the reduced WeldResistance.
                            weldResEntry.Value.WeldResistance *= kwTheta;
                            weldResEntry.Value.Rnd *= kwTheta;
                            weldResEntry.Value.UnityCheckWeld = weldResEntry.Value.Fn / weldResEntry.Value.WeldResistance;
                            weldResEntry.Value.MaxUnityCheck = weldResEntry.Value.UnityCheckStress =  weldResEntry.Value.UnityCheckWeld;
                            weldResEntry.Value.CheckStatus = (weldResEntry.Value.MaxUnityCheck > 1.0) ? false : true;

                        }
                        else if (CodeType.AUS == code
                            || CodeType.PRC == code
                            || CodeType.HK == code
                            || CodeType.IS == code
                            || CodeType.SNIP == code)
                        {
                            // For the remaining listed codes only Rnd is reduced and the unity
                            // check is Fn/Rnd. A code outside every branch keeps its original
                            // values and only gets kwTheta stored.
                            weldResEntry.Value.Rnd *= kwTheta;
                            weldResEntry.Value.UnityCheckWeld = weldResEntry.Value.Fn / weldResEntry.Value.Rnd;
                            weldResEntry.Value.MaxUnityCheck = weldResEntry.Value.UnityCheckStress = weldResEntry.Value.UnityCheckWeld;
                            weldResEntry.Value.CheckStatus = (weldResEntry.Value.MaxUnityCheck > 1.0) ? false : true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps the plate ids used as weld result keys back to model welds. Welds of unknown type
        /// and welds whose first line is shorter than 0.0001 get no entry.
        /// </summary>
        public IDictionary<int, IWeld> MapCheckResWeldToStructDataWeld()
        {
            Dictionary<int, IWeld> idResWeldToWeld = new Dictionary<int, IWeld>();
            foreach (IWeld weld in this.conItemModel.ConnectionModel.Welds.Values)
            {
                if (weld.WeldType != WeldTypeCode.ET_Unknown
                    && CI.Geometry3D.GeomOperation.GetLength(weld.Geometry.Line1) >= 0.0001
                    )
                {
                    // A double weld gets two result ids, front (false) and rear (true), both
                    // pointing to the same weld.
                    if (weld.WeldType.HasFlag(WeldTypeCode.ET_Double))
                    {
                        // for two sided weld we need two plates
                        int frontWeldPlateId = AnalysisModelCreatorOperations.GetProperWeldPlateId(weld.UniqueId, false);
                        int rearWeldPlateId = AnalysisModelCreatorOperations.GetProperWeldPlateId(weld.UniqueId, true);

                        idResWeldToWeld.Add(frontWeldPlateId, weld);
                        idResWeldToWeld.Add(rearWeldPlateId, weld);
                        continue;
                    }
                    else
                    {
                        // For a single weld, the flag passed to GetProperWeldPlateId is whether
                        // the weld type carries ET_ShearTensionCon.
                        bool isPlate2Weld = weld.WeldType.HasFlag(WeldTypeCode.ET_ShearTensionCon);
                        int weldPlateId = AnalysisModelCreatorOperations.GetProperWeldPlateId(weld.UniqueId, isPlate2Weld);
                        idResWeldToWeld.Add(weldPlateId, weld);
                    }
                }
            }
            return idResWeldToWeld;
        }

        /// <summary>
        /// Sets the reductions factor for plates.
        /// </summary>
        /// <param name="checkData">The check data.</param>
        /// <param name="steelFireDesign">The steel fire design service.</param>
        private void SetPlatesFireDesign(CheckResultsData checkData, ISteelFireDesign steelFireDesign)
        {
            // Every plate result is reset to the baseline temperature, whether or not temperature
            // components exist.
            foreach (var p in checkData.Plates.Values)
            {
                // Initialise
                p.FireTemperature = 273.15;
                if (this.conItemModel.ConnectionModel.TemperatureComponents.Count > 0)
                {
                    if (this.conItemModel.ConnectionModel.TemperatureComponents.FirstOrDefault().Value.Temperature > 0)
                    {
                        IList<IPlate> plates = new List<IPlate>();

                        IPlate plate;
                        // Each plate's temperature comes from its own model plate, found by result
                        // id. If the id is not found, the helper gets an empty list and the
                        // current baseline.
                        if (this.conItemModel.ConnectionModel.AllPlates.TryGetValue(p.Id, out plate))
                            plates.Add(plate);

                        p.FireTemperature = ConnectionModelExtensions.GetBoltWeldTemperatureFromConnectedPlatesTemperatureComponents(this.conItemModel.ConnectionModel, plates, p.FireTemperature);

                        // Under EN the ky factor is divided by γMfi. For example, ky 0.6 with γMfi
                        // 1.0 turns Fy 355 into 213.
                        var kyFatemperature = steelFireDesign.FirePlate.GetPlatekyTheta(p.FireTemperature);
                        if (connItemPersitence.DataWs.HeaderData.DesignCode == CodeType.EN)
                            kyFatemperature /= p.GammaMfi;
                        if(p != null)
                            p.MaterialFy *= kyFatemperature;
                    }
                }
            }
        }

        /// <summary>
        /// Sets the reductions factor for bolts
        /// </summary>
        /// <param name="checkData">The check data.</param>
        /// <param name="steelFireDesign">The steel fire design service.</param>
        private void SetBoltsFireDesign(CheckResultsData checkData, ISteelFireDesign steelFireDesign)
        {
            // Resets every bolt result to the baseline with FireDesign off, before the
            // temperature-component test.
            checkData.Bolts.Values.ForEach(x => x.FireTemperature = 273.15);
            checkData.Bolts.Values.ForEach(x => x.FireDesign = false);
            if (this.conItemModel.ConnectionModel.TemperatureComponents.Count > 0)
            {
                if (this.conItemModel.ConnectionModel.TemperatureComponents.FirstOrDefault().Value.Temperature > 0)
                {
                    // Connected plates are looked up by the bolt result key. Bolts with no entry
                    // keep the baseline temperature but still get a kbTheta.
                    IDictionary<int, IList<IPlate>> fastenersConnectedPlates = ConnectionModelExtensions.GetFastenerPlates(this.conItemModel.ConnectionModel);

                    foreach (var fg in this.conItemModel.ConnectionModel.ConnectorGrids.Values)
                    {
                        var fas = fg.Fasteners;
                    }

                    foreach (var boltsCheckRes in checkData.Bolts)
                    {
                        IList<IPlate> plates;
                        if (fastenersConnectedPlates.TryGetValue(boltsCheckRes.Key, out plates))
                            boltsCheckRes.Value.FireTemperature = ConnectionModelExtensions.GetBoltWeldTemperatureFromConnectedPlatesTemperatureComponents(this.conItemModel.ConnectionModel, plates, boltsCheckRes.Value.FireTemperature);

                        if (boltsCheckRes.Value.FireTemperature != 273.15)
                            boltsCheckRes.Value.FireDesign = true;

                        boltsCheckRes.Value.kbTheta = steelFireDesign.FireBolt.GetBoltkbTheta(boltsCheckRes.Value.FireTemperature);
                        CodeType code = connItemPersitence.DataWs.HeaderData.DesignCode;
                        var kbTheta = boltsCheckRes.Value.kbTheta;
                        // EN caps kbTheta·γM2/γMfi at 1, the same as for welds. Other codes use
                        // the raw kbTheta.
                        if (code == CodeType.EN)
                        {
                            if (boltsCheckRes.Value.kbTheta * boltsCheckRes.Value.GammaM2 / boltsCheckRes.Value.GammaMfi <= 1)
                            {
                                kbTheta = boltsCheckRes.Value.kbTheta * boltsCheckRes.Value.GammaM2 / boltsCheckRes.Value.GammaMfi;
                            }
                            else
                            {
                                kbTheta = 1;
                            }
                        }
                        
                        // Tension, shear and bearing resistances are reduced for every code. The
                        // shear unity check then uses the smaller of shear and bearing resistance.
                        boltsCheckRes.Value.BoltTensionResistance *= kbTheta;
                        boltsCheckRes.Value.BoltShearResistance *= kbTheta;
                        boltsCheckRes.Value.BoltBearingResistance *= kbTheta;

                        boltsCheckRes.Value.UnityCheckShear = boltsCheckRes.Value.BoltShearForce / Math.Min(boltsCheckRes.Value.BoltShearResistance, boltsCheckRes.Value.BoltBearingResistance);
                        // UnityCheckShearMax never decreases here. It keeps the larger of its
                        // earlier value and the new shear check.
                        boltsCheckRes.Value.UnityCheckShearMax = Math.Max(boltsCheckRes.Value.UnityCheckShearMax, boltsCheckRes.Value.UnityCheckShear);

                        if (code == CodeType.EN)
                        {
                            boltsCheckRes.Value.BoltPunchingResistance *= kbTheta;
                            boltsCheckRes.Value.UnityCheckTension = boltsCheckRes.Value.BoltTensionForce / Math.Min(boltsCheckRes.Value.BoltTensionResistance, boltsCheckRes.Value.BoltPunchingResistance);
                            // EN interaction is V/Vres + T/(1.4·Tres). With V 20, Vres 50, T 30,
                            // Tres 100 that is 0.4 + 0.214 = 0.614. The final check is the larger
                            // of this and the tension check, which uses the smaller of tension and
                            // punching resistance.
                            boltsCheckRes.Value.InteractionTensionShear = boltsCheckRes.Value.BoltShearForce / boltsCheckRes.Value.BoltShearResistance + boltsCheckRes.Value.BoltTensionForce / (1.4 * boltsCheckRes.Value.BoltTensionResistance);
                            boltsCheckRes.Value.MaxUnityCheck = Math.Max(boltsCheckRes.Value.UnityCheckTension, boltsCheckRes.Value.InteractionTensionShear);
                            boltsCheckRes.Value.CheckStatus = (boltsCheckRes.Value.MaxUnityCheck > 1.0) ? false : true;
                        }

                        if (code != CodeType.EN)
                        {
                            boltsCheckRes.Value.ResidualTensileResistance *= kbTheta;
                            // Outside EN, the interaction value is scaled only when an interaction
                            // outcome exists. MaxUnityCheck only grows, taking the larger of its
                            // current value, the interaction and the shear maximum.
                            if (boltsCheckRes.Value.InteractionCheckOutcome != CheckOutcome.Undefined)
                            {
                                boltsCheckRes.Value.InteractionTensionShear *= kbTheta;
                            }
                            boltsCheckRes.Value.MaxUnityCheck = Math.Max(boltsCheckRes.Value.MaxUnityCheck, boltsCheckRes.Value.InteractionTensionShear);
                            boltsCheckRes.Value.MaxUnityCheck = Math.Max(boltsCheckRes.Value.MaxUnityCheck, boltsCheckRes.Value.UnityCheckShearMax);
                            boltsCheckRes.Value.CheckStatus = (boltsCheckRes.Value.MaxUnityCheck > 1.0) ? false : true;
                        }                        
                    }
                }
            }
        }

        private void AddWeldContactData(CheckResultsData checkData)
        {
            // A weld result is flagged when any of its Items matches the UniqueId of a weld the
            // operation reports as having contact. Flags are only ever set, never cleared.
            IList<IWeld> weldsWithContact = AnalysisModelCreatorOperations.WeldsWithContact(this.conItemModel.ConnectionModel.Welds.Values.ToList());


            foreach (var res in checkData.Welds)
            {
                foreach (var weld in weldsWithContact)
                {
                    if (res.Value.Items.Contains(weld.UniqueId))
                    {
                        res.Value.WeldWithContact = true;
                    }
                }
            }
        }

        public CostEstimationResults GetCostEstimation()
        {
            if (costEstimationService != null)
            {
                return costEstimationService.EstimateCost(this.conItemModel.ConnectionModel);
            }
            return new CostEstimationResults();
        }

        /// <summary>
        /// Fills ForcesAllItems only for weld results that have none yet. Results that already hold
        /// forces are left as they are.
        /// </summary>
        private void AddWeldStressData(CheckResultsData connectionResultData)
        {
            if (connectionResultData.Welds != null)
            {
                IDictionary<int, IDictionary<int, float[]>> weldsContactSigma = null;
                IDictionary<int, IDictionary<int, float[]>> weldsXYZ = null;
                // Caches the stresses and criteria of the last load case read. Consecutive welds
                // in the same case reuse them instead of reading the files again.
                int loadCaseDict = -1;
                foreach (var item in connectionResultData.Welds)
                {
                    WeldCheckResData value = item.Value;
                    if (!value.ForcesAllItems.Any())
                    {
                        int id_load_case = value.LoadCaseId;

                        string nasPath = string.Empty;
                        if (this.conItemFem.NasPaths.TryGetValue(id_load_case, out nasPath))
                        {
                            // The solver folder must be pointed at this case before SolverStatus
                            // and the reads below, since all of them use the shared directory.
                            this.conItemFem.AnalysisModel.Directory = Path.GetDirectoryName(nasPath);
                            ISolverStatus solverStatus;
                            if (this.conItemFem.AnalysisModel.SolverStatus(out solverStatus))
                            {
                                if (loadCaseDict != id_load_case)
                                {
                                    weldsContactSigma = CheckDispatcher.ReadWeldStresses(this.conItemFem, this.conItemModel.ConnectionModel);
                                    weldsXYZ = CheckDispatcher.ReadWeldCriteria(this.conItemFem, this.conItemModel.ConnectionModel);
                                    loadCaseDict = id_load_case;
                                }

                                // A result that covers several welds merges each struct item's
                                // stresses into one dictionary. The existing forces are replaced
                                // only if at least one item had data.
                                if (value.Items.Count > 1)
                                {
                                    IDictionary<int, IDictionary<int, float[]>> newFrocesAllItems = new Dictionary<int, IDictionary<int, float[]>>();

                                    foreach (var structItem in value.StructItems)
                                    {
                                        WeldCheckResData newWeldCheckResData = new WeldCheckResData();
                                        IDictionary<int, float[]> weldAna;
                                        IDictionary<int, float[]> weldContAna;
                                        if (weldsXYZ.TryGetValue(structItem, out weldAna) && weldsContactSigma.TryGetValue(structItem, out weldContAna))
                                        {
                                            CheckDispatcher.SetWeldStresses(newWeldCheckResData, this.conItemFem, structItem, weldAna, weldContAna);
                                            CheckDispatcher.Append(newFrocesAllItems, newWeldCheckResData.ForcesAllItems);
                                        }
                                    }

                                    if (newFrocesAllItems.Any())
                                        value.ForcesAllItems = newFrocesAllItems;
                                }
                                else
                                {
                                    // A single-weld result uses its own dictionary key as the weld
                                    // id for looking up stresses.
                                    var weldId = item.Key;
                                    IDictionary<int, float[]> weldAna;
                                    IDictionary<int, float[]> weldContAna;
                                    if (weldsXYZ.TryGetValue(weldId, out weldAna) && weldsContactSigma.TryGetValue(weldId, out weldContAna))
                                    {
                                        CheckDispatcher.SetWeldStresses(value, this.conItemFem, weldId, weldAna, weldContAna);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a stress-along-length diagram from each weld's node stresses, taking element 4 of
        /// each node array as the equivalent stress.
        /// </summary>
        private void AddWeldResultData(CheckResultsData connectionResultData)
        {
            if (connectionResultData.Welds != null)
            {
                foreach (var item in connectionResultData.Welds.Values)
                {
                    // d runs across all struct items of one weld and starts again at 0 for the
                    // next weld.
                    double d = 0;

                    foreach (var structNodeEntry in item.ForcesAllItems)
                    {
                        var structNode = structNodeEntry.Value;
                        // prev starts at 0 for every struct item, so the first node adds its extra
                        // point only when node 0 is mapped.
                        int prev = 0;
                        int curr = 0;
                        foreach (var nodeEntry in structNode)
                        {
                            // Each node first adds a point at the current d. If it and the
                            // previous node both map to points, d grows by their distance and a
                            // second point is added. For nodes 5 and 6 that are 2 apart this gives
                            // (0,σ5), (0,σ6), (2,σ6).
                            curr = nodeEntry.Key;
                            var sigmaEquiv = nodeEntry.Value[4];
                            double[] xy = new double[] { d, sigmaEquiv };
                            item.WeldStressDiagram.Add(xy);

                            IPoint3D currPoint = null;
                            IPoint3D prevPoint = null;
                            if (this.conItemFem.AnalysisModel.MapedNodes.TryGetValue(prev, out prevPoint) &&
                                this.conItemFem.AnalysisModel.MapedNodes.TryGetValue(curr, out currPoint))
                            {
                                double distance = CI.Geometry3D.GeomOperation.Distance(prevPoint, currPoint);
                                d += distance;
                                sigmaEquiv = nodeEntry.Value[4];
                                double[] xy2 = new double[] { d, sigmaEquiv };
                                item.WeldStressDiagram.Add(xy2);
                            }

                            prev = curr;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For each anchoring block with a result, the tension center comes from the anchor bolts.
        /// The compression center comes from compression anchors when any exist, and otherwise from
        /// the base plates in the FE model.
        /// </summary>
        private void AddCheckResultsData(CheckResultsData checkData)
        {
            if (checkData.ConcreteBlocks != null)
            {
                foreach (var item in ConnectionModelHelper.AnchoringBlocks(this.conItemModel.ConnectionModel))
                {
                    ConcreteBlockCheckResData concreteBlockCheckResData = null;
                    if (checkData.ConcreteBlocks.TryGetValue(item.Key.UniqueId, out concreteBlockCheckResData))
                    {
                        IPlate basePlateBlock = CheckDispatcher.BasePlateBlock(item.Key, item.Value);
                        concreteBlockCheckResData.CenterTension = CheckDispatcher.CenterTension(item.Value, checkData.BoltsAnchor, item.Key.LCS);
                        if (checkData.BoltsAnchorCompression.Any())
                        {
                            concreteBlockCheckResData.CenterCompression = CheckDispatcher.CenterCompression(item.Value, checkData.BoltsAnchorCompression, item.Key.LCS);
                        }
                        else
                        {
                            // Without compression anchors, the effective-area center is computed
                            // in the base plate block's LCS before the FE model is read.
                            concreteBlockCheckResData.AeffCenterGravity = CheckDispatcher.AeffCenterGravity(concreteBlockCheckResData.EffAreaOfBasePlates, basePlateBlock.LCS);

                            string nasPath = string.Empty;
                            if (this.conItemFem.NasPaths.TryGetValue(concreteBlockCheckResData.LoadCaseId, out nasPath))
                            {
                                this.conItemFem.AnalysisModel.Directory = Path.GetDirectoryName(nasPath);
                                ISolverStatus solverStatus;
                                if (this.conItemFem.AnalysisModel.SolverStatus(out solverStatus))
                                {
                                    IList<IPlate> basePlates = ConnectionModelHelper.BasePlates(item.Value);

                                    concreteBlockCheckResData.CenterCompression = CheckDispatcher.CenterCompression(basePlates, item.Key.LCS, this.conItemFem.AnalysisModel);
                                }
                            }
                        }
                    }
                }
            }

            // Anchor systems are set for both anchor lists even when ConcreteBlocks is null.
            CheckDispatcher.SetAnchorSystem(checkData.BoltsAnchor, this.conItemModel.ConnectionModel, this.conItemFem.AnalysisModel);
            CheckDispatcher.SetAnchorSystem(checkData.BoltsAnchorCompression, this.conItemModel.ConnectionModel, this.conItemFem.AnalysisModel);
        }

        /// <summary>
        /// Returns true only when this case has a solver path whose folder reports a status. Either
        /// way, the shared directory keeps the last folder it was set to.
        /// </summary>
        public bool AnalysisResultsReady(int actualIdLoadCase)
        {
            string nasPath = string.Empty;
            if (this.conItemFem.NasPaths.TryGetValue(actualIdLoadCase, out nasPath))
            {
                this.conItemFem.AnalysisModel.Directory = Path.GetDirectoryName(nasPath);
                ISolverStatus solverStatus;
                if (this.conItemFem.AnalysisModel.SolverStatus(out solverStatus))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Counts ready cases over all paths. With no paths the count 0 equals Count 0, so it
        /// returns true.
        /// </summary>
        public bool AnalysisResultsReadyAll()
        {
            int analysisCount = 0;

            foreach (var nasPathItem in this.conItemFem.NasPaths)
            {
                this.conItemFem.AnalysisModel.Directory = Path.GetDirectoryName(nasPathItem.Value);
                ISolverStatus solverStatus;
                if (this.conItemFem.AnalysisModel.SolverStatus(out solverStatus))
                {
                    analysisCount++;
                }
            }

            return analysisCount == this.conItemFem.NasPaths.Count;
        }

        public bool IsColdFormed(IConnectedBeam edgeBeam)
        {
            // Only the SHSCold cross-section type counts as cold formed.
            if (edgeBeam.CrossSection.CrossSectionType == CrossSectionType.SHSCold)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gets a value indicating whether [average uncoiled] [the specified weld].
        /// </summary>
        /// <param name="connectionSetup">The connection setup.</param>
        /// <param name="weld">The weld.</param>
        /// <param name="weldBeamPairs">The weld beam pairs.</param>
        /// <returns><c>true</c> if [average uncoiled] [the specified weld]; otherwise, <c>false</c>.</returns>
        public bool AverageUncoiled(IConnectionSetup connectionSetup, IWeld weld, IDictionary<IWeld, IConnectedBeam> weldBeamPairs)
        {
            // PureShear evaluation never averages. Otherwise the result follows BeamUncoiled, and
            // a weld with no paired beam gives false.
            if (connectionSetup.WeldEvaluationData != WeldEvaluation.PureShear)
            {
                IConnectedBeam edgeBeam;
                if (weldBeamPairs.TryGetValue(weld, out edgeBeam))
                {
                    if (edgeBeam.IsUncoiled || IsColdFormed(edgeBeam))
                        return true;
                }
            }

            return false;
        }

        public bool BeamUncoiled(IWeld weld, IDictionary<IWeld, IConnectedBeam> weldBeamPairs)
        {
            IConnectedBeam edgeBeam;
            if (weldBeamPairs.TryGetValue(weld, out edgeBeam))
            {
                if (edgeBeam.IsUncoiled || IsColdFormed(edgeBeam))
                    return true;
            }

            return false;
        }


        /// <summary>
        /// Rods always collect. Uncoiled or cold-formed beams collect unless the weld runs along
        /// the beam axis. All other beams, and welds with no paired beam, do not.
        /// </summary>
        public bool CanCollect(IWeld weld, IDictionary<IWeld, IConnectedBeam> weldBeamPairs)
        {
            IConnectedBeam edgeBeam = null;
            if (weldBeamPairs.TryGetValue(weld, out edgeBeam))
            {
                if (edgeBeam.IsRod())
                    return true;

                if (edgeBeam.IsUncoiled || IsColdFormed(edgeBeam))
                {
                    // Check if the weld is perpendicular to the cold-formed member.
                    // The weld is one segment only, so this is a simplified solution.
                    Vector3D axis = edgeBeam.LCS.AxisX;
                    // Only the first segment of Line1 is checked, so Line1 must have at least one
                    // segment. Collinearity uses a 0.0001 tolerance against the beam LCS x axis.
                    ISegment3D appliedWeldSegment = weld.Geometry.Line1[0];
                    Vector3D weldVector = CI.Geometry3D.GeomOperation.Subtract(appliedWeldSegment.EndPoint, appliedWeldSegment.StartPoint);
                    bool isCollinear = CI.Geometry3D.GeomOperation.IsCollinear(axis, weldVector, 0.0001);
                    if (isCollinear)
                        return false;

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Results Found.
        /// </summary>
        public bool ResultsFound(IDictionary<int, ConnectionCalcCase> calcCasesFiltered)
        {
            bool resultsFound = false;
            // Any null input gives false. Cases with a null value or with no solver path are
            // skipped, and the result is true as soon as one case has a status.
            if (this.conItemFem != null && this.conItemFem.NasPaths != null && this.conItemFem.AnalysisModel != null && calcCasesFiltered != null)
            {
                ISolverStatus solverStatus;
                foreach (var calcCase in calcCasesFiltered)
                {
                    if (calcCase.Value != null)
                    {
                        int idLoadCase = calcCase.Key;
                        string nasPath = string.Empty;
                        if (this.conItemFem.NasPaths.TryGetValue(idLoadCase, out nasPath))
                        {
                            this.conItemFem.AnalysisModel.Directory = Path.GetDirectoryName(nasPath);
                            if (this.conItemFem.AnalysisModel.SolverStatus(out solverStatus))
                            {
                                resultsFound = true;
                            }
                        }
                    }
                }
            }
            return resultsFound;
        }

        public CheckResultsData GetCheckResultsDataBuckling(CheckResultsData resData, CheckSetupData setup)
        {
            // Needs solver paths, a stability model with nodes and a result object. Otherwise
            // resData is returned unchanged.
            if (this.conItemFem != null && this.connItemPersitence != null && this.conItemFem.NasPaths != null && this.conItemFem.NasPaths.Any() && this.conItemFem.AnalysisModelStability != null && this.conItemFem.AnalysisModelStability.Nodes != null && this.conItemFem.AnalysisModelStability.Nodes.Any() && resData != null)
            {
                var calcCasesFiltered = this.conItemFem.GetCalcCases(setup);

                IConnectionSetup connectionSetup = this.connItemPersitence.ConnectionAnalysisSetup;
                this.SetCheckResultAnalysisBuckling(resData, calcCasesFiltered, connectionSetup);

            }
            return resData;
        }


        /// <summary>
        /// Bucklings is replaced on every call. Its keys run from 0 across all cases, so the second
        /// case's shapes follow on from the first case's.
        /// </summary>
        public void SetCheckResultAnalysisBuckling(CheckResultsData resData, IDictionary<int, ConnectionCalcCase> calcCasesFiltered, IConnectionSetup connectionSetup)
        {
            // For buckling only.
            IDictionary<int, string> nasPathsStability = ConnectionEditorAnalysis.GetNasPathStability(this.conItemFem.NasPaths, this.conItemFem.AnalysisModel.FileNameNoExt);

            resData.Bucklings = new Dictionary<int, BucklingCheckData>();
            ISolverStatus solverStatus;
            int key = 0;

            foreach (var calcCase in calcCasesFiltered)
            {
                string name = calcCase.Value.Name;
                int idLoadCase = calcCase.Key;

                bool isFirst = true;
                int shapeInx = 1;

                string nasPath = string.Empty;
                if (nasPathsStability.TryGetValue(idLoadCase, out nasPath))
                {
                    // Find des. file in nasPath.
                    this.conItemFem.AnalysisModelStability.Directory = Path.GetDirectoryName(nasPath);
                    if (this.conItemFem.AnalysisModelStability.SolverStatus(out solverStatus))
                    {
                        // The first load factor is dropped. Only positive factors after it become
                        // shapes, keeping their original position as Shape and a running ShapeInx.
                        IList<double> IListShapes = this.conItemFem.GetLoadFactors(conItemFem.AnalysisModelStability);
                        
                        if(IListShapes.Any())
                        {
                            IListShapes.RemoveAt(0);
                        }                            
                        
                        // For factors [1.0, -2.3, 4.5, 7.1]: after the first is dropped, 4.5
                        // becomes Shape 2 / ShapeInx 1 with the case name, and 7.1 becomes Shape 3
                        // / ShapeInx 2 without it.
                        for (int i = 0; i < IListShapes.Count; i++)
                        {
                            if (IListShapes[i] > 0)
                            {
                                BucklingCheckData buckCD = new BucklingCheckData();
                                if (isFirst == true)
                                {
                                    buckCD.LoadCase = name;
                                    isFirst = false;
                                }
                                buckCD.LoadCaseId = idLoadCase;
                                buckCD.BuckligLoadCoefficient = IListShapes[i];
                                buckCD.Shape = (i + 1);
                                buckCD.ShapeInx = shapeInx++;
                                resData.Bucklings.Add(key++, buckCD);
                            }
                        }

                        // If no remaining factor is positive, the first remaining factor is still
                        // reported once as shape 1, so the case is not left out.
                        if (shapeInx == 1 && IListShapes.Any())
                        {
                            BucklingCheckData buckCD = new BucklingCheckData();
                            buckCD.LoadCaseId = idLoadCase;
                            buckCD.LoadCase = name;
                            buckCD.Shape = 1;
                            buckCD.ShapeInx = 1;
                            buckCD.BuckligLoadCoefficient = IListShapes.First();
                            resData.Bucklings.Add(key++, buckCD);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns a caption for the first deformed part it finds, checking beam plates first, then
        /// parts, then welds. It returns an empty string when none is found.
        /// </summary>
        public string SingularParts(IAnalysisModel analysisModel)
        {
            // Displacements are read once with the current results settings and shared by every
            // deformation check below.
            var resultsReader = conItemFem.ResultManagerFEM.GetReader(TypeResults.Displacements);
            resultsReader.ResultSettings = conItemFem.ResultsData.ResultsSettings;

            IDictionary<int, IPoint3D> nodeDxyz = resultsReader.NodesDxyzConnection(analysisModel, null, 0);

            foreach (var beam in conItemModel.ConnectionModel.Beams)
            {
                foreach (var plate in beam.Value.Plates)
                {
                    if (CheckDispatcher.PlateDeformed(plate.Value.UniqueId, nodeDxyz, analysisModel))
                    {
                        return Resources.PartType_Beam + " - " + beam.Value.Name;
                    }
                }
            }

            foreach (var plate in conItemModel.ConnectionModel.Parts)
            {
                if (CheckDispatcher.PlateDeformed(plate.Value.UniqueId, nodeDxyz, analysisModel))
                {
                    return Resources.PartType_Plate + " - " + plate.Value.Name;
                }
            }
            IDictionary<int, IList<int>> nodeTreeRBE3 = AnalysisModelCreatorOperations.Rbe3Tree(analysisModel);

            foreach (var weldPair in conItemModel.ConnectionModel.Welds)
            {
                var weld = weldPair.Value;
                // Double welds are deformed if either their rear or front plate is. Other welds
                // check the single plate id chosen by the ET_ShearTensionCon flag, the same as in
                // MapCheckResWeldToStructDataWeld.
                if (weld != null && !weld.WeldType.HasFlag(WeldTypeCode.ET_Unknown))
                {
                    if (weld.WeldType.HasFlag(WeldTypeCode.ET_Double))
                    {
                        int rearWeldPlateId = AnalysisModelCreatorOperations.GetProperWeldPlateId(weld.UniqueId, true);
                        int frontWeldPlateId = AnalysisModelCreatorOperations.GetProperWeldPlateId(weld.UniqueId, false);

                        if (CheckDispatcher.WeldDeformed(rearWeldPlateId, nodeDxyz, nodeTreeRBE3, analysisModel) ||
                            CheckDispatcher.WeldDeformed(frontWeldPlateId, nodeDxyz, nodeTreeRBE3, analysisModel))
                        {
                            return Resources.WeldCaption + " - " + CheckDispatcher.WeldTitle(weld, this.conItemModel.ConnectionModel);
                        }
                    }
                    else
                    {
                        bool isPlate2Weld = weld.WeldType.HasFlag(WeldTypeCode.ET_ShearTensionCon);
                        int weldPlateId = AnalysisModelCreatorOperations.GetProperWeldPlateId(weld.UniqueId, isPlate2Weld);
                        if (CheckDispatcher.WeldDeformed(weldPlateId, nodeDxyz, nodeTreeRBE3, analysisModel))
                        {
                            return Resources.WeldCaption + " - " + CheckDispatcher.WeldTitle(weld, this.conItemModel.ConnectionModel);
                        }
                    }
                }
            }

            return string.Empty;

        }

        /// <summary>
        /// The SetCheckResultAnalysis
        /// Sets CheckResultsData.Analysis by <paramref name="calcCasesFiltered"/> and <paramref name="connectionSetup"/>
        /// </summary>
        /// <param name="calcCasesFiltered">The calcCasesFiltered<see cref="IDictionary{int, ConnectionCalcCase}"/></param>
        /// <param name="connectionSetup">The connectionSetup</param>
        public void SetCheckResultAnalysis(Dictionary<int, AnalysisCheckResData> analysis, IDictionary<int, ConnectionCalcCase> calcCasesFiltered, IConnectionSetup connectionSetup)
        {
            // Each null input logs a trace and returns without touching analysis.
            if (analysis == null)
            {
                ideaLogger.LogTrace("param analysis is null");
                return;
            }

            if (calcCasesFiltered == null)
            {
                ideaLogger.LogTrace("param calcCasesFiltered is null");
                return;
            }

            if (connectionSetup == null)
            {
                ideaLogger.LogTrace("param connectionSetup is null");
                return;
            }

            ISolverStatus solverStatus;
            foreach (var calcCase in calcCasesFiltered)
            {
                if (calcCase.Value != null)
                {
                    string name = calcCase.Value.Name;
                    int idLoadCase = calcCase.Key;

                    // In fatigue analyses the first filtered case is named as the reference case.
                    // The rest keep their own names.
                    if (connItemPersitence.DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.eFatigue && // For FATIGE
                        calcCase.Key == calcCasesFiltered.Keys.First())
                    {
                        name = Resources.Reference;
                    }

                    AnalysisCheckResData analysisCheckResData = new AnalysisCheckResData();
                    analysisCheckResData.Name = name;
                    analysisCheckResData.LoadCaseId = idLoadCase;
                    // An entry is added before the solver status is known, so a case with no
                    // solver path keeps a default entry with only name and id set.
                    analysis.Add(idLoadCase, analysisCheckResData);

                    string nasPath = string.Empty;
                    if (conItemFem.NasPaths.TryGetValue(idLoadCase, out nasPath))
                    {
                        this.conItemFem.AnalysisModel.Directory = Path.GetDirectoryName(nasPath);
                        if (this.conItemFem.AnalysisModel.SolverStatus(out solverStatus))
                        {
                            // A singular solution reports 0% applied load and a failed check. The
                            // message lists the first deformed part from SingularParts.
                            if (solverStatus.StopReason == StopReasonType.SingularityDetected)
                            {
                                analysisCheckResData.AppliedLoadPercentage = 0;
                                analysisCheckResData.CheckStatus = false;
                                analysisCheckResData.Message = Resources.Singularity;
                                analysisCheckResData.SingularityDetected = true;

                                string singularParts = this.SingularParts(conItemFem.AnalysisModel);
                                analysisCheckResData.Message = Resources.Singularity + ": " + singularParts;
                            }
                            else
                            {
                                // Defaults are set first. The load factor from the solver then
                                // replaces the percentage, and any value below 1 fails the check.
                                analysisCheckResData.AppliedLoadPercentage = 1;
                                analysisCheckResData.CriticalLoadCoeff = 0;
                                analysisCheckResData.CheckStatus = true;
                                analysisCheckResData.Message = string.Empty;
                                analysisCheckResData.SingularityDetected = false;

                                analysisCheckResData.AppliedLoadPercentage = conItemFem.GetLoadFactor(conItemFem.AnalysisModel);
                                if (analysisCheckResData.AppliedLoadPercentage < 1)
                                    analysisCheckResData.CheckStatus = false;

                                float[] reactions = null;
                                // When reactions are available, the message is replaced by the
                                // non-zero resultant components: forces on X, Y, Z and moments on
                                // Rx, Ry, Rz.
                                CheckDispatcher.ReactionResultant(this.conItemFem.AnalysisModel, ref reactions);
                                if (reactions != null)
                                {
                                    CI.Common.UnitConverters.ForceConverter FC = new CI.Common.UnitConverters.ForceConverter();
                                    CI.Common.UnitConverters.BendMomentConverter BMC = new CI.Common.UnitConverters.BendMomentConverter();

                                    string message = AddReaction("X", reactions[0], FC);
                                    message += AddReaction("Y", reactions[1], FC);
                                    message += AddReaction("Z", reactions[2], FC);
                                    message += AddReaction("Rx", reactions[3], BMC);
                                    message += AddReaction("Ry", reactions[4], BMC);
                                    message += AddReaction("Rz", reactions[5], BMC);
                                    analysisCheckResData.Message = message;
                                }
                            }
                        }
                        else
                        {
                            // A case whose results are not ready gets 0% and a failed check, with
                            // a message built from the solver status.
                            analysisCheckResData.AppliedLoadPercentage = 0;
                            analysisCheckResData.CheckStatus = false;
                            analysisCheckResData.Message = GetMessageSolver(solverStatus);
                            analysisCheckResData.SingularityDetected = false;
                        }
                    }
                }
                else
                {
                    ideaLogger.LogTrace("calcCase.Value is null");
                }
            }
        }

        /// <summary>
        /// The AddReaction
        /// </summary>
        /// <param name="caption">The caption<see cref="string"/></param>
        /// <param name="reaction">The reaction<see cref="double"/></param>
        /// <param name="fc">The fc<see cref="IValueConverter"/></param>
        /// <returns>The <see cref="string"/></returns>
        private string AddReaction(string caption, double reaction, IValueConverter fc)
        {
            // Components the extension method treats as equal to zero are left out. Others give
            // text like "X - value[unit]  ", with two trailing spaces as a separator.
            return !CI.Extension.IsEqual(reaction, 0, 10)
                ? string.Format("{0} - {1}[{2}]  ", caption, UnitConvert(reaction, fc), Sign(fc))
                : string.Empty;
        }

        /// <summary>
        /// The UnitConvert
        /// </summary>
        /// <param name="value">The value<see cref="double"/></param>
        /// <param name="unitConverter">The unitConverter<see cref="IValueConverter"/></param>
        /// <returns>The <see cref="string"/></returns>
        private string UnitConvert(double value, IValueConverter unitConverter)
        {
            // Without a running WPF Application the value text is empty. With one, the dispatcher
            // thread's culture is used for formatting.
            return Application.Current != null ? unitConverter.Convert(value, typeof(string), null, Application.Current.Dispatcher.Thread.CurrentCulture).ToString() : string.Empty;
        }

        /// <summary>
        /// The Sign
        /// </summary>
        /// <param name="unitConverter">The unitConverter<see cref="IValueConverter"/></param>
        /// <returns>The <see cref="string"/></returns>
        private string Sign(IValueConverter unitConverter)
        {
            if (Application.Current != null)
            {
                // The "htmlSign" parameter asks the converter for the unit symbol. A "-" result is
                // shown as no unit.
                string sign = unitConverter.Convert(1.0, typeof(string), "htmlSign", Application.Current.Dispatcher.Thread.CurrentCulture).ToString();
                if (sign == "-") sign = "";
                return sign;
            }
            return string.Empty;
        }

        private string GetMessageSolver(ISolverStatus solverStatus)
        {
            // Two specific message ids get resource texts. Any other id shows the solver's own
            // message.
            switch (solverStatus.MessageId)
            {
                case 110:
                    return Resources.SingularityModel;
                case 2010:
                    return Resources.CSDEFC;
                default:
                    return solverStatus.Message;
            }
        }

        /// <summary>
        /// Requests and gets nonconformities of the script execution context.
        /// </summary>
        public CheckResultsData GetCheckResultsDataNonconformity(CheckSetupData setup)
        {
            // Analysis-error issues that are ConNonconformityBase become failed summary entries
            // with the issue description as text.
            CheckResultsData checkResultsData = CheckResultsData.Default;

            foreach (var issue in this.scriptContext.NonConformityIssues.NonConformity)
            {
                if (ConnectionModelChecker.IsAnalysisError(issue))
                {
                    ConNonconformityBase conNonconformityIssue = issue as ConNonconformityBase;
                    if (conNonconformityIssue != null)
                    {
                        SummaryCheckResData issueData = new SummaryCheckResData()
                        {
                            Name = Resources.Analysis,
                            CheckStatus = false,
                            CheckValue = 0.0,
                            MsgContext = SummaryCheckResData.MessageContext.Analysis,
                            TxtMessage = conNonconformityIssue.Description,
                            Id = 0
                        };
                        checkResultsData.Nonconformity.Add(issueData);
                    }
                }
            }


            // no operations error and no analysis error
            if (ConnectionModelChecker.CheckAnalysisNonconformities(this.scriptContext.NonConformityIssues) && ConnectionModelChecker.CheckOperationsNonconformities(this.scriptContext.NonConformityIssues))
            {
                var calcCasesFiltered = this.conItemFem.GetCalcCases(setup);
                IConnectionSetup connectionSetup = this.connItemPersitence.ConnectionAnalysisSetup;
                SetCheckResultAnalysis(checkResultsData.Analysis, calcCasesFiltered, connectionSetup);
                CheckDispatcher.SetCheckResultSummary(checkResultsData, connectionSetup, this.connItemPersitence.DataWs.HeaderData, this.conItemModel.ConnectionModel);
            }

            return checkResultsData;
        }

        public IDictionary<int, IDictionary<int, float[]>> GetWeldForces()
        {
            // Always reads load case 1. The result is null when that case has no path or no solver
            // status.
            int idCase = 1;
            ISolverStatus solverStatus;
            string nasPath = string.Empty;
            if (this.conItemFem.NasPaths.TryGetValue(idCase, out nasPath))
            {
                this.conItemFem.AnalysisModel.Directory = Path.GetDirectoryName(nasPath);
                if (this.conItemFem.AnalysisModel.SolverStatus(out solverStatus))
                {
                    return this.ReadWeldForces(this.conItemFem.AnalysisModel, this.conItemModel.ConnectionModel);
                }
            }

            return null;

        }

        public IDictionary<int, IDictionary<int, float[]>> ReadWeldForces(IAnalysisModel analysisModel, IConnectionModel connectionModel)
        {
            // Reads weld forces in global coordinates into a new dictionary keyed by weld, then by
            // node, using the current results settings.
            var resultsReader = this.conItemFem.ResultManagerFEM.GetReader(TypeResults.WeldForces);
            resultsReader.ResultSettings = this.conItemFem.ResultsData.ResultsSettings;

            IDictionary<int, IDictionary<int, float[]>> weldCriteriaToReadId = new Dictionary<int, IDictionary<int, float[]>>();
            resultsReader.GetWeldValueGCS(analysisModel, weldCriteriaToReadId);
            return weldCriteriaToReadId;
        }

        public double[] GetGlobalWeldForces(IDictionary<int, IDictionary<int, float[]>> weldForces)
        {
            double[] globalForces = new double[3];
            // A node key is summed only once, even if several welds list it. Welds A {1:(1,0,0),
            // 2:(0,2,0)} and B {2:(0,2,0)} give (1,2,0).
            IList<int> readedWelds = new List<int>();//all weld forces are always set once
            foreach (var weld in this.conItemModel.ConnectionModel.Welds)
            {
                IDictionary<int, float[]> weldForce;
                if (weld.Value != null && weldForces.TryGetValue(weld.Value.UniqueId, out weldForce))
                {
                    foreach (var forceNode in weldForce)//every node
                    {
                        if (!readedWelds.Contains(forceNode.Key))
                        {
                            // Only the first three components of each node array are summed; any
                            // further entries are not used.
                            globalForces[0] += forceNode.Value[0];
                            globalForces[1] += forceNode.Value[1];
                            globalForces[2] += forceNode.Value[2];
                            readedWelds.Add(forceNode.Key);
                        }
                    }
                }
            }

            return globalForces;
        }
    }
}
