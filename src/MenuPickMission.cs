/*
 * Mission picker for either the base campaign or the expansion group. Initialize stores the group
 * and sets the title, and OnEnable reads that group to fetch and sort the missions, grow the
 * reusable row pool, load each row as locked or unlocked, and auto-select a row. Clicking an
 * unlocked row moves the shared selection sprite and fills the description, image, rewards and
 * goal through LoadSelectedMission, which also records _curID. StartSelectedMission launches that
 * mission's map once.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Linq;

/// <summary>
/// This controller instantiates a list of <code>MenuPickMissionListItem</code>, and keeps a record of which mission is being picked.
/// </summary>
public class MenuPickMission : MonoBehaviour 
{
	/// <summary>
	/// Backed by int: DaqanCampaign is 0 and UthukCampaign is 1.
	/// </summary>
	public enum PickMissionGroup : int
	{
		DaqanCampaign = 0,
		UthukCampaign
	}
	//prefabs that are instantiated
	public UIScrollView     ScrollMissions;
	public UIGrid           LayoutMissions;
	
	//sprite parented to the selection
	public UISprite         SpriteSelection;
	
	public GameObject       PrefabMissionPicker;
	public GameObject       ParentSelection;
	
	public UITexture        TextureMission;	
	public UILabel          LblDescription;
	public UILabel          LblGoal;
	public UITable          LayoutText;

	public UILabel			LblMenuTitle;

	[SerializeField] private Transform RewardsParent;
	[SerializeField] private UILabel LblRewardDescription;
	[SerializeField] private UIMissionReward[] RewardUIElements;
	
	/// <summary>
	/// Set only by LoadSelectedMission; StartSelectedMission launches whatever it holds.
	/// </summary>
	private Mission.TypeID _curID;
	
	//all the items instantiated via GenerateEnoughListItems that are active
	private List<MenuPickMissionListItem> _visibleMissionItems = new List<MenuPickMissionListItem>();

	/// <summary>
	/// Nothing in this class clears this flag, so after the first launch later calls only play the
	/// sound.
	/// </summary>
	private bool _isLoading;
	private PickMissionGroup _groupType;

	public void Initialize(PickMissionGroup group)
	{
		_groupType = group;

		if(LblMenuTitle != null)
		{
			// Any group other than DaqanCampaign gets the expansion title.
			LblMenuTitle.text = (group == PickMissionGroup.DaqanCampaign)?
				Localization.Get("UI_MainMenu_ReplayMission"):
					Localization.Get("UI_MainMenu_UthukMissions");
		}
	}
	
	void OnEnable()
	{
		List<Mission.TypeID> availableMissions = null;
		List<Mission.TypeID> missions = null;

		if (_groupType == PickMissionGroup.DaqanCampaign)
		{
			missions = Mission.GetAllCampaignMissions();
			// The predicate limits unlocked missions to the same expansion membership as the
			// group's mission list.
			availableMissions = GameUnlocks.GetUnlockedMissions( missionId => !Mission.IsExpansion1CampaignMission(missionId) );
		}
		else
		{
			missions = Mission.GetAllExpansion1Missions();
			availableMissions = GameUnlocks.GetUnlockedMissions( missionId => Mission.IsExpansion1CampaignMission(missionId) );
		}

		availableMissions.Sort();
		// Sorting sets the on-screen row order; availableMissions is only searched with Contains
		// afterward.
		missions.Sort();
		
		ParentSelection.SetActive(false);
		
		SpriteSelection.gameObject.SetActive(true);
		
		// Rows are only ever added, so rows left over from a longer list are hidden in the loop
		// below.
		GenerateEnoughListItems(missions.Count);
		
		
		
		Mission.TypeID id;
		MenuPickMissionListItem curItem = null;
		bool isUnlocked = false;
		
		MenuPickMissionListItem firstAvailableItem = null;
		for(int i = 0; i < _visibleMissionItems.Count; i++)
		{
			curItem = _visibleMissionItems[i];
			//if the visible mission item is not required by the current missions, it will be hidden			
			if(i >= missions.Count)
			{
				curItem.gameObject.SetActive(false);
				continue;
			}
			
			id = missions[i];
			curItem.gameObject.SetActive(true);
			
			isUnlocked = availableMissions.Contains(id);
			
			curItem.LoadModel(missions[i], isUnlocked); 
			
			//save reference to the last unlocked item for auto selection
			if(isUnlocked || i == 0)
			{
				// Example: with rows A and B unlocked and C locked, this ends on B. Row 0 is also
				// taken, so if only later rows are unlocked the last of them wins.
				firstAvailableItem = curItem;
			}
		}
		
		LayoutMissions.Reposition();		
		ScrollMissions.ResetPosition();
		ScrollMissions.RestrictWithinBounds(true);
		
		if(availableMissions != null && availableMissions.Count > 0)
		{
			HandleMenuItemClicked(firstAvailableItem);
		}
		else
		{
			// With no unlocked missions, the details stay hidden because ParentSelection was
			// turned off above.
			SpriteSelection.gameObject.SetActive(false);
		}
	}

    void OnDestroy()
    {
		foreach(MenuPickMissionListItem item in _visibleMissionItems)
		{
			// Detaches this menu from every row it created, since rows subscribed in
			// GenerateEnoughListItems.
			item.Clicked -= HandleMenuItemClicked;
		}
		
		UITextureResourceWrapper.ResourceWrapperUnload(TextureMission);
    }    
	
	
	//instantiates enough list items to cover all missions
	//call this function when missions are found or changed
	public void GenerateEnoughListItems(int numListItems)
	{		
		while(_visibleMissionItems.Count < numListItems)
		{
			// NGUITools.AddChild creates a prefab copy under the grid; a result without the list
			// item component is not tracked or counted, and the loop tries again.
			GameObject newMission = NGUITools.AddChild(LayoutMissions.gameObject, PrefabMissionPicker);
		
			if(newMission != null)
			{
				MenuPickMissionListItem newListItem = newMission.GetComponent<MenuPickMissionListItem>();
				
				if(newListItem != null)
				{
					//making sure the event is not registered twice
					newListItem.Clicked -= HandleMenuItemClicked;
					newListItem.Clicked += HandleMenuItemClicked;
					
					_visibleMissionItems.Add (newListItem);
				}
			}
		}
	}

	public void StartSelectedMission()
	{
		AudioController.Play(SoundHookID.UI_LaunchMission);
		
		// The sound plays before the guard, so repeated clicks during loading still play it.
		if (_isLoading)
		{
			return;
		}

		PersistentGameObject.Instance.CustomMissionXML = null;
		CampaignData campaignData = PersistentGameObject.Instance.GetComponent<CampaignData>();
		if (campaignData != null)
		{
			Destroy(campaignData);
		}

		_isLoading = true;
		Mission mission = new Mission(_curID);
		PersistentGameObject.Instance.ActiveMission = _curID;		
		LevelLoader.Instance.LoadMap(mission.MapScene);	
	}
	
	void HandleMenuItemClicked(MenuPickMissionListItem clickedItem)
	{
		if(clickedItem == null)
		{ 
			return; 
		}
		
		SpriteSelection.gameObject.SetActive(true);
		
		// Moves the single shared selection sprite under the clicked row.
		clickedItem.SetSelected(SpriteSelection);
		LoadSelectedMission(clickedItem.Model);		
	}

	//parse the xml fields for the specified mission and sets the selection
    private void LoadSelectedMission(Mission.TypeID missionToLoad)
	{		
		ParentSelection.gameObject.SetActive(true);
		
		//use the global load function		
		LblDescription.text = Mission.GetMissionDescription(missionToLoad);
		UITextureResourceWrapper.ResourceWrapperLoad(TextureMission, UICampaignMissionDetail.GetCampaignMissionImageResourcePath(missionToLoad));		
		
		if (this.RewardsParent != null)
		{
			// The rewards section is shown only for expansion missions.
			this.RewardsParent.gameObject.SetActive(Mission.IsExpansion1CampaignMission(missionToLoad));
		}

		if (Mission.IsExpansion1CampaignMission(missionToLoad))
		{
			if (RewardUIElements != null)
			{
				for (int i = 0; i < RewardUIElements.Length; i++)
				{
					// Every slot is hidden first so slots filled by a previously selected mission
					// do not stay visible.
					RewardUIElements[i].gameObject.SetActive(false);
				}
			}

			if (Mission.IsExpansion1CampaignMission(missionToLoad))
			{
				//find skirmish rewards
				List<MissionRewardBase> skirmishRewards = GetSkirmishRewards(missionToLoad);
				
				if (skirmishRewards != null && RewardUIElements != null)
				{
					int uiElementIndex = 0;
					for (int i = 0; i < skirmishRewards.Count; i++)
					{
						// Only unit-unlock rewards are shown, filling slots in order until they
						// run out. Example: rewards [unit X, other Y, unit Z] with two slots give
						// slot 0 = X and slot 1 = Z. The description label ends up with the last
						// shown reward's text.
						if (uiElementIndex < RewardUIElements.Length
						    && skirmishRewards[i] != null
						    && skirmishRewards[i] is MissionRewardUnitUnlock)
						{
							RewardUIElements[uiElementIndex].LoadReward(skirmishRewards[i]);
							RewardUIElements[uiElementIndex].gameObject.SetActive(true);
							
							if (LblRewardDescription != null)
							{
								LblRewardDescription.text = skirmishRewards[i].Description;
							}
							
							//increment UI end for next
							uiElementIndex++;
						}
					}
				}
			}
		}
		
		LblGoal.text = Mission.GetMissionGoal(missionToLoad);
		
		// Repositioning after the texts change lets the table fit the new label heights.
		LayoutText.Reposition();
		
		_curID = missionToLoad;
    }

	private static List<MissionRewardBase> GetSkirmishRewards (Mission.TypeID missionToParse)
	{
		// A mission with no XML yields null, and the reward slots stay hidden.
		XElement missionXml = Mission.LoadMissionXML(missionToParse);
        if (missionXml == null)
		{ 
			return null; 
		}
		
		return Mission.ParseRewards (missionXml);
	}
}
