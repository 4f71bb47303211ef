/*
 * Static wrappers that forward info, warning, error and exception messages to Unity's Debug log.
 * The overloads that take an Object pass it on as the context entry Unity highlights when the
 * message is selected.
 */
using UnityEngine;
using System;
public class Logger : MonoBehaviour {
	public static void Log(string info)
	{
		Debug.Log (info);
	}
	
	public static void Log(string info ,UnityEngine.Object obj)
	{
		Debug.Log (info, obj);
	}
	
	public static void LogWarning(string info)
	{
		Debug.LogWarning (info);
	}

	public static void LogWarning(string info,UnityEngine.Object obj)
	{
		Debug.LogWarning (info, obj);
	}

	public static void LogError(string info)
	{
		Debug.LogError (info);
	}
	
	public static void LogError(string info,UnityEngine.Object obj)
	{
		Debug.LogError (info, obj);
	}
	public static void LogException(Exception info)
	{
		Debug.LogException (info);
	}
	public static void LogException(Exception info,UnityEngine.Object obj)
	{
		Debug.LogException (info, obj);
	}
}
