/*
 * Runs a board utility in which the player picks a fixed number of items from a given set, two
 * clicks per item: the first makes it pending, the second on the same item commits it. Initialize
 * must run before BeginUtility, which clears earlier picks, resets board selection and shows the
 * instructions. Subclasses turn clicks into SelectItem calls and draw highlights, and the Confirm
 * event hands over the picked list once the count is met.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public abstract class UtilitySelectBase<T> : UtilityBase where T : MonoBehaviour
{
    /// <summary>
    /// Each event starts with an empty handler, so it can be raised without subscribers.
    /// </summary>
    public event Action<T> ItemPending = (a) => { };
    public event Action<T> ItemSelected = (a) => { };
    public event Action<List<T>> Confirm = (a) => { };
    public event Action<T> Cancel = (a) => { };

    protected int _numSelections;
    protected HashSet<T> _possibleSelections = new HashSet<T>();
    protected List<T> _selectedItems = new List<T>();
    protected T _pendingSelection;

    protected GameUIManager _gameUI;

    protected UtilitySelectBase() { }

    public List<T> SelectedItems { get { return _selectedItems; } }

    public void Initialize(HashSet<T> possibleItems, int numItems)
    {
        _gameUI = GameUIManager.Instance;
        // The caller's set is stored, not copied, so committing items and EndUtility's Clear both
        // change that same set.
        _possibleSelections = possibleItems;
        _numSelections = numItems;
    }

    protected override void BeginUtility()
    {
        _selectedItems.Clear();
        RegisterEventHandlers();

        HexBoard.SelectHex(null);
        HexBoard.HideDestinationHex();

        // Called before base.BeginUtility, so any subclass reset runs before the base setup.
        OnSelectedNothing();

        base.BeginUtility();

        _gameUI.NotificationArea.TextNotification.ShowText(_instructions);

        UpdateHighlights();
    }

    public override void EndUtility()
    {
        // This empties the set passed to Initialize, so it must be passed again before the utility
        // is reused.
        _possibleSelections.Clear();

        UnRegisterEventHandlers();

        HexBoard.SelectHex(null);
        HexBoard.HideDestinationHex();

        base.EndUtility();
    }

    // control selection
    protected override void RegisterEventHandlers()
    {
        base.RegisterEventHandlers();
    }

    protected override void UnRegisterEventHandlers()
    {
        base.UnRegisterEventHandlers();
    }

    protected void SelectionsConfirmed()
    {
        HexBoard.ClearHighlights();

        // Confirm gets the live _selectedItems list, the same one SelectedItems returns, which
        // BeginUtility clears on the next run.
        Confirm(_selectedItems);
    }

    protected void SelectItem(T itemToSelect)
    {
        // Don't worry about deselect.  Technically, you can deselect by clicking on the hex you have highlighted when you have one pending.  You just can't confirm the deselect.
        if (_possibleSelections.Contains(itemToSelect) == false)
            return;

        // add a potential
        if (_pendingSelection == itemToSelect && _selectedItems.Contains(itemToSelect) == false)
        {
            // Example with _numSelections 2: click A (pending), click A (committed, count 1),
            // click B, click B (count 2), then Confirm fires.
            _selectedItems.Add(itemToSelect);
            // A committed item leaves the possible set, so later clicks on it return at the first
            // check.
            _possibleSelections.Remove(itemToSelect);
            ItemSelected(itemToSelect);

            if (_selectedItems.Count == _numSelections)
                SelectionsConfirmed();
        }
        // add a pending
        else
        {
            // Clicking a different possible item only moves the pending mark; nothing is
            // committed.
            _pendingSelection = itemToSelect;
            ItemPending(itemToSelect);
        }
    }

    /// <summary>
    /// The item goes back into the possible set; no event fires and the pending item is left as it
    /// is.
    /// </summary>
    protected void DeselectItem(T itemToRemove)
    {
        if (_selectedItems.Contains(itemToRemove) == false)
            return;

        _selectedItems.Remove(itemToRemove);

        _possibleSelections.Add(itemToRemove);
    }

    protected abstract void UpdateHighlights();
}
