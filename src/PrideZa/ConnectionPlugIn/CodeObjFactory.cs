/*
 * Picks a set of design-code specific report helpers from a CodeType and hands them out behind the
 * ICodeObjFactory interface. CodeObjFactory picks one inner factory in its constructor and passes
 * calls on to it. It adds unit-converter setup and generator initialisation to
 * GetFormulasGenerator, and it builds anchorage reinforcement reference text from the inner
 * factory's resource manager. Each inner factory maps connection output types to new formula
 * generators that carry its CodeType, and supplies a check results report, detailing code
 * references, a resource manager and a concrete block support area calculator. The inner factories
 * build new objects on each call, and the only shared state touched is the static
 * FormulasGenerator.UnitConverterWrapper, which is replaced on each GetFormulasGenerator call.
 */
using System;
using System.Text;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Check.Formulas;
using PrideZa.ConnectionBasicTypes.Data;
using ConModeler.Report.HtmlReport;
using ConModeler.Report.HtmlReport.AISC.Formulas;
using ConModeler.Report.HtmlReport.AISC.Formulas.Anchors;
using ConModeler.Report.HtmlReport.AISC.Formulas.Bolt;
using ConModeler.Report.HtmlReport.AISC.Formulas.Weld;
using ConModeler.Report.HtmlReport.AISC.Formulas.ConcreteBlock;
using ConModeler.Report.HtmlReport.AISC.Formulas.BasePlateShear;
using ConModeler.Report.HtmlReport.AISC.Formulas.SlipResistantBolt;
using ConModeler.Report.HtmlReport.AUS;
using ConModeler.Report.HtmlReport.Common.FormulaHelpers;
using ConModeler.Report.HtmlReport.CAN;
using ConModeler.Report.HtmlReport.CHN;
using ConModeler.Report.HtmlReport.CHN.Formulas;
using ConModeler.Report.HtmlReport.HK;
using ConModeler.Report.HtmlReport.IS;
using ConModeler.Report.HtmlReport.IS.Formulas;
using ConModeler.Report.HtmlReport.Resources;
using ConModeler.Report.HtmlReport.SNIP;
using SyneLin.WsLibCssService;
using SyneLin.ConnectionCalculator.CrtBlockSupportAreas.CrtBlockSupportAreaCalculators;
using ConModeler.Report.HtmlReport.AISC;
using System.Resources;
using System.Reflection;
using SyneLin.ConnectionCalculator.CrtBlockSupportAreas;

namespace PrideZa.ConnectionPlugIn
{
	public class CodeObjFactory : ICodeObjFactory
	{
        /// <summary>
        /// Chosen once in the constructor and never replaced; every public member reaches it, most
        /// by plain forwarding.
        /// </summary>
        private readonly ICodeObjFactory codeFactory; 

		public CodeObjFactory(CodeType currentCode)
		{
			// currentCode is passed by ref, so the switch below uses whatever value
			// GetDebugCodeType leaves in it, which may differ from the caller's argument.
			DebugTestManager.GetDebugCodeType(ref currentCode);
			switch (currentCode)
			{
				// Each case builds a fresh inner factory, which lives as long as this
				// CodeObjFactory.
				case CodeType.AmericanAssociation: codeFactory = new CodeObjFactoryAISC(); break;
				case CodeType.CanadianAssociation: codeFactory = new CodeObjFactoryCAN(); break;
				case CodeType.AustralianAssociation: codeFactory = new CodeObjFactoryAUS(); break;
				// The South African code is served by the SNIP factory, whose generators carry
				// SouthAfricanAssociation.
				case CodeType.SouthAfricanAssociation: codeFactory = new CodeObjFactorySNIP(); break;
				case CodeType.ChineseAssociation: codeFactory = new CodeObjFactoryCHN(); break;
				case CodeType.IndianAssociation: codeFactory = new CodeObjFactoryIND(); break;
				case CodeType.HongKongAssociation:
					codeFactory = new CodeObjFactoryHK();
					break;
				// None and any unlisted code both fall back to the EN factory, so the generators
				// it returns carry EuropeanAssociation, not the code passed in.
				case CodeType.None:
					codeFactory = new CodeObjFactoryEN();
					break;
				default:
					codeFactory = new CodeObjFactoryEN();
					break;
			}
		}

        public ICodeDependentReport CreateCheckResultsReport()
        {
            return codeFactory.CreateCheckResultsReport();
        }

