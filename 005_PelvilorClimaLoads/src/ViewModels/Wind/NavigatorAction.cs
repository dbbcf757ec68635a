using Prism.Commands;
using Pelvilor.ClimaLoads.EventsPayloads;
using Pelvilor.ClimaLoads.ViewModels.Common;
using Pelvilor.Common.CommonMethods.ProfilceprifMediator;
using Pelvilor.Common.Settings;
using Pelvilor.DataModel.Common;
using Pelvilor.DataModel.Common.Settings;
using Pelvilor.DataModel.Wind.RoofData;
using Prism.Events;
using Pelvilor.ClimaLoads.Services;
using Pelvilor.ClimaLoads.Services.ClimaGeometry.Models;
using Pelvilor.ClimaLoads.Services.ClimaGeometry;
using Pelvilor.Common.Geometry.CrossSection.Polygonal;
using Pelvilor.DataModel.Section;
using Pelvilor.Resources;
using Pelvilor.Common.Geometry;
using System.Windows;
using Pelvilor.DataModel.Editor;
using Pelvilor.Common.IOFiles;
using System.Xml.Serialization;
using Pelvilor.ClimaLoads.EventsPayloads.ExportImport;
using Pelvilor.DataModel.Wind.FoundationHeight;
using Pelvilor.DataModel.Common.Foundation;
using ProfilConstants = Pelvilor.Common.ProfilConstants;

namespace Pelvilor.ClimaLoads.ViewModels.Wind
{
  /// <summary>
  /// CommonDataInput is 0, so an unassigned NavigatorAction defaults to it. Values are not set
  /// explicitly, so reordering members changes their numbers wherever they are stored or compared
  /// as integers.
  /// </summary>
  public enum NavigatorAction
  {
    CommonDataInput,
    RoofType,
    MultiSpanRoofType,
    RoofDataInput,
    RoofCpi,
    RoofW10
  }
}
