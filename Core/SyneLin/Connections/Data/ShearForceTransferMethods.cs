namespace SyneLin.Connections.Data
{
    /// <summary>
    /// How a base plate's shear passes into the concrete: by friction, by the anchors, or by a shear lug.
    /// </summary>
    public enum ShearForceTransferMethods
    {
        Friction,
        Anchors,
        ShearLug,
        Auto,
        BasePlateContactAndConcreteBlock,
        WeldsTransmitShearForces,
        With_Weld,
        ShearIronMoment,
        ShearIron = ShearLug
    }
}
