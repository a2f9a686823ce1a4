using UnityEngine;

public static class BattleloreUniqueID
{
	// Unique ID for this save.
	private static int _curID = 0;
	
    // Gets the current unique id
    public static int GetID()
    {
        // Post-increment: the first call returns 0, the next 1, and so on.
        return _curID++;
    }
	
	public static void SaveToXML()
	{
	}
	
	public static void LoadToXML()
	{
	}
}
