namespace CI.StructModel.Libraries.Material
{
    /// <summary>
    /// A welding consumable under the Hong Kong code: whether it is an electrode classified to EN.
    /// </summary>
    public interface IWeldingMaterialHKG : IWeldingMaterial
    {
        bool EcenElectrode { get; }
    }
}
