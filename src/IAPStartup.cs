/*
 * Keeps one IAP host object alive across scene loads. The first copy to wake is kept and given a
 * Google Play manager, and any later copy destroys itself.
 */
using UnityEngine;


public class IAPStartup : MonoBehaviour
{
    private static GameObject myInstance;


    void Awake()
    {
        DebugBehaviour.Log("Awake called on IAP");
        if (myInstance != null && myInstance != gameObject)
        {
            DebugBehaviour.Log("Destroying new IAPStartup");
            GameObject.Destroy(gameObject);
        }
        else
        {
            myInstance = gameObject;
			GameObject.DontDestroyOnLoad(gameObject);
            if (gameObject.GetComponent<IAPManagerGooglePlay>() == null)
            {
                gameObject.AddComponent<IAPManagerGooglePlay>();
            }

            // Only this startup component is removed, so the manager stays on the kept object.
            GameObject.Destroy(this);
        }
    }
}
