/*
 * Bundles one plate with the fastener grids that pass through it and optional temperature data
 * into a model item that presenters can draw.
 */
using CI.DataModel;
using SyneLin.Connections.Model;
using System;
using System.Collections.Generic;

namespace SyneLin.ConnectionPresenter
{
	public class BoltedPlateVM : IModelItem, IComparable
	{
		private IList<double> temperatures;
		private double temperature;

		/// <summary>
		/// The temperatures list defaults to null and the single temperature defaults to 0, so
		/// callers without thermal data can omit both. All arguments are stored as given: the
		/// fasteners list and the temperatures list are kept by reference, so later changes made
		/// through those references show here. Only the fasteners and the plate can be replaced
		/// afterwards through their setters.
		/// </summary>
		public BoltedPlateVM(IPlate plate, List<IFastenerGrid> fasteners, IList<double> temperatures = null, double temperature = 0)
		{
			this.Fasteners = fasteners;
			this.BoltedPlate = plate;
			this.temperatures = temperatures;
			this.temperature = temperature;
		}

		public List<IFastenerGrid> Fasteners { get; set; }
		public IPlate BoltedPlate { get; set; }

		public IList<double> Temperatures => temperatures;

		public double Temperature => temperature;

		public Guid ContainerID => throw new NotImplementedException();

		public int Id { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public string Name { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }

		public void Modify()
		{
			throw new NotImplementedException();
		}

		public void NotifyAllChanges()
		{
			throw new NotImplementedException();
		}

		public int CompareTo(object obj)
		{
			throw new NotImplementedException();
		}
	}
}
