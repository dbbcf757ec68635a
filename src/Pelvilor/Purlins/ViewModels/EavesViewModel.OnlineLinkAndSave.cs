/*
 * Links the eaves-beam module to the side rails wall module, copies inputs from another purlins
 * item, and saves the model. LinkOnlineModule creates the shared link data once and binds
 * view-model properties to it. It may show a combinations warning, then publishes the link event.
 * LoadSameSpanItem copies values from an opened same-span item and, when wind was calculated
 * there, passes its zone results through ApplyWindZoneResult. Saving and loading depend on
 * isActive: it is set by SetSavedModel when a linked item is loaded, and it selects whether
 * GetModelToSave goes through the eaves-beam project item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Prism.Events;
using System.ComponentModel;
using Instances;
using Pelvilor.Common;
using Pelvilor.Common.Events;
using Pelvilor.Common.Helpers;
using Pelvilor.Common.Tabs;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.Wind;
using Pelvilor.Purlins.Project;
using Pelvilor.Resources;

namespace Pelvilor.Purlins.ViewModels
{
    public partial class EavesViewModel : ModuleViewModel<EavesData>, INotifyDataErrorInfo, ITabEventHandler
    {
        private void LinkOnlineModule()
        {
            var eventAggregator = ServiceLocator.GetInstance<IEventAggregator>();
            // When not yet linked, the current project item is cleared and a new eaves-beam
            // project item is created. The link data built below takes this new item.
            if (!isActive)
            {
                ProjectItem = null;
                UpdateTabContext();
                eavesBeamProjectItem = new SideRailsEavesBeamProjectItem();
            }
            
            // The link data and its property binder are created only once. Later calls reuse them,
            // so the bindings are never registered twice.
            if (linkData == null)
            {
                linkData = new SideRailsOnlineLinkData(eventAggregator)
                    { ProjectItem = eavesBeamProjectItem };
                linkData.ProjectItem.Info.CreatedDate = DateTime.Now;
                linkData.ProjectItem.Info.ModifiedDate = DateTime.Now;
                propertyBinder = new PropertyBinder(this, linkData, true)
                    .Bind(nameof(BeamLength), nameof(SideRailsOnlineLinkData.Span))
                    .Bind(nameof(CladdingType), nameof(SideRailsOnlineLinkData.CladdingType))
                    .Bind(nameof(CladdingWeight), nameof(SideRailsOnlineLinkData.CladdingWeight))
                    .Bind(StringTable.DecodeString(13310), StringTable.DecodeString(14907))
                    .Bind(nameof(WindLoad), nameof(SideRailsOnlineLinkData.WindData))
                    .Bind(nameof(WindPressure), nameof(SideRailsOnlineLinkData.WindPressure))

                    .Bind(nameof(WindUplift), nameof(SideRailsOnlineLinkData.WindUplift))
                    .Bind(nameof(DistanceToSideRails), nameof(SideRailsOnlineLinkData.DistanceToSideRails))
                    .Bind(nameof(WallLoadingHeight), nameof(SideRailsOnlineLinkData.WallLoadingHeight))
                    ;
                // Pushes the current view-model values into the freshly created link data, so the
                // linked module starts from what this screen already holds.
                propertyBinder.CopyFirstToSecond();
            }


            // The warning flag is set when user combinations are on. Outside the US it is also set
            // when the ULS formula is not R for CZ, or not Eurocode_731_732 for any other country.
            // For example, GB with formula R warns, but CZ with R does not.
            bool otherLCOSELC = false;
            if (CombinationsAndLoadCases.UserCombinations)
            {
                otherLCOSELC = true;
            }

            if (GetCountryCode() != CountryCode.US)
            {
                if (GetCountryCode() == CountryCode.CZ)
                {
                    if (CombinationsAndLoadCases.CombinationsULS.CombinationsFormula != CombinationsFormula.R)
                    {
                        otherLCOSELC = true;
                    }
                }
                else
                {
                    if (CombinationsAndLoadCases.CombinationsULS.CombinationsFormula !=
                        CombinationsFormula.Eurocode_731_732)
                    {
                        otherLCOSELC = true;
                    }
                }
            }
          
           
            if (otherLCOSELC)
            {
                // The warning is informational only. Its result is ignored and linking continues
                // either way.
                var result = Pelvilor.Common.MessageBox.Show(Resources.Properties.Resources.COMBI_SRToEaves,
                    null, MessageBoxButton.OK);
            }

            OnlineModuleLinkEventArgs message = new OnlineModuleLinkEventArgs
            {
                Target = LinkModules.SideRailsWall,
                CountryCode = GetCountryCode(),
                Data = linkData
            };

            // The link event is published before OnTabActivated, so the tab refresh runs after
            // subscribers have been told about the link.
            eventAggregator.GetEvent<OnlineModuleLinkEvent>().Publish(message);
            OnTabActivated();
        }

        public ICommand ExportResultsCommand { get; }
        
        private PurlinsProjectItem OpenPurlinsItem(string id)
        {
            var projectController = ServiceLocator.GetInstance<IProjectController>();
            // The as cast returns null when the opened item is not a purlins item. The caller
            // treats that the same as a missing item.
            return projectController.OpenItem(id) as PurlinsProjectItem;
        }

        private void LoadSameSpanItem(string sourceId)
        {
            var purlinProjectItem = OpenPurlinsItem(sourceId);
            if (purlinProjectItem == null)
            {
                throw new Exception("Can't open referenced source.");
            }

            // When the source holds some other data type, nothing is copied, not even SourceId.
            SameSpanData data = purlinProjectItem.Data as SameSpanData;

            if (data != null)
            {
                SetValue(() => SourceId, sourceId);
                SetValue(() => BeamLength, data.BayLength);
                SetValue(() => PurlinStability, data.PurlinStability);
                SetValue(() => RoofAngle, data.RoofAngle);
                SetValue(() => RoofLoad.DeadLoad, data.DeadLoad);
                SetValue(() => RoofLoad.SupplementaryLoad, data.SupplementaryLoad);
                SetValue(() => RoofLoad.ImposedLoad, data.ImposedLoad);
                SetValue(() => RoofLoad.ImposedLoad2, data.ImposedLoad2);
                SetValue(() => SnowLoad.Sk, data.SnowLoad);
                // Absolute values keep the stored uplift and pressure non-negative, whatever sign
                // the source used.
                SetValue(() => WindUplift, Math.Abs(data.WindUplift));
                SetValue(() => WindPressure, Math.Abs(data.WindPressure));
                SetValue(() => FireResistanceData, data.FireResistanceData);
                SetValue(nameof(LoadWidth), data.LoadWidth);

                if (data.IsWindCalculated)
                {
                    SetValue(() => WindLoad, data.WindData);
                    // The same wind data feeds both the roof and the wall zone selection.
                    ApplyWindZoneResult(ViewState.WindRoof, data.WindData);
                    ApplyWindZoneResult(ViewState.WindWall, data.WindData);
                }
            }
        }

        /// <summary>
        /// Chooses which zone value becomes uplift and which becomes pressure. For GB or US with
        /// roof types DE or IE, the variable pressure takes the magnitude of the smallest of 0,
        /// Pressure and Sucction, and sucction takes the magnitude of the largest. For example,
        /// Pressure -0.4 and Sucction 0.3 give pressure 0.4 and sucction 0.3. For GB or US with any
        /// other roof type, pressure is the magnitude of Pressure and sucction keeps only a
        /// positive Sucction. For all other countries the two values are swapped.
        /// </summary>
        private void ApplyRoofZonePressures(EvlatraZoneResult zone, RadioButtonsRoofType type)
        {
            double pressure;
            double sucction;

            // UK and US
            if ((CountryCode == CountryCode.GB) || (CountryCode == CountryCode.US))
            {
                if ((type == RadioButtonsRoofType.DE) || (type == RadioButtonsRoofType.IE))
                {
                    pressure = Math.Abs(MathHelper.Min(0, zone.Pressure, zone.Sucction)); // pressure: zero or negative
                    sucction = Math.Abs(MathHelper.Max(0, zone.Pressure, zone.Sucction)); // sucction: zero or positive
                }
                else
                {
                    pressure = Math.Abs(zone.Pressure); // always positive
                    sucction = Math.Abs(Math.Max(0, zone.Sucction)); //zero or positive
                }
            }
            else //other countries
            {
                pressure = Math.Abs(zone.Sucction);
                sucction = Math.Abs(zone.Pressure);
            }

            // The variable pressure goes to WindUplift and sucction goes to WindPressure. Scaling
            // by 0.1, rounding, then dividing back rounds to the nearest ten: 437 becomes 43.7,
            // then 44, then 440. Math.Round rounds midpoints to even, so 25 gives 20 and 35 gives
            // 40.
            SetValue(() => WindUplift, Math.Round(Math.Abs(pressure) * 0.1, 0) / 0.1);
            SetValue(() => WindPressure, Math.Round(Math.Abs(sucction) * 0.1, 0) / 0.1);
            WindLoad.RoofWindZoneMark = zone.Name;
        }

        private void ApplyWindZoneResult(ViewState type, WindLoad wind)
        {
            // Only the longitudinal and transverse models are handled. Any other pick throws
            // NotSupportedException.
            var source = SelectEvlatraPickModel(type, wind);

            IList<EvlatraZoneResult> resultsInUse;
            switch (source)
            {
                case EvlatraPickModel.Longitudinal:
                    // The wall view reads the wall lists, and every other view reads the roof
                    // lists.
                    resultsInUse = (type == ViewState.WindWall
                            ? wind.Evlatra.LongitudinalWallWind
                            : wind.Evlatra.LongitudinalWind)
                        .AsReadOnly();
                    break;
                case EvlatraPickModel.Transverse:
                    resultsInUse = (type == ViewState.WindWall
                            ? wind.Evlatra.CrossWallWind
                            : wind.Evlatra.CrossWind)
                        .AsReadOnly();
                    break;
                default:
                    throw new NotSupportedException();
            }

            if (type == ViewState.WindWall)
            {
                // An empty zone list leaves the wall zone unchanged. Otherwise the zone marked
                // EAVESBEAM_WALL_ROOF is preferred, and the first zone is used when none is
                // marked.
                if (resultsInUse.Any())
                {
                    var evlatraZoneResult = resultsInUse.FirstOrDefault(zone => zone.MemberType == MemberTypes.EAVESBEAM_WALL_ROOF);
                    if (evlatraZoneResult != null)
                    {
                        SetWallWindZone(evlatraZoneResult);
                    }
                    else
                    {
                        SetWallWindZone(resultsInUse[0]);
                    }
                }
              
            }
            else if (resultsInUse.Any())
            {
                // The roof side follows the same rule with EAVESBEAM_ROOF, but highlights the zone
                // instead of setting it.
                var evlatraZoneResult = resultsInUse.FirstOrDefault(zone => zone.MemberType == MemberTypes.EAVESBEAM_ROOF);
                if (evlatraZoneResult != null)
                {
                    HighlightWindZone(evlatraZoneResult);
                }
                else
                {
                    HighlightWindZone(resultsInUse[0]);
                }
            }
        }

        public override bool Save(bool saveAs)
        {
            if (base.Save(saveAs))
            {
                // The linked module is notified only after the base save succeeds. With no link
                // data, no event is sent.
                linkData?.EventBus.Publish(new SideRailsEavesBeamDataEvent()
                {
                    Reason = SideRailsEavesBeamDataEvent.ReasonType.BuildingModelinChanged
                });
                return true;
            }

            return false;
        }

        protected override object GetModelToSave()
        {
            if (isActive)
            {
                // When linked, the eaves-beam model is stored in the project item first. The data
                // request is then published, and ModelToSave is read only after that publish.
                eavesBeamProjectItem.EavesBeam = GetModel();
                var eventMessage = new SideRailsEavesBeamDataEvent()
                {
                    Reason = SideRailsEavesBeamDataEvent.ReasonType.GetDataRequest
                };
                linkData.EventBus.Publish(eventMessage);
                return eavesBeamProjectItem.ModelToSave;
            }
            else
            {
                return this.GetModel();
            }
        }

        protected override void SetSavedModel(object model)
        {
            // Loading an eaves-beam project item switches the view model to linked mode, so later
            // saves take the linked path in GetModelToSave. Any other item is treated as plain
            // EavesData.
            SideRailsEavesBeamProjectItem sideRailsEavesBeamProjectItem = ProjectItem as SideRailsEavesBeamProjectItem;
            if (sideRailsEavesBeamProjectItem != null)
            {
                isActive = true;
                eavesBeamProjectItem = sideRailsEavesBeamProjectItem;
                SetModel(eavesBeamProjectItem.EavesBeam);
            }
            else
            {
                this.SetModel((EavesData)model);
            }
        }
    }
}
