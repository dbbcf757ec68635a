/*
 * Builds a per-purlin result table that lines up a main snow result set with up to two alternative
 * result sets, padding any shorter list by repeating its last entry. The constructor finds the
 * longest purlin list among the sets present and creates one row per index. Each row keeps the
 * shared SnowViewModel: selecting a row writes its Index to LineIndex, and setting Space writes
 * into LineSpaces and then asks the view model to recompute purlins, refresh warnings and store
 * the model back. A nested factory fetches scenes from the view model and hands them out only when
 * they contain items.
 */
using MyToolkit.Collections;
using MyToolkit.Collections.Extensions;
using MyToolkit.Mvvm;
using Pelvilor.Common.Scene;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Snow;
using Pelvilor.Resources;
using System;
using System.Collections.Generic;
using System.Linq;


namespace Pelvilor.ClimaLoads.ViewModels.Snow
{
    public class SnowLoadResultsPermAcc
    {
        /// <summary>
        /// Either alternative may be null, but snowLoadResults is dereferenced unconditionally.
        /// When an alternative is longer than the main list, padding reads the main list at Count -
        /// 1, so the main list must then hold at least one entry.
        /// </summary>
        public SnowLoadResultsPermAcc(SnowViewModel vm, SnowLoadResults snowLoadResults, SnowLoadResults snowLoadResultsAcc_1, SnowLoadResults snowLoadResultsAcc_2)
        {
            SnowLoadResults = snowLoadResults;
            SnowLoadResultsAcc_1 = snowLoadResultsAcc_1;
            SnowLoadResultsAcc_2 = snowLoadResultsAcc_2;

            // The row count is the largest purlin count among the main set and each non-null
            // alternative; for example, main 3, first alternative 5 and second null give 5 rows.
            int count = SnowLoadResults.PurlinsSnowResult.Count;
            if (SnowLoadResultsAcc_1 != null)
            {
                count = Math.Max(count , SnowLoadResultsAcc_1.PurlinsSnowResult.Count);
            }

            if (SnowLoadResultsAcc_2 != null)
            {
                count = Math.Max(count, SnowLoadResultsAcc_2.PurlinsSnowResult.Count);
            }

            // Carries the Space of the last copied main row forward, so padded rows reuse it; with
            // 3 main rows and 5 total, rows 4 and 5 take row 3's Space.
            double space = 0;
            for (int i = 0; i < count; i++)
            {
                PurlinSnowResultPermAcc purlinSnowResult = new PurlinSnowResultPermAcc(vm);
                // Index is 1-based and must be set before Space, because the Space setter uses
                // Index to pick slot Index - 1 in Vm.LineSpaces.
                purlinSnowResult.Index = i+1;
                if (i < SnowLoadResults.PurlinsSnowResult.Count)
                {
                    purlinSnowResult.Distance = SnowLoadResults.PurlinsSnowResult[i].Distance;
                    // This goes through the Space setter, so building the table can already write
                    // into Vm.LineSpaces and trigger recomputation when LineSpaces.Count is
                    // greater than Index.
                    purlinSnowResult.Space = SnowLoadResults.PurlinsSnowResult[i].Space;
                    purlinSnowResult.SnowIndex1 = SnowLoadResults.PurlinsSnowResult[i].si_1;
                    purlinSnowResult.SnowIndex2 = SnowLoadResults.PurlinsSnowResult[i].si_2;
                    space = purlinSnowResult.Space;
                    
                }
                else
                {
                    // Rows past the end of the main list repeat the snow values of its last entry.
                    purlinSnowResult.SnowIndex1 = SnowLoadResults.PurlinsSnowResult[SnowLoadResults.PurlinsSnowResult.Count - 1].si_1;
                    purlinSnowResult.SnowIndex2 = SnowLoadResults.PurlinsSnowResult[SnowLoadResults.PurlinsSnowResult.Count - 1].si_2;
                    // Padded rows get the carried space value as both Distance and Space.
                    purlinSnowResult.Distance = space;
                    purlinSnowResult.Space = space;
                }

                // Each alternative is padded independently in the same way; a null alternative
                // leaves its two fields at 0.
                if (SnowLoadResultsAcc_1 != null)
                {
                    if (i < SnowLoadResultsAcc_1.PurlinsSnowResult.Count)
                    {
                        purlinSnowResult.SnowIndex1Acc1 = SnowLoadResultsAcc_1.PurlinsSnowResult[i].si_1;
                        purlinSnowResult.SnowIndex2Acc1 = SnowLoadResultsAcc_1.PurlinsSnowResult[i].si_2;
                    }
                    else
                    {
                        purlinSnowResult.SnowIndex1Acc1 = SnowLoadResultsAcc_1.PurlinsSnowResult[SnowLoadResultsAcc_1.PurlinsSnowResult.Count - 1].si_1;
                        purlinSnowResult.SnowIndex2Acc1 = SnowLoadResultsAcc_1.PurlinsSnowResult[SnowLoadResultsAcc_1.PurlinsSnowResult.Count - 1].si_2;
                    }
                }

                if (SnowLoadResultsAcc_2 != null)
                {
                    if (i < SnowLoadResultsAcc_2.PurlinsSnowResult.Count)
                    {
                        purlinSnowResult.SnowIndex1Acc2 = SnowLoadResultsAcc_2.PurlinsSnowResult[i].si_1;
                        purlinSnowResult.SnowIndex2Acc2 = SnowLoadResultsAcc_2.PurlinsSnowResult[i].si_2;
                    }
                    else
                    {
                        purlinSnowResult.SnowIndex1Acc2 = SnowLoadResultsAcc_2.PurlinsSnowResult[SnowLoadResultsAcc_2.PurlinsSnowResult.Count - 1].si_1;
                        purlinSnowResult.SnowIndex2Acc2 = SnowLoadResultsAcc_2.PurlinsSnowResult[SnowLoadResultsAcc_2.PurlinsSnowResult.Count - 1].si_2;
                    }
                }
                PurlinsSnowResult.Add(purlinSnowResult);
            }
        }

