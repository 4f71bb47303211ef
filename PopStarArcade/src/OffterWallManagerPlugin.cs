/*
 * Binds two functions linked into the app binary, and has no platform guard.
 */
using System.Runtime.InteropServices;

public class OffterWallManagerPlugin
{
	[DllImport("__Internal")]
	public static extern void init(string name);

	[DllImport("__Internal")]
	public static extern bool isConnectionInternet();

	public OffterWallManagerPlugin()
	{
	}
}
