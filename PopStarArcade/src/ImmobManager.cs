/*
 * Declares static extern bindings to native functions that are linked into the app's own binary,
 * which is what the "__Internal" library name selects in Unity. There is no managed logic, so
 * callers pass every argument straight through unchecked. All of the bindings take a string key as
 * their final or only parameter.
 */
using System.Runtime.InteropServices;
using UnityEngine;

public class ImmobManager
{
	[DllImport("__Internal")]
	public static extern void InitializeImmob(string entranceid, string delegateObject, string accountId, string key);

	[DllImport("__Internal")]
	public static extern void RequestImmobView(string key);

	[DllImport("__Internal")]
	public static extern void DisplayImmobView(string key);

	[DllImport("__Internal")]
	public static extern void ShowImmobView(string key);

	[DllImport("__Internal")]
	public static extern void HideImmobView(string key);

	[DllImport("__Internal")]
	public static extern void PauseImmobView(string key);

	[DllImport("__Internal")]
	public static extern void ResumeImmobView(string key);

	[DllImport("__Internal")]
	public static extern void DestroyImmobView(string key);

	[DllImport("__Internal")]
	public static extern void ImmobScoreQuery(string entranceid, string accountId, string key);

	/// <summary>
	/// The score goes across as a double, unlike the int point values that other bindings in this
	/// program use.
	/// </summary>
	[DllImport("__Internal")]
	public static extern void ImmobScoreSubstract(double score, string entranceId, string accountId, string key);

	[DllImport("__Internal")]
	public static extern void ImmobAddAdViewOntoParentView(string key, float x, float y);

	/// <summary>
	/// This returns a raw int rather than a bool, so callers must interpret the value themselves.
	/// </summary>
	[DllImport("__Internal")]
	public static extern int ImmobGetIsAdReady(string key);

	/// <summary>
	/// The returned native string is marshalled into a managed string.
	/// </summary>
	[DllImport("__Internal")]
	public static extern string ImmobGetUDID(string key);

	public ImmobManager()
	{
	}
}