        #region Properties

        public SnowLoadResults SnowLoadResults { get; }
        public SnowLoadResults SnowLoadResultsAcc_1 { get; }
        public SnowLoadResults SnowLoadResultsAcc_2 { get; }
        public List<double> Distances { get; }
        /// <summary>
        /// Holds one row per index, in ascending Index order, filled by the constructor.
        /// </summary>
        public List<PurlinSnowResultPermAcc> PurlinsSnowResult { get; set; } = new List<PurlinSnowResultPermAcc>();

        /// <summary>
        /// Gets and sets SelectedIndex.
        /// </summary>
        public int SelectedIndex { get; set; }

        #endregion Properties

        public class PurlinSnowResultPermAcc 
        {
            private int _index;
            public int Index
            {
                get => _index;
                set { _index = value; }
            }


            /// <summary>
            /// While the view model is Entering, only row 1 is enabled. Otherwise every row except
            /// the one whose Index equals LineSpaces.Count is enabled; with 4 line spaces, rows 1
            /// to 3 are enabled and row 4 is not.
            /// </summary>
            public bool IsEnabledLine
            {
                get
                {
                    if (Vm.ViewState == ViewState.Entering)
                    {
                        if (Index > 1)
                        {
                            return false;
                        }
                    }

                    if (Index == Vm.LineSpaces.Count)
                    {
                        return false;
                    }
                    return true;


                }
            }

            private bool _selected;
            /// <summary>
            /// Setting true pushes this row's Index into Vm.LineIndex; setting false only clears
            /// the flag and leaves LineIndex unchanged.
            /// </summary>
            public bool Selected
            {
                get => _selected;
                set
                {
                    _selected = value;
                    if (value == true)
                    {
                        Vm.LineIndex = Index;
                    }
                }
            }




            /// <summary>
            /// Stores the space and mirrors it into LineSpaces like the Space setter, but skips the
            /// recomputation and model refresh. The Count &gt; Index test means the row whose Index
            /// equals Count is never written; with 4 spaces, rows 1 to 3 write slots 0 to 2.
            /// </summary>
            public void SetSpace(double value)
            {
                _space = value;
                if (Vm.LineSpaces?.Count > Index)
                {
                    Vm.LineSpaces[Index - 1] = value;
                }
               
                }

