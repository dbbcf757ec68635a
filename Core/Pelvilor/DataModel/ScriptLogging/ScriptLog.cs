using System.Collections.Generic;

namespace Pelvilor.DataModel.ScriptLogging
{
    /// <summary>
    /// Log of the actions a screen records, each under the step that was current when it was recorded.
    /// </summary>
    public static class ScriptLog
    {
        private static int currentStep;

        public static List<(int Step, string Action)> Actions { get; } = new List<(int Step, string Action)>();

        public static int GetCurrentStep() => currentStep;

        public static void SetCurrentStep(int step) => currentStep = step;

        public static void Record(string action) => Actions.Add((currentStep, action));
    }
}
