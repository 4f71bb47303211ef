/*
 * Wraps private native bindings in public static methods that skip the native call only when
 * running in the macOS editor. On the Windows or Linux editor, and on devices, each wrapper still
 * calls the "__Internal" symbol. The wrappers return nothing, so no results come back through this
 * class.
 */
using System.Runtime.InteropServices;
using UnityEngine;

public class WapsManagerPlugin
{
	[DllImport("__Internal")]
	private static extern void _connectInit();

	[DllImport("__Internal")]
	private static extern void _adShow();

	[DllImport("__Internal")]
	private static extern void _popShow();

	[DllImport("__Internal")]
	private static extern void _offerShow();

	/// <summary>
	/// Returns void, so the point total is not handed back to the caller here.
	/// </summary>
	[DllImport("__Internal")]
	private static extern void _getPoints();

	[DllImport("__Internal")]
	private static extern void _awardPoints(int point);

	[DllImport("__Internal")]
	private static extern void _spendPoints(int point);

	[DllImport("__Internal")]
	private static extern void _closePopAd();

	[DllImport("__Internal")]
	private static extern void _showBanner();

	[DllImport("__Internal")]
	private static extern void _closeBanner();

	public WapsManagerPlugin()
	{
	}

	/// <summary>
	/// If this is left unguarded, play mode in the macOS editor would try to resolve a symbol that
	/// is not present there.
	/// </summary>
	public static void init()
	{
		if (Application.platform != RuntimePlatform.OSXEditor)
		{
			_connectInit();
		}
	}

	public static void closePopAd()
	{
		if (Application.platform != RuntimePlatform.OSXEditor)
		{
			_closePopAd();
		}
	}

	public static void adShowAction()
	{
		if (Application.platform != RuntimePlatform.OSXEditor)
		{
			_adShow();
		}
	}

	public static void popShowAction()
	{
		if (Application.platform != RuntimePlatform.OSXEditor)
		{
			_popShow();
		}
	}

	public static void offerShowAction()
	{
		if (Application.platform != RuntimePlatform.OSXEditor)
		{
			_offerShow();
		}
	}

	/// <summary>
	/// The log line prints only when the native call is actually made, so it never appears in the
	/// macOS editor.
	/// </summary>
	public static void getPointsAction()
	{
		if (Application.platform != RuntimePlatform.OSXEditor)
		{
			Debug.Log("waps  ------3----getPointsAction");
			_getPoints();
		}
	}

	/// <summary>
	/// The point count is passed on unchanged, with no check for zero or negative values.
	/// </summary>
	public static void awardPointsAction(int point)
	{
		if (Application.platform != RuntimePlatform.OSXEditor)
		{
			_awardPoints(point);
		}
	}

	/// <summary>
	/// As with awarding, the amount is forwarded without any range check or local balance check.
	/// </summary>
	public static void spendPointsAction(int point)
	{
		if (Application.platform != RuntimePlatform.OSXEditor)
		{
			_spendPoints(point);
		}
	}

	public static void showBanner()
	{
		if (Application.platform != RuntimePlatform.OSXEditor)
		{
			_showBanner();
		}
	}

	public static void closeBanner()
	{
		if (Application.platform != RuntimePlatform.OSXEditor)
		{
			_closeBanner();
		}
	}
}
