/*
 * Displays one army unit's icon and quantity, keeps the unit as Model, and raises Selected on
 * click; OnDestroy drops the callback and unloads the icon that LoadUnit loaded.
 */
using System;
using UnityEngine;

public class UICampaignArmyUnit : MonoBehaviour
{
    public UITexture TextureUnit;
    public UILabel LblUnitQty;

    private PlayerArmyUnit _model;
    /// <summary>
    /// Starts as a no-op so OnClicked needs no null check.
    /// </summary>
    public System.Action<UICampaignArmyUnit> Selected = _ => { };

    public PlayerArmyUnit Model { get => _model; }

    public void LoadUnit(PlayerArmyUnit unit)
    {
        _model = unit;
        // The texture is optional; OnDestroy unloads it under the same check.
        if (TextureUnit != null)
        {
            var iconResource = UnitData.GetCircleIconResourceForUnitType(unit.Type);
            UITextureResourceWrapper.ResourceWrapperLoad(TextureUnit, iconResource);
        }

        LblUnitQty.text = unit.Qty.ToString();
    }

    private void OnDestroy()
    {
        Selected = null;
        if (TextureUnit != null)
        {
            UITextureResourceWrapper.ResourceWrapperUnload(TextureUnit);
        }
    }

    public void OnClicked()
    {
        Selected(this);
    }
}
