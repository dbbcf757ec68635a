/*
 * Names the presenters that can draw a reinforced-section result, and SectionModelPictureBlock
 * stores one of them as its PresenterType. NoResult is 0. The 2D presenters and ReinfSectionModel
 * come first, then the variants with a 3D suffix, then torsion, shear and three MNKappa kinds.
 */
namespace GALVENO.UI.Services.Protocol.Concrete
{
    public enum ReinfSectScene2DPresenters
    {
        NoResult,
        ResultStressStrain,                       
        StressStrainDiagramConcr,                 
        StressStrainDiagramReinf,                 
        ResultCrackWidth,
        ResultSLSStressLimitation,        
        ResultOveralCheck,  
        ResultDiagramEcc,
        ResultDiagramMyMz,
        ResultDiagramNMy,
        ResultDiagramNM,
        ResultDiagramNMz,
        ResultInteractionStressStrain,
        ResultInteractionDiagramConcr,
        ResultInteractionDiagramReinf,
        ResultStiffness,
        ReinfSectionModel,            
        ResultStressStrain3D,
        ResultForces3D,    
        ResultInteractionStressStrain3D,
        ResultInteractionForces3D,
        ResultCrackWidth3D,
        ResultSLSStressLimitation3D,  
        ResultStiffness3D,
        ResultTorsion,
        ResultShear,
        ResultMNKappaULS,
        ResultMNKappaShort,
        ResultMNKappaLong
    }
}
