namespace PrideZa.ConnectionBasicTypes.Check.Helpers
{
    /// <summary>
    /// Whether a concrete block's result has the areas its bearing check needs.
    /// </summary>
    public static class ConcreteBlockCheckResultsHelper
    {
        /// <summary>True when no contact stress area or no supporting area was found (nothing bears on the block).</summary>
        public static bool HasConcreteBlockZeroStressAreas(IConcreteBlockCheckResData result)
        {
            return result.Aeff <= 0.0 || result.Aeff2 <= 0.0;
        }
    }
}
