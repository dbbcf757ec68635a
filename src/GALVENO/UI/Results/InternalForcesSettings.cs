/*
 * Groups the options for drawing one internal-force result component.
 */
using System;

namespace GALVENO.UI.Results
{
	public class InternalForcesSettings : ICloneable
	{
		public GALVENO.Results.InternalForces1D Component { get; set; }
		public GALVENO.Results.InternalForceDirection Direction { get; set; }
		public GALVENO.Results.LabelType DrawnLabel { get; set; }
		public double Offset { get; set; }
		public GALVENO.Results.CheckResultsSettings Range { get; set; }
		public double Scale { get; set; }
		public bool ToDraw { get; set; }
        public CI.DataModel.IModelItem SelectedLoad { get; set; }

        /// <summary>
        /// Shallow copy: the clone shares the SelectedLoad object and any other reference-typed
        /// values with the original.
        /// </summary>
        public object Clone()
		{
			return MemberwiseClone();
		}
	}
}
