/*
 * Holds what is needed to draw one model item's beam result diagram: positions along the member,
 * optional 3D start points, values per integer case number, label flags, and min/max limits for
 * scaling and colour. Callers first add positions with AddDx or Add3DDx and then add values with
 * AddPoint or AddPointChDx. Readers then use position indexes with GetDx, GetVal and GetLabel.
 * When extremeInSection is set, positions are made distinct through listDxD, and AddPointChDx
 * keeps only the larger value at each position, which builds an envelope.
 */
using CI.Geometry3D;
using CI.DataModel;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace GALVENO.Results
{
    public class ResultsBeamDrawData3D : ElementBase, IResultsBeamDrawData3D
    {
        public IModelItem Item { get; set; }

        /// <summary>
        /// ExLabelMinimum and ExLabelMaximum start true and DirectLabels starts false. TypeResult
        /// comes from the results settings when both results and its settings are non-null, and
        /// falls back to InternalForce otherwise. The extremeInSection flag is fixed here and
        /// selects plain or envelope mode for AddDx and NumDx.
        /// </summary>
        public ResultsBeamDrawData3D(IModelItem item, AnalysisModel.IAnalysisModel analysisModel, Presenter.IResultsData results, IResultsProperty property, bool extremeInSection = false)
        {
            Item = item;
            this.extremeInSection = extremeInSection;
            AnalysisModel = analysisModel;
            ResProperty = property;
            Results = results;
            this.ExLabelMinimum = true;
            this.ExLabelMaximum = true;
            this.DirectLabels = false;
            this.InternalForceDirection = InternalForceDirection.ForceDirection;
            LimitValue = 0;
            this.DeformationDirection = DeformationDirection.y;
            if (results != null && results.ResultsSettings != null)
                TypeResult = results.ResultsSettings.TypeResults;
            else
                TypeResult = TypeResults.InternalForce;
            ColorLine = Colors.Blue;
        }

        /// <summary>
        /// Copies list references, so the copy and its source share the same positions, values and
        /// labels. Item, ResProperty, ValueConverter and the fill colours are not copied.
        /// extremeInSection stays false and listDxD starts empty, so the copy adds and counts
        /// positions in plain mode.
        /// </summary>
        public ResultsBeamDrawData3D(ResultsBeamDrawData3D resultsBeamDrawData3D)
        {
            listDx = resultsBeamDrawData3D.listDx;
            listInitialPoint = resultsBeamDrawData3D.listInitialPoint;
            listVal = resultsBeamDrawData3D.listVal;
            listLabel = resultsBeamDrawData3D.listLabel;

            minValue = resultsBeamDrawData3D.minValue;
            maxValue = resultsBeamDrawData3D.maxValue;
            minValueCG = resultsBeamDrawData3D.minValueCG;
            maxValueCG = resultsBeamDrawData3D.maxValueCG;

            AnalysisModel = resultsBeamDrawData3D.AnalysisModel;
            Results = resultsBeamDrawData3D.Results;
            ExLabelMinimum = resultsBeamDrawData3D.ExLabelMinimum;
            ExLabelMaximum = resultsBeamDrawData3D.ExLabelMaximum;
            InternalForceDirection = resultsBeamDrawData3D.InternalForceDirection;
            LimitValue = resultsBeamDrawData3D.LimitValue;
            DeformationDirection = resultsBeamDrawData3D.DeformationDirection;
            TypeResult = resultsBeamDrawData3D.TypeResult;
            DirectLabels = resultsBeamDrawData3D.DirectLabels;
            PrezentOnlySingleLine = resultsBeamDrawData3D.PrezentOnlySingleLine;
            ColorLine = resultsBeamDrawData3D.ColorLine;
        }

        public AnalysisModel.IAnalysisModel AnalysisModel { get; set; }
        public double LimitValue { get; set; }
        public bool PrezentOnlySingleLine { get; set; }
        public bool DirectLabels { get; set; }
        public Color ColorLine { get; set; }
        public Color ColorFill { get; set; }
        public bool WeldDiagramTrafficLights { get; set; }
        public Color ColorFillNoSatisfy { get; set; }
        private double minValue;
        private double maxValue;

        private double? minValueCG;
        private double? maxValueCG;

        private bool extremeInSection;

        public Presenter.IResultsData Results { get; set; }
        public IResultsProperty ResProperty { get; set; }
        public InternalForceDirection InternalForceDirection { get; set; }
        public DeformationDirection DeformationDirection { get; set; }
        public TypeResults TypeResult { get; set; }
        public bool ExLabelMinimum { get; set; }
        public bool ExLabelMaximum { get; set; }
        /// <summary>
        /// In envelope mode this counts distinct positions. Otherwise it counts every AddDx or
        /// Add3DDx call, duplicates included.
        /// </summary>
        public int NumDx()
        {
            if (extremeInSection)
            {
                return listDxD.Count;
            }
            else
            {
                return listDx.Count;
            }
        }
        /// <summary>
        /// These colour-graph limits are kept separate from SetMinMax, and null leaves a limit
        /// unset.
        /// </summary>
        public void SetMinMaxForColorGraph(double? min, double? max)
        {
            minValueCG = min;
            maxValueCG = max;
        }
        public Nullable<double> GetMinValueForGraphColor()
        {
            return minValueCG;
        }
        public Nullable<double> GetMaxValueForGraphColor()
        {
            return maxValueCG;
        }
        public void SetMinMax(double min, double max)
        {
            this.minValue = min;
            this.maxValue = max;
        }
        public double GetMinValue()
        {
            return this.minValue;
        }
        public double GetMaxValue()
        {
            return this.maxValue;
        }
        /// <summary>
        /// Counts the case numbers that have received at least one value, not the number of points.
        /// </summary>
        public int NumCase()
        {
            return listVal.Count;
        }
        private ArrayList listDx = new ArrayList();
        /// <summary>
        /// Maps each distinct position to its index in order of first arrival. After AddDx(0),
        /// AddDx(2.5), AddDx(0) it holds {0:0, 2.5:1} and listDx holds [0, 2.5]. Keys match only on
        /// exact double equality.
        /// </summary>
        private Dictionary<double, int> listDxD = new Dictionary<double, int>();
        /// <summary>
        /// Filled only by Add3DDx, in step with listDx, so index i in both lists refers to the same
        /// section.
        /// </summary>
        private ArrayList listInitialPoint = new ArrayList();
        public void AddDx(double dx)
        {
            if (extremeInSection)
            {
                if (!listDxD.TryGetValue(dx, out int inx))
                {
                    listDxD.Add(dx, listDxD.Count);
                    listDx.Add(dx);
                }
            }
            else
            {
                listDx.Add(dx);
            }
        }

        /// <summary>
        /// Bypasses listDxD, so in envelope mode AddPointChDx cannot see these positions.
        /// </summary>
        public void Add3DDx(double dx, IPoint3D point3D)
        {
            listDx.Add(dx);
            listInitialPoint.Add(point3D);
        }
        /// <summary>
        /// Creates the case's list on first use and then appends. A value's index is its call
        /// order, so values must be added in the same order as their positions.
        /// </summary>
        public void AddPoint(int fce, double[] Val)
        {
            if (!listVal.TryGetValue(fce, out FunctionValues functionValues))
            {
                functionValues = new FunctionValues();
                listVal.Add(fce, functionValues);
            }
            functionValues.Add(Val);
        }

        /// <summary>
        /// A position that was not registered through AddDx in envelope mode is dropped without
        /// error. If the index already holds a value, the larger first element wins: stored [3] and
        /// new [5] gives [5], while stored [7] stays. Otherwise the value is appended at the end of
        /// the list, which is index inx only when every lower index is already filled.
        /// </summary>
        public void AddPointChDx(double dx, int fce, double[] val)
        {
            if (!listVal.TryGetValue(fce, out FunctionValues functionValues))
            {
                functionValues = new FunctionValues();
                listVal.Add(fce, functionValues);
            }
            if (!listDxD.TryGetValue(dx, out int inx))
            {
                return;
            }
            if (inx < functionValues.Count)
            {
                // Only element 0 is compared, but the whole new array replaces the old one.
                double[] v = new double[1];
                functionValues.Get(inx, ref v);
                if (v[0] < val[0])
                {
                    functionValues.Set(inx, val);
                }
            }
            else
            {
                functionValues.Add(val);
            }
        }

        /// <summary>
        /// Unboxes from the ArrayList. An index outside the list throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public double GetDx(int iDx)
        {
            return (double)listDx[iDx];
        }

        public IPoint3D Get3DInitialPoint(int iDx)
        {
            return (IPoint3D)listInitialPoint[iDx];
        }

        /// <summary>
        /// Each entry is a double[] for one position. Sum and the envelope comparison read only
        /// element 0.
        /// </summary>
        [DebuggerDisplay("{listVal[0]}")]
        private class FunctionValues
        {
            ArrayList listVal = new ArrayList();
            internal void Add(double[] val)
            {
                listVal.Add(val);
            }
            internal int Count
            {
                get { return listVal.Count; }
            }
            /// <summary>
            /// An index past the end gives a new one-element array holding 0 and returns false, so
            /// readers can treat missing points as zero.
            /// </summary>
            internal bool Get(int inx, ref double[] val)
            {
                if (inx >= listVal.Count)
                {
                    val = new double[1];
                    val[0] = 0;
                    return false;
                }
                else
                {
                    val = (double[])listVal[inx];
                    return true;
                }
            }
            /// <summary>
            /// Replaces the entry with a new one-element array, which drops any extra elements: [5,
            /// 9] with Add and 2 becomes [7]. Any other TypeMupltiple leaves the entry unchanged,
            /// and an index past the end throws.
            /// </summary>
            internal void Sum(int inx, double val, TypeMupltiple typeMupltiple)
            {
                if (typeMupltiple == TypeMupltiple.Add)
                {
                    double[] pVal = (double[])listVal[inx];
                    double[] er = new double[1];
                    er[0] = pVal[0] + val;
                    listVal[inx] = er;
                }
                else if (typeMupltiple == TypeMupltiple.Substract)
                {
                    double[] pVal = (double[])listVal[inx];
                    double[] er = new double[1];
                    er[0] = pVal[0] - val;
                    listVal[inx] = er;
                }
            }
            internal void Set(int inx, object val)
            {
                listVal[inx] = val;
            }
        }
        /// <summary>
        /// Keyed by case number; each value holds that case's points in position order.
        /// </summary>
        Dictionary<int, FunctionValues> listVal = new Dictionary<int, FunctionValues>();

        public void GetLabel(int inxDx, int lc, ref bool val)
        {
            if (!listLabel.TryGetValue(lc, out LabelValues labelValues))
            {
                val = false;
                return;
            }
            labelValues.Get(inxDx, ref val);
        }

        public void SetLabel(int inxDx, int lc, bool val)
        {
            if (!listLabel.TryGetValue(lc, out LabelValues labelValues))
            {
                labelValues = new LabelValues();
                listLabel.Add(lc, labelValues);
            }
            labelValues.SetLabel(inxDx, val);
        }

        Dictionary<int, LabelValues> listLabel = new Dictionary<int, LabelValues>();
        private class LabelValues
        {
            Dictionary<int, bool> listVal = new Dictionary<int, bool>();
            internal void Add(int dx, bool val)
            {
                listVal.Add(dx, val);
            }
            /// <summary>
            /// Only the presence of the index decides the result. The stored bool is never read, so
            /// SetLabel with false still makes this report true.
            /// </summary>
            internal void Get(int inx, ref bool val)
            {
                if (!listVal.ContainsKey(inx))
                {
                    val = false;
                    return;
                }
                val = true;
            }
            /// <summary>
            /// The first call for an index wins; later calls for the same index change nothing.
            /// </summary>
            internal void SetLabel(int inx, bool val)
            {
                if (!listVal.ContainsKey(inx))
                {
                    listVal.Add(inx, val);
                }
            }
        }
        /// <summary>
        /// A case with no values is ignored without error, while an index past that case's list
        /// throws.
        /// </summary>
        public void SumVal(int inxDx, int lc, double Val, TypeMupltiple typeMupltiple)
        {
            FunctionValues funVals = null;
            if (!listVal.TryGetValue(lc, out funVals))
            {
                return;
            }
            funVals.Sum(inxDx, Val, typeMupltiple);
        }

        /// <summary>
        /// Returns false with a [0] array when either the case or the index is missing, and true
        /// when a stored array was returned.
        /// </summary>
        public bool GetVal(int inxDx, int lc, ref double[] Val)
        {
            FunctionValues funVals = null;
            if (!listVal.TryGetValue(lc, out funVals))
            {
                Val = new double[1];
                Val[0] = 0;
                return false;
            }
            else
                return funVals.Get(inxDx, ref Val);
        }

        public IValueConverter ValueConverter { get; set; }
    }
}
