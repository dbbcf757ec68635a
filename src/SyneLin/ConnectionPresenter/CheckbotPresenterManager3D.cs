/*
 * Picks a presenter for each model item by its runtime type and puts all items on one default
 * layer of one scene. The manager owns the scene created in its constructor and shares the
 * presenter setup object with every presenter it creates.
 */
using System;
using CI.GraphicModel;
using GALVENO.Presenter;
using GALVENO.Results;
using CI.StructModel.Structure;
using SyneLin.ConnectionPresenter.Presenters;
using SyneLin.ResultsConnectionPresenter;

namespace SyneLin.ConnectionPresenter
{
	internal class CheckbotPresenterManager3D : IPresenterManager
	{
		private readonly ILayer defaultLayer = new Layer(0, "Default");
		private readonly IStructMemberPresenterSetup structMemberPresenterSetup;
		private readonly IScene3D scene3D;

		public CheckbotPresenterManager3D(IStructMemberPresenterSetup structMemberPresenterSetup)
		{
			this.structMemberPresenterSetup = structMemberPresenterSetup;
			scene3D = new Scene3D();
		}

		public void AddPresenter(Type type, Lazy<IPresenter> presenter)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Every call first switches on member, beam-LCS, node, connection and group labels in the
		/// shared setup, so these flags stay on for every presenter that uses the setup. The type
		/// checks run in order and the first match wins: an item that is both a structure point
		/// support node and a point support node takes the first branch. Both support branches cast
		/// with "as", so an item that is not also an ISupportGeneral reaches its presenter as null.
		/// Types not listed return null.
		/// </summary>
		public IPresenter GetPresenter(CI.DataModel.IModelItem dataElement)
		{
			structMemberPresenterSetup.DrawMemberLabel = true;
			structMemberPresenterSetup.DrawBeamLCS = true;
			structMemberPresenterSetup.DrawNodeLabel = true;
			structMemberPresenterSetup.DrawConnectionLabel = true;
			structMemberPresenterSetup.DrawGroupLabel = true;
			IPresenter presenter = null;

			if (dataElement is DesignMemberVM designMember)
			{
				presenter = new DesignMemberPresenter2(designMember, structMemberPresenterSetup);
			}
			else if (dataElement is IStructurePointSupportNode structurePointSupportNode)
			{
				presenter = new PointSupportPresenter(structurePointSupportNode as ISupportGeneral, structMemberPresenterSetup);
			}
			else if (dataElement is IPointSupportNode pointSupportNode)
			{
				presenter = new PointSupportPresenter(pointSupportNode as ISupportGeneral, structMemberPresenterSetup);
			}
			else if (dataElement is HingeElementVM hingeElementVM)
			{
				presenter = new HingeElementPresenter(hingeElementVM, structMemberPresenterSetup);
			}
			else if (dataElement is StructureNodeVM structureNodeVM)
			{
				presenter = new StructureNodePresenter(structureNodeVM, structMemberPresenterSetup);
			}
			else if (dataElement is IResultsBeamDrawData3D resultsBeamDrawData3D)
			{
				presenter = new Member1DPresenter(resultsBeamDrawData3D, structMemberPresenterSetup, null);
			}
			else if (dataElement is ConnectionCube connectionCube)
			{
				presenter = new ConnectionCubePresenter(connectionCube, structMemberPresenterSetup);
			}
			else if (dataElement is IMember2D member2D)
			{
				presenter = new Member2DPresenter(member2D, structMemberPresenterSetup);
			}
			return presenter;
		}

		/// <summary>
		/// Returns the same scene instance on each call.
		/// </summary>
		public IScene3D GetScene()
		{
			return scene3D;
		}

		public ILayer GetLayer(CI.DataModel.IModelItem dataElement)
		{
			// Every item goes to the single default layer, whatever the item is.
			return defaultLayer;
		}
	}
}
