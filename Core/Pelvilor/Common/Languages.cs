namespace Pelvilor.Common
{
    /// <summary>
    /// Display languages by number, as LanguageSwitchViewModel.ChangeDisplayLanguage takes them.
    /// </summary>
    public enum Languages
    {
        en
    }
}
