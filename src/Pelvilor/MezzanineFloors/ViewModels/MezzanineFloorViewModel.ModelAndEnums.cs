/*
 * Converts between the view model and the MezzanineFloorsData model it edits, and takes in check
 * results. GetModel starts from GetModelInternal and adds copies of both sides' beam and
 * beam-group lists, the load collections, the girder joint loads and the first and last beam load
 * widths. SetModel is its inverse and pushes the same pieces back into beamsA, beamsB and the
 * GirderJointLoads collection. SetResults stores the results, patches bolt checks of older models,
 * then shows the results. The enums, name lists and dash style declared here sit beside these
 * methods in the partial class.
 */
using Pelvilor.Common;
using Pelvilor.Common.Helpers;
using Pelvilor.CalcController;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.MezzanineFloors;
using Pelvilor.DataModel;
using Pelvilor.DataModel.MezzanineFloors;
using Pelvilor.DataModel.Purlins;
using Pelvilor.Resources;
using Pelvilor.Resources.Properties;
using Pelvilor.Spreadsheet;
using MyToolkit.Messaging;
using MyToolkit.Mvvm;
using System;
using System.Collections.Generic;
using System.Linq;
using PrideZa.Diagnostics;
using System.Windows;
using System.Windows.Media;
using Pelvilor.MezzanineFloors.LoadForces;
using System.Windows.Controls;
using static CI.Extension;

namespace Pelvilor.MezzanineFloors.ViewModels
{
    public partial class MezzanineFloorViewModel : ModuleViewModel<MezzanineFloorsData>
    {
        /// <summary>
        /// WPF dash lengths are multiples of the pen thickness, so {5, 5} draws dashes and gaps of
        /// equal length, starting at offset 0.
        /// </summary>
        private readonly static DashStyle StiffenerDashes = new DashStyle(new double[] { 5, 5 }, 0);
        private static readonly IIdeaLogger logger = IdeaDiagnostics.GetLogger("pelvilor.mezzaninefloors.viewmodels", default(LoggerCreationOptions));

        /// <summary>
        /// Each member's numeric value equals the millimetre count in its name, so casting gives
        /// the thickness directly: _6mm is 6 and _0mm is 0.
        /// </summary>
        public enum BeamConnPlateThicknessEnum
        {
            _0mm = 0,
            _4mm = 4,
            _5mm = 5,
            _6mm = 6,
            _8mm = 8
        }

        /// <summary>
        /// Property names, some written as a dotted member path such as BeamsGroupsList.profile,
        /// grouped in one fixed list.
        /// </summary>
        private static readonly string[] doNotDeleteResultProperties = new[] { "BeamsGroupsList.profile", "FloorBeamView", "ErrorText", "NumOfGirderConnNutsEnum", "FloorStructureView", "ProfileBeamName", "ProfileGirderStructureName", "BeamConnPlateThicknessE", "CurrentBeamConnPlateThicknessEnumA", "CurrentBeamConnPlateThicknessEnumB", "CurrentBeamConnPlateThicknessA", "CurrentBeamConnPlateThicknessB", "CurrentBeamIndexA", "CurrentBeamIndexB", "CurrentConnectionIndex", "IsBeamConnectedA", "IsBeamConnectedB", "BothConnected", "EditBSideEnabledInDetail", "EditEveryBeamInDetail", "EditBothSidesInDetail", "EditBothSidesOfStructure", "EditBothSidesEnabled", "LastDimensionA", "LastDimensionB" };
        /// <summary>
        /// A second fixed list of property names, kept apart from doNotDeleteResultProperties;
        /// several name connection parts such as plates, nuts, gaps and weld sizes.
        /// </summary>
        private static readonly string[] deleteOnlyConnectionPropertiesArr = new[] { "ConnectionType", "BeamConnPlateThickness", "ProfileGirderBeamName", "Gap", "BeamsGroupsList.plateThickness", "BeamDistToGirderA", "BeamDistToGirderB", "ProfilePillowName", "NumOfGirderConnNuts", "GirderConnPlateThickness", "BetweenPillarAndGirder", "DistToFirstGirderConnPlateNut", "DimBetweenGirderConnNuts", "BeamFinPlateWeldSize", "StructureFinPlateWeldSize" };
        private enum NutOrientation
        {
            Left,
            Right
        }
        private enum ProfileView
        {
            Front,
            Back
        }

        private enum PillowOrientation
        {
            Left,
            Right
        }

        private enum BeamsOrientation
        {
            Down,
            Up
        }
        private enum BeamPlateOrientation
        {
            Left,
            Right
        }

