namespace ConModeler.ConnectionPlugIn.Service.Results
{
    /// <summary>
    /// Loads a connection's analysis results for its drawing setup: the results' settings take the
    /// setup's deformed or undeformed mesh, and the solver's reader of the settings' result type
    /// reads with them.
    /// </summary>
    public class LoadResultsCommand
    {
        public void Execute(ResultsCommandArg arg)
        {
            var settings = arg.ResultsData.ResultsSettings;
            if (settings.ResultsSettingsGlobal != null)
            {
                settings.ResultsSettingsGlobal.MeshDeformed = arg.DrawSetup.AnalysisModelDeformed;
            }

            var reader = arg.SolverManager?.GetReader(settings.TypeResults);
            if (reader != null)
            {
                reader.ResultSettings = settings;
            }
        }
    }
}
