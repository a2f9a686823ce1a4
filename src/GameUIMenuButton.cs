/*
 * Menu button that stores a label, a panel and a callback from LoadButton. A click passes that
 * panel and the button itself to the callback and plays a sound; before LoadButton runs, a click
 * does nothing.
 */
using UnityEngine;

public class GameUIMenuButton : GameUIColorButton
{
    public delegate void MenuButtonSelectDelegate( GameObject parentView, GameUIMenuButton button );
    MenuButtonSelectDelegate _clickDel;

    GameObject _buttonView;

    void Awake()
    {
    }

    public void LoadButton( string buttonName, GameObject parentView, MenuButtonSelectDelegate del )
    {
        LblButton.text = buttonName;

        _clickDel = del;

        _buttonView = parentView;
    }

    public override void OnClicked()
    {
        if(_clickDel != null)
        {
            _clickDel( _buttonView, this );
            AudioController.Play( SoundHookID.UI_Button );
        }
    }
}
