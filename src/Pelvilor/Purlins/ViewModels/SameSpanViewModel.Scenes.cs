/*
 * Builds the 2D load scenes of the purlin module (wind pressure, wind uplift, snow drift, point
 * loads and a plain base scene) through PurlinSceneBuilder and stores each in a windSnowScene
 * backing field. Each Update method reads the current model from GetModel, turns its zones, drifts
 * or forces into load segments whose lengths fill BayLength * 5 + BayLength * GetSystemFactor(),
 * and builds the scene. It then sets the field directly, so it must raise the matching property
 * name itself. AdjustZoneLengths separately fits a zone list to a target length and merges
 * neighbouring zones whose selected values match.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Instances;
using Pelvilor.ClimaLoads.ViewModels.Wind;
using Pelvilor.Common;
using Pelvilor.Common.Scene;
using Pelvilor.DataModel;
using CountryCode = Pelvilor.DataModel.CountryCode;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.Wind;
using CI;
using MyToolkit;
using Prism.Commands;

namespace Pelvilor.Purlins.ViewModels
{

    public sealed partial class SameSpanViewModel : ModuleViewModel<SameSpanData>
    {
        #region Drawings

        /// <summary>
        /// Fits zones to targetLength and returns a new list; an empty input is returned as the
        /// same instance. A symmetric list keeps only its first half plus any middle zone, e.g. 5
        /// zones keep 5 / 2 + 5 % 2 = 3. Lengths are then changed on the cloned zones in result.
        /// </summary>
        private static IList<EvlatraZoneResult> AdjustZoneLengths(IList<EvlatraZoneResult> zones, Func<EvlatraZoneResult, double> valueSelector, double targetLength)
        {
            if (zones.Count == 0)
            {
                return zones;
            }

            if (IsSymmetric(zones, valueSelector))
            {
                zones = zones.Take(zones.Count / 2 + zones.Count % 2).ToList();
            }

            var totalLength = zones.Sum(zone => zone.Length);
            var result = zones.Select(zone => zone.Clone()).ToList();
            // Too short: only the last zone grows, e.g. lengths 2, 3 with target 7 give 2, 5.
            if (totalLength < targetLength)
            {
                result.Last().Length += targetLength - totalLength;
            }
            else if (totalLength > targetLength)
            {
                // Too long: walks from the end and drops whole zones while the total still reaches
                // the target, then shortens the first zone that cannot go. E.g. 2, 3, 4 with
                // target 4: 4 is dropped (total 5), then 3 shrinks by 1, giving 2, 2.
                for (var index = result.Count - 1; index >= 0; index--)
                {
                    var zone = result[index];
                    if (totalLength - zone.Length >= targetLength)
                    {
                        result.RemoveAt(index);
                        totalLength -= zone.Length;
                    }
                    else
                    {
                        zone.Length -= totalLength - targetLength;
                        break;
                    }
                }
            }

            // Merges the first two zones when their selected values match within 1E-10; this
            // happens only once, for the leading pair.
            if (result.Count > 1)
            {
                var zone1 = result[0];
                var zone2 = result[1];
                if (valueSelector(zone1).IsEqual(valueSelector(zone2), 1E-10))
                {
                    zone1.Length += zone2.Length;
                    result.RemoveAt(1);
                }
            }

            // Merges equal-valued zones backwards from the end and stops at the first differing
            // pair, so equal runs in the middle stay split.
            for (var index = result.Count - 2; index >= 0; index--)
            {
                var current = result[index];
                var next = result[index + 1];
                if (!valueSelector(current).IsEqual(valueSelector(next), 1E-10))
                {
                    break;
                }

                current.Length += next.Length;
                result.RemoveAt(index + 1);
            }

            return result;
        }

        /// <summary>
        /// Compares each zone with its mirror by selected value and by length, both within 1E-10.
        /// Any odd middle zone is not checked, and lists of 0 or 1 zones count as symmetric.
        /// </summary>
        private static bool IsSymmetric(IList<EvlatraZoneResult> zones, Func<EvlatraZoneResult, double> valueSelector)
        {
            var count = zones.Count;
            for (var i = 0; i < count / 2; i++)
            {
                var left = zones[i];
                var right = zones[count - 1 - i];
                if (valueSelector(left).IsEqual(valueSelector(right), 1E-10))
                {
                    if (left.Length.IsEqual(right.Length, 1E-10))
                    {
                        continue;
                    }
                }

                return false;
            }

            return true;
        }

        #endregion

        #region Scenes

        /// <summary>
        /// The setters of the Scene2D properties skip equal values and report changes through
        /// OnSourcePropertyChanged2. The Update methods bypass these setters by writing the fields
        /// directly.
        /// </summary>
        public WindSnowScene Scene2DPressure
        {
            get { return windSnowScene1; }
            set
            {
                if (Equals(windSnowScene1, value))
                {
                    return;
                }

                windSnowScene1 = value;
                OnSourcePropertyChanged2(this, new PropertyChangedEventArgs(nameof(Scene2DPressure)));
            }
        }

        public WindSnowScene Scene2DUplift
        {
            get { return windSnowScene3; }
            set
            {
                if (Equals(windSnowScene3, value))
                {
                    return;
                }

                windSnowScene3 = value;
                OnSourcePropertyChanged2(this, new PropertyChangedEventArgs(nameof(Scene2DUplift)));
            }
        }

        public WindSnowScene Scene2DSnow
        {
            get { return windSnowScene4; }
            set
            {
                if (Equals(windSnowScene4, value))
                {
                    return;
                }

                windSnowScene4 = value;
                OnSourcePropertyChanged2(this, new PropertyChangedEventArgs(nameof(Scene2DSnow)));
            }
        }

        public WindSnowScene Scene2DSimpleScene
        {
            get { return windSnowScene5; }
            set
            {
                if (Equals(windSnowScene5, value))
                {
                    return;
                }

                windSnowScene5 = value;
                OnSourcePropertyChanged2(this, new PropertyChangedEventArgs(nameof(Scene2DSimpleScene)));
            }
        }

        /// <summary>
        /// Backed by windSnowScene2, while uplift uses windSnowScene3 and snow uses windSnowScene4.
        /// </summary>
        public WindSnowScene Scene2DPointLoad
        {
            get { return windSnowScene2; }
            set
            {
                if (Equals(windSnowScene2, value))
                {
                    return;
                }

                windSnowScene2 = value;
                OnSourcePropertyChanged2(this, new PropertyChangedEventArgs(nameof(Scene2DPointLoad)));
            }
        }

        /// <summary>
        /// Rebuilds the snow scene for the combination chosen by SnowCombiDrawing, which picks the
        /// drift data, its property name, the minimum snow value and the handler for the flat
        /// segment.
        /// </summary>
        private void UpdateSnowDriftScene()
        {
            var context = new SnowDriftContext();
            context.ViewModel = this;
            var model = GetModel();
            context.SnowDrifts2 = null;
            context.SnowDriftsPropertyName = string.Empty;
            context.MinimumValue = 0d;
            var isSnowDrifts = false;
            Action<double> driftAction = null;

            // For a value outside the three cases, the defaults above stay: no drift data, minimum
            // 0 and no handler. One flat segment is then drawn.
            switch (SnowCombiDrawing)
            {
                case SnowCombiDrawing.Permanent:
                    context.SnowDrifts2 = model.SnowDrifts;
                    context.SnowDriftsPropertyName = nameof(SnowDrifts);
                    isSnowDrifts = model.IsSnowDrifts;
                    context.MinimumValue = SnowS0S;
                    driftAction = context.SetSnowDriftWidth;
                    break;
                case SnowCombiDrawing.Accidental_1:
                    context.SnowDrifts2 = model.SnowDriftsAcc1;
                    context.SnowDriftsPropertyName = nameof(SnowDriftsAcc1);
                    context.MinimumValue = SnowAcc1S;
                    isSnowDrifts = model.IsSnowDriftsAcc1;
                    driftAction = context.SetSnowDriftHeight;
                    break;
                case SnowCombiDrawing.Accidental_2:
                    context.SnowDrifts2 = model.SnowDriftsAcc2;
                    context.SnowDriftsPropertyName = nameof(SnowDriftsAcc2);
                    context.MinimumValue = SnowAcc2S;
                    isSnowDrifts = model.IsSnowDriftsAcc2;
                    driftAction = context.SetSnowDriftSlope;
                    break;
            }

            var loads = new List<PurlinSceneBuilder.LineLoadData>();

            var systemFactor = GetSystemFactor();
            // Total drawn length; e.g. BayLength 6 and a system factor of 1 give 6 * 5 + 6 * 1 =
            // 36.
            var remainingLength = model.BayLength * 5 + model.BayLength * systemFactor;

            // With a drift, the line is split: a dimensioned drift segment runs from the drift
            // value down to the minimum, and a flat undimensioned segment fills the rest. A drift
            // length of 4 on 36 leaves 32.
            if (isSnowDrifts)
            {
                remainingLength -= context.SnowDrifts2.Length;

                loads.Add(new PurlinSceneBuilder.LineLoadData
                {
                    ValueBeg = context.SnowDrifts2.Value,
                    ValueEnd = context.MinimumValue,
                    Handler = context.SetSnowDriftValue,
                    Length = context.SnowDrifts2.Length,
                    HandlerLength = context.SetSnowDriftLength,
                    Dimension = true
                });

                loads.Add(new PurlinSceneBuilder.LineLoadData
                {
                    ValueBeg = context.MinimumValue,
                    ValueEnd = context.MinimumValue,
                    Handler = driftAction,
                    Length = remainingLength,
                    Dimension = false
                });
            }
            else
            {
                loads.Add(new PurlinSceneBuilder.LineLoadData
                {
                    ValueBeg = context.MinimumValue,
                    ValueEnd = context.MinimumValue,
                    Handler = driftAction,
                    Length = model.BayLength * 5 + model.BayLength * systemFactor
                });
            }

            // Writing the field bypasses the Scene2DSnow setter, so the change is raised
            // explicitly on the next line.
            windSnowScene4 = PurlinSceneBuilder.CreateSnowLoadScene(ViewState.Snow, model.System, model.BayLength, model.BayLength, context.SetSnowDriftThreshold, loads, false, false, 0d, true, 25d);
            RaisePropertiesChanged(new[] { nameof(Scene2DSnow) });
        }

        /// <summary>
        /// Rebuilds the point load scene with one PointLoadData per entry of LoadForces, in list
        /// order.
        /// </summary>
        private void UpdateSnowPointLoadScene()
        {
            var context = new PointLoadContext();
            context.ViewModel = this;
            context.SpanData = GetModel();
            Action<double> valueAction = null;
            var loads = new List<PurlinSceneBuilder.PointLoadData>();

            GetSystemFactor();
            for (var i = 0; i < context.SpanData.LoadForces.Count; i++)
            {
                // A separate DistanceUpdater per force binds the length handler to that force, so
                // dragging a distance updates only that load.
                var updater = new DistanceUpdater();
                updater.SpanContext = context;
                updater.LoadForce = updater.SpanContext.SpanData.LoadForces[i];
                loads.Add(new PurlinSceneBuilder.PointLoadData
                {
                    Value = updater.LoadForce.Value,
                    Value2 = updater.LoadForce.Value2,
                    Handler = valueAction,
                    Position = updater.LoadForce.DistanceToPrevious,
                    BayIndex = updater.LoadForce.BayIndex,
                    Index = updater.LoadForce.Index,
                    HandlerLength = updater.SetDistanceToPrevious,
                });
            }

            windSnowScene2 = PurlinSceneBuilder.CreatePointLoadScene(ViewState.Snow, context.SpanData.System, context.SpanData.BayLength, context.SpanData.BayLength, context.SetSpanLength, loads, true, false, 0d, true, true, 25d);
            RaisePropertiesChanged(new[] { nameof(Scene2DPointLoad) });
            // PointForcesSceneHight depends on the Separated flags of the same LoadForces, so it
            // is refreshed together with the scene.
            RaisePropertiesChanged(new[] { nameof(PointForcesSceneHight) });
        }

        private void UpdateSimpleScene()
        {
            var model = GetModel();

            // The final argument scales with System_h (System_h / 30), where the other scenes pass
            // a fixed 25.
            windSnowScene5 = PurlinSceneBuilder.CreateBaseScene(ViewState.Snow, model.System, model.BayLength, model.BayLength, NotifyWindUpliftChanged, true, false, 0d, true, true, System_h / 30);
            RaisePropertiesChanged(new[] { nameof(Scene2DSimpleScene) });
            RaisePropertiesChanged(new[] { nameof(PointForcesSceneHight) });
            // Scene2DSnow is raised here too, although only windSnowScene5 is rebuilt.
            RaisePropertiesChanged(new[] { nameof(Scene2DSnow) });
        }

        /// <summary>
        /// Returns 130 when any load force is Separated and 80 otherwise, including when the model
        /// or its LoadForces is null.
        /// </summary>
        public int PointForcesSceneHight
        {
            get
            {
                var model = GetModel();
                if (model?.LoadForces != null)
                {
                    if (model.LoadForces.FirstOrDefault(load => load.Separated) != null)
                    {
                        return 130;
                    }
                }

                return 80;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Raises only RaisePropertyChanged and does not rebuild the snow scene itself;
        /// UpdateSnowDriftScene reads this value when it next runs.
        /// </summary>
        public SnowCombiDrawing SnowCombiDrawing
        {
            get { return snowCombiDrawing; }
            set
            {
                if (snowCombiDrawing == value)
                {
                    return;
                }

                snowCombiDrawing = value;
                RaisePropertyChanged(nameof(SnowCombiDrawing));
            }
        }

        /// <summary>
        /// Changes are reported twice, through Set and then through OnSourcePropertyChanged2, so
        /// listeners of both paths see the switch between zone sets.
        /// </summary>
        public EvlatraPickModel WindLoadModel
        {
            get { return pickModel; }
            set
            {
                if (pickModel == value)
                {
                    return;
                }

                Set(nameof(WindLoadModel), ref pickModel, value);

                OnSourcePropertyChanged2(this, new PropertyChangedEventArgs(nameof(WindLoadModel)));
            }
        }

        /// <summary>
        /// True only for CountryCode.Br.
        /// </summary>
        public bool IsVisisbleImposedLoad2 => CountryCode == CountryCode.Br;

        /// <summary>
        /// Br and PE share WindLoadBRViewModel; every other country gets the base
        /// WindLoadViewModel.
        /// </summary>
        private static WindLoadViewModel CreateWindLoadViewModel(CountryCode countryCode)
        {
            switch (countryCode)
            {
                case CountryCode.Br:
                case CountryCode.PE:
                    return new WindLoadBRViewModel();
                default:
                    return new WindLoadViewModel();
            }
        }

        /// <summary>
        /// RightBays selects the first pressure zone set, count and property name; any other
        /// WindLoadModel value selects the set ending in 2.
        /// </summary>
        private void UpdateWindPressureScene()
        {
            var model = GetModel();
            var isRightBays = WindLoadModel == EvlatraPickModel.RightBays;
            var windZones = isRightBays ? model.WindZonesPressure : model.WindZonesPressure2;
            var numberOfZones = isRightBays ? model.NumberOfWindZonesPressure : model.NumberOfWindZonesPressure2;
            var propertyName = isRightBays ? nameof(WindZonesPressure) : nameof(WindZonesPressure2);

            // The scene is rebuilt only when IsSpanTooShort returns true for the stored zone count
            // and the requested number of zones; otherwise windSnowScene1 keeps its previous
            // scene.
            if (!IsSpanTooShort(windZones.Count, numberOfZones))
            {
                return;
            }

            var loads = BuildWindZoneLoads(model.BayLength, windZones, numberOfZones, propertyName);
            // The pressure scene passes !IsSymmetrical as a flag, where the uplift scene passes a
            // fixed true and false.
            windSnowScene1 = PurlinSceneBuilder.CreateZoneScene(ViewState.Snow, model.System, model.BayLength, model.BayLength, NotifyWindUpliftReset, loads, false, !IsSymmetrical, true, 25d);
            RaisePropertiesChanged(new[] { nameof(Scene2DPressure) });
        }

        /// <summary>
        /// Mirrors UpdateWindPressureScene for the uplift zones, with the same RightBays choice and
        /// IsSpanTooShort check.
        /// </summary>
        private void UpdateWindUpliftScene()
        {
            var model = GetModel();
            var isRightBays = WindLoadModel == EvlatraPickModel.RightBays;
            var windZones = isRightBays ? model.WindZonesUplift : model.WindZonesUplift2;
            var numberOfZones = isRightBays ? model.NumberOfWindZonesUplift : model.NumberOfWindZonesUplift2;
            var propertyName = isRightBays ? nameof(WindZonesUplift) : nameof(WindZonesUplift2);

            if (!IsSpanTooShort(windZones.Count, numberOfZones))
            {
                return;
            }

            var loads = BuildWindZoneLoads(model.BayLength, windZones, numberOfZones, propertyName);
            windSnowScene3 = PurlinSceneBuilder.CreateZoneScene(ViewState.Snow, model.System, model.BayLength, model.BayLength, NotifyWindUpliftRefresh, loads, true, false, true, 25d);
            RaisePropertiesChanged(new[] { nameof(Scene2DUplift) });
        }

        /// <summary>
        /// Turns zones into line loads over the same total length as the snow scene. Every zone
        /// before the last one used keeps its own length, and the last one takes whatever length is
        /// left.
        /// </summary>
        private List<PurlinSceneBuilder.LineLoadData> BuildWindZoneLoads(double bayLength, List<WindZone> windZones, int numberOfZones, string propertyName)
        {
            var loads = new List<PurlinSceneBuilder.LineLoadData>();
            var systemFactor = GetSystemFactor();

            var remainingLength = bayLength * 5 + bayLength * systemFactor;

            // Visits the first min(Count, numberOfZones) - 1 zones. E.g. with 4 zones,
            // numberOfZones 3 and lengths 3 and 5, the remaining 36 drops to 28.
            for (var i = 0; i < windZones.Count - 1 && i < numberOfZones - 1; i++)
            {
                var zone = windZones[i];
                loads.Add(BuildSpanInputs(zone, propertyName, true, null));
                remainingLength -= zone.Length;
            }

            // An empty zone list yields no loads.
            if (windZones.Any())
            {
                // The last zone used is at index min(Count - 1, numberOfZones - 1), so extra
                // stored zones are ignored. In the example above, zone 2 is drawn with length 28.
                var lastZone = windZones[Math.Min(windZones.Count - 1, numberOfZones - 1)];
                loads.Add(BuildSpanInputs(lastZone, propertyName, false, remainingLength));
            }

            return loads;
        }

        #endregion
    }

}
