/*
 * Distinguishes two profile sources, user and project info, valued zero and one.
 */
namespace Licensing
{
	internal enum ProfileSource
	{
		User = 0,
		ProjectInfo = 1,
	}
}
