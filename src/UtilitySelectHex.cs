/// <summary>
/// Picks hexes by clicking: each click goes through SelectItem, the selectable hexes are redrawn,
/// and a hex that is no longer possible is marked Disabled with the destination marker hidden,
/// while a still-possible one gets a Lore destination marker. A unit click counts as a click on the
/// hex it stands on.
/// </summary>
public class UtilitySelectHex : UtilitySelectBase<HexController>
{
    public UtilitySelectHex() { }

    protected override void OnSelectedHex(HexController hexSelected)
    {
        if (hexSelected == null)
        {
            return;
        }

        SelectItem(hexSelected);
        UpdateHighlights();
        if (_possibleSelections.Contains(hexSelected) == false)
        {
            HexBoard.HideDestinationHex();

            HexBoard.SetHighlight(hexSelected, HexBoard.HexHighlightType.Disabled);
        }
        else
        {
            HexBoard.ShowDestinationHex(hexSelected, HexDestination.DestinationType.Lore);
        }

    }
    
    protected override void OnSelectedUnit(UnitController unitSelected)
    {
        OnSelectedHex(unitSelected.CurrentHex);
    }

    protected override void UpdateHighlights()
    {
        HexBoard.ClearHighlights();
        HexBoard.SetHighlights(_possibleSelections, HexBoard.HexHighlightType.Selectable);
    }
}
