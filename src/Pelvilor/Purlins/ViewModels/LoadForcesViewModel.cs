/*
 * Holds the editable list of point loads for a purlin span and checks it against count, value and
 * spacing limits. The constructor merges incoming LoadForce records that share an Index into one
 * LoadForceViewModel row, copying each record's two load-case slots into that row's value
 * properties. After construction, every change to the collection runs
 * LoadForces_CollectionChanged, which moves the PropertyChanged subscriptions, renumbers rows,
 * pushes ExBayIndex into them, revalidates and drops the cached preview. Any row property change
 * also runs Validate. Validate sets ValidationError and clears the Scene2D cache, and the Scene2D
 * getter rebuilds the cache on demand from every row's ToLoadForce output.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using MyToolkit.Command;
using MyToolkit.Model;
using Pelvilor.Common;
using Pelvilor.Common.Universal;
using Pelvilor.Common.Scene;

using Pelvilor.DataModel.Purlins;
using Pelvilor.Common.LoadForces;

using Pelvilor.DataModel;

namespace Pelvilor.Purlins.ViewModels
{
    public class LoadForcesViewModel : LoadForcesViewModelBase
    {
        /// <summary>
        /// Span length that the cumulative load distances in Validate are measured against; it is
        /// also passed to the 2D scene builder.
        /// </summary>
        private readonly double length;
        /// <summary>
        /// When true, Validate clears the preview cache and returns before any limit is checked, so
        /// ValidationError keeps whatever value it had.
        /// </summary>
        private readonly bool talvedex;
        /// <summary>
        /// Passed to the scene builder. In Validate, together with ExBayIndex, it doubles the count
        /// limits and lets cumulative distance reach twice the length.
        /// </summary>
        private readonly bool twoBeams;

        private IList<TypeOfUILoadCase> loadCaseTypes;
        private LoadForceViewModel loadForce;
        private ObservableCollection<LoadForceViewModel> loadForces;
        private bool exBayIndex;
        private bool windLoad;
        private bool deadLoad;
        /// <summary>
        /// Starts true, so the 2D scene is visible and the image is collapsed until Is2DScene is
        /// changed.
        /// </summary>
        private bool is2DScene = true;

        /// <summary>
        /// Cached preview. Null means the next Scene2D get rebuilds it from the current rows.
        /// </summary>
        private Scene2D scene2D;
        private readonly CountryCode countryCode;

        /// <summary>
        /// ExBayIndex is assigned before the rows are built, so every loaded row receives the same
        /// flag in its initializer.
        /// </summary>
        public LoadForcesViewModel(IEnumerable<LoadForce> loadForces, double length, bool talvedex, CountryCode countryCode, IList<TypeOfUILoadCase> loadCaseTypes, bool twoBeams = false, bool exBayIndex = false)
        {

            this.talvedex = talvedex;
            this.length = length;
            this.twoBeams = twoBeams;

            LoadCaseTypes = loadCaseTypes;

            this.countryCode = countryCode;

            //Disable Bay Index because it is Overhang Two-Span, when exBayIndex = true
            ExBayIndex = exBayIndex;

            // Records that share an Index become one row. For example, {Index 1, TypeOfLoadCase01
            // PDL, Value 3} and {Index 1, TypeOfLoadCase02 PSN, Value2 5} give one row with
            // ValuePDL 3 and ValuePSN 5. Distance, bay and index come from the group's first
            // record, which always exists because GroupBy never yields an empty group.
            var group = loadForces.GroupBy(c => c.Index);

            this.LoadForces = new ObservableCollection<LoadForceViewModel>();

            foreach (var groupItem in group)
            {
                LoadForceViewModel loadForce =
                    new LoadForceViewModel(0, null, loadCaseTypes, this.countryCode)
                        {
                            ExBayIndex = this.ExBayIndex,
                            DistanceToPrevious = groupItem.FirstOrDefault().DistanceToPrevious,
                            BayIndex = groupItem.FirstOrDefault().BayIndex,
                            Index = groupItem.FirstOrDefault().Index

                        };

                // Value feeds the first-slot cases and Value2 feeds the second-slot cases. Any
                // other case types are ignored. PWP appears in both switches, so when one record
                // has PWP in both slots, Value2 wins because the second switch runs later.
                foreach (var loadF in groupItem)
                {
                    switch (loadF.TypeOfLoadCase01)
                    {
                        case TypeOfUILoadCase.PDL:
                            loadForce.ValuePDL = loadF.Value;
                            break;
                        case TypeOfUILoadCase.PAL:
                            loadForce.ValuePAL = loadF.Value;
                            break;
                        case TypeOfUILoadCase.PWP:
                            loadForce.ValuePWP = loadF.Value;
                            break;
                    }

                    switch (loadF.TypeOfLoadCase02)
                    {
                        case TypeOfUILoadCase.PIL:
                            loadForce.ValuePIL = loadF.Value2;
                            break;
                        case TypeOfUILoadCase.PSN:
                            loadForce.ValuePSN = loadF.Value2;
                            break;
                        case TypeOfUILoadCase.PWP:
                            loadForce.ValuePWP = loadF.Value2;
                            break;
                        case TypeOfUILoadCase.PWU:
                            loadForce.ValuePWU = loadF.Value2;
                            break;
                        case TypeOfUILoadCase.PLL:
                            loadForce.ValuePLL = loadF.Value2;
                            break;
                    }
                }

                this.LoadForces.Add(loadForce);
            }

            // The handler is attached only after the loaded rows are added, so loading does not
            // renumber or validate them. The default row added below does go through the handler
            // and is indexed, subscribed and validated there.
            this.LoadForces.CollectionChanged += this.LoadForces_CollectionChanged;
            if (this.LoadForces.Count == 0)
            {
                // This default row uses the parameterless constructor, so it receives neither the
                // load case list nor the country code.
                this.LoadForces.Add(new LoadForceViewModel() { DistanceToPrevious = 0.2, ExBayIndex = this.ExBayIndex });     // first distance is always 0.2
            }
            else
            {
                // The loaded rows were added before the handler existed, so they are subscribed
                // here by hand to keep their edits triggering Validate.
                foreach (LoadForceViewModel loadForceViewModel in this.LoadForces)
                {
                    loadForceViewModel.PropertyChanged += LoadForce_PropertyChanged;
                }
            }
        }

        public IList<TypeOfUILoadCase> LoadCaseTypes
        {
            get
            {
                return this.loadCaseTypes;
            }

            set
            {
                if (Equals(this.loadCaseTypes, value))
                {
                    return;
                }

                // Every Ex* flag reads this list on each get, so all of them are re-raised when it
                // changes. IsVisibleLoadCase01Type is raised too.
                this.loadCaseTypes = value;

                this.RaisePropertyChanged(() => ExPDL);
                this.RaisePropertyChanged(() => ExPAL);
                this.RaisePropertyChanged(() => ExPIL);
                this.RaisePropertyChanged(() => ExPSN);
                this.RaisePropertyChanged(() => ExPWP);
                this.RaisePropertyChanged(() => ExPWU);
                this.RaisePropertyChanged(() => ExPLL);
                this.RaisePropertyChanged(() => IsVisibleLoadCase01Type);
            }
        }

        public LoadForceViewModel LoadForce
        {
            get
            {
                return this.loadForce;
            }
            set
            {
                if (Equals(this.loadForce, value))
                {
                    return;
                }

                // The current row that Copy and Delete act on. Null means neither action does
                // anything.
                this.loadForce = value;
                this.RaisePropertyChanged(() => this.LoadForce);
            }
        }

        public ObservableCollection<LoadForceViewModel> LoadForces
        {
            get
            {
                return this.loadForces;
            }
            set
            {
                if (Equals(this.loadForces, value))
                {
                    return;
                }

                this.loadForces = value;
                this.RaisePropertyChanged(() => LoadForces);
                // Scene2D is re-raised, but the cache field is not cleared here. The getter
                // therefore returns the already built scene if one exists.
                this.RaisePropertyChanged(() => Scene2D);
            }
        }

        /// <summary>
        /// Selects the rule set in Validate (useMaxSpanFeatures). Changing it here does not update
        /// existing rows; SetBayIndexesForLoadForces copies it into rows on the next collection
        /// change.
        /// </summary>
        public bool ExBayIndex // Ex external forces of bay index : if it is Overhang Two-Span, bayIndex == 1 is disable, if it is console, bayIndex == 0 is disable.
        {
            get
            {
                return this.exBayIndex;
            }
            set
            {
                if (this.exBayIndex == value)
                {
                    return;
                }

                this.exBayIndex = value;
                this.RaisePropertyChanged(() => ExBayIndex);
            }
        }

        public bool ExLoadEffectPosition // Ex load Effect Position (dont want it for Plus Purlin or Z Purlin)  
        {
            // Always false, so the load effect position option is never offered here.
            get { return false;}
        }

        public bool WindLoad
        {
            get
            {
                return this.windLoad;
            }
            set
            {
                if (this.windLoad == value)
                {
                    return;
                }

                this.windLoad = value;
                this.RaisePropertyChanged(() => this.WindLoad);
            }
        }

        public bool DeadLoad
        {
            get
            {
                return this.deadLoad;
            }
            set
            {
                if (this.deadLoad == value)
                {
                    return;
                }

                this.deadLoad = value;
                // Both load-case visibility flags mirror DeadLoad, so both are re-raised with it.
                this.RaisePropertyChanged(() => this.DeadLoad);
                this.RaisePropertyChanged(() => this.IsVisibleLoadCase01Type);
                this.RaisePropertyChanged(() => this.IsVisibleLoadCase02Type);
            }
        }

        public bool IsVisibleLoadCase01Type => DeadLoad;
        public bool IsVisibleLoadCase02Type => DeadLoad;

        public bool ExPDL
        {
            get
            {
                // Each Ex* flag is true when its case appears in LoadCaseTypes and is recomputed
                // on every read.
                return this.loadCaseTypes.Contains(TypeOfUILoadCase.PDL);
            }
        }

        public bool ExPAL
        {
            get
            {
                return this.loadCaseTypes.Contains(TypeOfUILoadCase.PAL);
            }
        }

        public bool ExPIL
        {
            get
            {
                return this.loadCaseTypes.Contains(TypeOfUILoadCase.PIL);
            }
        }

        public bool ExPSN
        {
            get
            {
                return this.loadCaseTypes.Contains(TypeOfUILoadCase.PSN);
            }
        }

        public bool ExPWP
        {
            get
            {
                return this.loadCaseTypes.Contains(TypeOfUILoadCase.PWP);
            }
        }

        public bool ExPWU
        {
            get
            {
                return this.loadCaseTypes.Contains(TypeOfUILoadCase.PWU);
            }
        }

        public bool ExPLL
        {
            get
            {
                return this.loadCaseTypes.Contains(TypeOfUILoadCase.PLL);
            }
        }

        private void SetIndexesForLoadForces()
        {
            // Index is the 1-based position in the collection. Deleting the second of three rows
            // renumbers the rest to 1 and 2.
            for (int i = 0; i < this.loadForces.Count; i++)
            {
                this.loadForces[i].Index = i + 1;
            }
        }

        private void SetBayIndexesForLoadForces()
        {
            for (int i = 0; i < this.loadForces.Count; i++)
            {
                // Only rows whose ExBayIndex is false are touched; a row already set to true stays
                // true even when the view model's flag is false. For example, with the view model
                // true and a row false, the row becomes true and is re-enabled with
                // SetEnabled(true).
                if (!this.loadForces[i].ExBayIndex)
                {
                    this.loadForces[i].ExBayIndex = ExBayIndex;
                    this.loadForces[i].SetEnabled(true);
                }
            }
        }

        // I want and initialize one ALL forces -  by click copy 
        public override void OnClickCopy()
        {
            // If nothing is Selected, Copy do nothing
            if (this.LoadForce == null)
            {
                return;
            }

            // The selected row is split back into LoadForce records and then rebuilt through the
            // same slot switches the constructor uses, so the copy carries the same values.
            IList<LoadForce> values = this.LoadForce.ToLoadForce();
            LoadForceViewModel lfModel = new LoadForceViewModel(0, null, this.LoadCaseTypes, this.countryCode) { ExBayIndex = this.ExBayIndex };

            if (values.Any())
            {
                lfModel.DistanceToPrevious = values[0].DistanceToPrevious; 
                // This Index is provisional; the Add below runs the collection handler, which
                // renumbers the copy to its new position.
                lfModel.Index = values[0].Index;
            }
            else
            {
                // This branch runs when the selected row yields no records.
                lfModel.DistanceToPrevious = 0.2;      // first distance is always 0.2
            }

            //Set Values for All Forces
            foreach (var loadF in values)
            {
                switch (loadF.TypeOfLoadCase01)
                {
                    case TypeOfUILoadCase.PDL:
                        lfModel.ValuePDL = loadF.Value;
                        break;
                    case TypeOfUILoadCase.PAL:
                        lfModel.ValuePAL = loadF.Value;
                        break;
                    case TypeOfUILoadCase.PWP:
                        lfModel.ValuePWP = loadF.Value;
                        break;
                }

                switch (loadF.TypeOfLoadCase02)
                {
                    case TypeOfUILoadCase.PIL:
                        lfModel.ValuePIL = loadF.Value2;
                        break;
                    case TypeOfUILoadCase.PSN:
                        lfModel.ValuePSN = loadF.Value2;
                        break;
                    case TypeOfUILoadCase.PWP:
                        lfModel.ValuePWP = loadF.Value2;
                        break;
                    case TypeOfUILoadCase.PWU:
                        lfModel.ValuePWU = loadF.Value2;
                        break;
                    case TypeOfUILoadCase.PLL:
                        lfModel.ValuePLL = loadF.Value2;
                        break;
                }
            }

            // BayIndex comes from the selected row itself rather than from the records, which may
            // be empty.
            lfModel.BayIndex = this.LoadForce.BayIndex;

            this.LoadForces.Add(lfModel);
        }

        public override void OnClickDelete()
        {
            // If nothing is Selected, Delete do nothing
            if (this.LoadForce == null)
            {
                return;
            }
            // The result of Remove is not used. When the row is removed, the collection handler
            // unsubscribes it, renumbers the remaining rows and revalidates. LoadForce keeps
            // pointing at the removed row.
            var r = this.LoadForces.Remove(this.LoadForce);

        }

        public override void OnClickAdd()
        {
            LoadForceViewModel lfModel = new LoadForceViewModel(0, null, this.LoadCaseTypes, this.countryCode) { ExBayIndex = this.ExBayIndex };

            // Adding the new row triggers the collection handler, which assigns its Index and
            // subscribes it for validation.
            this.LoadForces.Add(lfModel);
        }

        private void LoadForce_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any property change on any subscribed row revalidates, and Validate also clears the
            // preview cache, so every edit refreshes the scene.
            this.Validate();
        }

        public bool Is2DScene
        {
            get
            {
                return this.is2DScene;
            }
            set
            {
                if (this.is2DScene == value)
                {
                    return;
                }

                this.is2DScene = value;
                this.RaisePropertyChanged(() => Is2DScene);
                this.RaisePropertyChanged(() => Show2DScene);
                this.RaisePropertyChanged(() => ShowImage);
            }
        }

        public Visibility Show2DScene
        {
            get
            {
            	// Show2DScene and ShowImage are exact opposites, so exactly one of them is visible
            	// at a time.
            	if (Is2DScene)
            	{
            	    return Visibility.Visible;
            	}

                return Visibility.Collapsed;
            }
        }

        public Visibility ShowImage
        {
            get
            {
                if (!Is2DScene)
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }

        public Scene2D Scene2D
        {
            get
            {
            	if (this.scene2D == null)
            	{
            	    // The rows are flattened into LoadForce records only when the cache is empty.
            	    // The scene built here is reused until Validate or the collection handler sets
            	    // the field back to null.
            	    List<LoadForce> loadForces = new List<LoadForce>();
            	    foreach (var loadForceViewModel in this.LoadForces)
            	    {
            	         loadForces.AddRange(loadForceViewModel.ToLoadForce());
            	    }
                    this.scene2D = UM_FacadeScene2D.CreatePoinLoadScene2D(this.length, this.twoBeams, loadForces);
            		return this.scene2D;
            	}

            	return this.scene2D;
            }
        }

        public CountryCode CountryCode
        {
            get
            {
                return countryCode;
            }
        }

        protected override void Validate()
        {
            // The cache is cleared before the talvedex early return so the preview is rebuilt even
            // when no limits are checked.
            this.scene2D = null;   // Clear Cache
            RaisePropertyChanged(() => Scene2D);
            // Returning here skips every check below and leaves the previous ValidationError
            // unchanged.
            if(talvedex)
            {
                return;
            }

            int resMaxCount = 0;
            int maxCount = 0;

            var beamCount = 0;

            var midsupportCount = 0;
            var distanceMid = 1.0;

            // With ExBayIndex set, the limits are 8 rows in total and 8 per bay, or 16 and 16 with
            // two beams, where distanceMid 2.0 lets a bay's loads run to twice the length.
            bool useMaxSpanFeatures = exBayIndex;
            if (useMaxSpanFeatures)
            {
                resMaxCount = 8;
                maxCount = 8;
                if (this.twoBeams)
                {
                    resMaxCount = 16;
                    maxCount = 16;
                    distanceMid = 2.0;
                }
            }
            else
            {
                // talvedex has already returned above, so at this point these resolve to 24 rows
                // in total and 8 per bay.
                resMaxCount = talvedex ? 100 : 24;
                maxCount = talvedex ? 24 : 8;
            }

            // The total row count is checked first. It stops validation before any per-bay check
            // runs.
            if (this.LoadForces.Count > resMaxCount)
            {
                this.ValidationError = string.Format(Pelvilor.Resources.Properties.Resources.LoadForcesMaxCount, resMaxCount);
                return;
            }

            // BayIndex 
            var bayGroups = this.LoadForces.GroupBy(c => c.BayIndex).ToList();
            foreach (var groupBay in bayGroups)
            {
                double sum = 0.0d;

                bool isFirst = true;
                foreach (var loadForce in groupBay)
                {
                    // Beam Vs. Console Features of same Load Cases
                    if (groupBay.Count() > maxCount)
                    {
                        this.ValidationError = string.Format(Pelvilor.Resources.Properties.Resources.LoadForcesMaxCountOnBeam, resMaxCount);
                        return;
                    }

                    // Any negative value in any load case of the row rejects the whole list.
                    if (loadForce.MinimumLoadValue() < 0)
                    { 
                        this.ValidationError = Pelvilor.Resources.Properties.Resources.LoadForceNegativeValueError;
                        return;
                    }

                    // The value caps (2500 for Value, 5000 for Value2) apply only outside the
                    // max-span rule set.
                    if (!useMaxSpanFeatures)
                    {
                        if (loadForce.Value > 2500)
                        {
                            this.ValidationError = Pelvilor.Resources.Properties.Resources.LoadForceMaxValue;
                            return;
                        }
                        if (loadForce.Value2 > 5000)
                        {
                            this.ValidationError = Pelvilor.Resources.Properties.Resources.LoadForceMaxValue2;
                            return;
                        }
                    }

                    // The first load in a bay must be at least 0.2 from the bay start, and each
                    // later load at least 0.3 from the one before it. For example, distances 0.2
                    // then 0.3 pass, while a first distance of 0.1 fails.
                    if (isFirst)
                    {
                        if (loadForce.DistanceToPrevious < 0.2)
                        {
                            this.ValidationError = Pelvilor.Resources.Properties.Resources.LoadForcesMinDistance1st;
                            return;
                        }
                    }
                    else
                    {
                        if (loadForce.DistanceToPrevious < 0.3)
                        {
                            this.ValidationError = Pelvilor.Resources.Properties.Resources.LoadForcesMinDistance;
                            return;
                        }
                    }
                    isFirst = false;
                    sum += loadForce.DistanceToPrevious;

                    // MaxSpanFeatures Load Validations
                    if (sum < this.length) beamCount++;
                    if (sum > this.length) midsupportCount++;

                    if (useMaxSpanFeatures && this.twoBeams)
                    {
                        // With two beams, maxCount 16 splits into 8 per side, which matches the 8
                        // in the message.
                        if (beamCount > maxCount / 2)
                        {
                            this.ValidationError = string.Format(Pelvilor.Resources.Properties.Resources.LoadForcesMaxCountOnBeam, 8);
                            return;
                        }

                        if (midsupportCount > maxCount / 2)
                        {
                            this.ValidationError = string.Format(Pelvilor.Resources.Properties.Resources.LoadForcesMaxCountOnBeam, 8);
                            return;
                        }

                        // Loads within 0.2 of the mid support fail on either side. For example,
                        // with length 6, a sum of 5.9 fails here (5.8 < 5.9 ≤ 6), 6.1 fails in the
                        // next check, and 6.2 passes.
                        if (sum > (this.length - 0.2) && sum <= this.length)
                        {
                            this.ValidationError = Pelvilor.Resources.Properties.Resources.LoadForcesMinDistanceFromSupport;
                            return;
                        }

                        if (sum < (this.length + 0.2) && sum > this.length)
                        {
                            this.ValidationError = Pelvilor.Resources.Properties.Resources.LoadForcesMinDistanceFromSupport;
                            return;
                        }
                    }
                }

                // Checked once per bay, after all its rows. For example, with length 6 and
                // distanceMid 1, a final sum of 6.1 is out of the beam. A sum of 5.9 fails the
                // next check because 5.9 + 0.2 = 6.1 > 6, while 5.8 passes because 6.0 is not
                // greater than 6.
                if (sum > this.length * distanceMid)
                {
                    this.ValidationError = Pelvilor.Resources.Properties.Resources.LoadForcesOutOfBeam;
                    return;
                }
                if (sum + 0.2 > this.length * distanceMid)
                {
                    this.ValidationError = Pelvilor.Resources.Properties.Resources.LoadForcesMinDistance1st;
                    return;
                }
            }

            // Reached only when every bay passes every check.
            this.ValidationError = null;
        }


        private void LoadForces_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Rows leaving the collection are unsubscribed, so later edits to them no longer
            // revalidate this list.
            if (e.OldItems != null && e.OldItems.Count > 0)
            {
                foreach (INotifyPropertyChanged objOld in e.OldItems)
                {
                    if (objOld != null)
                    {
                        objOld.PropertyChanged -= this.LoadForce_PropertyChanged;
                    }
                }
            }

            if (e.NewItems != null && e.NewItems.Count > 0)
            {
                foreach (INotifyPropertyChanged objNew in e.NewItems)
                {
                    if (objNew != null)
                    {
                        objNew.PropertyChanged += this.LoadForce_PropertyChanged;
                    }
                }
            }

            // Renumbering and pushing ExBayIndex run before Validate, so validation sees the final
            // order and flags.
            this.SetIndexesForLoadForces();
            this.SetBayIndexesForLoadForces();

            this.Validate();

            this.scene2D = null;   // Clear Cache
            RaisePropertyChanged(() => Scene2D);
        }
    }
}
