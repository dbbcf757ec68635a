/*
 * Presents a connection data model in a viewport through a connection presenter manager. The
 * manager's scene is added to the viewport once, in the constructor. When the data model is
 * created, bolt, arrow and check-bolt blocks are registered with palette colors before the base
 * handler runs. The palette must be set by then, because it is read without a null check.
 */
using CI.DataModel;
using CI.GraphicModel;
using CI.PresentationStrategy;
using GALVENO.Presenter;
using CI.StructModel.Structure;
using System;

namespace SyneLin.ConnectionPresenter
{
	public class ConnectionModelPresenter3D : PresenterBase
	{
		private IPresenterManager presenterManager;
		private IConnectionPresenterSetup connectionPresentSetup;

		public ConnectionModelPresenter3D(IDataModel dataModel, IViewport viewport, IConnectionPresenterSetup connectionPresentSetup) : base(dataModel, viewport)
		{
			this.connectionPresentSetup = connectionPresentSetup;
			this.presenterManager = new ConnectionPresenterManager3D(this.connectionPresentSetup, base.Viewport);
			base.Viewport.Add(this.presenterManager.GetScene());
		}

		public IConnectionPresenterSetup ConnectionPresentSetup { get => connectionPresentSetup; private set => connectionPresentSetup = value; }

		public override IPresenterManager GetPresenterManager()
		{
			return presenterManager;
		}

		override protected void OnDataModelCreated(object sender, EventArgs e)
		{
			BlockHelper.RegisterBoltEntities(base.Viewport, ConnectionPresentSetup.PaletteSetting.Bolts);
			BlockHelper.RegisterArrowEntities(base.Viewport, this.connectionPresentSetup.PaletteSetting.SteelLoad, this.connectionPresentSetup.PaletteSetting.SteelSupport);
			BlockHelper.RegisterCheckBoltEntities(base.Viewport);
			base.OnDataModelCreated(sender, e);
		}
	}
}
