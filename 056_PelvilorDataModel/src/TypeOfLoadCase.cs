namespace Pelvilor.DataModel
{
    /// <summary>
    /// Values 0 to 25 are explicit and None = 26 comes last, so a new case must go before None or
    /// after it with its own number.
    /// </summary>
    public enum TypeOfLoadCase
    {
        SW = 0,
        DLr = 1,
        DLw = 2,
        AL = 3,
        ILh = 4,
        ILab = 5,
        ILcd = 6,
        ILe = 7,
        SN1 = 8,
        SN2 = 9,
        SAd1 = 10,
        SAd2 = 11,
        WPr = 12,
        WPw = 13,
        WUr = 14,
        WUw = 15,
        PDL = 16,
        PAL = 17,
        PSN = 18,
        PWP = 19,
        PWU = 20,
        PIL = 21,
        PILab = 22,
        PILcd = 23,
        PILe = 24,
        PLL = 25,
        None = 26
    }
}
