/*
 * Registers the name-editing view with the injected Unity container once Initialize is called.
 */
using SyneLin.MprlEditor.View;
using System.Windows.Controls;
using Unity;

namespace SyneLin.MprlEditor
{
	public class Module
	{
		private readonly IUnityContainer container;

		public Module(IUnityContainer container)
		{
			this.container = container;
		}

		public void Initialize()
		{
			RegisterViewsAndServices();
		}

		protected void RegisterViewsAndServices()
		{
			// Resolving Control under this exact name key yields an EditNameControl, so callers
			// must use the same key string.
			container.RegisterType<Control, EditNameControl>("SyneLin.MprlClient.ViewModel.TreeItemVM");

		}
	}
}
