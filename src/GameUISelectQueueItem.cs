using UnityEngine;

/// <summary>
/// Manages an individual queue item displayed in the activation bar.
/// </summary>
[AddComponentMenu("_Project/GameUI/SelectQueueItem")]
public class GameUISelectQueueItem : MonoBehaviour
{
    /// <summary>
    /// The texture for for the unit to be activated.
    /// </summary>
    public UITexture TexUnitPic;

    /// <summary>
    /// Invoked when the queue item is clicked/ tapped by the user.
    /// </summary>
    public System.Action<GameUISelectQueueItem> Clicked = (GameUISelectQueueItem item) => { };

    UnitController _model;

    /// <summary>
    /// The unit controller this queue item represents in the UI.
    /// </summary>
    public UnitController Model
    {
        get 
        { 
            return _model; 
        }
    }

    void OnDestroy()
    {
        // Drops subscribers, including the queue's handler, once the item is gone.
        Clicked = null;
        UITextureResourceWrapper.ResourceWrapperUnload(TexUnitPic);
    }

    /// <summary>
    /// Loads the unit into this queue item.
    /// </summary>
    public void LoadUnit(UnitController unitToLoad)
    {
        _model = unitToLoad;
        // Requires a non-null unit. The icon path is "Units/Icons/ActivationQueue/" + resource
        // name + "_queue".
        UITextureResourceWrapper.ResourceWrapperLoad(TexUnitPic, string.Format("Units/Icons/ActivationQueue/" + UnitData.GetResourceForUnitType(_model.UnitData.UnitID) + "_queue"));
    }

    /// <summary>
    /// Called when this queue item is tapped or clicked on by the user.  Assigned via the game object's UI button component in the inspector.
    /// </summary>
    public void OnClick()
    {
        // Clicked starts as an empty handler, so this does not need a null check before OnDestroy.
        Clicked(this);
    }

}
