namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// The presentation of a connection's model and results that the editor shows: the built-in
    /// one, the finite-element model, the stresses and strains (of the plates, or of the plates and
    /// the concrete) or the detailed rebar model.
    /// </summary>
    public enum eSelectedPresentation
    {
        BuildInPresentation,
        FemModel,
        StressStrain,
        StressStrainPlateConcrete,
        DetailRebarModel
    }
}
