namespace Pelvilor.CalcController.Wind
{
    /// <summary>
    /// The canopy drawing fits the roof's length and width into the drawing bounds, and appends
    /// the unit runs to its legend values, through it.
    /// </summary>
    internal static class UIComponents
    {
        internal static void SetLabelContentWithBaselineAlignment(WindCalcBase calc, ref System.Windows.Controls.TextBlock textBlock, System.Collections.Generic.List<System.Windows.Documents.Run> runs)
            => WindCalcBase.AddRunToTextBlockWind(ref textBlock, runs);

        internal static void Rotate(ref double width, ref double length) => WindCalcBase.EditcanvasInLoad(ref width, ref length);
    }
}
