using System;
using System.Collections;
using UnityEngine;

public class Interactable : MonoBehaviour
{
	/// <summary>
	/// Each event starts with an empty delegate, so raising it with no subscribers never throws.
	/// </summary>
	public event Action<Interactable> Clicked = delegate { };
	//presenteds event meaning when interacting with an object, that interaction was a mouseDown, so the user is intending to hold, vs the user doing a mouse up in which case its a short tap.
	public event Action<Interactable> TapHoldStart = delegate { };
	public event Action<Interactable> TapHoldEnd = delegate { };
	public event Action<Interactable> DragStarted = delegate { };
	public event Action<Interactable, Interactable> DropPotentialItemOnItem = delegate { };
	public event Action<Interactable, Interactable> ItemDroppedOnItem = delegate { };


	//Pass this in if we're using a hand joint or something
	//otherwise the object will grab onto the exact location of the object. 
	public GameObject InteractSource { get { return _sourceObject;} }
	private const float kTapHoldDuration = .35f;
	[SerializeField]
	private GameObject _sourceObject;
	private bool _tapHoldEnabled;
	private bool _dragDropEnabled;
	private bool _willClick = true;



	public bool DragAndDrop
	{
		get
		{
			return _dragDropEnabled;

		}

		set
		{
			_dragDropEnabled = value;
		}
	}

	private void Awake()
	{
		// With no source assigned, the object's own GameObject is used, so InteractSource is not
		// null after Awake.
		if (_sourceObject == null)
		{
			_sourceObject = gameObject;
		}
		// Tap and hold is a unit's gesture: the manager hands on its start and end for units only.
		_tapHoldEnabled = _sourceObject.CompareTag(UnitController.kTag);
	}

	private void OnEnable()
	{
		InteractionManager.Instance.AddManagedItem(this);
	}

	private void OnDisable()
	{
		// The manager may already be gone when the scene unloads.
		if (InteractionManager.Instance != null)
		{
			InteractionManager.Instance.RemoveManagedItem(this);
		}
	}

	private void OnClick()
	{
		// _willClick goes false only after a completed hold and back to true on the next press.
		if (_willClick)
		{
			Clicked(this);
		}
	}

	//passes true if mouse down
	private void OnPress(bool isDown)
	{
		//if tap hold not enabled - don't do anything
		if (!_tapHoldEnabled) return;
		
		//if their mouse is down
		if (isDown)
		{
			//set clickability to true.
			_willClick = true;
			//start countdown.
			StartCoroutine(CoroutineWaitForHold());
		}
		//if they released mouse.
		else
		{
			//say they let go.
			TapHoldEnd(this);
			//nullify any coroutines during the countdown.
			StopAllCoroutines();
		}
	}


	void OnDrag()
	{
		if (!_dragDropEnabled) return;
		DragStarted(this);
	}

	void OnDragOver(GameObject other)
	{
		if (!_dragDropEnabled) return;
		// other must carry an Interactable, or otherInteractable is null and the next line throws.
		Interactable otherInteractable = other.GetComponent<Interactable>();
		// The event is raised on otherInteractable's handlers, not this object's, with
		// otherInteractable first and this second.
		otherInteractable.FireDropPotential(otherInteractable, this);
	}

	void OnDrop(GameObject other)
	{
		if (!_dragDropEnabled) return;
		Interactable otherInteractable = other.GetComponent<Interactable>();
		otherInteractable.FireDropped(otherInteractable, this);
	}

	void FireDropPotential(Interactable dragObj, Interactable dropTarget)
	{
		DropPotentialItemOnItem(dragObj, dropTarget);
	}

	void FireDropped(Interactable dragObj, Interactable dropTarget)
	{
		ItemDroppedOnItem(dragObj, dropTarget);
	}

	IEnumerator CoroutineWaitForHold()
	{
		// After 0.35 s held, this fires TapHoldStart and clears _willClick, so the click that
		// follows the release is dropped. A release before then stops this coroutine, so neither
		// happens.
		yield return new WaitForSeconds(kTapHoldDuration);
		TapHoldStart(this);
		_willClick = false;
	}
}
