/*
 * Lists the graph kinds offered for a reinforced section. General 2D, 3D and diagram views come
 * first, then SIA curves split around three EC2 curves. AllPlanesInOne comes last with the value
 * 17.
 */
namespace GALVENO.UI.Services.Concrete.ReinforcedSection
{
    public enum TypeOfPresentaionGraphs
    {
        Graph2D,              
        Graph3D,              
        Graph3DForces,              
        GraphStressStrainDiagram,
        GraphCrackInSlab,
        GraphMNKappa,
        SIAGraphStressLimit,
        SIAGraphBetaT0,
        SIAGraphBetaT_T0,
        SIAGraphBetaT_Ts,
        SIAGraphFiRH,
        SIAGraphEpscsInf,
        EC2GraphEpsca,
        EC2GraphEpscd,
        EC2GraphEpscs,
        SIAGraphEpsca,
        SIAGraphEpscdInf,
        AllPlanesInOne
    }
}
