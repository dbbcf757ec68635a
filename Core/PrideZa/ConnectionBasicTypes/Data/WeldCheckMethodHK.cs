namespace PrideZa.ConnectionBasicTypes.Data
{
    /// <summary>
    /// How fillet welds are checked under the Hong Kong code: the simple method (the resultant on the
    /// throat against pw) or the directional method.
    /// </summary>
    public enum WeldCheckMethodHK
    {
        FilletWeldCheck,
        DirectionalMethod
    }
}
