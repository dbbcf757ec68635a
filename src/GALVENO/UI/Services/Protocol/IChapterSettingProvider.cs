/*
 * Looks up a chapter's presentation setting, which yields its blocks, by chapter string.
 */
namespace GALVENO.UI.Services.Protocol
{
    public interface IChapterSettingProvider
    {
        IChapterPresentSetting GetSetting(string chapter);
    }
}
