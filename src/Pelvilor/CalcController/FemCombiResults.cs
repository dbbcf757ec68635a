/*
 * Collects bay result groups in a readonly list created at construction, so Data is never null;
 * Add appends to it.
 */
namespace Pelvilor.CalcController
{
	using System.Collections.Generic;
	using System.Runtime.Serialization;

	[KnownType(typeof(FemBaysResults))]
	public class FemCombiResults: IFemCombiResults
	{
		private readonly IList<IFemBaysResults> _data = new List<IFemBaysResults>();

		public IList<IFemBaysResults> Data => this._data;
		public void Add(IFemBaysResults item) => this._data.Add(item);
	}
}
