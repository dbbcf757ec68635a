using System;

namespace PrideZa.Common.Tools
{
    public class UserInformationGetter : IUserInformationGetter
    {
        public string GetWindowsUserName() => Environment.UserDomainName + "\\" + Environment.UserName;
    }
}
