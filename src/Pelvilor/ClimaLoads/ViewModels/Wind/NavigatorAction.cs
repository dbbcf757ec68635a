/*
 * Names the wind navigator's steps: common data, roof type, multi-span roof type, roof data,
 * RoofCpi and RoofW10.
 */
using Prism.Commands;
using Prism.Events;
using Pelvilor.ClimaLoads.Services;
using Pelvilor.Resources;
using System.Windows;
using System.Xml.Serialization;

namespace Pelvilor.ClimaLoads.ViewModels.Wind
{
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
