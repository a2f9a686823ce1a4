/*
 * Drives the start menu: toggles the main and pick panels, starts or resumes a campaign kept in
 * save slot "Slot1", launches single missions by TypeID, and frees memory through coroutines.
 * Campaign buttons go through a CampaignData component on the persistent object, which is then
 * read by LevelLoader's campaign or cutscene scene. Single-mission buttons share LoadSingleLevel,
 * which removes that component and records the mission on the persistent object before loading its
 * map.
 */
using System.Collections;

using UnityEngine;

public class Demo_Start : MonoBehaviour
{
    /// <summary>
    /// Set by LoadSingleLevel and cleared only in Start, so after one single-mission click the
    /// later ones are ignored.
    /// </summary>
    private bool _isLoading;

    public UIPanel PanelMain;

    public UIButton ButtonResume;

    public UIPanel PanelPick;

    private void Start()
    {
        _isLoading = false;
        ShowMainPanel();
    }

    public void ShowMainPanel()
    {
        PanelPick.gameObject.SetActive(false);
        PanelMain.gameObject.SetActive(true);

        // Resume is enabled only when a save file for "Slot1" exists on disk.
        bool canResume = System.IO.File.Exists(CampaignData.GetSlotPathForSlotName("Slot1"));
        ButtonResume.isEnabled = (canResume);
    }

    public void ShowPickPanel()
    {
        PanelPick.gameObject.SetActive(true);
        PanelMain.gameObject.SetActive(false);
    }

    public void OnNewCampaign()
    {
        // AddMissingComponent gives the existing CampaignData if present, so a fresh campaign
        // overwrites the old state and the slot before the cutscene loads.
        CampaignData data = PersistentGameObject.Instance.gameObject.AddMissingComponent<CampaignData>();
        data.ResetCampaign();
        data.Save("Slot1");

        LevelLoader.Instance.LoadCutscene();
    }

    public void OnResumeCampaign()
    {
        CampaignData data = PersistentGameObject.Instance.gameObject.AddMissingComponent<CampaignData>();
        // Loading fills the component from "Slot1" before the campaign scene starts.
        data.Load("Slot1");
        LevelLoader.Instance.LoadCampaign();
    }

    public void CleanMemory()
    {
        StartCoroutine(CoroutineCleanMemory());
    }

    public void CleanMemoryAll()
    {
        StartCoroutine(CoroutineCleanAllMemory());
    }
    
    private IEnumerator CoroutineCleanMemory()
    {
        UIDrawCall.ReleaseInactive();
        // Waiting one frame lets the released draw calls be gone before unused assets are
        // unloaded.
        yield return null;

        Resources.UnloadUnusedAssets();
    }

    private IEnumerator CoroutineCleanAllMemory()
    {
        // Destroy takes effect at the end of the frame, so the yield below lets these objects
        // disappear before the draw calls and assets are released.
        Destroy(PersistentGameObject.Instance.gameObject);
        Destroy(PanelMain.transform.parent.gameObject);

        yield return null;

        UIDrawCall.ReleaseAll();
        yield return null;

        Resources.UnloadUnusedAssets();
        yield return null;
    }

    // main menu buttons
    public void OnMission2A()
    {
        // Each mission button maps to one Mission.TypeID and shares the same guarded load path.
        LoadSingleLevel(Mission.TypeID.Campaign2A);
    }

    public void OnMission2B()
    {
        LoadSingleLevel(Mission.TypeID.Campaign2B);
    }

    public void OnMission3()
    {
        LoadSingleLevel(Mission.TypeID.Campaign3);
    }

    public void OnMission4A()
    {
        LoadSingleLevel(Mission.TypeID.Campaign4A);
    }

    public void OnMission4B()
    {
        LoadSingleLevel(Mission.TypeID.Campaign4B);
    }

    public void OnMission5()
    {
        LoadSingleLevel(Mission.TypeID.Campaign5);
    }

    public void OnMission6()
    {
        LoadSingleLevel(Mission.TypeID.Campaign6);
    }

    public void OnMission7A()
    {
        LoadSingleLevel(Mission.TypeID.Campaign7A);
    }

    public void OnMission7B()
    {
        LoadSingleLevel(Mission.TypeID.Campaign7B);
    }

    public void OnMission8A()
    {
        LoadSingleLevel(Mission.TypeID.Campaign8A);
    }

    public void OnMission8B()
    {
        LoadSingleLevel(Mission.TypeID.Campaign8B);
    }

    public void OnMission9()
    {
        LoadSingleLevel(Mission.TypeID.Campaign9);
    }

    public void OnMission10A()
    {
        LoadSingleLevel(Mission.TypeID.Campaign10A);
    }

    public void OnMission10B()
    {
        LoadSingleLevel(Mission.TypeID.Campaign10B);
    }

    public void OnMission11A()
    {
        LoadSingleLevel(Mission.TypeID.Campaign11A);
    }

    public void OnMission11B()
    {
        LoadSingleLevel(Mission.TypeID.Campaign11B);
    }

    public void OnMission11C()
    {
        LoadSingleLevel(Mission.TypeID.Campaign11C);
    }

    public void OnMisison11D()
    {
        LoadSingleLevel(Mission.TypeID.Campaign11D);
    }

    public void OnMission12A()
    {
        LoadSingleLevel(Mission.TypeID.Campaign12A);
    }

    public void OnMission12B()
    {
        LoadSingleLevel(Mission.TypeID.Campaign12B);
    }

    public void OnKingOfHillClick()
    {
        LoadSingleLevel(Mission.TypeID.KingOfHill);
    }

    public void OnHoldLineClick()
    {
        LoadSingleLevel(Mission.TypeID.HoldTheLine);
    }

    public void OnCampaignClick()
    {
        // The campaign and cutscene buttons call LevelLoader directly and skip the _isLoading
        // check.
        LevelLoader.Instance.LoadCampaign();
    }

    public void OnCutsceneClick()
    {
        LevelLoader.Instance.LoadCutscene();
    }

    public void OnVPClick()
    {
        LoadSingleLevel(Mission.TypeID.Skirmish);
    }

    private void LoadSingleLevel(Mission.TypeID missionId)
    {
        // A second click while a load is under way returns here.
        if (_isLoading)
            return;

        // Any CampaignData on the persistent object is removed first, so the single mission does
        // not start with campaign state attached.
        CampaignData campaignData = PersistentGameObject.Instance.GetComponent<CampaignData>();
        if (campaignData != null)
            Destroy(campaignData);

        _isLoading = true;

        Mission mission = new Mission(missionId);
        // The mission ID is stored on the persistent object before the map scene is requested.
        PersistentGameObject.Instance.ActiveMission = missionId;

        LevelLoader.Instance.LoadMap(mission.MapScene);
    }
}
