using Pelvilor.DataModel.Profiles;

namespace PurlinChecks
{
    /// <summary>
    /// Positions in ProfileChars.Values of the section values that the sheet and purlin checks read by index.
    /// </summary>
    internal static class IprValues
    {
        public const int Jxef = (int)ProfileChar.IyEff;
        public const int Jxeu = (int)ProfileChar.IyEff_D;
        public const int y1 = (int)ProfileChar.Lh;
        public const int y2 = (int)ProfileChar.Ld;
        public const int d1 = (int)ProfileChar.t1;
    }
}
