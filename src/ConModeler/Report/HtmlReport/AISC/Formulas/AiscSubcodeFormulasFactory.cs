/*
 * Chooses the formula generators and code reference resources that match the AISC subcode held in
 * the static CheckDispatcherExternal.AiscSubcode. GetFormulasGenerator maps AISC_10 and BRITISH to
 * LRFD classes and AISC_16 and EUROPEAN to ASD classes, and WeldFormulasAISC calls it in its
 * constructor. GetCodeRefString turns a reference key into text from one of two resource sets, and
 * ReportsFasadeAISC uses it for the reference column of the code setup table.
 */
using SyneLin.WsLibCssService;
using ConModeler.Report.HtmlReport.AISC.Formulas.Anchors;
using ConModeler.Report.HtmlReport.AISC.Formulas.Bolt;
using ConModeler.Report.HtmlReport.AISC.Formulas.Weld;
using ConModeler.Report.HtmlReport.AISC.Formulas.SlipResistantBolt;
using ConModeler.Report.HtmlReport.AISC.Formulas.ConcreteBlock;
using ConModeler.Report.HtmlReport.AISC.Formulas.BasePlateShear;
using ConModeler.ConnectionPlugIn;
using ConModeler.Report.HtmlReport.Resources.CodeReferences;

namespace ConModeler.Report.HtmlReport.AISC.Formulas
{
	public static class AiscSubcodeFormulasFactory
	{
		/// <summary>
		/// The class is picked by comparing typeof(T) with each generator interface. The double
		/// cast through object is needed because C# cannot convert a concrete class straight to an
		/// unconstrained T. An interface with no case under the current subcode, or a subcode with
		/// no case, falls through to default(T), which is null for these interface types.
		/// </summary>
		public static T GetFormulasGenerator<T>()
		{
			switch (CheckDispatcherExternal.AiscSubcode)
			{
				case AmericanSubcode.AISC_10:
				case AmericanSubcode.BRITISH:
					if (typeof(T) == typeof(IStandOffAnchorFormulasGeneratorAISC))
						return (T)(object)new StandOffAnchorFormulasLRFD();
					else if (typeof(T) == typeof(IBoltFormulasGeneratorAISC))
						return (T)(object)new BoltFormulasLRFD();
					else if (typeof(T) == typeof(ISlipResistantBoltFormulasGeneratorAISC))
						return (T)(object)new SlipResistantBoltFormulasLRFD();
					else if (typeof(T) == typeof(IWeldFormulasGeneratorAISC))
						return (T)(object)new WeldFormulasLRFD();
					else if (typeof(T) == typeof(ICrtBlockFormulasGeneratorAISC))
						return (T)(object)new CrtBlockFormulasLRFD();
					else if (typeof(T) == typeof(IBasePlateShearFormulasGeneratorAISC))
						return (T)(object)new BasePlateShearFormulasLRFD();
					else if (typeof(T) == typeof(IShearLugFormulasGeneratorAISC))
						return (T)(object)new ShearLugFormulasGeneratorLRFD();

					break;
				// This group has no IShearLugFormulasGeneratorAISC case, so under AISC_16 or
				// EUROPEAN that request returns default(T).
				case AmericanSubcode.AISC_16:
				case AmericanSubcode.EUROPEAN:
					if (typeof(T) == typeof(IStandOffAnchorFormulasGeneratorAISC))
						return (T)(object)new StandOffAnchorFormulasASD();
					else if (typeof(T) == typeof(IBoltFormulasGeneratorAISC))
						return (T)(object)new BoltFormulasASD();
					else if (typeof(T) == typeof(ISlipResistantBoltFormulasGeneratorAISC))
						return (T)(object)new SlipResistantBoltFormulasASD();
					else if (typeof(T) == typeof(IWeldFormulasGeneratorAISC))
						return (T)(object)new WeldFormulasASD();
					else if (typeof(T) == typeof(ICrtBlockFormulasGeneratorAISC))
						return (T)(object)new CrtBlockFormulasASD();
					else if (typeof(T) == typeof(IBasePlateShearFormulasGeneratorAISC))
						return (T)(object)new BasePlateShearFormulasASD();

					break;

			}
			return default(T);
		}

		/// <summary>
		/// Conversion of ConREF to text
		/// </summary>
		/// <returns>Reference string of code</returns>
		public static string GetCodeRefString(string codeRef)
		{
			// rm stays null for any subcode outside the four cases, and the method then returns an
			// empty string. AISC_10 and AISC_16 read the AISC16 resources, while BRITISH and
			// EUROPEAN read AISC10.
			System.Resources.ResourceManager rm = null;

			switch (CheckDispatcherExternal.AiscSubcode)
			{
				case AmericanSubcode.AISC_10:
				case AmericanSubcode.AISC_16:
					rm = AISC16.ResourceManager;
					break;
				case AmericanSubcode.BRITISH:
				case AmericanSubcode.EUROPEAN:
					rm = AISC10.ResourceManager;
					break;
			}

			if (rm == null)
				return string.Empty;
			return rm.GetString(codeRef);
		}
	}
}
