using System.Collections.Generic;

namespace PrideZa.ConnectionBasicTypes.Check.Anchors.AnchorsCalculationTypes
{
	/// <summary>
	/// Defined which result are requested
	/// all results or partial results
	/// </summary>
	public interface IAnchorageViewFactory
	{
		/// <summary>
		/// Which results are requested based in a list of <see cref="IBaseCheckResData"/>
		/// </summary>
		IList<string> GetViewProperties(IEnumerable<IBaseCheckResData> results);
	}
}