        public string GetDetailingCodeReference(ConnectorType connectorType)
        {
            return codeFactory.GetDetailingCodeReference(connectorType);
        }

        /// <summary>
        /// The inner factory has already set CodeType on the generator before the two calls below
        /// run. A connection type the code has no generator for gives null, and the report writes
        /// no formulas for it.
        /// </summary>
        public FormulasGenerator GetFormulasGenerator(ConnOutputType connType)
        {
            FormulasGenerator objCodeFormula = codeFactory.GetFormulasGenerator(connType);
            // UnitConverterWrapper is static, so this replaces the converter shared by all
            // generators, and it does so even when the inner factory returned null.
            FormulasGenerator.UnitConverterWrapper = new UnitConverterWrapper();
            objCodeFormula?.GetCurrentObjCodeType();
            objCodeFormula?.InitializeFormulaUnitStr();
            return objCodeFormula;
        }

        public ISupportingAreaCalculator GetCrtBlockSupportAreaCalculator()
        {
            return codeFactory.GetCrtBlockSupportAreaCalculator();
        }

        /// <summary>
        /// Goes to the inner factory, which builds a new ResourceManager each call, except the HK
        /// factory, which throws.
        /// </summary>
        public ResourceManager GetResourceManager()
        {
            return codeFactory.GetResourceManager();
        }

        /// <summary>
        /// Looks up reference text in the selected code's resources; with the HK factory,
        /// GetResourceManager throws NotSupportedException, so this method throws too.
        /// </summary>
        public string GetAnchorageSupplementaryReinforcementCodeReferences(ConeBreakoutCheckType coneBreakoutCheckType)
        {
            ResourceManager resourceManager = GetResourceManager();
            switch (coneBreakoutCheckType)
            {
                case ConeBreakoutCheckType.Shear:
                    return resourceManager.GetString("AnchorageSupplementReinforcementShear");
                case ConeBreakoutCheckType.Tension:
                    return resourceManager.GetString("AnchorageSupplementReinforcementTension");
                case ConeBreakoutCheckType.Combination:
                    // Combination puts the tension text first and the shear text second, with a
                    // semicolon and a space between them.
                    return resourceManager.GetString("AnchorageSupplementReinforcementTension") + "; " + resourceManager.GetString("AnchorageSupplementReinforcementShear");
                default:
                    // Any other check type gives an empty string rather than an exception.
                    return string.Empty;
            }
        }
    }

    /// <summary>
    /// Factory for the American code; it is the only one whose resource set depends on the global
    /// AiscSubcode and whose detailing references come from AiscSubcodeFormulasFactory.
    /// </summary>
    public class CodeObjFactoryAISC : ICodeObjFactory
    {

		public CodeObjFactoryAISC()
		{
		}
		
		/// <summary>
		/// Steel and concrete anchor types share one generator class; any type without a case
		/// leaves the result null.
		/// </summary>
		public FormulasGenerator GetFormulasGenerator(ConnOutputType connType)
        {
			FormulasGenerator formulasGenerator = null;
            switch (connType)
            {
				case ConnOutputType.Bolt:
					formulasGenerator = new BoltFormulasAISC();
					break;
				case ConnOutputType.SlipResistantBolt:
					formulasGenerator = new SlipResistantBoltFormulasAISC();
					break;
				case ConnOutputType.PossibleAnchorSteel:
				case ConnOutputType.PossibleAnchorConcrete:
					formulasGenerator = new AnchorFormulasAISC();
					break;
				case ConnOutputType.Weld:
					formulasGenerator = new WeldFormulasAISC();
					break;
				// CrtShear maps to the AISC concrete block generator;
				// GetCrtBlockSupportAreaCalculator below supplies the AISC support area
				// calculator.
				case ConnOutputType.CrtShear:
					formulasGenerator = new CrtBlockFormulasAISC();
					break;
				case ConnOutputType.BasePlateInShear:
					formulasGenerator = new BasePlateShearFormulasAISC();
					break;
            }
			// CodeType is set only on a created generator; a null result passes through untouched.
			formulasGenerator?.CodeType = CodeType.AmericanAssociation;
			return formulasGenerator;
		}

		/// <summary>
		/// Wraps a new AISC facade in the shared CheckResultsReport type, the pattern every factory
		/// but EN follows.
		/// </summary>
		public ICodeDependentReport CreateCheckResultsReport()
		{
			return new CheckResultsReport(new ReportsFasadeAISC());
		}

