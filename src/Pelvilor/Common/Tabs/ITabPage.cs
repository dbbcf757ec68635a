/*
 * A tab page's view, its state, and an event entry point.
 */
namespace Pelvilor.Common.Tabs {
	public interface ITabPage {
		object View { get; }
		ITabPageState State { get; }

		bool SendEvent(object arg);
	}
}
