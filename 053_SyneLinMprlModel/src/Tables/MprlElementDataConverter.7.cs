namespace SyneLin.MprlModel.Tables
{
    public partial class MprlElementDataConverter
    {
    }
}
