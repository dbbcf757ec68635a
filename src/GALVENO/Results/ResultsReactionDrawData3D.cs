/*
 * Collects NodeReactionData for one model item per load case, where each case's list index is the
 * section. It also turns reaction values into drawing sizes. SetCoeff fixes the magnitude limits
 * and midl that ScaleCoefficient and ValueCoefficient use afterwards, so it must run before they
 * give meaningful sizes.
 */
using CI.DataModel;
using CI.Geometry3D;

using System;
using System.Collections;
using System.Collections.Generic;

namespace GALVENO.Results
{
    public class ResultsReactionDrawData3D : IResultsReactionDrawData3D
    {
        public IModelItem Item { get; set; }

        public ResultsReactionDrawData3D(IModelItem item)
        {
            // The limits start equal, so ValueCoefficient returns the full midl, which is 0,
            // until SetCoeff is called.
            maxCoeff = 1.0;
            minValue = 1.0;
            maxValue = 1.0;
            Item = item;
            Points = new List<IPoint3D>();
            ListLocalCoordinateSystem = new List<ICoordSystemByVector>();
        }

        private double maxCoeff;
 
        private double minValue;
        private double maxValue;
        private double midl;

        /// <summary>
        /// Drops the signs and orders the two magnitudes so that maxValue is the larger. With midl
        /// 10, maxValue -8 and minValue 3 it stores 8 and 3, and maxCoeff becomes 10 / 8 = 1.25. If
        /// both limits are zero the division gives infinity, or NaN when midl is also zero.
        /// </summary>
        public void SetCoeff(double midl, double maxValue, double minValue)
        {
            if (Math.Abs(maxValue) > Math.Abs(minValue))
            {
                this.maxValue = Math.Abs(maxValue);
                this.minValue = Math.Abs(minValue);
            }
            else
            {
                this.minValue = Math.Abs(maxValue);
                this.maxValue = Math.Abs(minValue);
            }

            this.midl = midl;
            maxCoeff = midl / Math.Abs(this.maxValue);
        }
        /// <summary>
        /// Stays 1.0 until SetCoeff runs.
        /// </summary>
        public double ScaleCoefficient
        {
            get
            {
                return maxCoeff;
            }
        }
        /// <summary>
        /// Maps |val| linearly from 30% of midl at minValue up to 100% at maxValue, keeping the
        /// sign of val. With min 3, max 8, midl 10 and val -5.5 this gives -6.5. Zero counts as
        /// negative, and equal limits give the full midl.
        /// </summary>
        public double ValueCoefficient(double val)
        {
            double range = maxValue - minValue;
            double coeff = range == 0 ? 1.0 : (0.7 / range) * (Math.Abs(val) - minValue) + 0.3;
            if (val > 0) return coeff * midl;
            return (-coeff * midl);
        }
        Dictionary<int, FunctionValues> listVal = new Dictionary<int, FunctionValues>();
        /// <summary>
        /// Appends, so each case's index order equals call order; NumSection and GetResults rely on
        /// that order.
        /// </summary>
        public void AddResults(int Lc, NodeReactionData Val)
        {
            FunctionValues funVals = null;
            if (!listVal.TryGetValue(Lc, out funVals))
            {
                funVals = new FunctionValues();
                listVal.Add(Lc, funVals);
            }
            funVals.Add(Val);
        }

        public IPoint3D Geometry { get; set; }
        public IList<IPoint3D> Points { get; set; }
        public IList<ICoordSystemByVector> ListLocalCoordinateSystem { get; set; }

        public int NumCase()
        {
            return listVal.Count;
        }

        /// <summary>
        /// For a case with no results funVals stays null, so reading Count throws
        /// NullReferenceException.
        /// </summary>
        public int NumSection(int Lc)
        {
            FunctionValues funVals = null;
            listVal.TryGetValue(Lc, out funVals);
            return funVals.Count;
        }

        /// <summary>
        /// Val is null for an unknown case. A section past the end throws
        /// ArgumentOutOfRangeException from the ArrayList.
        /// </summary>
        public void GetResults(int Lc, int sec, ref NodeReactionData Val)
        {
            Val = null;
            FunctionValues funVals = null;
            listVal.TryGetValue(Lc, out funVals);
            if (funVals != null)
            {
                funVals.Get(sec, ref Val);
            }
        }

        class FunctionValues
        {
            ArrayList listVal = new ArrayList();
            internal void Add(NodeReactionData val)
            {
                listVal.Add(val);
            }
            internal int Count
            {
                get { return listVal.Count; }
            }
            internal void Get(int inx, ref NodeReactionData val)
            {
                val = (NodeReactionData)listVal[inx];
            }
            internal void Set(int inx, NodeReactionData val)
            {
                listVal[inx] = val;
            }
        }
    }
}
