namespace PrideZa.Common.Tools
{
    public interface IUserInformationGetter
    {
        string GetWindowsUserName();
    }
}
