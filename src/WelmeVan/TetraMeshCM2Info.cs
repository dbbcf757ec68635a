using System;

namespace WelmeVan
{
    public class TetraMeshCM2Info : IDisposable
    {
        // Minimum element size used in Hierarchy algorithm	Micrometer
        private double minElementSize;

        // Maximum element size used in Hierarchy algorithm	Micrometer
        private double maxElementSize;

        // median element size used in Hierarchy algorithm
        private double medianElementSize;

        // Used for State setting cloning essentially
        public TetraMeshCM2Info()
        {
            // The parameterless form leaves all three sizes at zero.
            minElementSize = 0.0d;
            maxElementSize = 0.0d;
            medianElementSize = 0.0d;
        }

        // Used for State setting cloning essentially
        public TetraMeshCM2Info(double min, double max, double median)
        {
            // Values are stored as given, with no check on sign or on min <= median <= max.
            minElementSize = min;
            maxElementSize = max;
            medianElementSize = median;
        }

        private void ReleaseManagedResources()
        {
        }

        public double MaxElementSize
        {
            get
            {
                return maxElementSize;
            }
        }

        public double MinElementSize
        {
            get
            {
                return minElementSize;
            }
        }

        public double MedianElementSize
        {
            get
            {
                return medianElementSize;
            }
        }

        /// <summary>
        /// Derived classes override this to free their own resources; the base path releases
        /// nothing, so disposing twice has no effect.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                ReleaseManagedResources();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // No finalizer is declared here; the call stops a finalizer added by a subclass from
            // running after an explicit Dispose.
            GC.SuppressFinalize(this);
        }
    }
}
