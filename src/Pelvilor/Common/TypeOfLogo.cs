/*
 * Report logo choice: default, or the user-defined file from IUserInfo.FileOfLogo.
 */
namespace Pelvilor.Common {
	public enum TypeOfLogo {
		Default,
		UserDefined
	}
}
