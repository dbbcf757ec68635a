/*
 * Keeps analysis results per model item in a sorted dictionary keyed by item Id and ContainerID,
 * plus a list that records every added result in insertion order. AddItemResults fills both and
 * sets the load-case count. The getters find an item through GetItemResults, which throws when
 * nothing is stored, then resolve a FEMIdent section for that item before reading or writing
 * values. Value limits only widen across SetMinMax calls until Clear, and the load-case list
 * survives Clear.
 */
using CI.DataModel;
using CI.Geometry3D;
using PrideZa.Diagnostics;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace GALVENO.Results
{
    /// <summary>
    /// Orders keys by Id first and Guid second. Two keys are equal only when both parts match.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("Id {Id}, Guid {Guid}")]
    class ModelItemKey : IComparable<ModelItemKey>
    {
        private Guid Guid { get; set; }
        private int Id { get; set; }

        public ModelItemKey(int id, Guid guid)
        {
            Id = id;
            Guid = guid;
        }

        public int CompareTo(ModelItemKey other)
        {
            if (Id != other.Id)
            {
                return Test(Id, other.Id);
            }
            else if (Guid != other.Guid)
            {
                return Test(Guid, other.Guid);
            }

            return 0;
        }

        /// <summary>
        /// Returns 1 for equal values as well, but CompareTo calls it only when the ids differ.
        /// </summary>
        private int Test(int x, int y)
        {
            if (x < y)
                return -1;
            return 1;
        }

        private int Test(Guid x, Guid y)
        {
            return x.CompareTo(y);
        }
    }

    public class ResultsStorage : IResultsStorage
    {
        private readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("results.storage");

        /// <summary>
        /// Taken from NumCase of the most recently added result, not the largest across items;
        /// Clear resets it to 0.
        /// </summary>
        private int numCase = 0;
        /// <summary>
        /// Holds the caller's list reference rather than a copy.
        /// </summary>
        IList<LoadCaseCoeff> listLcId = new List<LoadCaseCoeff>();

        /// <summary>
        /// Holds one result per key; a later add with the same key replaces it.
        /// </summary>
        SortedDictionary<ModelItemKey, IItemResults> dictItemResults = new SortedDictionary<ModelItemKey, IItemResults>();
        /// <summary>
        /// Receives every added result in order. Replacing a key through AddItemResults leaves the
        /// older result in this list, while RemoveItemResults removes only the result the
        /// dictionary held.
        /// </summary>
        List<IItemResults> itemsResults = new List<IItemResults>();
        private float? minValue = null;
        private float? maxValue = null;

        /// <summary>
        /// Scratch value passed by reference from GetDx and shared by all calls on this instance.
        /// </summary>
        private FEMIdent SectionItem = new FEMIdent(true, 0);
        private List<IItemResults> ret = new List<IItemResults>();

        public ResultsStorage()
        {
        }
        public void AddLoadCaseId(IList<LoadCaseCoeff> lcIdList)
        {
            listLcId = lcIdList;
        }
        public IList<LoadCaseCoeff> GetLoadCaseListId()
        {
            return listLcId;
        }
        public int NumLC()
        {
            return numCase;
        }

        /// <summary>
        /// Returns the live list, so changes made by the caller change the storage.
        /// </summary>
        public List<IItemResults> resultsItems()
        {
            return itemsResults;
        }

        public void Clear()
        {
            dictItemResults.Clear();
            itemsResults.Clear();
            numCase = 0;
            minValue = null;
            maxValue = null;
        }

        public bool ExItemsResults(IModelItem iC)
        {
            ModelItemKey key = new ModelItemKey(iC.Id, iC.ContainerID);
            if (dictItemResults.ContainsKey(key))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Any exception from the lookup is logged at debug level and turned into null.
        /// </summary>
        public IItemResults TryGetItemResults(IModelItem itemStruct)
        {
            try
            {
                return GetItemResults(itemStruct);
            }
            catch (Exception ex)
            {
                ideaLogger.LogDebug("Getting of results for item with id {Id} and container id {ContainerId} failed", ex, itemStruct.Id, itemStruct.ContainerID);
                return null;
            }
        }


        /// <summary>
        /// A missing key is logged and then throws a plain Exception.
        /// </summary>
        public IItemResults GetItemResults(IModelItem itemStruct)
        {
            IItemResults itemResults = null;

            ModelItemKey key = new ModelItemKey(itemStruct.Id, itemStruct.ContainerID);
            if (!dictItemResults.TryGetValue(key, out itemResults))
            {
                ideaLogger.LogDebug("The result for item with id {Id} and container id {ContainerId} does not exist", itemStruct.Id, itemStruct.ContainerID);
                throw new Exception("The result was not found");
            }

            return itemResults;
        }

        /// <summary>
        /// Removes the dictionary's result from the list by equality, first occurrence only. An
        /// absent key does nothing.
        /// </summary>
        public void RemoveItemResults(IModelItem iC)
        {
            ModelItemKey key = new ModelItemKey(iC.Id, iC.ContainerID);
            if (dictItemResults.ContainsKey(key))
            {
                IItemResults itemResults = null;
                dictItemResults.TryGetValue(key, out itemResults);
                itemsResults.Remove(itemResults);
                dictItemResults.Remove(key);
            }
        }

        /// <summary>
        /// The list append runs on every call, before the key check.
        /// </summary>
        public void AddItemResults(IModelItem iC, IItemResults res)
        {
            itemsResults.Add(res);
            ModelItemKey key = new ModelItemKey(iC.Id, iC.ContainerID);
            if (!dictItemResults.ContainsKey(key))
            {
                dictItemResults.Add(key, res);
            }
            else
            {
                dictItemResults.Remove(key);
                dictItemResults.Add(key, res);
            }
            numCase = res.NumCase();
        }

        public int NumberOfLC { get { return numCase; } }

        /// <summary>
        /// Ignores the item and returns the count from the last added result.
        /// </summary>
        public int GetNumLC(IModelItem itemStruct)
        {
            return numCase;
        }

        /// <summary>
        /// Returns 0 when the item has no stored results, because the lookup failure is swallowed.
        /// </summary>
        public int GetNumSection(IModelItem itemStruct)
        {
            IItemResults itemResults = TryGetItemResults(itemStruct);

            int numSec = 0;
            if (itemResults != null)
            {
                numSec = itemResults.NumSection();
            }
            return numSec;
        }

        /// <summary>
        /// Only widens the stored range: stored -1..4 with (-3, 2) gives -3..4. A null argument
        /// never replaces a stored value, because a lifted comparison with null is false.
        /// </summary>
        public void SetMinMax(float? minValue, float? maxValue)
        {
            if (!this.minValue.HasValue || this.minValue > minValue)
                this.minValue = minValue;

            if (!this.maxValue.HasValue || this.maxValue < maxValue)
                this.maxValue = maxValue;
        }

        /// <summary>
        /// dx keeps its passed value when section.UseInx is false, because no section is resolved
        /// in that case.
        /// </summary>
        public void GetDx(IModelItem itemStruct, FEMIdent section, ref IIdentSection dx)
        {
            double sectionD = 0;
            GetItemResults(itemStruct, section, ref sectionD, ref SectionItem, ref dx);
        }

        /// <summary>
        /// Finds the item, then takes the first check that matches. Without UseInx it returns and
        /// leaves identSectionD unchanged. With a non-negative Inx it takes the item's own Dx for
        /// that section. With a negative Inx it supplies a new DxBeam.
        /// </summary>
        private IItemResults GetItemResults(IModelItem itemStruct, FEMIdent section, ref double sectionD, ref FEMIdent sectionItem, ref IIdentSection identSectionD)
        {
            IItemResults itemResults = GetItemResults(itemStruct);

            Ensure.ReferenceNotNull(itemResults, "Item results should not be null");

            if (!section.UseInx)
            {
                return itemResults;
            }

            if (section.Inx >= 0)
            {
                identSectionD = itemResults.GetDx(section);
                return itemResults;
            }

            if (section.UseInx)
            {
                identSectionD = new DxBeam();
                return itemResults;
            }

            double dxSel = 0;
            double dxBefor = 0;
            int numSec = 0;
            int actNumSec = 0;
            IItemResults bfItemResults = itemResults;
            FEMIdent sectionItemInternal = new FEMIdent(section.UseInx, 0);
            sectionItemInternal.Inx = bfItemResults.NumSection() - 1;
            actNumSec += bfItemResults.NumSection();
            dxSel = bfItemResults.GetDx(sectionItemInternal).GetDx();

            bool ret = false;

            if (section.Inx < 0)
            {
                if (sectionD < (dxSel + dxBefor + 0.000001))
                {
                    ret = true;
                }
                else
                {
                    ideaLogger.LogDebug("Section.Inx {Index} < 0 and sectionD {SectionD} < (arc length {ArcLength} + before Dx {BeforeDx} + 0.000001), so the test stays false", section.Inx, sectionD, dxSel, dxBefor);
                }
            }
            else if (section.Inx < actNumSec)
            {
                ret = true;
            }
            else
            {
                ideaLogger.LogDebug("Section.Inx {Index} >= act num sec {ActNumSec}, so the test stays false", section.Inx, actNumSec);
            }

            if (ret)
            {
                if (section.Inx >= 0)
                {
                    int inx = section.Inx - numSec;
                    sectionItem.UseInx = section.UseInx;
                    sectionItem.Inx = inx;
                    identSectionD = bfItemResults.GetDx(sectionItem).Clone();
                    identSectionD.SetDx(dxBefor);
                }
                else
                {
                    identSectionD = new DxBeam();
                    sectionD = sectionD - dxBefor;
                    identSectionD.SetDx(sectionD);
                }
                return bfItemResults;
            }
            else
            {
                numSec += bfItemResults.NumSection();
                dxBefor += dxSel;
            }

            throw new Exception("The result is not available");
        }

        /// <summary>
        /// Throws when the item has no stored results.
        /// </summary>
        public void GetFEMIdent(IModelItem iModelItem, int inx, ref FEMIdent dx)
        {
            IItemResults itemResults = GetItemResults(iModelItem);

            dx = itemResults.GetFEMIdent(inx);
        }

        /// <summary>
        /// A missing item throws from the lookup instead of leaving pVal null.
        /// </summary>
        public void GetResultsVal(IModelItem itemStruct, FEMIdent section, double sectionD, int Lc, out float[] pVal)
        {
            FEMIdent sectionItem = new FEMIdent(section);

            pVal = null;
            IIdentSection identSectionD = null;
            IItemResults itemResults = GetItemResults(itemStruct, section, ref sectionD, ref sectionItem, ref identSectionD);
            if (itemResults != null)
            {
                itemResults.GetResultsVal(sectionItem, sectionD, Lc, out pVal);
            }
        }

        /// <summary>
        /// Every failure, including a missing item, is logged and gives pVal null.
        /// </summary>
        public void GetResultsValAllLc(IModelItem itemStruct, FEMIdent section, double sectionD, out float[] pVal)
        {
            try
            {
                pVal = GetResultsValAllLc(itemStruct, section, sectionD);
            }
            catch (Exception ex)
            {
                ideaLogger.LogDebug("Getting of the resuls failed", ex);
                pVal = null;
                return;
            }
        }

        /// <summary>
        /// Unlike the out overload, this throws on a missing item.
        /// </summary>
        public float[] GetResultsValAllLc(IModelItem itemStruct, FEMIdent section, double sectionD)
        {
            FEMIdent sectionItem = new FEMIdent(section);
            float[] ret = null;
            IIdentSection identSectionD = null;
            IItemResults itemResults = GetItemResults(itemStruct, section, ref sectionD, ref sectionItem, ref identSectionD);
            Ensure.ReferenceNotNull(itemResults, "The result is not available");

            itemResults.GetResultsValAllLc(sectionItem, sectionD, out ret);

            return ret;
        }
        /// <summary>
        /// Calls the given item directly, with no key lookup and no section resolution.
        /// </summary>
        public unsafe float* GetResultsValAllLcUnSafe(float* buffer, IItemResults item, FEMIdent section)
        {
            float* ret = null;
            ret = item.GetResultsValAllLcUnSafe(buffer, section);
            return ret;
        }

        /// <summary>
        /// sectionItem is a copy of section because GetItemResults never writes it back, so the
        /// value goes to the section that was passed in.
        /// </summary>
        public void SetResultsVal(IModelItem itemStruct, FEMIdent section, int Lc, float[] pVal)
        {
            FEMIdent sectionItem = new FEMIdent(section);
            IIdentSection identSectionD = null;
            double sectionD = 0;
            IItemResults itemResults = GetItemResults(itemStruct, section, ref sectionD, ref sectionItem, ref identSectionD);
            if (itemResults != null)
            {
                itemResults.SetResultsVal(sectionItem, Lc, pVal);
            }
        }

        /// <summary>
        /// Leaves min or max as passed when that limit was never set, so the caller's starting
        /// values act as defaults.
        /// </summary>
        public void GetMinMax(ref double min, ref double max)
        {
            if (minValue.HasValue)
            {
                min = minValue.Value;
            }
            if (maxValue.HasValue)
            {
                max = maxValue.Value;
            }
        }

        /// <summary>
        /// Returns 0 for an item without stored results.
        /// </summary>
        public int GetNumVal(IModelItem itemSel)
        {
            IItemResults item = TryGetItemResults(itemSel);
            if (item != null)
                return item.NumVal();
            return 0;
        }
    }
}
