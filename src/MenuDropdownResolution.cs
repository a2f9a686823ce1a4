/*
 * Shows a dropdown of screen resolutions that starts hidden and fills its grid with one entry per
 * resolution the display reports. Picking an entry applies that size, updates the label and closes
 * the dropdown.
 */
using UnityEngine;

public class MenuDropdownResolution : MonoBehaviour
{
    [SerializeField]
    private GameObject PrefabResolutionEntry;

    [SerializeField]
    private GameObject ParentScrollView;

    [SerializeField]
    private GameObject ParentGrid;

    [SerializeField]
    private UILabel LabelCurrentItem;

    private GameObject[] _resolutionEntries;

    private bool _initialized;
    public UISprite SpriteBG;

    // Use this for initialization
	void Awake ()
	{
	    // Deactivating here keeps the dropdown closed until something else activates it, and that
	    // activation triggers OnEnable.
	    gameObject.SetActive(false);
	}

    // The entries are made on the first opening and kept for later ones.
    void OnEnable()
    {
        if (_initialized) return;

        Resolution[] resolutions = Screen.resolutions;
        _resolutionEntries = new GameObject[resolutions.Length];
        for (int i = 0; i < resolutions.Length; i++)
        {
            _resolutionEntries[i] = NGUITools.AddChild(ParentGrid, PrefabResolutionEntry);
            MenuListItemResolution entry = _resolutionEntries[i].GetComponent<MenuListItemResolution>();
            entry.Initialize(resolutions[i]);
            // Each handler is subscribed only once, because the build never repeats.
            entry.ItemSelected += OnResolutionSelected;
        }
        // Lays out the newly added children in the grid.
        ParentGrid.GetComponent<UIGrid>().Reposition();

        _initialized = true;
    }

    void OnDestroy()
    {
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    void OnResolutionSelected(Resolution resolution)
    {
        // Reuses the current fullscreen flag, so only the size changes.
        Screen.SetResolution(resolution.width, resolution.height, Screen.fullScreen);
        LabelCurrentItem.text = MenuListItemResolution.GetResolutionString(resolution);
        Hide();
    }
}
