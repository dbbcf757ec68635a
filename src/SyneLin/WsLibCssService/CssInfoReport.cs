/*
 * Builds an HTML info report for one cross-section item. CreateHtml rebuilds the cross-section
 * from the item, the report data and the item's parameters. It fills a protocol model in the
 * output directory with that section, applies settings derived from this report and the section,
 * and runs the protocol. It then assembles the text: a culture-formatted heading, protocol section
 * 3 between two resource strings, and a footer.
 */
using System.Globalization;
using System.Linq;
using System.Text;
using CI.StructModel.Libraries.CrossSection;
using CI.StructModel.Libraries.Material;
using SyneLin.Common;
using SyneLin.WsLib.WsLibBase;
using SyneLin.GcssModeler;
using Singletons;

namespace SyneLin.WsLibCssService
{
	public class CssInfoReport : WsReport<InfoReportData>
	{
		private IUnitsProvider myUnitsProvider;

		private ICssItem myItem;

		/// <summary>
		/// Used only to format the heading resource string in CreateHtml.
		/// </summary>
		private CultureInfo myRequiredCulture;

		public CssInfoReport(IUnitsProvider units, ICssItem item, CultureInfo culture)
			: base()
		{
			this.myUnitsProvider = units;
			this.myItem = item;
			this.myRequiredCulture = culture;
		}

		protected override string CreateHtml(string outputDir, InfoReportData data)
		{
			ICrossSection referencedCrossSection = CrossSectionBuilder.Build(this.myItem, SingletonHolder0236.ExtractItems(data), SentinelSlot124.GetParameters(this.myItem), null, 1);
			ProtocolModel protocol = Holder129.CreateProtocolModel(outputDir);
			SingletonHolder934.Populate(protocol, SingletonHolder13614.ToModelData(referencedCrossSection));
			ReportSettings reportSettings = SingletonHolder0916.CreateSettings();
			InstanceHolder0406.Apply(reportSettings, SelfHolder1342.Provide(this, referencedCrossSection));
			// Runs after the settings are applied and before section 3 of the protocol is written
			// into the text.
			Holder1092.Run(protocol, reportSettings);
			StringBuilder stringBuilder = SelfHolder055.CreateBuilder();
			Holder1174.AppendText(stringBuilder, InstanceHolder0496.NewLine());
			Holder1174.AppendText(stringBuilder, InstanceHolder1324.Format(ResourceIds.GetResourceName(3301), this.myRequiredCulture, null));
			SingletonHolder1396.AppendLine(stringBuilder, ResourceIds.GetResourceName(84));
			Vale.WriteSection(3, protocol, stringBuilder);
			SingletonHolder1396.AppendLine(stringBuilder, ResourceIds.GetResourceName(97));
			Holder1174.AppendText(stringBuilder, FooterProvider.Footer());
			return SingletonHolder12019.ToHtml(stringBuilder);
		}

		/// <summary>
		/// True only when the section and its component list exist and every component's material
		/// is IMatConcrete. An empty component list yields true, because Any finds no non-concrete
		/// component. A null section or a null list yields false.
		/// </summary>
		private bool ShowSimpleCharacteristicsTable(ICrossSection css)
		{
			if (css != null && SingletonHolder132.GetComponents(css) != null)
			{
				return !InstanceHolder0053.AsEnumerable(SingletonHolder132.GetComponents(css)).Any((ICssComponent c) => !(SingletonHolder35.GetMaterial(c) is IMatConcrete));
			}
			return false;
		}
	}
}
