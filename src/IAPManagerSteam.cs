/*
 * Supplies the shared store flow with Steam. Ownership comes from Steam's DLC-installed check
 * rather than from a purchase API, and buying opens the Steam store page. Startup adds a
 * SteamManager component and blocks until it reports initialization. A restore reloads the owned
 * packs, and product info is built locally from localized names with no price.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Steamworks;

public class IAPManagerSteam : IAPManager
{
    // Steam application ID of the Locust expansion DLC.
    const uint LOCUSTS_APPID = 0;

    /// <summary>
    /// Filled by LoadPurchasedReceipts, which begins and ends an auth session with the user ID and
    /// ticket within the same call.
    /// </summary>
    CSteamID _userId;
    byte[] _ticket;
    uint _ticketLen;

    protected override void PlatformSpecificStartup()
    {
        // Needed for Steamworks API stuff
        gameObject.AddComponent("SteamManager");

        // wait for steam to be initialized! 
        while (SteamManager.Initialized == false)
        {
            UnityEngine.Debug.Log("Waiting for Steam Manager inititalization !");
        }
    }

    private uint GetSteamAppId(IAPPackID id)
    {
        // Only Locust has an app ID. Every other pack maps to 0.
        if (id == IAPPackID.Locust)
            return LOCUSTS_APPID;
        return 0;
    }

    protected override void LoadPurchasedReceipts()
    {
        _userId = SteamUser.GetSteamID();
        _ticket = new Byte[1024];
        // The buffer holds up to 1024 bytes. Steam writes the real ticket length into _ticketLen,
        // and BeginAuthSession uses that length.
        SteamUser.GetAuthSessionTicket(_ticket,1024, out _ticketLen);
        SteamUser.BeginAuthSession(_ticket, (int)_ticketLen, _userId);
        foreach (IAPPackID pack in GetAllPackIDs())
        {
            UnityEngine.Debug.Log("Has license result: " + SteamApps.BIsDlcInstalled(new AppId_t(GetSteamAppId(pack))));
            // A pack counts as owned only if its DLC is installed. Owned packs are appended to
            // _purchasedPacks.
            if (SteamApps.BIsDlcInstalled(new AppId_t(GetSteamAppId(pack))))
            {
                UnityEngine.Debug.Log("User has license for the APP_ID: " + pack);
                _purchasedPacks.Add(pack);
            }
            else
            {
                UnityEngine.Debug.Log("User does not have license for the APP_ID: " + pack);
            }

        }
        SteamUser.EndAuthSession(_userId);
    }

    protected override void PlatformSpecificShutdown()
    {
    }

    protected override IEnumerator CoroutinePlatformSpecificProductInfoRetrieval(List<IAPPackID> packsToRetrieve)
    {
        yield return null;
        String newName = string.Empty;
        foreach (IAPPackID toCompose in packsToRetrieve)
        {
            switch (toCompose)
            {
                case IAPPackID.Locust:
                    newName = Localization.Get("UI_MenuStore_Locust_Name");
                    // The name comes from the Localization table and the price is left empty.
                    // Packs other than Locust get no entry.
                    _infoProducts.Add(new IAPProductInfo(toCompose, newName, string.Empty));
                    break;
                default:
                    break;
            }
        }
        CompleteProductInfoRetrieval();
    }

    protected override IEnumerator CoroutinePlatformSpecificPurchase(IAPPackID toPurchaseID)
    {
        // We don't have an API call to take care of this for us, so let's just toss the user over to the appropriate Steam URL.
        yield return null;
        
        UnityEngine.Application.OpenURL("https://store.steampowered.com/app/" + GetSteamAppId(toPurchaseID).ToString());
        // The result is always a failure with a message, because opening the page does not finish
        // a purchase. Ownership shows up later through a restore.
        _currentProcessingResult = new IAPResult(false, "Sent User to the Steam Store");
        CompletePurchase(toPurchaseID);
    }

    protected override IEnumerator CoroutinePlatformSpecificRestore()
    {
        yield return null;
        LoadPurchasedReceipts();
    }
}
