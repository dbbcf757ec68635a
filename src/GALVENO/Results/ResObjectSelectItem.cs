/*
 * Pairs a selected model item with its solver index, result index, element id and element length.
 * The constructor stores the item and zeroes the length, and both getters read straight from
 * ModelItem.
 */
using System.Diagnostics;
using CI.DataModel;


namespace GALVENO.Results
{
    [DebuggerDisplay("{MasterItem.GetType()}, {MasterItem.Id}, ModelItem.Id {ModelItem.Id}, InxInSolver {InxInSolver}, ElemId {ElemId}")]
    public class ResObjectSelectItem
	{
		
		public IModelItem ModelItem { get; set; }

		public IModelItem MasterItem { get; set; }				

		public int InxInSolver { get; set; }
		public int InxRes { get; set; }
		public double LengthElem { get; set; }	
		public int ElemId { get; set; }

		public ResObjectSelectItem(IModelItem idObj)
		{
			ModelItem = idObj;
			LengthElem = 0;
		}
		/// <summary>
		/// Dereferences ModelItem, so it throws if that property has been set to null since
		/// construction.
		/// </summary>
		public int GetIdObj()
		{
			return ModelItem.Id;
		}
		public System.Type GetTypeObj()
		{
			return ModelItem.GetType();
		}
        public int IdPhysicalType1D { get; set; }
    }
}
