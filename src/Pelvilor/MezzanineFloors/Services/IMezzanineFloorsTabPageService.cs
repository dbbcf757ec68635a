/*
 * Extends the project item tab service so it can create a new tab page for a given module and
 * country code.
 */
using Pelvilor.Common;
using Pelvilor.Common.Tabs;
using Pelvilor.DataModel;
using System.Windows;

namespace Pelvilor.MezzanineFloors.Services;

interface IMezzanineFloorsTabPageService : IProjectItemTabService
{
	ITabPage New(Modules module, CountryCode countryCode);
}