		public string GetDetailingCodeReference(ConnectorType connectorType)
		{
			switch (connectorType)
			{
				// The key names are resolved by AiscSubcodeFormulasFactory; any connector type
				// other than bolt, anchor or weld gives an empty string.
				case ConnectorType.Bolt: return AiscSubcodeFormulasFactory.GetCodeRefString("BoltDetailing");
				case ConnectorType.Anchor: return AiscSubcodeFormulasFactory.GetCodeRefString("AnchorDetailing");
				case ConnectorType.Weld: return AiscSubcodeFormulasFactory.GetCodeRefString("WeldDetailing");
				default: return string.Empty;
			}
		}

		public ISupportingAreaCalculator GetCrtBlockSupportAreaCalculator()
		{
			return new CrtBlockSupportAreaCalculatorAISC();
		}

		public ResourceManager GetResourceManager()
		{
			// AiscSubcode is read on every call and a new ResourceManager is built each time, so a
			// subcode change takes effect at the next call.
			var subcode = ConModeler.ConnectionPlugIn.CheckDispatcherExternal.AiscSubcode;
			// Both 360-10 subcodes use the AISC10 resource set; the 360-16 subcodes and any other
			// value use AISC16.
			switch (subcode)
			{				
				case AmericanSubcode.AISC_WSD_360_10:
				case AmericanSubcode.AISC_ASD_360_10:
					return new ResourceManager("ConModeler.Report.HtmlReport.Resources.CodeReferences.AISC10", Assembly.GetExecutingAssembly());

				case AmericanSubcode.AISC_LRFD_360_16:
				case AmericanSubcode.AISC_ASD_360_16:
				default:
					return new ResourceManager("ConModeler.Report.HtmlReport.Resources.CodeReferences.AISC16", Assembly.GetExecutingAssembly());
			}			
		}
	}

	/// <summary>
	/// Factory for the Australian code; slip-resistant bolts use the pre-bolt generator, and bolts
	/// and anchors share one detailing reference.
	/// </summary>
	public class CodeObjFactoryAUS : ICodeObjFactory
	{        
        public CodeObjFactoryAUS()
		{
		}
		
		public FormulasGenerator GetFormulasGenerator(ConnOutputType connType)
        {
			FormulasGenerator formulasGenerator = null;
			switch (connType)
			{
				case ConnOutputType.Bolt:
					formulasGenerator = new BoltFormulasAUS();
					break;
				case ConnOutputType.SlipResistantBolt:
					formulasGenerator = new PreBoltFormulasAUS();
					break;
				case ConnOutputType.PossibleAnchorSteel:
				case ConnOutputType.PossibleAnchorConcrete:
					formulasGenerator = new AnchorFormulasAUS();
					break;
				case ConnOutputType.Weld:
					formulasGenerator = new WeldFormulasAUS();
					break;
				// Every output type that has a case in the AISC factory has one here too, with
				// CrtShear going to the concrete block generator.
				case ConnOutputType.CrtShear:
					formulasGenerator = new ConcreteBlockFormulasAUS();
					break;
				case ConnOutputType.BasePlateInShear:
					formulasGenerator = new BasePlateShearFormulasAUS();
					break;
			}
			formulasGenerator?.CodeType = CodeType.AustralianAssociation;
			return formulasGenerator;
		}

		public ICodeDependentReport CreateCheckResultsReport()
		{
			return new CheckResultsReport(new ReportsFasadeAUS());
		}

