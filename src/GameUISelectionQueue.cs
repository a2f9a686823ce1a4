using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Manages the queue of odd/ even icons.
/// </summary>
[AddComponentMenu("_Project/GameUI/SelectionQueue")]
public class GameUISelectionQueue : MonoBehaviour
{
    /// <summary>
    /// Invoked when a unit is selected from within the activation queue.
    /// </summary>
    public System.Action<UnitController> UnitSelected = (UnitController unit) => { };

    /// <summary>
    /// The prefab to be used to instantiate queue items.
    /// </summary>
    public GameObject PrefabQueueItem;

    /// <summary>
    /// The layout used to re-arrange queue items as they are added.
    /// </summary>
    public UIGrid LayoutQueue;

    /// <summary>
    /// This is a pool. Items are only ever added and deactivated, never removed.
    /// </summary>
    List<GameUISelectQueueItem> _items = new List<GameUISelectQueueItem>();

    /// <summary>
    /// Toggle's whether this queue is interactable and visible.
    /// </summary>
    /// <param name="isVisible">If set to <c>true</c> is visible.</param>
    public void SetVisible(bool isVisible)
    {
        if (isVisible != this.gameObject.activeSelf)
        {
            this.gameObject.SetActive(isVisible);
        }
    }

    /// <summary>
    /// Loads the queue of units to be shown, activated, to the user.
    /// </summary>
    /// <param name="units">Units in the queue.</param>
    public void LoadQueue(List<UnitController> units)
    {
        // The pool grows to fit the largest queue seen; any surplus items are hidden below.
        CreateEnoughItems(units.Count);

        for (int i = 0; i < _items.Count; i++)
        {
            if (i >= units.Count)
            {       // deactivate any leftover items in the queue.
                _items[i].gameObject.SetActive(false);
            }
            else
            {
                _items[i].gameObject.SetActive(true);
                // Items are reused, so LoadUnit replaces whatever unit the item showed before.
                _items[i].LoadUnit(units[i]);
            }
        }

        // Reposition runs after the visibility changes so the layout matches the current set.
        LayoutQueue.Reposition();
    }

    /// <summary>
    /// Clears the queue.  No items are displayed.
    /// </summary>
    public void EmptyQueue()
    {
        for (int i = 0; i < _items.Count; i++)
        {
            _items[i].gameObject.SetActive(false);
        }

        LayoutQueue.Reposition();
    }

    void OnQueueItemSelected(GameUISelectQueueItem item)
    {
        // Taps are ignored while input is disabled.
        if(InteractionManager.Instance.GetInputEnabled())
        {
            UnitSelected(item.Model);
        }
    }

    void CreateEnoughItems(int count)
    {
        int numNeeded = count - _items.Count;
        if (numNeeded <= 0)
        {           // we don't have to create enough queue items
            return;
        }

        for (int i = 0; i < numNeeded; i++)
        {
            GameObject queueItemGO = NGUITools.AddChild(LayoutQueue.gameObject, PrefabQueueItem);
            // If creation fails the pool stays short, and LoadQueue shows only as many units as
            // there are items.
            if (queueItemGO != null)
            {
                GameUISelectQueueItem newQueueItem = queueItemGO.GetComponent<GameUISelectQueueItem>();

                _items.Add(newQueueItem);
                // Subscribes once at creation; reused items keep this subscription.
                newQueueItem.Clicked += OnQueueItemSelected;
            }
        }
    }
    
    
}
