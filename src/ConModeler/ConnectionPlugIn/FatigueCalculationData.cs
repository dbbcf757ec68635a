/*
 * Groups the inputs of a fatigue check into settable properties: a helper, reference and actual
 * plate stresses, the connection model and section lines.
 */
using System.Collections.Generic;
using SyneLin.Connections.Model;
using PrideZa.ConnectionBasicTypes.Results;

namespace ConModeler.ConnectionPlugIn
{
	public class FatigueCalculationData
	{
		public FatigueHelper FatigueHelper { get; set; }

		/// <summary>
		/// Both stress maps share key and value types, but nothing here keeps their keys matched.
		/// </summary>
		public IDictionary<int, FatigueStressPlate> ReferenceFatigueStressNodes { get; set; }

		public IDictionary<int, FatigueStressPlate> ActualFatigueStressNodes { get; set; }

		public IConnectionModel ConnectionModel { get; set; }

		public IDictionary<int, IList<FatigueSectionLine>> SectionLines { get; set; }
	}
}
