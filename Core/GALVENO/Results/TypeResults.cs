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
    EUTDeformations
  }
}
