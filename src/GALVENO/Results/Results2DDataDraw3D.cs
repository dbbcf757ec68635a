/*
 * Bundles a 2D structural element with the analysis model, results data and results settings used
 * to draw its results in 3D. The constructor only stores the four references and checks none of
 * them for null.
 */
using CI.DataModel;
using CI.StructModel.Structure;

namespace GALVENO.Results
{
    public class Results2DDataDraw3D : ElementBase, IResults2DDataDraw3D
    {
		public AnalysisModel.IAnalysisModel AnalysisModel { get; set; }

		public IElement2D StructElement2D { get; set; }
		public Presenter.IResultsData Results { get; set; }
		public IResultsSettings ResultsSettings { get; set; }


        public Results2DDataDraw3D(IElement2D structElement2D, AnalysisModel.IAnalysisModel analysisModel, Presenter.IResultsData results, IResultsSettings resultsSettings)
        {
            StructElement2D = structElement2D;
            AnalysisModel = analysisModel;
            Results = results;
            ResultsSettings = resultsSettings;
        }

    }
}
