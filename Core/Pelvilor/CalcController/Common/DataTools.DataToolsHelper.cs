using System.Collections.Generic;
using Pelvilor.DataModel.Universal;

namespace Pelvilor.CalcController.Common
{
    public static partial class DataTools
    {
        /// <summary>
        /// Combination factors of the national annexes that the universal module reads.
        /// </summary>
        public static class DataToolsHelper
        {
            /// <summary>
            /// psi0 of the imposed load by loading area (EN 1990 Table A1.1: domestic and shopping
            /// areas 0.7, storage 1.0, roofs 0). An area not listed throws on lookup.
            /// </summary>
            public static readonly IDictionary<LoadingArea, float> PsiDictionary = new Dictionary<LoadingArea, float>
            {
                { LoadingArea.LivingArea, 0.7f },
                { LoadingArea.CategoryA, 0.7f },
                { LoadingArea.CategoryC, 0.7f },
                { LoadingArea.ShoppingArea, 0.7f },
                { LoadingArea.StorageArea, 1.0f },
                { LoadingArea.Roof, 0f }
            };
        }
    }
}
