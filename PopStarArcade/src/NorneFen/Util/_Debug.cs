/*
 * Holds a class whose constructor and static Test method both do nothing.
 */
namespace NorneFen.Util
{
	public class _Debug
	{
		public _Debug()
		{
		}

		public static void Test()
		{
		}
	}
}