        /// <summary>
        /// Lists are copied, so later edits in the view model do not change the returned model's
        /// lists, and the reverse. Load collections and CombinationsAndLoadCases are assigned by
        /// reference.
        /// </summary>
        public override MezzanineFloorsData GetModel()
        {
            var mezzanineFloorsDataOut = GetModelInternal();

            mezzanineFloorsDataOut.BeamsA = cloneList(beamsA.GetBeamList());
            mezzanineFloorsDataOut.BeamsB = cloneList(beamsB.GetBeamList());
            mezzanineFloorsDataOut.BeamsGroupsA = cloneList(beamsA.GetBeamsGroupsList());
            mezzanineFloorsDataOut.BeamsGroupsB = cloneList(beamsB.GetBeamsGroupsList());
            mezzanineFloorsDataOut.LoadForces = this.LoadForces;
            mezzanineFloorsDataOut.DistributedForces = this.DistributedForces;

            var girderJointLoads = new List<JointForce>();
            // Each force index becomes one JointForce. ForceValue and ForceValue2 fill the left
            // side and ForceValue3 and ForceValue4 fill the right side, which SetModel reads back
            // in the same order.
            for (int i = 0; i < this.GirderJointLoads.NumberOfForces; i++)
            {
                var left = new LoadForce()
                {
                    Value = this.GirderJointLoads[LoadForcesCollection.GetPropertyId(LoadForcePropertyName.ForceValue, i)],
                    Value2 = this.GirderJointLoads[LoadForcesCollection.GetPropertyId(LoadForcePropertyName.ForceValue2, i)]
                };
                var right = new LoadForce()
                {
                    Value = this.GirderJointLoads[LoadForcesCollection.GetPropertyId(LoadForcePropertyName.ForceValue3, i)],
                    Value2 = this.GirderJointLoads[LoadForcesCollection.GetPropertyId(LoadForcePropertyName.ForceValue4, i)]
                };
                var forces = new JointForce()
                {
                    Left = left,
                    Right = right,
                    DistanceToPrevious = 0,
                };
                girderJointLoads.Add(forces);
            }

            mezzanineFloorsDataOut.GirderJointLoads = girderJointLoads;

            mezzanineFloorsDataOut.LoadWidthOfLastBeamA = beamsA.LoadWidthOfLastBeam;
            mezzanineFloorsDataOut.LoadWidthOfFirstBeamA = beamsA.LoadWidthOfFirstBeam;
            mezzanineFloorsDataOut.LoadWidthOfLastBeamB = beamsB.LoadWidthOfLastBeam;
            mezzanineFloorsDataOut.LoadWidthOfFirstBeamB = beamsB.LoadWidthOfFirstBeam;
            mezzanineFloorsDataOut.CombinationsAndLoadCases = CombinationsAndLoadCases;

            return mezzanineFloorsDataOut;
        }

        public override ICheckResults GetResults()
        {
            return this.Results;
        }

        /// <summary>
        /// OnResultsDeserialized runs before ResultsVisibility changes, so bolt checks are already
        /// patched when the results appear.
        /// </summary>
        public override void SetResults(ICheckResults results)
        {
            this.Results = results;

            OnResultsDeserialized(results);

            ResultsVisibility = Visibility.Visible;
        }

        private void OnResultsDeserialized(ICheckResults results)
        {
            // The patch applies only to models of version 5 or lower; null results and newer
            // models are left as they are.
            if (results == null || Model.Version > 5)
                return;

            ConnectionsResults connResults = null;

            if (results is FloorBeamResults floorBeamResults)
                connResults = floorBeamResults.Connections;
            else if (results is FloorStructureResults floorStructureResults)
                connResults = floorStructureResults.Connections;

            if (connResults != null)
            {
                // Each connection yields its bolt results. These are re-evaluated as a group with
                // an empty summary sequence before the per-bolt adjustment.
                foreach (var grp in connResults.Select(c => c.Results.Bolts.Values as IEnumerable<ConModeler.ConnectionPlugIn.BoltCheckResData>))
                {
                    Pelvilor.CalcController.ConnectionBuilder.Calculator.ReEvaluateBoltsCheck(grp, Enumerable.Empty<ConModeler.ConnectionPlugIn.SummaryCheckResData>());

                    foreach(var b in grp)
                    {
                        // Folds bearing into shear, so UnityCheckShearMax becomes the larger of
                        // itself and UnityCheckBearing: shear 0.6 with bearing 0.8 gives 0.8.
                        b.UnityCheckShearMax = MathHelper.Max(new double[] { b.UnityCheckShearMax, b.UnityCheckShearMax, b.UnityCheckBearing });
                    }
                }
            }
        }

        public override void SetModel(MezzanineFloorsData value)
        {
            SetModelInternal(value);

            beamsA.SetBeamList(cloneList(value.BeamsA));
            beamsB.SetBeamList(cloneList(value.BeamsB));
            beamsA.SetBeamsGroupsList(cloneList(value.BeamsGroupsA));
            beamsB.SetBeamsGroupsList(cloneList(value.BeamsGroupsB));
            this.LoadForces = value.LoadForces;
            this.DistributedForces = value.DistributedForces;

            // girders load
            this.GirderJointLoads.Clear();
            if (value.GirderJointLoads != null)
            {
                for(int i = 0; i < value.GirderJointLoads.Count; i++)
                {
                    var jointLoad = value.GirderJointLoads[i];
                    // Arguments after the leading 0 follow the layout GetModel reads: left Value
                    // and Value2, then right Value and Value2.
                    this.GirderJointLoads.Add(0, jointLoad.Left.Value, jointLoad.Left.Value2, jointLoad.Right.Value, jointLoad.Right.Value2);
                }
            }
            
            beamsA.LoadWidthOfLastBeam = value.LoadWidthOfLastBeamA;
            beamsA.LoadWidthOfFirstBeam = value.LoadWidthOfFirstBeamA;
            beamsB.LoadWidthOfLastBeam = value.LoadWidthOfLastBeamB;
            beamsB.LoadWidthOfFirstBeam = value.LoadWidthOfFirstBeamB;
            this.CombinationsAndLoadCases = value.CombinationsAndLoadCases;
        }

        /// <summary>
        /// Makes a shallow copy: a new list holding the same elements. A null list throws when
        /// Count is read.
        /// </summary>
        private List<T> cloneList<T>(List<T> list)
        {
            var res = new List<T>();
            for (int i = 0; i < list.Count; i++)
            {
                res.Add(list[i]);
            }
            return res;
        }

        /// <summary>
        /// Groups one profile check result with the load width, length and name that belong to it.
        /// </summary>
        class FireProfileResultsOut
        {
            internal Pelvilor.CalcController.Checks.ProfileResult ProfileResult { get; set; }
            internal double LoadWidth { get; set; }
            internal double Length { get; set; }
            internal string Name { get; set; }
        }
    }
}
