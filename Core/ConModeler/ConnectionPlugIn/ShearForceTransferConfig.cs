namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// How a base plate's shear was transferred in its check: by friction alone, or by a shear lug.
    /// </summary>
    public enum ShearForceTransferConfig
    {
        FrictionOnly,
        ShearLug
    }
}
