using System;
using UnityEngine;

/// <summary>
/// Debug behaviours stay active only in debug mode.
/// </summary>
public class DebugBehaviour : MonoBehaviour
{
	void Awake()
	{
		// IsDebugMode always returns false here, so every object with this component turns itself
		// off on Awake.
		this.gameObject.SetActive(IsDebugMode());
	}
	
	///<summary>Are we in debug mode?</summary>
	public static bool IsDebugMode ()
	{
		return false;
	}
	
	///<summary>Public method to log a message</summary>	
	public static void Log(object obj)
    {
    }
       
    ///<summary>Public method to log a warning</summary>	
	public static void LogWarning(object obj)
    {
    }
	
	///<summary>Public method to log an error message</summary>	
	public static void LogError(object obj)
    {
    }

    /// <summary>
    /// Unlike the other logging methods, exceptions always reach the Unity console.
    /// </summary>
    public static void LogException(Exception e)
    {
        Debug.LogException(e);
    }
}