		public string GetDetailingCodeReference(ConnectorType connectorType)
		{
			switch (connectorType)
			{
				case ConnectorType.Bolt:
				case ConnectorType.Anchor:
					return ConModeler.Report.HtmlReport.Resources.CodeReferences.AUS.BoltAnchorDetailing;
				case ConnectorType.Weld:
					return ConModeler.Report.HtmlReport.Resources.CodeReferences.AUS.WeldDetailing;
				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// Resources come from the executing assembly under the AUS base name, with a new manager
		/// built on each call.
		/// </summary>
		public ResourceManager GetResourceManager()
		{
			return new ResourceManager("ConModeler.Report.HtmlReport.Resources.CodeReferences.AUS", Assembly.GetExecutingAssembly());
		}

		public ISupportingAreaCalculator GetCrtBlockSupportAreaCalculator()
		{
			return new CrtBlockSupportAreaCalculatorAUS();
		}
	}

	/// <summary>
	/// Factory for the Canadian code; its detailing references and resource set use the CISC name.
	/// </summary>
	public class CodeObjFactoryCAN : ICodeObjFactory
	{        
        public CodeObjFactoryCAN()
		{
		}
		
		public FormulasGenerator GetFormulasGenerator(ConnOutputType connType)
        {
			FormulasGenerator formulasGenerator = null;
			switch (connType)
			{
				case ConnOutputType.Bolt:
					formulasGenerator = new BoltFormulasCAN();
					break;
				case ConnOutputType.SlipResistantBolt:
					formulasGenerator = new PreBoltFormulasCAN();
					break;
				case ConnOutputType.PossibleAnchorSteel:
				case ConnOutputType.PossibleAnchorConcrete:
					formulasGenerator = new AnchorFormulasCAN();
					break;
				case ConnOutputType.Weld:
					formulasGenerator = new WeldFormulasCAN();
					break;
				case ConnOutputType.CrtShear:
					formulasGenerator = new ConcreteBlockFormulasCAN();
					break;
				case ConnOutputType.BasePlateInShear:
					formulasGenerator = new BasePlateShearFormulasCAN();
					break;
			}
			formulasGenerator?.CodeType = CodeType.CanadianAssociation;
			return formulasGenerator;
		}

		public ICodeDependentReport CreateCheckResultsReport()
		{
			return new CheckResultsReport(new ReportsFasadeCAN());
		}

		public string GetDetailingCodeReference(ConnectorType connectorType)
		{
			switch (connectorType)
			{
				case ConnectorType.Bolt:
				case ConnectorType.Anchor:
					return ConModeler.Report.HtmlReport.Resources.CodeReferences.CISC.BoltAnchorDetailing;
				case ConnectorType.Weld:
					return ConModeler.Report.HtmlReport.Resources.CodeReferences.CISC.WeldDetailing;
				default:
					return string.Empty;
			}
		}

		public ResourceManager GetResourceManager()
		{
			return new ResourceManager("ConModeler.Report.HtmlReport.Resources.CodeReferences.CISC", Assembly.GetExecutingAssembly());
		}

		public ISupportingAreaCalculator GetCrtBlockSupportAreaCalculator()
		{
			return new CrtBlockSupportAreaCalculatorCAN();
		}
	}

	/// <summary>
	/// Factory for the Chinese code; it has no BasePlateInShear case, so that type gives null, and
	/// anchors get AnchorFormulasNotCalculatedInfo instead of code-specific formulas.
	/// </summary>
	public class CodeObjFactoryCHN : ICodeObjFactory
	{        
        public CodeObjFactoryCHN()
		{

		}

		public FormulasGenerator GetFormulasGenerator(ConnOutputType connType)
        {
			FormulasGenerator formulasGenerator = null;
			switch (connType)
			{
				case ConnOutputType.Bolt:
					formulasGenerator = new BoltFormulasCHN();
					break;
				case ConnOutputType.SlipResistantBolt:
					formulasGenerator = new PreBoltFormulasCHN();
					break;
				case ConnOutputType.PossibleAnchorSteel:
				case ConnOutputType.PossibleAnchorConcrete:
					formulasGenerator = new AnchorFormulasNotCalculatedInfo();
					break;
				case ConnOutputType.Weld:
					formulasGenerator = new WeldFormulasCHN();
					break;
				case ConnOutputType.CrtShear:
					formulasGenerator = new ConcreteBlockFormulasCHN();
					break;
			}
			formulasGenerator?.CodeType = CodeType.ChineseAssociation;
			return formulasGenerator;
		}

		public ICodeDependentReport CreateCheckResultsReport()
		{
			return new CheckResultsReport(new ReportsFasadeCHN());
		}

		public string GetDetailingCodeReference(ConnectorType connectorType)
		{
			switch (connectorType)
			{
				case ConnectorType.Bolt:
				case ConnectorType.Anchor:
					return ConModeler.Report.HtmlReport.Resources.CodeReferences.CHN.BoltAnchorDetailing;
				case ConnectorType.Weld:
					return ConModeler.Report.HtmlReport.Resources.CodeReferences.CHN.WeldDetailing;
				default:
					return string.Empty;
			}
		}

		public ResourceManager GetResourceManager()
		{
			return new ResourceManager("ConModeler.Report.HtmlReport.Resources.CodeReferences.CHN", Assembly.GetExecutingAssembly());
		}

		public ISupportingAreaCalculator GetCrtBlockSupportAreaCalculator()
		{
			return new CrtBlockSupportAreaCalculatorCHN();
		}
	}

	/// <summary>
	/// Fallback factory for None and unlisted codes. Only the anchor connection types produce a
	/// generator here; the others give null, as every factory does for a type it has no case for.
	/// </summary>
	public class CodeObjFactoryEN : ICodeObjFactory
	{
		public FormulasGenerator GetFormulasGenerator(ConnOutputType connType)
		{
			FormulasGenerator formulasGenerator = null;
			switch (connType)
			{
				case ConnOutputType.PossibleAnchorSteel:
				case ConnOutputType.PossibleAnchorConcrete:
					formulasGenerator = new ConModeler.Report.HtmlReport.EN.AnchorFormulasEN();
					break;
				default:
					break;
			}
			// By default the code unknown/EN;
			formulasGenerator?.CodeType = CodeType.EuropeanAssociation;
			return formulasGenerator;
		}

		public ICodeDependentReport CreateCheckResultsReport()
		{
			// Unlike the other factories, this report is built directly rather than as a
			// CheckResultsReport wrapping a facade.
			return new ConModeler.Report.HtmlReport.EN.CheckResultsReportEN();
		}

		/// <summary>
		/// Weld has no case here, so it and every other type besides bolt and anchor give an empty
		/// string.
		/// </summary>
		public string GetDetailingCodeReference(ConnectorType connectorType)
		{			
			switch (connectorType)
			{
				case ConnectorType.Bolt:
				case ConnectorType.Anchor:
					return ConModeler.Report.HtmlReport.Resources.CodeReferences.EN.BoltAnchorDetailing;					
				default:
					return string.Empty;
			}
		}

		public ResourceManager GetResourceManager()
		{
            return new ResourceManager("ConModeler.Report.HtmlReport.Resources.CodeReferences.EN", Assembly.GetExecutingAssembly());
        }

		/// <summary>
		/// Implemented explicitly, so it can be reached only through an ICodeObjFactory reference,
		/// which is how CodeObjFactory holds it.
		/// </summary>
		ISupportingAreaCalculator ICodeObjFactory.GetCrtBlockSupportAreaCalculator()
		{
			return new CrtBlockSupportAreaCalculatorEN();
		}
	}

	/// <summary>
	/// Factory for the Hong Kong code; anchors get AnchorFormulasNotCalculatedInfo, and
	/// BasePlateInShear has no case, so it gives null.
	/// </summary>
	public class CodeObjFactoryHK : ICodeObjFactory
	{
		public CodeObjFactoryHK()
		{
			
		}

		public FormulasGenerator GetFormulasGenerator(ConnOutputType connType)
		{
			FormulasGenerator formulasGenerator = null;
			switch (connType)
			{
				case ConnOutputType.Bolt:
					formulasGenerator = new ConModeler.Report.HtmlReport.HK.Formulas.BoltFormulasHK();
					break;
				case ConnOutputType.SlipResistantBolt:
					formulasGenerator = new ConModeler.Report.HtmlReport.HK.Formulas.PreBoltFormulasHK();
					break;
				case ConnOutputType.PossibleAnchorSteel:
				case ConnOutputType.PossibleAnchorConcrete:
					formulasGenerator = new AnchorFormulasNotCalculatedInfo();
					break;
				case ConnOutputType.Weld:
					formulasGenerator = new ConModeler.Report.HtmlReport.HK.Formulas.WeldFormulasHK();
					break;
				case ConnOutputType.CrtShear:
					formulasGenerator = new ConModeler.Report.HtmlReport.HK.Formulas.ConcreteBlockFormulasHK();
					break;
			}
			formulasGenerator?.CodeType = CodeType.HongKongAssociation;
			return formulasGenerator;
		}

		public ICodeDependentReport CreateCheckResultsReport()
		{
			return new CheckResultsReport(new ReportsFasadeHK());
		}

		/// <summary>
		/// Returns an empty string for every connector type.
		/// </summary>
		public string GetDetailingCodeReference(ConnectorType connectorType)
		{
			return string.Empty;
		}

		public ISupportingAreaCalculator GetCrtBlockSupportAreaCalculator()
		{
			return new CrtBlockSupportAreaCalculatorHK();
		}

		/// <summary>
		/// Always throws, so any path that needs this code's resources, such as the anchorage
		/// reference lookup in CodeObjFactory, fails when HK is selected.
		/// </summary>
		public ResourceManager GetResourceManager()
		{
			throw new NotSupportedException();
		}
	}

	/// <summary>
	/// Factory for the Indian code, backed by the IS generators and resources; anchors get
	/// AnchorFormulasNotCalculatedInfo, and BasePlateInShear gives null.
	/// </summary>
	public class CodeObjFactoryIND : ICodeObjFactory
	{
		public CodeObjFactoryIND()
		{

		}

		public FormulasGenerator GetFormulasGenerator(ConnOutputType connType)
		{
			FormulasGenerator formulasGenerator = null;
			switch (connType)
			{
				case ConnOutputType.Bolt:
					formulasGenerator = new BoltFormulasIS();
					break;
				case ConnOutputType.SlipResistantBolt:
					formulasGenerator = new PreBoltFormulasIS();
					break;
				case ConnOutputType.PossibleAnchorSteel:
				case ConnOutputType.PossibleAnchorConcrete:
					formulasGenerator = new AnchorFormulasNotCalculatedInfo();
					break;
				case ConnOutputType.Weld:
					formulasGenerator = new WeldFormulasIS();
					break;
				case ConnOutputType.CrtShear:
					formulasGenerator = new ConcreteBlockFormulasIS();
					break;
			}
			formulasGenerator?.CodeType = CodeType.IndianAssociation;
			return formulasGenerator;
		}

		public ICodeDependentReport CreateCheckResultsReport()
		{
			return new CheckResultsReport(new ReportsFasadeIS());
		}

		public string GetDetailingCodeReference(ConnectorType connectorType)
		{
			switch (connectorType)
			{
				case ConnectorType.Bolt:
				case ConnectorType.Anchor:
					return ConModeler.Report.HtmlReport.Resources.CodeReferences.IS.BoltAnchorDetailing;
				case ConnectorType.Weld:
					return ConModeler.Report.HtmlReport.Resources.CodeReferences.IS.WeldDetailing;
				default:
					return string.Empty;
			}
		}

		public ResourceManager GetResourceManager()
		{
			return new ResourceManager("ConModeler.Report.HtmlReport.Resources.CodeReferences.IS", Assembly.GetExecutingAssembly());
		}

		public ISupportingAreaCalculator GetCrtBlockSupportAreaCalculator()
		{
			return new CrtBlockSupportAreaCalculatorIS();
		}
	}

	/// <summary>
	/// Factory used for SouthAfricanAssociation, backed by the SNIP generators and resources; it
	/// covers the same output types as the AISC factory.
	/// </summary>
	public class CodeObjFactorySNIP : ICodeObjFactory
	{
		public CodeObjFactorySNIP()
		{
		}
		

		public FormulasGenerator GetFormulasGenerator(ConnOutputType connType)
		{
			FormulasGenerator formulasGenerator = null;
			switch (connType)
			{
				case ConnOutputType.Bolt:
					formulasGenerator = new BoltFormulasSNIP();
					break;
				case ConnOutputType.SlipResistantBolt:
					formulasGenerator = new PreBoltFormulasSNIP();
					break;
				case ConnOutputType.PossibleAnchorSteel:
				case ConnOutputType.PossibleAnchorConcrete:
					formulasGenerator = new AnchorFormulasSNIP();
					break;
				case ConnOutputType.Weld:
					formulasGenerator = new WeldFormulasSNIP();
					break;
				case ConnOutputType.CrtShear:
					formulasGenerator = new ConcreteBlockFormulasSNIP();
					break;
				case ConnOutputType.BasePlateInShear:
					formulasGenerator = new BasePlateShearFormulasSNIP();
					break;
			}
			formulasGenerator?.CodeType = CodeType.SouthAfricanAssociation;
			return formulasGenerator;
		}

		public ICodeDependentReport CreateCheckResultsReport()
		{
			return new CheckResultsReport(new ReportsFasadeSNIP());
		}

		public string GetDetailingCodeReference(ConnectorType connectorType)
		{
			switch (connectorType)
			{
				case ConnectorType.Bolt:
				case ConnectorType.Anchor:
					return ConModeler.Report.HtmlReport.Resources.CodeReferences.SNIP.BoltAnchorDetailing;
				case ConnectorType.Weld:
					return ConModeler.Report.HtmlReport.Resources.CodeReferences.SNIP.WeldDetailing;
				default:
					return string.Empty;
			}
		}

		public ISupportingAreaCalculator GetCrtBlockSupportAreaCalculator()
		{
			return new CrtBlockSupportAreaCalculatorSNIP();
		}

		public ResourceManager GetResourceManager()
		{
			return new ResourceManager("ConModeler.Report.HtmlReport.Resources.CodeReferences.SNIP", Assembly.GetExecutingAssembly());
		}
	}

}