    private double _space;
            /// <summary>
            /// After writing slot Index - 1, the setter calls GetSnowPurlins, takes the model,
            /// passes it with an empty string to SetWarningMessages and then hands it to SetModel,
            /// in that order. When Index is not below LineSpaces.Count, or LineSpaces is null, only
            /// the local value changes.
            /// </summary>
            public double Space
            {
                get => _space;
                set
                {
                    _space = value;
                    if (Vm.LineSpaces?.Count > Index)
                    {
                        Vm.LineSpaces[Index - 1] = value;
                        Vm.GetSnowPurlins();
                        var item = Vm.GetModel();
                        Vm.SetWarningMessages("", item);
                        Vm.SetModel(item);
                    }
                }
            }

            private  double _distance;
            public double Distance
            {
                get => _distance;
                set
                {
                    _distance = value;
                }
            }

            private double _snowIndex1;
            public double SnowIndex1
            {
                get => _snowIndex1;
                set
                {
                    _snowIndex1 = value;
                }
            }

            private double _snowIndex2;
            public double SnowIndex2
            {
                get => _snowIndex2;
                set
                {
                    _snowIndex2 = value;
                }
            }


            private double _snowIndex1Acc1;
            public double SnowIndex1Acc1
            {
                get => _snowIndex1Acc1;
                set
                {
                    _snowIndex1Acc1 = value;

                }
            }

            private double _snowIndex2Acc1;
            public double SnowIndex2Acc1
            {
                get => _snowIndex2Acc1;
                set
                {
                    _snowIndex2Acc1 = value;

                }
            }
            private double _snowIndex1Acc2;
            public double SnowIndex1Acc2
            {
                get => _snowIndex1Acc2;
                set
                {
                    _snowIndex1Acc2 = value;

                }
            }

            private double _snowIndex2Acc2;
            public double SnowIndex2Acc2
            {
                get => _snowIndex2Acc2;
                set
                {
                    _snowIndex2Acc2 = value;
                }
            }

            /// <summary>
            /// Set once in the constructor; every row built by one table holds the same view model,
            /// so property setters on any row act on shared state.
            /// </summary>
            private readonly SnowViewModel _vm;
            public SnowViewModel Vm=> _vm;
            public PurlinSnowResultPermAcc(SnowViewModel  vm)
            {
                this._vm = vm;
            }

        }

        /// <summary>
        /// Each method asks the view model for a scene and returns it only when its Items contain
        /// at least one element, otherwise null, so callers test for null instead of checking
        /// emptiness.
        /// </summary>
        internal static class SceneFactory
        {
            internal static ConnectedBuldingScene2D GetConnectedBuildingScene(SnowViewModel vm)
            {
                ConnectedBuldingScene2D scene = vm.GetConnectedBuildingScene2D();
                if (scene.Items.Any())
                {
                    return scene;
                }
                return null;
            }

            internal static AtticScene2D GetAtticScene(SnowViewModel vm)
            {
                AtticScene2D scene = vm.GetAtticScene2D();
                if (scene.Items.Any())
                {
                    return scene;
                }
                return null;
            }

            internal static MultispanRoofsScene2D GetMultispanRoofsScene(SnowViewModel vm)
            {
                MultispanRoofsScene2D scene = vm.GetMultispanScene2D();
                if (scene.Items.Any())
                {
                    return scene;
                }
                return null;
            }

            /// <summary>
            /// The combination type is passed unchanged to the view model, which builds the drift
            /// scene for that combination.
            /// </summary>
            internal static SnowDriftsScene2D GetSnowDriftsScene(SnowViewModel vm, SnowViewModel.SnowCombinationType combinationType)
            {
                SnowDriftsScene2D scene = vm.GetSnowDriftsScene2D(combinationType);
                if (scene.Items.Any())
                {
                    return scene;
                }
                return null;
            }

            /// <summary>
            /// Same null-when-empty rule as the other scene getters, for the perpendicular drift
            /// scene.
            /// </summary>
            internal static SnowDriftsScene2DPerpendicular GetSnowDriftsScenePerpendicular(SnowViewModel vm, SnowViewModel.SnowCombinationType combinationType)
            {
                SnowDriftsScene2DPerpendicular scene = vm.GetSnowDriftsScene2DPerpendicular(combinationType);
                if (scene.Items.Any())
                {
                    return scene;
                }
                return null;
            }
        }
    }
}
