/*
 * Contract for an anchorage calculation that runs resistance checks through a supplied calculator
 * and holds an anchor check result context.
 */
using PrideZa.ConnectionBasicTypes.Check;
using PrideZa.ConnectionBasicTypes.Check.Anchors;
using System.Collections.Generic;

namespace PrideZa.ConnectionBasicTypes
{
	public interface IAnchorageCalculation
	{
		void ExecuteResistanceChecks(IAnchorCalculator calculator);
		public IList<string> GetViewProperties();
		IAnchorCheckResData CalculationContext { get; set; }
	}
}
