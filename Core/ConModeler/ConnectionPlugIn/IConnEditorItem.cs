using CI.SceneDrw2D;
using Unity;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// A connection item of the modeller's project (ConnEditorItem): its services' container, its
    /// editing context and what the report asks of its model.
    /// </summary>
    public interface IConnEditorItem : IConnectionEditorContextProvider
    {
        IUnityContainer Container { get; }

        bool AreStandoffAnchors();

        bool IsBasePlateForceTransferedByShearOrShearIron();

        bool IsBasePlateForceTransferedByShearLugOnly();

        /// <summary>
        /// The picture of the connection's check results in a load case.
        /// </summary>
        Scene2D CheckResultsScene(CheckSetupData drawingSetup, ConnectionDrawingSetup drawSetup, CheckResultsData checkResultsData);

        /// <summary>
        /// The check results the connection holds for the setup.
        /// </summary>
        CheckResultsData GetCheckResultsDataSaved(CheckSetupData setup);
    }
}
