namespace GALVENO.Results
{
  public enum TypeResults
  {
    Forces,
    CrossSecForces,
    Deform,
    EffOfNumPlatesAndWebs,
    LocalDeformations,
    EffectiveFactors,
    EUTInternalForces,
    EUTReactions,
    EUTDeformations,
    InternalForce = EUTInternalForces,
    InternalForces = EUTInternalForces,
    Internalforces = EUTInternalForces,
    Deformation = EUTDeformations,
    Displacement = EUTDeformations,
    NodalReaction = EUTReactions,
    Internal_Forces = EUTInternalForces,
    Displacements = EUTDeformations,
    Deformations = EUTDeformations,
    TranslationsFEM = EUTDeformations,
    Reactions = EUTReactions,
    maximum = 9,
    minimum,
    StrainsOnNode,
    StrainsOnXfem,
    StressesOnNode,
    StressesOnXfem,
    BucklingFactors,
    ReactionsOnNode,
    ReactionsOnXFem,
    LoadFactors,
    ModalAnalysisFactors,
    MaterialUtilization,
    WeldForces
  }
}
