using System.Collections.Generic;

namespace PrideZa.PropertyGrid.Core
{
	internal partial class Reducer
	{
		/// <summary>
		/// The same objects, by reference, in the same order.
		/// </summary>
		private static bool AreObjectsEqual(IReadOnlyList<object> current, IReadOnlyList<object> selected)
		{
			if (current.Count != selected.Count)
				return false;
			for (int i = 0; i < current.Count; i++)
			{
				if (!ReferenceEquals(current[i], selected[i]))
					return false;
			}

			return true;
		}
	}
}
