/*
 * Turns a concrete block into a plate for drawing: the block's outline is shifted half its depth
 * along the negative local Z axis and given the block's depth as thickness. The plate is built
 * once in the constructor, so later changes to the block do not reach it.
 */
using CI.DataModel;
using System;
using SyneLin.Connections.Model;
using CI.Geometry3D;
using CI.StructModel.Libraries.Material;

namespace SyneLin.ConnectionPresenter
{
	public class ConcreteBlockVM : IModelItem, IComparable
	{
		private IConcreteBlock subject;

		public ConcreteBlockVM(IConcreteBlock subject, bool drawSurfacesForActualOperation = false)
		{
			this.subject = subject;
			DrawSurfacesForActualOperation = drawSurfacesForActualOperation;
			Geometry = CreateGeometry(subject);
		}

		public IConcreteBlock Subject => subject;

		public bool DrawSurfacesForActualOperation { get; }

		public IPlate Geometry { get; private set; }

		public static IPlate CreateGeometry(IConcreteBlock block)
		{
			// A block without an outline yields a null plate rather than an empty one.
			if (block.Geometry == null) return null;
			Plate plate = new Plate();
			Region3D region = new Region3D(block.Geometry);
			// For a block of depth 0.6, the outline moves 0.3 along the block's negative Z axis
			// and the plate gets thickness 0.6.
			var operation = block.LCS.AxisZ * -block.Depth / 2;
			CI.Geometry3D.GeomOperation.Move(region, operation);
			plate.ResetGeometry(region);
			plate.Thickness = block.Depth;
			plate.Material = block.Material;
			plate.Name = block.Name;
			return plate;
		}

		public Guid ContainerID => throw new NotImplementedException();

		public int Id { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		/// <summary>
		/// Separate from the block's name; the plate copies the block name instead.
		/// </summary>
		public string Name { get; set; }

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
