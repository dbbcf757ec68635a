/*
 * Carries a connection point plus the display state that the cube presenter reads. Its group flags
 * drive highlight color and line weight, and its calculation status picks the mesh color. Every
 * flag starts false and the status starts at NotDesigned.
 */
using CI.DataModel;
using CI.StructModel.Structure;
using System;

namespace SyneLin.ConnectionPresenter
{
	/// <summary>
	/// It used for display ConnectionPoint in Model.
	/// </summary>
	public class ConnectionCube : IModelItem, IComparable
	{
		public IConnectionPoint ConnectionPoint { get; set; }

		public bool Hollow { get; set; } = false;

		public string ConnectionGroupName { get; set; }

		public bool IsInSelectedGroup { get; set; } = false;

		public CalculationStatus CalculationStatus { get; set; } = CalculationStatus.NotDesigned;

		public bool IsInHighlightedGroup { get; set; } = false;

		public Guid ContainerID => throw new NotImplementedException();

		/// <summary>
		/// Id reads through to the connection point, so reading it before ConnectionPoint is set
		/// throws a NullReferenceException.
		/// </summary>
		public int Id { get => ConnectionPoint.Id; set => throw new NotImplementedException(); }
		public string Name { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }

		public int CompareTo(object obj)
		{
			throw new NotImplementedException();
		}

		public void Modify()
		{
			throw new NotImplementedException();
		}

		public void NotifyAllChanges()
		{
			throw new NotImplementedException();
		}
	}
}
