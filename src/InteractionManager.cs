/*
 * Routes input from registered Interactable items to game code through public Action events.
 * AddManagedItem subscribes the manager to an item's click event and, for unit-tagged items, to
 * its tap-hold and drag-and-drop events. Each callback checks the target's tag to pick the hex,
 * unit or fallback event. Input can be switched off, which blocks click routing, and in the
 * Campaign1 mission the current tutorial phase limits UI interaction.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class InteractionManager : MonoBehaviour 
{
	private static InteractionManager _instance = null;
	private static string kTag = "GameController";
	
	/// <summary>
	/// Finds the instance lazily on the object tagged GameController and returns null if there is
	/// no such object or component. Awake never assigns _instance, so this lookup is what sets it.
	/// </summary>
	public static InteractionManager Instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject managerObj = GameObject.FindGameObjectWithTag(kTag);
				if (managerObj != null)
				{
					_instance = managerObj.GetComponent<InteractionManager>();
				}
			}
			return _instance;
		}
	}

	/// <summary>
	/// Set once in Start. It is true only when the active mission is Campaign1.
	/// </summary>
	private bool _isTutorial;

	[SerializeField]
	private bool _inputEnabled = true;
	
	private List<Interactable > interactables = new List<Interactable>();
	
	//interaction events
	public Action <HexController> SelectedHex = new Action<HexController>(a => {});

    /// <summary>
    /// Every event starts as an empty lambda, so it can be invoked without a null check while
    /// nothing is subscribed.
    /// </summary>
    public Action <UnitController> SelectedUnit = new Action<UnitController>(a => { });

    public Action <UnitController> TapHoldUnitStart = new Action<UnitController>(a => { });

    public Action <UnitController> TapHoldUnitEnd = new Action<UnitController>(a => { });

    public Action <UnitController, Vector3> UnitDragged = new Action<UnitController, Vector3>((a, b) => { });

    public Action <UnitController, UnitController> DropPotentialUnitOnUnit = new Action<UnitController, UnitController>((a, b) => { });

    public Action <UnitController, HexController> DropPotentialUnitOnHex = new Action<UnitController, HexController>((a, b) => { });

    public Action <UnitController, UnitController> DropUnitOnUnit = new Action<UnitController, UnitController>((a, b) => { });

    public Action <UnitController, HexController> DropUnitOnHex = new Action<UnitController, HexController>((a, b) => { });

    public Action <UnitController> DropCancelled = new Action<UnitController>((a) => { });

    public Action SelectedNothing = () => { };

    public Action <bool> InputAllowedChanged = new Action<bool>((a) => { });

    //methods

    private void Awake()
    {
        //if an instance already exists and it is not this one
        if (_instance != null && _instance != this)
        {
            //then destroy
            DebugBehaviour.Log("Duplicate InteractionManagers Found");
            // Only this component is destroyed, not its GameObject.
            GameObject.Destroy(this);
        }
    }
	
	// Use this for initialization
	private void Start () 
	{
        _isTutorial = PersistentGameObject.Instance.ActiveMission == Mission.TypeID.Campaign1;
	}

    private void OnDestroy()
    {
        // Nulling the delegates drops every subscriber. Clearing _instance below lets the Instance
        // getter find a replacement later.
        SelectedHex = null;
        SelectedUnit = null;
        TapHoldUnitEnd = null;
        TapHoldUnitStart = null;
        UnitDragged = null;
        DropPotentialUnitOnHex = null;
        DropPotentialUnitOnUnit = null;
        DropUnitOnHex = null;
        DropUnitOnUnit = null;
        DropCancelled = null;
        SelectedNothing = null;
        InputAllowedChanged = null;

        if (_instance == this)
        {
            _instance = null;
        }
    }

    public void SetInputEnabled(bool inputEnabled)
    {
        // If we're actually changing from what the curreint state is.
        if (inputEnabled != _inputEnabled)
        {
            _inputEnabled = inputEnabled;
            InputAllowedChanged(_inputEnabled);
        }
    }
	
	public bool GetInputEnabled()
	{
		return _inputEnabled;
	}
	
	public void AddManagedItem (Interactable itemToAdd)
	{
        // RegisterEvents unsubscribes first, so adding the same item twice does not double its
        // handlers, although the list then holds it twice. RemoveManagedItem removes every copy.
        RegisterEvents(itemToAdd);
		interactables.Add(itemToAdd);
	}
	
	public void RemoveManagedItem(Interactable itemToRemove)
	{
        UnregisterEvents(itemToRemove);
        interactables.RemoveAll(obj => obj == itemToRemove);
	}

	public void OnItemClicked(Interactable interactable)
    {
        // Disabled input drops clicks only. The tap-hold and drag handlers below do not check this
        // flag.
        if(!_inputEnabled)
        {
            return;
        }

        GameObject obj = interactable.InteractSource;
        // The hex tag is checked before the unit tag. A source with any other tag raises
        // SelectedNothing.
        if (obj.CompareTag(HexData.kTag))
		{
            SelectedHex(FENVIBEXTools.GetSafeComponent<HexController>(obj));
		}
        else if (obj.CompareTag(UnitController.kTag))
        {
            SelectedUnit(FENVIBEXTools.GetSafeComponent<UnitController>(obj));
        }
		else
		{
			SelectedNothing();
		}
	}
	
	public void OnUnitTapHoldStart (Interactable source)
	{ 
        TapHoldUnitStart(FENVIBEXTools.GetSafeComponent<UnitController>(source));
    }
	
	public void OnUnitTapHoldEnd (Interactable source)
	{ 
        TapHoldUnitEnd(FENVIBEXTools.GetSafeComponent<UnitController>(source));
    }
	
	public void SetDragAndDropEnabled(bool enabled)
	{
        foreach (Interactable curInteractable in interactables)
        {
            // Only items whose own GameObject has the unit tag change, so hexes keep their
            // setting.
            if (curInteractable.gameObject.CompareTag(UnitController.kTag))
            {
                curInteractable.DragAndDrop = enabled;
            }
        }
	}
	
	public void OnUnitDragged (Interactable source)
	{ 
        // UICamera.lastHit.point is the world position of the last UI raycast. The dragged item's
        // collider is then turned off so raycasts no longer hit it, and OnUnitDroppedOnTarget
        // turns it back on.
        UnitDragged(FENVIBEXTools.GetSafeComponent<UnitController>(source), UICamera.lastHit.point);
        source.collider.enabled = false;
	}
	
	public void OnUnitDropPotentialChanged (Interactable dragObj, Interactable dropTarget)
	{ 
        GameObject dropTargetObj = dropTarget.InteractSource;
        // A target that is neither a hex nor a unit raises no preview event.
        if (dropTargetObj.CompareTag(HexData.kTag))
        {
            DropPotentialUnitOnHex(FENVIBEXTools.GetSafeComponent<UnitController>(dragObj.InteractSource),
                                    FENVIBEXTools.GetSafeComponent<HexController>(dropTargetObj));
        }
        else if (dropTargetObj.CompareTag(UnitController.kTag))
        {
            DropPotentialUnitOnUnit(FENVIBEXTools.GetSafeComponent<UnitController>(dragObj.InteractSource),
                                    FENVIBEXTools.GetSafeComponent<UnitController>(dropTargetObj));
        }
    }
	
	public void OnUnitDroppedOnTarget (Interactable dragObj, Interactable dropTarget)
	{
        UnitController dragTarget = FENVIBEXTools.GetSafeComponent<UnitController>(dragObj.InteractSource);
        GameObject dropTargetObj = dropTarget.InteractSource;
        if (dropTargetObj.CompareTag(HexData.kTag))
        {
            DropUnitOnHex(dragTarget, FENVIBEXTools.GetSafeComponent<HexController>(dropTargetObj));
        }
        else if (dropTargetObj.CompareTag(UnitController.kTag))
        {
            DropUnitOnUnit(dragTarget, FENVIBEXTools.GetSafeComponent<UnitController>(dropTargetObj));
        }
        else
        {
            // Any target other than a hex or a unit cancels the drop.
            DropCancelled(dragTarget);
        }
        // The collider turned off in OnUnitDragged is restored whichever event fired.
        dragObj.collider.enabled = true;
    }

    public static bool CanInteractWith(GameObject uiElementObj)
    {
        // Reads _instance directly, so an instance must already exist. Outside the tutorial
        // everything is allowed. In the tutorial the current PhaseTutorial decides, and any other
        // phase type allows everything.
        if (!_instance._isTutorial)
        {
            return true;
        }

        PhaseTutorial curPhase = GameController.Instance.CurrentPhase as PhaseTutorial;
        if (curPhase != null)
        {
            return curPhase.CanInteractWithObject(uiElementObj);
        }
        return true;
    }

	////////////////////////////////////////////////////////////////////////////////
	//Helper Functions//////////////////////////////////////////////////////////////
	////////////////////////////////////////////////////////////////////////////////
	////////////////////////////////////////////////////////////////////////////////
	private void RegisterEvents (Interactable newItem)
	{
		UnregisterEvents(newItem);
		newItem.Clicked += OnItemClicked;

        // Only unit-tagged sources get tap-hold and drag-and-drop handlers. UnregisterEvents tests
        // the same tag, so it removes exactly what was added.
        if (newItem.InteractSource.CompareTag(UnitController.kTag))
		{
			//unit events
			newItem.TapHoldStart += OnUnitTapHoldStart;
			newItem.TapHoldEnd += OnUnitTapHoldEnd;
			newItem.DragStarted += OnUnitDragged;
			newItem.DropPotentialItemOnItem += OnUnitDropPotentialChanged;
			newItem.ItemDroppedOnItem += OnUnitDroppedOnTarget;
		}
	}
	
	private void UnregisterEvents (Interactable removeItem)
	{
		removeItem.Clicked -= OnItemClicked;
		
		if(removeItem.InteractSource.CompareTag(UnitController.kTag))
		{
			removeItem.TapHoldStart -= OnUnitTapHoldStart;
			removeItem.TapHoldEnd -= OnUnitTapHoldEnd;
			removeItem.DragStarted -= OnUnitDragged;
			removeItem.DropPotentialItemOnItem -= OnUnitDropPotentialChanged;
			removeItem.ItemDroppedOnItem -= OnUnitDroppedOnTarget;
		}
		
	}
}
