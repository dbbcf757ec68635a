/*
 * Part of the wind-load view model that exposes bindable calculation objects, canvases and the
 * attic height, and that builds the Navigator page list. Each property setter returns early when
 * the new value equals the stored one and otherwise hands it to Set with the property's name. The
 * Add methods place a page relative to an anchor page type found by FindPrevPageIndex. That same
 * lookup refuses a page type that is already listed, so calling an Add method twice does not
 * duplicate pages. Anchors chain: GutterOverhang needs WallW10, Atic needs GutterOverhang, and
 * Evlatra prefers Atic, so AddGutterOverhangPage, AddAticPage and AddEvlatraPage must run in that
 * order to get the full chain.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using Prism.Commands;
using Pelvilor.Common;
using Pelvilor.DataModel.Wind;
using System.Windows;
using Pelvilor.CalcController.Wind;
using Pelvilor.DataModel;
using Pelvilor.ClimaLoads.Views.Wind;
using Unity;

namespace Pelvilor.ClimaLoads.ViewModels.Wind
{
    public partial class WindLoadViewModel : ModuleViewModel<DataModel.Wind.WindLoad>, IDialogWindowViewModel
    {
        #region Properties

        /// <summary>
        /// Combobox for diaplay cross sections
        /// </summary>
        public List<ListItemData> SelectBoxCrossItems
        {
            // Backed by regionItems. The Equals check below compares the list reference, so
            // changing items inside the same list instance never reaches Set.
            get { return regionItems; }
            set
            {
                if (Equals(regionItems, value))
                {
                    return;
                }

                var changed = Set(nameof(SelectBoxCrossItems), ref regionItems, value);
            }
        }

        /// <summary>
        /// Equals on these calculation objects uses whatever equality their types define; an equal
        /// object is ignored and the stored instance is kept.
        /// </summary>
        public WindCalcAtic AticCalc
        {
            get
            {
                return aticCalc;
            }
            set
            {
                if (Equals(aticCalc, value))
                {
                    return;
                }

                var changed = Set(nameof(AticCalc), ref aticCalc, value);
            }
        }

        public WindCalcGrutterOverhang GrutterOverhangCalc
        {
            get
            {
                return grutterOverhangCalc;
            }
            set
            {
                if (Equals(grutterOverhangCalc, value))
                {
                    return;
                }

                var changed = Set(nameof(GrutterOverhangCalc), ref grutterOverhangCalc, value);
            }
        }

        public WindCalcRoofTypes WindCalcRoofTypes
        {
            get
            {
                return windCalcRoofTypes;
            }
            set
            {
                if (Equals(windCalcRoofTypes, value))
                {
                    return;
                }

                var changed = Set(nameof(WindCalcRoofTypes), ref windCalcRoofTypes, value);
            }
        }

        public double AticTotalHeight
        {
            get
            {
                return aticTotalHeight;
            }
            set
            {
                // Exact double comparison. NaN is never equal to itself, so assigning NaN always
                // goes through to Set, even when NaN is already stored.
                if (aticTotalHeight == value)
                {
                    return;
                }

                var changed = Set(nameof(AticTotalHeight), ref aticTotalHeight, value);
            }
        }

        /// <summary>
        /// Usunuti stranky z Navigation
        /// </summary>
        /// <param name="type"></param>
        public void RemovePage(Type type)
        {
            // Matches the exact runtime type, not subclasses. Only the first match is removed; if
            // nothing matches, Navigator is left unchanged.
            for (int i = 0; i < Navigator.Count; i++)
            {
                if (Navigator[i].Page.GetType() == type)
                {
                    Navigator.RemoveAt(i);
                    return;
                }
            }
        }

        /// <summary>
        /// Najdi index polozky v poli pod jinou polozkou. Pokud zadane existuji obe funkce projde pole a vrati jen index nalezeneho prvku
        /// </summary>
        /// <param name="findingItem"></param>
        /// <param name="prevItem"></param>
        /// <returns></returns>
        public int FindPrevPageIndex(Type findingItem, Type prevItem)
        {
            // Returns -1 as soon as findingItem is already in Navigator, so callers never insert
            // it twice. Otherwise it returns the last index of prevItem, or -1 when prevItem is
            // absent. Example: [RoofW10, WallW10, GutterOverhang] with findingItem Atic and
            // prevItem GutterOverhang gives 2.
            int result = -1;
            for (int i = 0; i < Navigator.Count; i++)
            {
                // No break here, so a later occurrence of prevItem overwrites an earlier one and
                // the last one wins.
                if (Navigator[i].Page.GetType() == prevItem)
                {
                    result = i;
                }

                // This check also runs after prevItem has been matched, so a findingItem found
                // later in the list still cancels the result.
                if (Navigator[i].Page.GetType() == findingItem)
                {
                    return -1;
                }
            }

            return result;
        }

        /// <summary>
        /// PRidani CPI pages
        /// </summary>
        public virtual void AddCpiPage()
        {

            // Unlike the other Add methods, the index is used without adding one, so RoofCpi goes
            // directly before RoofW10 and pushes RoofW10 one place down. Example: RoofW10 at 3
            // puts RoofCpi at 3 and RoofW10 at 4.
            int index = FindPrevPageIndex(typeof(RoofCpi), typeof(RoofW10));
            if (index >= 0)
            {
                Navigator.Insert(index, new NavigatorItemViewModel()
                {
                    Id = 4,
                    Header = ClimaLoads.Properties.Resources.RoofCpi,
                    Page = new RoofCpi(),
                    IsAdvanced = false,
                    IsExtraAdvanced = false,
                    OpenFromModule = this.ViewState
                });
            }
        }

        /// <summary>
        /// PRidani EVLATRA pages
        /// </summary>
        public virtual void AddEvlatraPage()
        {

            // ViewState V6 and V7 get EvlatraWall, marked extra advanced. Every other state gets Evlatra,
            // marked advanced. FindPrevPageIndex only looks for the type of its own branch.
            if (this.ViewState == ViewState.V6 || this.ViewState == ViewState.V7)
            {
                // First choice of anchor is Atic. The result is -1 if Atic is missing or
                // EvlatraWall already exists.
                int index = FindPrevPageIndex(typeof(EvlatraWall), typeof(Atic));
                if (index >= 0)
                {
                    index = index + 1;
                    // Id is set to the insertion position, not to a fixed number. Example: Atic at
                    // 5 inserts EvlatraWall at 6 with Id 6. The RoofW10 fallback below uses Id 11
                    // instead.
                    Navigator.Insert(index, new NavigatorItemViewModel()
                    {
                        Id = index,
                        Header = ClimaLoads.Properties.Resources.Evlatra,
                        Page = new EvlatraWall(),
                        IsAdvanced = false,
                        IsExtraAdvanced = true,
                        OpenFromModule = this.ViewState
                    });
                }

                // Reached only when the Atic insert did not happen, because a successful insert
                // leaves index positive. If EvlatraWall was already present, the fallback lookup
                // also returns -1 and nothing is added.
                if (index < 0)
                {
                    index = FindPrevPageIndex(typeof(EvlatraWall), typeof(RoofW10));
                    if (index >= 0)
                    {
                        index = index + 1;
                        Navigator.Insert(index, new NavigatorItemViewModel()
                        {
                            Id = 11,
                            Header = ClimaLoads.Properties.Resources.Evlatra,
                            Page = new EvlatraWall(),
                            IsAdvanced = false,
                            IsExtraAdvanced = true,
                            OpenFromModule = this.ViewState
                        });
                    }
                }
            }
            else
            {
                // Same two-step anchor logic as the V6 and V7 branch, but for the Evlatra page,
                // marked advanced rather than extra advanced.
                int index = FindPrevPageIndex(typeof(Evlatra), typeof(Atic));
                if (index >= 0)
                {
                    index = index + 1;
                    Navigator.Insert(index, new NavigatorItemViewModel()
                    {
                        Id = index,
                        Header = ClimaLoads.Properties.Resources.Evlatra,
                        Page = new Evlatra(),
                        IsAdvanced = true,
                        IsExtraAdvanced = false,
                        OpenFromModule = this.ViewState
                    });
                }
                // Fallback to RoofW10 with the fixed Id 11, used when no Atic page is listed.
                if (index < 0)
                {
                    index = FindPrevPageIndex(typeof(Evlatra), typeof(RoofW10));
                    if (index >= 0)
                    {
                        index = index + 1;
                        Navigator.Insert(index, new NavigatorItemViewModel()
                        {
                            Id = 11,
                            Header = ClimaLoads.Properties.Resources.Evlatra,
                            Page = new Evlatra(),
                            IsAdvanced = true,
                            IsExtraAdvanced = false,
                            OpenFromModule = this.ViewState
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Add gutter overhang pages
        /// </summary>
        public void AddGutterOverhangPage()
        {
            // Gutter
            int index = FindPrevPageIndex(typeof(GutterOverhang), typeof(WallW10));
            // -1 when WallW10 is missing or GutterOverhang already exists; in either case nothing
            // is inserted.
            if (index >= 0)
            {
                // Goes directly after the last WallW10. Example: WallW10 at 4 puts GutterOverhang
                // at 5 with Id 9.
                Navigator.Insert(index + 1, new NavigatorItemViewModel()
                {
                    Id = 9,
                    Header = ClimaLoads.Properties.Resources.GutterOverhang,
                    Page = new GutterOverhang(),
                    IsAdvanced = true,
                    IsExtraAdvanced = false,
                    OpenFromModule = this.ViewState
                });
            }
        }

        /// <summary>
        /// Add attic page
        /// </summary>
        public void AddAticPage()
        {
            // Atic is anchored on GutterOverhang, so AddGutterOverhangPage must run first or no
            // Atic page appears. In turn AddEvlatraPage only finds Atic if this ran before it.
            int index = FindPrevPageIndex(typeof(Atic), typeof(GutterOverhang));
            // Inserted directly after the last GutterOverhang as an extra-advanced page with Id
            // 10.
            if (index >= 0)
            {
                Navigator.Insert(index + 1, new NavigatorItemViewModel()
                {
                    Id = 10,
                    Header = ClimaLoads.Properties.Resources.Atic,
                    Page = new Atic(),
                    IsAdvanced = false,
                    IsExtraAdvanced = true,
                    OpenFromModule = this.ViewState
                });
            }
        }
        /// <summary>
        /// Add wall pages
        /// </summary>
        public virtual void AddWallPages()
        {
            // Only WallCpe is checked for duplicates. If it is already listed, none of the three
            // wall pages is added, even if WallCpi or WallCpCpi are missing.
            int index = FindPrevPageIndex(typeof(WallCpe), typeof(RoofW10));
            if (index >= 0)
            {
                // Pre-increment puts each page right after the previous one. Example: RoofW10 at 3
                // places WallCpe at 4, WallCpi at 5 and WallCpCpi at 6, with Ids 6, 7 and 8.
                Navigator.Insert(++index, new NavigatorItemViewModel()
                {
                    Id = 6,
                    Header = ClimaLoads.Properties.Resources.WallCpe,
                    Page = new WallCpe(),
                    IsAdvanced = false,
                    IsExtraAdvanced = true,
                    OpenFromModule = this.ViewState
                });

                Navigator.Insert(++index, new NavigatorItemViewModel()
                {
                    Id = 7,
                    Header = ClimaLoads.Properties.Resources.WallCpi,
                    Page = new WallCpi(),
                    IsAdvanced = false,
                    IsExtraAdvanced = true,
                    OpenFromModule = this.ViewState
                });

                Navigator.Insert(++index, new NavigatorItemViewModel()
                {
                    Id = 8,
                    Header = ClimaLoads.Properties.Resources.WallCpCpi,
                    Page = new WallCpCpi(),
                    IsAdvanced = false,
                    IsExtraAdvanced = true,
                    OpenFromModule = this.ViewState
                });
            }
        }

        /// <summary>
        /// The Canvas properties below each hold one drawing surface. They follow the same rule: an
        /// equal reference is ignored, and any other value, null included, goes to Set.
        /// </summary>
        public Canvas CanvasModel
        {
            get
            {
                return canvasModel;
            }
            set
            {
                if (Equals(canvasModel, value))
                {
                    return;
                }

                var changed = Set(nameof(CanvasModel), ref canvasModel, value);
            }
        }


        public Canvas CanvasModelRotate
        {
            get
            {
                return canvasModelRotate;
            }
            set
            {
                if (Equals(canvasModelRotate, value))
                {
                    return;
                }

                var changed = Set(nameof(CanvasModelRotate), ref canvasModelRotate, value);
            }
        }

        public Canvas CanvasModelCpi
        {
            get
            {
                return canvasModelCpi;
            }
            set
            {
                if (Equals(canvasModelCpi, value))
                {
                    return;
                }

                var changed = Set(nameof(CanvasModelCpi), ref canvasModelCpi, value);
            }
        }

        public Canvas CanvasModelRotateCpi
        {
            get
            {
                return canvasModelRotateCpi;
            }
            set
            {
                if (Equals(canvasModelRotateCpi, value))
                {
                    return;
                }

                var changed = Set(nameof(CanvasModelRotateCpi), ref canvasModelRotateCpi, value);
            }
        }

        public Canvas CanvasModelW10
        {
            get
            {
                return canvasModelW10;
            }
            set
            {
                if (Equals(canvasModelW10, value))
                {
                    return;
                }

                var changed = Set(nameof(CanvasModelW10), ref canvasModelW10, value);
            }
        }

        /// <summary>
        /// Stores into archedRoofCanvas, so code that reads that field sees the same canvas as this
        /// property.
        /// </summary>
        public Canvas CanvasModelRotateW10
        {
            get
            {
                return archedRoofCanvas;
            }
            set
            {
                if (Equals(archedRoofCanvas, value))
                {
                    return;
                }

                var changed = Set(nameof(CanvasModelRotateW10), ref archedRoofCanvas, value);
            }
        }

        /// <summary>
        /// Stores into atticCanvas, so code that reads that field shares this canvas with
        /// CanvasModelWall.
        /// </summary>
        public Canvas CanvasModelWall
        {
            get
            {
                return atticCanvas;
            }
            set
            {
                if (Equals(atticCanvas, value))
                {
                    return;
                }

                var changed = Set(nameof(CanvasModelWall), ref atticCanvas, value);
            }
        }

        public Canvas CanvasModelRotateWall
        {
            get
            {
                return canvasModelRotateWall;
            }
            set
            {
                if (Equals(canvasModelRotateWall, value))
                {
                    return;
                }

                var changed = Set(nameof(CanvasModelRotateWall), ref canvasModelRotateWall, value);
            }
        }

        #endregion

    }
}
