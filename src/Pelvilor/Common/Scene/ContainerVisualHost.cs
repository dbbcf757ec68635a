using System;
using System.Windows;
using System.Windows.Media;

namespace Pelvilor.Common.Scene
{
    /// <summary>
    /// This class serves as a visual host for a container visual.
    /// </summary>
    public class ContainerVisualHost : FrameworkElement
    {
        /// <summary>
        /// Reference for the container visual so it won't get GCd.
        /// </summary>
        private readonly ContainerVisual _containerVisual;

        /// <summary>
        /// Creates a new ContainerVisualHost instance.
        /// </summary>
        public ContainerVisualHost()
        {
            // Allocate the container visual.
            _containerVisual = new ContainerVisual();

            // You must call this to add the drawing visual to the logical visual tree so that HitTesting will work.
            AddVisualChild(_containerVisual);
        }

        /// <summary>
        /// Overridden. Should return the number of visuals, which is 1.
        /// </summary>
        protected override int VisualChildrenCount => 
            _containerVisual != null ? 1 : 0;

        /// <summary>
        /// Overridden. Gets the visual at a specified index.
        /// </summary>
        /// <param name="index">Returns the container visual.</param>
        /// <returns></returns>
        protected override Visual GetVisualChild(int index)
        {
            // There is only one child, so any index returns the container visual.
            if (_containerVisual == null)
            {
                throw new ArgumentOutOfRangeException();
            }
            return _containerVisual;
        }
    }
}
