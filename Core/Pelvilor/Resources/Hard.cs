namespace Pelvilor.Resources
{
    /// <summary>Fixed punctuation that the progress messages append.</summary>
    public static class Hard
    {
        public static string RoundBracketsRight => ")";
    }
}
