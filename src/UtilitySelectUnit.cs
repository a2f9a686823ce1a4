/// <summary>
/// Picks units by clicking, acting only when InteractionManager allows the clicked object. A click
/// on an empty hex is handled like a click on nothing, which passes null to SelectItem, and a click
/// on an occupied hex is handled like a click on its unit. A unit click also selects it in
/// GameController before SelectItem runs. Highlights mark the current hex of each unit still
/// possible. A unit that is no longer possible is shown Disabled and clears the pending mark, so
/// committing another unit always takes two fresh clicks, while a possible one gets a Lore
/// destination marker.
/// </summary>
public class UtilitySelectUnit : UtilitySelectBase<UnitController>
{
    public UtilitySelectUnit() { }

    protected override void OnSelectedNothing()
    {
        if (InteractionManager.CanInteractWith(null) == false)
            return;

        SelectItem(null);
        UpdateHighlights();
    }

    protected override void OnSelectedHex(HexController hexSelected)
    {
        if (hexSelected == null || InteractionManager.CanInteractWith(hexSelected.gameObject) == false)
            return;

        if (hexSelected.Data.IsEmpty)
            OnSelectedNothing();
        else
            OnSelectedUnit(hexSelected.Data.CurrentUnit);
    }

    protected override void OnSelectedUnit(UnitController unitSelected)
    {

        if (InteractionManager.CanInteractWith(unitSelected.gameObject) == false)
            return;

        GameController.Instance.SelectUnit(unitSelected);
        // This runs before the highlights are drawn, so a click that commits a unit marks it
        // Disabled.
        SelectItem(unitSelected);
        UpdateHighlights();
        if(_possibleSelections.Contains(unitSelected) == false)
        {
            HexBoard.SetHighlight(unitSelected.CurrentHex, HexBoard.HexHighlightType.Disabled);

            HexBoard.HideDestinationHex();

            _pendingSelection = null;
        }
        else
        {
            HexBoard.ShowDestinationHex(unitSelected.CurrentHex, HexDestination.DestinationType.Lore);
        }
    }

    protected override void UpdateHighlights()
    {
        HexBoard.ClearHighlights();

        foreach (UnitController unitController in _possibleSelections)
        {
            HexBoard.SetHighlight(unitController.CurrentHex, HexBoard.HexHighlightType.Selectable);
        }
    }
}
